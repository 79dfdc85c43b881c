using System.Resources;

namespace fenvoVan
{
    /// <summary>
    /// Gives the program's string resources by key.
    /// </summary>
    public class ResourceHandler
    {
        private ResourceManager resourceManager = new ResourceManager("fenvoVan.Strings", typeof(ResourceHandler).Assembly);

        public string GetString(string key)
        {
            return resourceManager.GetString(key);
        }
    }
}
