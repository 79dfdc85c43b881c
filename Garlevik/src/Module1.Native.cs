/*
 * Declares entry points of the native velrevia library and converts a managed range list into its
 * native form. ToNativeSlotGroupList builds a slot_group_list in unmanaged memory that the
 * imported functions can read, and the scrambler functions serve CfgScrambler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    internal static int siteListNumber = 1;

    /// <summary>
    /// Allocates two blocks with AllocHGlobal, the list header and its range array, and the caller
    /// owns both and frees them with FreeHGlobal. For ranges 100–199 and 300–310, count is 2 and
    /// the array holds 16 bytes, two pairs of ints. An empty list gives count 0 and a zero-byte
    /// array.
    /// </summary>
    internal unsafe static iw.slot_group_list* ToNativeSlotGroupList(IList<Garlevik.GroupRange> ranges)
    {
        iw.slot_group_list* list = (iw.slot_group_list*)Marshal.AllocHGlobal(sizeof(iw.slot_group_list));
        list->count = (uint)ranges.Count;
        list->ranges = (iw.group_range*)Marshal.AllocHGlobal(sizeof(iw.group_range) * ranges.Count);
        for (int i = 0; i < ranges.Count; i++)
        {
            list->ranges[i].group_begin = ranges[i].GrpBegin;
            list->ranges[i].group_end = ranges[i].GrpEnd;
        }

        return list;
    }

    /// <summary>
    /// StdCall with SetLastError, so after a call Marshal.GetLastWin32Error returns the code the
    /// native side set.
    /// </summary>
    [DllImport("velrevia", EntryPoint = "VelreviaGetGroupRangeCount", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern uint VelreviaGetGroupRangeCount(iw.slot_group_list* list);

    [DllImport("velrevia", EntryPoint = "VelreviaGetGroupRange", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern iw.group_range* VelreviaGetGroupRange(iw.slot_group_list* list, uint index);

    /// <summary>
    /// Writes input, scrambled, into output and reports the count through written. The return
    /// value is an error code that can be named with MtrbGetErrorName.
    /// </summary>
    [DllImport("velrevia", EntryPoint = "VelreviaCfgScramble", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int VelreviaCfgScramble(iw.ICfgScrambler* scrambler, byte* output, uint outputSize, uint* written, byte* input, uint inputSize);

    [DllImport("velrevia", EntryPoint = "VelreviaFreeCfgScrambler", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void VelreviaFreeCfgScrambler(iw.ICfgScrambler* scrambler);
}
