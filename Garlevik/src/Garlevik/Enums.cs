/*
 * Enumerations for the kind of system and the group list types; the last four declare no members.
 */
namespace Garlevik {
    public enum SysConfigEnum {
        Conventional,
        TrunkingCpc,
        TrunkingLcp
    }

    public enum GroupListTypeEnum {
        BOTH,
        PRIVATE_HASH_TABLE
    }

    public enum GroupListFlagTypeEnum {
    }

    public enum PrivacyTypeEnum {
    }

    public enum PortForwardingTypeEnum {
    }

    public enum ApplicationOverrideTypeEnum {
    }
}
