/*
 * Mirrors the native configuration records as blittable structs, so pointers to them can be read
 * directly, as LECfg.Init does with le_cfg. C# structs use sequential layout by default, so the
 * field order sets the memory layout. Fields must keep the native order and types.
 */
namespace iw {
    public struct site_gps_coordinates {
        public int latitude;
        public int longitude;
    }

    public struct gps_coordinates {
        public int peer_id;
        public int gps_valid_flag;
        public int latitude;
        public int longitude;
    }

    public struct group_range {
        public int group_begin;
        public int group_end;
    }

    /// <summary>
    /// count gives the number of group_range entries at ranges.
    /// </summary>
    public unsafe struct slot_group_list {
        public uint count;
        public group_range* ranges;
    }

    public unsafe struct one_site_group_list {
        /// <summary>
        /// C# char is UTF-16, so name points at 16-bit characters.
        /// </summary>
        public char* name;
        public int wildcard_flag;
        public short flag_type;
        public short grplist_type;
        public slot_group_list* grplist;
    }

    public unsafe struct privacy_params {
        public char* name;
        public short type;
        public sbyte key_id;
    }

    public unsafe struct site_group_list {
        public int site_id;
        public int wireline_gateway_ch_limit;
        public int gps_coordinates_flag;
        public int gps_latitude;
        public int gps_longitude;
        public one_site_group_list* default_groups;
    }

    public struct port_fwd_rule {
        public int port_type;
        public ushort port_begin;
        public ushort port_end;
        public uint ipv4;
    }

    public struct application_override_rule {
        public int port_type;
        public ushort udp_port;
        public int data_call_confirmed_flag;
        public sbyte compressed_udp_header_type;
    }

    /// <summary>
    /// Each pointer pairs with a length: auth_key with auth_key_len bytes, and peer_gps with
    /// peer_gps_count entries. The int flags are read as booleans, with nonzero meaning true, and
    /// rx_private_list may be null.
    /// </summary>
    public unsafe struct le_cfg {
        public char* name;
        public int sys_config;
        public uint interm_ip;
        public ushort interm_port;
        public ushort gw_port;
        public int sfr_mode;
        public int garlevik_link;
        public int gw_port_system_assigned_flag;
        public int auth_key_len;
        public byte* auth_key;
        public int gps_flag;
        public uint peer_gps_count;
        public gps_coordinates* peer_gps;
        public one_site_group_list* rx_private_list;
    }

    /// <summary>
    /// Has no fields and serves only as the target type of the scrambler handle pointer.
    /// </summary>
    public struct ICfgScrambler {
    }

    public struct chan_cfg {
    }

    public struct port_fwd_rule_list {
    }
}

namespace Garlevik {
    internal struct chan_cfg_hdl {
        public int slot;
    }

    internal struct le_cfg_hdl {
        public int slot;
    }
}
