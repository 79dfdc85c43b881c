/*
 * Managed configuration model for a gateway. Most classes copy fields out of native iw structures
 * through pointers and Module1 helper calls into settable properties, and each also has a
 * parameterless or small constructor that supplies defaults. The GwCfg default constructor builds
 * one conventional, one CPC and one LCP LECfg. Each LECfg builds its ChanCfg slots, and a ChanCfg
 * seeds a default SiteCfg. A SiteCfg read from native data resolves its default group list by name
 * through GwCfg.GroupListDict, so that dictionary must be filled before sites are read. CfgMgr
 * hands out new or opened GwCfg objects, and CfgScrambler owns a native scrambler that it frees on
 * Dispose or finalization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;


namespace Garlevik {
    /// <summary>
    /// Error raised by configuration code, carrying an integer code; the parameterless constructor
    /// leaves the code at its initial value of 4096.
    /// </summary>
    public class CfgException : Exception
    {
        private int m_err = 4096;

        public CfgException(int err)
        {
            m_err = err;
        }

        public CfgException()
        {}

        public int ErrorCode
        {
            get { return m_err; }
        }

        public string ErrorName
        {
            get {
                string str = null;
                // The native call returns a character pointer that is copied into a managed
                // string, so the result does not depend on the native buffer afterwards.
                unsafe {str = new string(Module1.MtrbGetErrorName(m_err));}
                // Keeps this instance reachable until the native lookup has finished.
                GC.KeepAlive(this);
                return str;
            }
        }
    }

    public class GpsCoordinates {

        public int GpsLatitude {get; set;}
        public int GpsLongitude {get; set;}

        public unsafe GpsCoordinates(iw.site_gps_coordinates* obj) {
            // Copies the native values as raw integers with no scaling or range check.
            GpsLatitude = obj->latitude;
            GpsLongitude = obj->longitude;
        }

        // Initialize with no gps information
        public GpsCoordinates(){
            GpsLatitude = Int32.MaxValue;
            GpsLongitude = Int32.MaxValue;
        }
    }


    public class PeerGpsCoordinates {

        public int PeerID {get; set;}
        public bool PeerGpsValidFlag {get; set;}
        public int GpsLatitude {get; set;}
        public int GpsLongitude {get; set;}

        public unsafe PeerGpsCoordinates(iw.gps_coordinates* obj) {
            PeerID = obj->peer_id;
            // Convert.ToBoolean maps any nonzero native value to true and zero to false.
            PeerGpsValidFlag = Convert.ToBoolean(obj->gps_valid_flag);
            GpsLatitude = obj->latitude;
            GpsLongitude = obj->longitude;
        }

        // Initialize with no gps information
        public PeerGpsCoordinates(){
            // PeerID stays 0 and PeerGpsValidFlag stays false, so an instance built this way also
            // reports the peer's GPS data as not valid.
            GpsLatitude = Int32.MaxValue;
            GpsLongitude = Int32.MaxValue;
        }
    }

    public class GroupRange {
        public int GrpBegin {get; set;}
        public int GrpEnd {get; set;}

        public unsafe GroupRange(iw.group_range* obj) {
            GrpBegin = obj->group_begin;
            GrpEnd = obj->group_end;
        }

        /// <summary>
        /// Leaves both bounds at 0.
        /// </summary>
        public GroupRange() {
        }
    }

    public class GroupListType {
        public string Name {get; set;}
        public bool WildcardFlag {get; set;}
        public GroupListFlagTypeEnum GroupListFlagType {get; set;}
        public GroupListTypeEnum SlotGroupListType {get; set;}
        public IList<GroupRange> GroupRanges {get; set;}

        /// <summary>
        /// Copies the name and flags directly, then walks the native range list by index to build
        /// GroupRanges.
        /// </summary>
        public unsafe GroupListType(iw.one_site_group_list* ntv) {
            Name = new string(ntv->name);
            WildcardFlag = Convert.ToBoolean(ntv->wildcard_flag);
            GroupListFlagType = (GroupListFlagTypeEnum)ntv->flag_type;
            SlotGroupListType = (GroupListTypeEnum)ntv->grplist_type;
            iw.slot_group_list* ranges = ntv->grplist;
            // The native count bounds the loop; a count of 0 gives an empty but non-null
            // GroupRanges list.
            int n = (int)Module1.VelreviaGetGroupRangeCount(ranges);
            GroupRanges = new List<GroupRange>(n);
            for (int i = 0; i < n; ++i) {
                // Each range is fetched by index from 0 to n-1 and copied, so list order matches
                // native order.
                GroupRanges.Add(new GroupRange(Module1.VelreviaGetGroupRange(ranges, (uint)i)));
            }
            // Keeps the object alive until the native range calls above are complete.
            GC.KeepAlive(this);
        }

        public GroupListType() {
        }

    }


    public class PrivacyParamsType {
        public string Name {get; set;}

        public PrivacyTypeEnum PrivacyType {get; set;}

        public int KeyId { get; set; }

        public unsafe PrivacyParamsType(iw.privacy_params* obj) {
            Name = new string(obj->name);
            // The native type value is cast straight to the enum without validation, so unknown
            // values pass through as unnamed enum values.
            PrivacyType = (PrivacyTypeEnum)obj->type;
            KeyId = obj->key_id;
        }

        public PrivacyParamsType() {
        }

    }

    /// <summary>
    /// Holds privacy parameter entries twice: in a list that keeps insertion order for enumeration
    /// and in a dictionary keyed by Name for lookup. Add keeps the two in step.
    /// </summary>
    public class PrivacyParamsListType : IEnumerable {

        private List<PrivacyParamsType> m_list;
        private Dictionary<string, PrivacyParamsType> m_nameDict;

        /// <summary>
        /// n only presizes both collections; it is not a limit.
        /// </summary>
        public PrivacyParamsListType(int n) {
            m_list = new List<PrivacyParamsType>(n);
            m_nameDict = new Dictionary<string, PrivacyParamsType>(n);
        }

        public PrivacyParamsListType() {
            m_list = new List<PrivacyParamsType>();
            m_nameDict = new Dictionary<string, PrivacyParamsType>();
        }

        public void Clear()
        {
            m_list.Clear();
            m_nameDict.Clear();
        }

        /// <summary>
        /// Returns false instead of throwing when the entry cannot be stored. The dictionary is
        /// written first, so a duplicate or null name is rejected before the list is touched. For
        /// example, adding two entries named "A" makes the second call return false, and the list
        /// count stays 1. A null entry fails on n.Name inside the try and also returns false.
        /// </summary>
        public bool Add(PrivacyParamsType n)
        {
            bool added = false;
            bool addedName = false;
            try {
                m_nameDict.Add(n.Name, n);
                addedName = true;
                m_list.Add(n);
                added = true;
            } catch (Exception) {
                // Undoes whichever step succeeded so the list and the dictionary hold the same
                // entries after a failure.
                if (added) m_list.RemoveAt(m_list.Count - 1);
                if (addedName) m_nameDict.Remove(n.Name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null for a name that was never added; a null name makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public PrivacyParamsType Get(string name)
        {
            PrivacyParamsType t = null;
            m_nameDict.TryGetValue(name, out t);
            return t;
        }

        /// <summary>
        /// Enumerates in insertion order; modifying the list while enumerating makes the List
        /// enumerator throw.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    public class SiteCfg {
        public int Id {get; set;}
        public int WirelineGatewayChannelLimit {get; set;}
        public GroupListType GroupList {get; set;}
        public bool GpsCoordinatesFlag {get; set;}
        public int GPSLatitide {get; set;}
        public int GPSLongitude {get; set;}


        /// <summary>
        /// Builds a site from native data and resolves its default group list by name.
        /// </summary>
        public unsafe SiteCfg(GwCfg gwcfg, iw.site_group_list* sgl) {
            Id = sgl->site_id;
            WirelineGatewayChannelLimit = sgl->wireline_gateway_ch_limit;
            GpsCoordinatesFlag = Convert.ToBoolean(sgl->gps_coordinates_flag);
            GPSLatitide = sgl->gps_latitude;
            GPSLongitude = sgl->gps_longitude;
            iw.one_site_group_list* ntv = sgl->default_groups;
            // A null default group pointer leaves GroupList null.
            if (ntv != null) {
                var dict = gwcfg.GroupListDict;
                string s = new string(ntv->name);
                // The indexer throws KeyNotFoundException when the name is not in
                // gwcfg.GroupListDict, so group lists must be loaded before sites.
                GroupList = dict[s];
            }
        }

        /// <summary>
        /// Defaults for a new site: a wireline channel limit of 2 and no GPS, marked by
        /// Int32.MaxValue in both coordinates.
        /// </summary>
        public SiteCfg(int id) {
            Id = id;
            WirelineGatewayChannelLimit = 2;
            GpsCoordinatesFlag = false;
            GPSLatitide = Int32.MaxValue;
            GPSLongitude = Int32.MaxValue;
        }
    }

    public class ChanCfg {
        public bool Enabled {get; set;}
        public int SlotNum {get; set;}
        public bool ChannelRevertFlag {get; set;}
        public PrivacyTypeEnum PrivacyMode {get; set;}
        public IDictionary<int, SiteCfg> SiteList {get; set;}
        public PrivacyParamsType PrivacyParams {get; set;}

        /// <summary>
        /// Starts enabled with an empty site dictionary. Every system type except TrunkingLcp gets
        /// a default site with Id 0 under key 0, so an LCP channel starts with no sites.
        /// </summary>
        public ChanCfg(SysConfigEnum syscfg, int slotnum) {
            Enabled = true;
            SlotNum = slotnum;
            Dictionary<int, SiteCfg> dict = new Dictionary<int, SiteCfg>();
            SiteList = dict;
            if (syscfg != SysConfigEnum.TrunkingLcp) {
                dict.Add(0, new SiteCfg(0));
            }
        }
    }

    public partial class LECfg {

        public string Name {get; set;}
        public SysConfigEnum SysConfig {get; set;}
        public IPEndPoint IntermEp {get; set;}
        public int GwPort {get; set;}
        public bool SFRMode {get; set;}
        public bool GarlevikLink {get; set;}
        public bool GwPortSystemAssignedFlag {get; set;}
        public ChanCfg[] Chans {get; set;}
        public byte[] AuthKey {get; set;}
        public bool GpsFlag {get; set;}
        public IList<PeerGpsCoordinates> PeerGpsCoordinateLst {get; set;}
        public GroupListType RxPrivateList {get; set;}

        /// <summary>
        /// A non-null native cfg is loaded through the two-argument Init. A null pointer falls back
        /// to the default Init with a null name and the given system type.
        /// </summary>
        public unsafe LECfg(GwCfg gwcfg, iw.le_cfg* cfg, SysConfigEnum syscfg) {
            if (cfg != null) {
                Init(gwcfg, cfg);
            } else {
                Init(gwcfg, null, syscfg);
            }
        }

        public LECfg(GwCfg gwcfg, string name, SysConfigEnum syscfg) {
            Init(gwcfg, name, syscfg);
        }

        /// <summary>
        /// Sets defaults: an intermediate endpoint on any address at port 50000, a system-assigned
        /// gateway port, GPS off, and an empty peer GPS list.
        /// </summary>
        private void Init(GwCfg gwcfg, string name, SysConfigEnum syscfg) {
            Name = name;
            SysConfig = syscfg;
            IntermEp = new IPEndPoint(IPAddress.Any, 50000);
            GwPortSystemAssignedFlag = true;
            Chans = new ChanCfg[2];
            GpsFlag = false;
            PeerGpsCoordinateLst = new List<PeerGpsCoordinates>(0);
            // Conventional systems get two channels numbered 1 and 2. Any other type gets one
            // channel numbered 0 and leaves Chans[1] null.
            if (syscfg == SysConfigEnum.Conventional) {
                Chans[0] = new ChanCfg(SysConfigEnum.Conventional, 1);
                Chans[1] = new ChanCfg(SysConfigEnum.Conventional, 2);
            } else {
                Chans[0] = new ChanCfg(syscfg, 0);
            }

        }

    }

    public class PortFwdRule {
        public PortForwardingTypeEnum PortType {get; set;}
        public int BeginPort {get; set;}
        public int EndPort {get; set;}
        public IPAddress HostIP {get; set;}

        public unsafe PortFwdRule(iw.port_fwd_rule* obj) {
            PortType = (PortForwardingTypeEnum)(obj->port_type);
            BeginPort = obj->port_begin;
            EndPort = obj->port_end;
            uint ipv4 = obj->ipv4;
            // The native value is a host-order integer, while IPAddress(long) reads its lowest
            // byte as the first octet. On a little-endian host, 0xC0A80A01 is swapped to
            // 0x010AA8C0, which IPAddress reads as 192.168.10.1. The cast through uint before
            // widening to long stops addresses above 127.x.x.x from being sign-extended into a
            // negative value.
            HostIP = new IPAddress((long)(uint)IPAddress.HostToNetworkOrder((int)ipv4));
            // Keeps the object alive until construction from the native pointer has completed.
            GC.KeepAlive(this);
        }

        public PortFwdRule() {
        }
    }

    public class ApplicationOverrideRule {
        public ApplicationOverrideTypeEnum PortType {get; set;}
        public int UdpPort {get; set;}
        public bool DataCallConfirmedFlag {get; set;}
        public int CompressedUdpHeaderType {get; set;}

        public unsafe ApplicationOverrideRule(iw.application_override_rule* obj) {
            PortType = (ApplicationOverrideTypeEnum)obj->port_type;
            UdpPort = obj->udp_port;
            DataCallConfirmedFlag = Convert.ToBoolean(obj->data_call_confirmed_flag);
            CompressedUdpHeaderType = obj->compressed_udp_header_type;
        }

        public ApplicationOverrideRule() {
        }
    }

    /// <summary>
    /// Pairs a key id with its raw key bytes; it is the value type of both privacy key dictionaries
    /// in GwCfg.
    /// </summary>
    public class EnhancedPrivacyKey {
        public int Id { get; set; }
        public byte[] Value { get; set; }
    }

    public partial class GwCfg {

        public SysConfigEnum SysConfig {get; set;}
        public int GatewayPeerId {get; set;}
        public int GatewayCaiId {get; set;}
        public int BasicPrivacyKeyId {get; set;}
        public bool EnableTunnel {get; set;}
        public IPAddress TunIp {get; set;}
        public IPAddress RouterIp {get; set;}
        public bool UnconfirmedDataCallFlag {get; set;}
        public int CompressedUDPDataHeaderFlag {get; set;}
        public int TxPreambleDuration {get; set;}
        public bool ConventionalChannelAccessFlag {get; set;}
        public bool BatterySaverPreambleFlag {get; set;}
        public bool IndividualDataToRegisteredSiteFlag {get; set;}
        public bool SelectiveForwardingFlag {get; set;}
        public int LrrpServerPort {get; set;}
        public bool XcmpDataEnableFlag {get; set;}
        public int XcmpDataServerPort {get; set;}
        public int CAINetwork {get; set;}
        public int CAIGroupNetwork {get; set;}
        public int ARSUDPPort {get; set;}
        public int TMSUDPPort {get; set;}
        public int BMUDPPort {get; set;}
        public int LIPUDPPort {get; set;}
        public int SRRPUDPPort {get; set;}
        public int JobTicketPort {get; set;}
        public int TelemetryUDPPort {get; set;}
        public int UserDefinedUDPPort1 {get; set;}
        public int UserDefinedUDPPort2 {get; set;}
        public int UserDefinedUDPPort3 {get; set;}
        public bool ARSMonitor {get; set;}
        public int ARSMonitorID {get; set;}
        public int DataQueueLimit {get; set;}
        public IPAddress PNServerIP {get; set;}
        public int PNWatcherPort {get; set;}
        public int MNISTCPServerPort {get; set;}
        public bool GatewayLEIDFlag {get; set;}
        public IList<LECfg> ConvLECfg {get; set;}
        public LECfg CpcLECfg {get; set;}
        public IList<LECfg> LcpLECfg {get; set;}
        public IDictionary<string, GroupListType> GroupListDict {get; set;}
        public IDictionary<string, GroupListType> PrivateListDict {get; set;}
        public PrivacyParamsListType PrivacyParamsList {get; set;}
        public IDictionary<int, EnhancedPrivacyKey> EnhancedPrivacyKeyDict {get; set;}
        public IDictionary<int, EnhancedPrivacyKey> AesPrivacyKeyDict {get; set;}
        public IList<PortFwdRule> PortFwdRuleList {get; set;}
        public IList<ApplicationOverrideRule> ApplicationOverrideRuleList {get; set;}
        public int VoiceServerTCPPort {get; set;}
        public int VoiceListenerUDPPort {get; set;}
        public int VoicePrivateCallHangTime {get; set;}
        public int VoiceGroupCallHangTime {get; set;}
        public int VoiceEmergencyCallHangTime {get; set;}
        public bool VoiceClientToClientCallFlag {get; set;}

        /// <summary>
        /// Builds a complete default configuration, so a new config can be edited without null
        /// checks on its collections.
        /// </summary>
        public GwCfg() {
            SysConfig = SysConfigEnum.Conventional;
            EnableTunnel = true;
            RouterIp = IPAddress.Parse("192.168.10.1");
            TunIp = IPAddress.Parse("192.168.10.2");
            PNServerIP = IPAddress.Parse("127.0.0.1");
            CAINetwork = 12;
            CAIGroupNetwork = 225;
            PNWatcherPort = 3000;
            MNISTCPServerPort = 55000;
            ARSUDPPort = 4005;
            TMSUDPPort = 4007;
            BMUDPPort = 4012;
            LIPUDPPort = 5017;
            SRRPUDPPort = 4015;
            JobTicketPort = 4013;
            TelemetryUDPPort = 4008;
            LrrpServerPort = 4001;
            XcmpDataServerPort = 4004;
            DataQueueLimit = 1000;
            TxPreambleDuration = 2;
            VoiceServerTCPPort = 56000;
            VoiceListenerUDPPort = 56000;
            VoicePrivateCallHangTime = 4000;
            VoiceGroupCallHangTime = 3000;
            VoiceEmergencyCallHangTime = 4000;
            VoiceClientToClientCallFlag = true;
            BatterySaverPreambleFlag = true;
            IndividualDataToRegisteredSiteFlag = false;
            SelectiveForwardingFlag = false;
            XcmpDataEnableFlag = false;
            var list = new List<LECfg>();
            ConvLECfg = list;
            var list2 = new List<LECfg>();
            LcpLECfg = list2;
            // The three default LECfg objects receive this before the dictionaries below are
            // assigned; their default Init does not read gwcfg, so the order is harmless.
            list.Add(new LECfg(this, "Conventional Domain 1", SysConfigEnum.Conventional));
            CpcLECfg = new LECfg(this, "Cap+ Domain", SysConfigEnum.TrunkingCpc);
            list2.Add(new LECfg(this, "LCP Domain 1", SysConfigEnum.TrunkingLcp));
            GroupListDict = new Dictionary<string, GroupListType>();
            PrivateListDict = new Dictionary<string, GroupListType>();
            PrivacyParamsList = new PrivacyParamsListType();
            EnhancedPrivacyKeyDict = new Dictionary<int, EnhancedPrivacyKey>();
            AesPrivacyKeyDict = new Dictionary<int, EnhancedPrivacyKey>();
            // Every list and dictionary is created empty, so callers can Add to them at once.
            GatewayLEIDFlag = true;
            PortFwdRuleList = new List<PortFwdRule>();
            ApplicationOverrideRuleList = new List<ApplicationOverrideRule>();
        }

    }

    /// <summary>
    /// Entry point for configurations stored under one directory.
    /// </summary>
    public class CfgMgr {

        private string m_dirPath;
        private string m_currentActiveCfgFileName;

        public CfgMgr(string dirPath)
        {
            m_dirPath = dirPath;
        }

        public GwCfg CreateConfig()
        {
            return new GwCfg();
        }

        public GwCfg OpenConfig(string cfgname)
        {
            // The path is plain concatenation, so m_dirPath needs a trailing separator. For
            // example, "cfg/" with "a.cfg" gives "cfg/a.cfg", but "cfg" would give "cfga.cfg".
            return new GwCfg(m_dirPath + cfgname);
        }

    }

    public partial class CfgScrambler : IDisposable
    {
        /// <summary>
        /// Native scrambler pointer owned by this instance and released through
        /// VelreviaFreeCfgScrambler.
        /// </summary>
        unsafe iw.ICfgScrambler* m_obj;

        /// <summary>
        /// Scrambles the input into a fixed 1000-byte buffer, then trims the buffer to the n bytes
        /// the native overload reports. For example, n = 48 returns a 48-byte array.
        /// </summary>
        public byte[] Scramble(byte[] pt)
        {
            byte[] output = new byte[1000];
            bool ret = Scramble(output, out int n, pt);
            if (!ret) {
                // Thrown with the default error code, since the overload reports only success or
                // failure.
                throw new CfgException();
            }
            Array.Resize(ref output, n);
            return output;
        }

        /// <summary>
        /// The disposing flag is not read, so both call paths run the same release.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native scrambler is freed on an explicit Dispose and by the finalizer alike.
            VelreviaFreeCfgScrambler();
        }

        ~CfgScrambler()
        {
            // Passes false to signal a call from the finalizer rather than from user code.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit Dispose keeps the finalizer from
            // releasing the native scrambler a second time.
            GC.SuppressFinalize(this);
        }

    }

}
