/*
 * Converts managed configuration objects into native structures and declares the unmanaged entry
 * points they rely on. Each converter first gets native memory, either from a native factory or
 * from @new plus an in-place constructor, and then writes each field at a fixed byte offset. The
 * handle helpers keep a native config pointer in the first four bytes of a handle and hand it out,
 * free it or give it up. ToUInt32 and ToIPAddress convert between IPv4 addresses and the 32-bit
 * values written into the structures.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The BSTR comes from Marshal.StringToBSTR and is not freed here. The caller owns it and can
    /// release it with SysFreeString.
    /// </summary>
    internal unsafe static char* ToBstr(string s)
    {
        return (char*)Marshal.StringToBSTR(s).ToPointer();
    }

    /// <summary>
    /// Stores obj as an int in the handle's first four bytes and returns the same handle.
    /// FreeChanCfgHandle, DetachChanCfg and GetChanCfg read the pointer back from those four bytes.
    /// </summary>
    internal unsafe static Garlevik.chan_cfg_hdl* InitChanCfgHandle(Garlevik.chan_cfg_hdl* h, iw.chan_cfg* obj)
    {
        *(int*)h = (int)obj;
        return h;
    }

    /// <summary>
    /// Deletes whatever pointer the handle holds but leaves that pointer in the handle. A handle
    /// that has been detached holds zero at this point.
    /// </summary>
    internal unsafe static void FreeChanCfgHandle(Garlevik.chan_cfg_hdl* h)
    {
        DeleteChanCfg((iw.chan_cfg*)(*(int*)h));
    }

    /// <summary>
    /// Gives up ownership: the stored pointer is returned and the slot is set to zero. After this,
    /// a FreeChanCfgHandle call on the handle no longer refers to the returned object.
    /// </summary>
    internal unsafe static iw.chan_cfg* DetachChanCfg(Garlevik.chan_cfg_hdl* h)
    {
        int num = *(int*)h;
        *(int*)h = 0;
        return (iw.chan_cfg*)num;
    }

    /// <summary>
    /// Reads the stored pointer without changing the handle, so the handle still owns the object.
    /// </summary>
    internal unsafe static iw.chan_cfg* GetChanCfg(Garlevik.chan_cfg_hdl* h)
    {
        return (iw.chan_cfg*)(*(int*)h);
    }

    /// <summary>
    /// Same layout as the channel handle: the le_cfg pointer is held as an int in the first four
    /// bytes.
    /// </summary>
    internal unsafe static Garlevik.le_cfg_hdl* InitLeCfgHandle(Garlevik.le_cfg_hdl* h, iw.le_cfg* p)
    {
        *(int*)h = (int)p;
        return h;
    }

    internal unsafe static void FreeLeCfgHandle(Garlevik.le_cfg_hdl* h)
    {
        DeleteLeCfg((iw.le_cfg*)(*(int*)h));
    }

    /// <summary>
    /// GetLeCfg and PeekLeCfg have identical bodies. Each returns the stored pointer and leaves the
    /// handle unchanged.
    /// </summary>
    internal unsafe static iw.le_cfg* GetLeCfg(Garlevik.le_cfg_hdl* h)
    {
        return (iw.le_cfg*)(*(int*)h);
    }

    internal unsafe static iw.le_cfg* PeekLeCfg(Garlevik.le_cfg_hdl* h)
    {
        return (iw.le_cfg*)(*(int*)h);
    }

    /// <summary>
    /// Clears the slot to zero after reading it, which moves ownership of the le_cfg to the caller.
    /// </summary>
    internal unsafe static iw.le_cfg* DetachLeCfg(Garlevik.le_cfg_hdl* h)
    {
        int num = *(int*)h;
        *(int*)h = 0;
        return (iw.le_cfg*)num;
    }

    /// <summary>
    /// Writes four 32-bit fields at offsets 0, 4, 8 and 12. The valid flag is stored as 1 or 0.
    /// </summary>
    internal unsafe static iw.gps_coordinates* ToNativeGpsCoordinates(Garlevik.PeerGpsCoordinates mgmt)
    {
        iw.gps_coordinates* obj = NewGpsCoordinates();
        *(int*)obj = mgmt.PeerID;
        *(int*)((nint)obj + 4) = (mgmt.PeerGpsValidFlag ? 1 : 0);
        *(int*)((nint)obj + 8) = mgmt.GpsLatitude;
        *(int*)((nint)obj + 12) = mgmt.GpsLongitude;
        return obj;
    }

    internal unsafe static iw.port_fwd_rule* ToNativePortFwdRule(Garlevik.PortFwdRule mgmt)
    {
        // The address is converted before NewPortFwdRule is called. A non-IPv4 address therefore
        // throws CfgException before any native rule exists.
        uint hostIp = ToUInt32(mgmt.HostIP);
        // Layout: port type at 0, begin port and end port as 16-bit values at 4 and 6, and the
        // host address at 8. Casting a port to short keeps only its low 16 bits, so 65535 is
        // stored as the bit pattern of -1.
        iw.port_fwd_rule* ptr = NewPortFwdRule();
        *(int*)ptr = (int)mgmt.PortType;
        *(short*)((nint)ptr + 4) = (short)mgmt.BeginPort;
        *(short*)((nint)ptr + 6) = (short)mgmt.EndPort;
        *(int*)((nint)ptr + 8) = (int)hostIp;
        return ptr;
    }

    internal unsafe static iw.application_override_rule* ToNativeApplicationOverrideRule(Garlevik.ApplicationOverrideRule mgmt)
    {
        // Bytes 6–7 are not written. The confirmed flag is a 32-bit 1 or 0 at offset 8, and the
        // header type is kept as a single byte at offset 12.
        iw.application_override_rule* ptr = NewApplicationOverrideRule();
        *(int*)ptr = (int)mgmt.PortType;
        *(short*)((nint)ptr + 4) = (short)mgmt.UdpPort;
        *(int*)((nint)ptr + 8) = (mgmt.DataCallConfirmedFlag ? 1 : 0);
        *(sbyte*)((nint)ptr + 12) = (sbyte)mgmt.CompressedUdpHeaderType;
        return ptr;
    }

    internal unsafe static iw.privacy_params* ToNativePrivacyParams(Garlevik.PrivacyParamsType mgmt)
    {
        iw.privacy_params* ptr = NewPrivacyParams();
        // The new BSTR's pointer is stored in the structure at offset 0 and is not freed here, so
        // the native structure keeps referring to it.
        IntPtr intPtr = Marshal.StringToBSTR(mgmt.Name);
        *(int*)ptr = (int)intPtr.ToPointer();
        *(short*)((nint)ptr + 4) = (short)mgmt.PrivacyType;
        *(sbyte*)((nint)ptr + 7) = (sbyte)mgmt.KeyId;
        return ptr;
    }

    internal static string NextSiteListName()
    {
        // Returns the current counter, then advances it. The first call yields "Site List "
        // followed by the starting value of siteListNumber. The increment is not synchronised
        // across threads.
        return string.Format("Site List {0}", siteListNumber++);
    }

    internal unsafe static iw.one_site_group_list* ToNativeGroupList(Garlevik.GroupListType mgmt)
    {
        iw.one_site_group_list* list;
        // The 16 bytes match the five fields written below, at offsets 0 through 15. The group
        // ranges are converted last by ToNativeSlotGroupList, and their pointer is stored at
        // offset 12.
        iw.one_site_group_list* block = (iw.one_site_group_list*)@new(16u);
        bool constructed = false;
        try
        {
            if (block != null)
            {
                list = OneSiteGroupListCtor(block);
                constructed = true;
            }
            else
            {
                list = null;
                constructed = true;
            }
        }
        finally
        {
            // constructed is set on both branches once the constructor returns, so the raw block
            // is deleted only if OneSiteGroupListCtor throws.
            if (!constructed)
            {
                delete(block, 16u);
            }
        }

        // If allocation returned null, list is null and these writes fault. Callers get no null
        // check here.
        IntPtr name = Marshal.StringToBSTR(mgmt.Name);
        *(int*)list = (int)name.ToPointer();
        *(int*)((nint)list + 4) = (mgmt.WildcardFlag ? 1 : 0);
        *(short*)((nint)list + 8) = (short)mgmt.GroupListFlagType;
        *(short*)((nint)list + 10) = (short)mgmt.SlotGroupListType;
        *(int*)((nint)list + 12) = (int)ToNativeSlotGroupList(mgmt.GroupRanges);
        return list;
    }

    internal unsafe static iw.port_fwd_rule_list* ToNativePortFwdRuleList(IList<Garlevik.PortFwdRule> mgmt)
    {
        // Every host address is converted before anything is allocated, so that an address
        // ToUInt32 refuses throws with no rule or list left behind.
        foreach (Garlevik.PortFwdRule rule in mgmt)
        {
            ToUInt32(rule.HostIP);
        }

        iw.port_fwd_rule_list* list;
        // The list object itself takes 4 bytes. PortFwdRuleListCtor builds it in place inside this
        // block.
        iw.port_fwd_rule_list* block = (iw.port_fwd_rule_list*)@new(4u);
        bool constructed = false;
        try
        {
            if (block != null)
            {
                list = PortFwdRuleListCtor(block);
                constructed = true;
            }
            else
            {
                list = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(block, 4u);
            }
        }

        // Room for mgmt.Count rules is reserved before any rule is added. An empty input reserves
        // zero and returns a constructed, empty list.
        PortFwdRuleListReserve(list, (uint)mgmt.Count);
        foreach (Garlevik.PortFwdRule current in mgmt)
        {
            // Each rule gets its own 12-byte block, with the same field layout that
            // ToNativePortFwdRule writes: offsets 0, 4, 6 and 8.
            iw.port_fwd_rule* ruleBlock = (iw.port_fwd_rule*)@new(12u);
            iw.port_fwd_rule* result;
            bool ruleConstructed = false;
            try
            {
                if (ruleBlock != null)
                {
                    result = PortFwdRuleCtor(ruleBlock);
                }
                else
                {
                    result = null;
                }

                // This is set after either branch, so the finally block releases ruleBlock only
                // when PortFwdRuleCtor throws.
                ruleConstructed = true;
            }
            finally
            {
                if (!ruleConstructed)
                {
                    delete(ruleBlock, 12u);
                }
            }

            *(int*)result = (int)current.PortType;
            *(short*)((nint)result + 4) = (short)current.BeginPort;
            *(short*)((nint)result + 6) = (short)current.EndPort;
            *(int*)((nint)result + 8) = (int)ToUInt32(current.HostIP);
            // The list receives the rule pointer, and the rule is not released here.
            PortFwdRuleListAdd(list, result);
        }

        return list;
    }

    internal static IPAddress ToIPAddress(uint addr)
    {
        // Reverses ToUInt32 on a little-endian host. For example, 0x0A010203 becomes 0x0302010A
        // through HostToNetworkOrder, and IPAddress reads its low byte first, which gives
        // 10.1.2.3.
        return new IPAddress((uint)IPAddress.HostToNetworkOrder((int)addr));
    }

    internal static uint ToUInt32(IPAddress ip)
    {
        // An IPv6 address gives 16 bytes and is rejected with CfgException. Only 4-byte addresses
        // go on.
        byte[] addressBytes = ip.GetAddressBytes();
        if (addressBytes.Length != 4)
        {
            throw new Garlevik.CfgException();
        }

        return ((((uint)addressBytes[0] << 8) | addressBytes[1]) << 8 | addressBytes[2]) << 8 | addressBytes[3];
    }

    /// <summary>
    /// The imports below share one pattern: each is bound by entry point name in "velrevia" with
    /// SetLastError enabled. Most use StdCall; the constructors and list methods use ThisCall.
    /// </summary>
    [DllImport("velrevia", EntryPoint = "CoTaskMemFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void CoTaskMemFree(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("velrevia", EntryPoint = "MtrbAllocCfgScrambler", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern iw.ICfgScrambler* MtrbAllocCfgScrambler();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "MtrbGetTuningFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern char* MtrbGetTuningFile(void* p0);

    [DllImport("velrevia", EntryPoint = "MtrbCloseIndexFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void MtrbCloseIndexFile(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "MtrbGetActCfgFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern char* MtrbGetActCfgFile(void* p0);

    /// <summary>
    /// Returns an int and writes a pointer through p1. Its result type is the same int type that
    /// MtrbGetErrorName takes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "MtrbOpenIndexFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int MtrbOpenIndexFile(char* p0, void** p1);

    [DllImport("velrevia", EntryPoint = "SysFreeString", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void SysFreeString(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("velrevia", EntryPoint = "MtrbReturnCfgFilesList", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int MtrbReturnCfgFilesList(char* p0, char** p1, uint p2, uint* p3);

    [DllImport("velrevia", EntryPoint = "MtrbCreateDefaultConfigIndex", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int MtrbCreateDefaultConfigIndex(char* p0, char* p1, char* p2);

    [DllImport("velrevia", EntryPoint = "MtrbCheckIndexCfgFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int MtrbCheckIndexCfgFile(char* p0);

    /// <summary>
    /// The native constructors use thiscall: obj is the object to construct in place, and the same
    /// pointer is returned.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("velrevia", EntryPoint = "PortFwdRuleCtor", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    internal unsafe static extern iw.port_fwd_rule* PortFwdRuleCtor(iw.port_fwd_rule* obj);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("velrevia", EntryPoint = "PortFwdRuleListCtor", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern iw.port_fwd_rule_list* PortFwdRuleListCtor(iw.port_fwd_rule_list* obj);

    [DllImport("velrevia", EntryPoint = "OneSiteGroupListCtor", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern iw.one_site_group_list* OneSiteGroupListCtor(iw.one_site_group_list* obj);

    /// <summary>
    /// Declared without DllImport, so the runtime binds it as an unmanaged method with its
    /// signature kept as written. Blocks allocated here are returned with delete, using the same
    /// size, when their constructor throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* @new(uint size);

    [DllImport("velrevia", EntryPoint = "PortFwdRuleListAdd", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void PortFwdRuleListAdd(iw.port_fwd_rule_list* list, iw.port_fwd_rule* rule);

    [DllImport("velrevia", EntryPoint = "PortFwdRuleListReserve", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void PortFwdRuleListReserve(iw.port_fwd_rule_list* list, uint count);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "NewPrivacyParams", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern iw.privacy_params* NewPrivacyParams();

    [DllImport("velrevia", EntryPoint = "NewApplicationOverrideRule", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern iw.application_override_rule* NewApplicationOverrideRule();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "NewPortFwdRule", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern iw.port_fwd_rule* NewPortFwdRule();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "NewGpsCoordinates", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern iw.gps_coordinates* NewGpsCoordinates();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("velrevia", EntryPoint = "DeleteLeCfg", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void DeleteLeCfg(iw.le_cfg* cfg);

    [DllImport("velrevia", EntryPoint = "DeleteChanCfg", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DeleteChanCfg(iw.chan_cfg* cfg);

    [DllImport("velrevia", EntryPoint = "MtrbGetErrorName", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* MtrbGetErrorName(int err);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* block, uint size);
}
