/// <summary>
/// Hashes a string by XOR-ing each UTF-16 character into a running value and multiplying by a fixed
/// prime, wrapping in 32 bits; null hashes to 0.
/// </summary>
internal sealed class Fnv1aStringHasher
{

    internal static uint ComputeStringHash(string s)
    {
        uint result = 0;

        if (s != null)
        {
            const uint p = 16777619;
            result = 2166136261;

            for (int i = 0; i < s.Length; i++)
                result = (result ^ s[i]) * p;
        }

        return result;
    }
    
}
