/*
 * Fills managed configuration objects from two sources and wraps a native scrambler. LECfg.Init
 * copies a native le_cfg record field by field into properties. GwCfg(string) reads private group
 * lists from an XML file into PrivateListDict. CfgScrambler holds a native handle from its
 * constructor until VelreviaFreeCfgScrambler releases it, and Scramble is called in between.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml.Linq;


namespace Garlevik {
    public partial class LECfg {

        /// <summary>
        /// The record's pointers must stay valid for the whole call. name is read as UTF-16 up to
        /// its terminating null, auth_key for auth_key_len bytes and peer_gps for peer_gps_count
        /// entries. Each nonzero int flag becomes true.
        /// </summary>
        private unsafe void Init(GwCfg gwcfg, iw.le_cfg* cfg) {
            Init(gwcfg, new string(cfg->name), (SysConfigEnum)cfg->sys_config);
            IntermEp = new IPEndPoint(Module1.ToIPAddress(cfg->interm_ip), cfg->interm_port);
            GwPort = cfg->gw_port;
            SFRMode = Convert.ToBoolean(cfg->sfr_mode);
            GarlevikLink = Convert.ToBoolean(cfg->garlevik_link);
            GwPortSystemAssignedFlag = Convert.ToBoolean(cfg->gw_port_system_assigned_flag);
            GpsFlag = Convert.ToBoolean(cfg->gps_flag);
            AuthKey = new byte[cfg->auth_key_len];
            for (int i = 0; i < AuthKey.Length; ++i) {
                AuthKey[i] = cfg->auth_key[i];
            }
            for (uint i = 0; i < cfg->peer_gps_count; ++i) {
                PeerGpsCoordinateLst.Add(new PeerGpsCoordinates(cfg->peer_gps + i));
            }
            // A null rx_private_list leaves RxPrivateList as it was.
            if (cfg->rx_private_list != null) {
                RxPrivateList = new GroupListType(cfg->rx_private_list);
            }
        }

    }

    public partial class GwCfg {

        public GwCfg(string path) : this() {
            // Each PrivateList element needs its WildcardFlag and SlotGroupListType attributes,
            // and a missing one throws. A list with no GroupRange children gets an empty range
            // list, and a repeated Name makes Add throw.
            foreach (XElement e in XDocument.Load(path).Root.Elements("PrivateList")) {
                GroupListType list = new GroupListType();
                list.Name = (string)e.Attribute("Name");
                list.WildcardFlag = (bool)e.Attribute("WildcardFlag");
                list.SlotGroupListType = (GroupListTypeEnum)Enum.Parse(typeof(GroupListTypeEnum), (string)e.Attribute("SlotGroupListType"));
                list.GroupRanges = new List<GroupRange>();
                foreach (XElement r in e.Elements("GroupRange")) {
                    GroupRange range = new GroupRange();
                    range.GrpBegin = (int)r.Attribute("GrpBegin");
                    range.GrpEnd = (int)r.Attribute("GrpEnd");
                    list.GroupRanges.Add(range);
                }
                PrivateListDict.Add(list.Name, list);
            }
        }

    }

    public partial class CfgScrambler
    {
        public unsafe CfgScrambler()
        {
            m_obj = Module1.MtrbAllocCfgScrambler();
        }

        public unsafe bool Scramble(byte[] output, out int n, byte[] pt)
        {
            uint written = 0;
            int err;
            // A zero-length array pins as a null pointer and is passed with length 0; n is set
            // even when the call fails.
            fixed (byte* o = output, p = pt) {
                err = Module1.VelreviaCfgScramble(m_obj, o, (uint)output.Length, &written, p, (uint)pt.Length);
            }
            n = (int)written;
            return err == 0;
        }

        /// <summary>
        /// m_obj is cleared so the released handle does not stay in the object.
        /// </summary>
        public unsafe void VelreviaFreeCfgScrambler()
        {
            Module1.VelreviaFreeCfgScrambler(m_obj);
            m_obj = null;
        }

    }

}
