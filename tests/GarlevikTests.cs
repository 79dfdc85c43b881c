/*
 * These tests check the Garlevik configuration layer: the built-in default configuration, loading
 * an XML config file from a directory, the privacy parameter list, the exception's code names and
 * the scrambler. They also build native records in unsafe memory and wrap them in managed config
 * objects. Each test creates its own inputs. The native test keeps every pointer inside one fixed
 * block and stack allocations, so the memory stays valid while the constructors read it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Garlevik;
using Xunit;

public class GarlevikTests
{
    [Fact]
    public void CreateConfigGivesTheDefaultDomainsPortsAndAddresses()
    {
        GwCfg cfg = new CfgMgr("unused/").CreateConfig();

        LECfg conv = Assert.Single(cfg.ConvLECfg);
        Assert.Equal("Conventional Domain 1", conv.Name);
        Assert.Equal(new[] { 1, 2 }, conv.Chans.Select(c => c.SlotNum));
        Assert.All(conv.Chans, c => Assert.Equal(new[] { 0 }, c.SiteList.Keys));
        Assert.Equal(new IPEndPoint(IPAddress.Any, 50000), conv.IntermEp);
        Assert.Equal(SysConfigEnum.TrunkingCpc, cfg.CpcLECfg.SysConfig);
        // The CPC domain leaves its second channel slot null, while the conventional domain fills
        // both slots 1 and 2.
        Assert.Null(cfg.CpcLECfg.Chans[1]);
        LECfg lcp = Assert.Single(cfg.LcpLECfg);
        Assert.Empty(lcp.Chans[0].SiteList);
        Assert.Equal(IPAddress.Parse("192.168.10.1"), cfg.RouterIp);
        Assert.Equal(4005, cfg.ARSUDPPort);
        Assert.Empty(cfg.PrivateListDict);
    }

    [Fact]
    public void OpenConfigReadsPrivateListsAndRanges()
    {
        // A new GUID folder keeps runs from clashing. The trailing separator matters because
        // CfgMgr is given the folder and the test builds file paths by plain concatenation.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(dir);
        // The ranges are written out of order (100–199 before 5–7), and the second list has no
        // GroupRange elements. Together they check that the order is kept and that an empty list
        // still loads.
        File.WriteAllText(dir + "a.gwcfg",
            "<GwCfg><PrivateList Name=\"Dispatch\" WildcardFlag=\"false\" SlotGroupListType=\"BOTH\">" +
            "<GroupRange GrpBegin=\"100\" GrpEnd=\"199\" /><GroupRange GrpBegin=\"5\" GrpEnd=\"7\" /></PrivateList>" +
            "<PrivateList Name=\"Hash\" WildcardFlag=\"true\" SlotGroupListType=\"PRIVATE_HASH_TABLE\" /></GwCfg>");

        GwCfg cfg = new CfgMgr(dir).OpenConfig("a.gwcfg");

        GroupListType dispatch = cfg.PrivateListDict["Dispatch"];
        Assert.Equal("Dispatch", dispatch.Name);
        Assert.False(dispatch.WildcardFlag);
        // The ranges are expected in file order (100, 199, 5, 7), not sorted.
        Assert.Equal(new[] { 100, 199, 5, 7 }, dispatch.GroupRanges.SelectMany(r => new[] { r.GrpBegin, r.GrpEnd }));
        Assert.True(cfg.PrivateListDict["Hash"].WildcardFlag);
        Assert.Equal(GroupListTypeEnum.PRIVATE_HASH_TABLE, cfg.PrivateListDict["Hash"].SlotGroupListType);
        Assert.Empty(cfg.PrivateListDict["Hash"].GroupRanges);
    }

    [Fact]
    public void PrivacyParamsListKeepsNamesUniqueAndOrder()
    {
        PrivacyParamsListType list = new PrivacyParamsListType();
        PrivacyParamsType b = new PrivacyParamsType { Name = "b" };
        PrivacyParamsType a = new PrivacyParamsType { Name = "a" };
        Assert.True(list.Add(b));
        Assert.True(list.Add(a));

        // Add returns false both for a duplicate name and for an entry with no Name, so neither is
        // stored.
        Assert.False(list.Add(new PrivacyParamsType { Name = "a" }));
        Assert.False(list.Add(new PrivacyParamsType()));

        Assert.Same(a, list.Get("a"));
        Assert.Null(list.Get("c"));
        // Enumeration follows insertion order, b then a, rather than sorting by name.
        Assert.Equal(new[] { b, a }, list.Cast<PrivacyParamsType>());
    }

    [Fact]
    public void CfgExceptionNamesItsCode()
    {
        CfgException e = new CfgException();
        // The parameterless constructor uses code 4096, named CFG_ERR_SCRAMBLE. A code with no
        // known name, such as 77, maps to CFG_ERR_UNKNOWN.
        Assert.Equal(4096, e.ErrorCode);
        Assert.Equal("CFG_ERR_SCRAMBLE", e.ErrorName);
        Assert.Equal("CFG_ERR_UNKNOWN", new CfgException(77).ErrorName);
    }

    [Fact]
    public unsafe void CfgScramblerScramblesRefusesOverflowAndFrees()
    {
        byte[] input = { 1, 2, 3, 200, 0 };
        CfgScrambler scrambler = new CfgScrambler();

        byte[] output = scrambler.Scramble(input);

        // The output keeps the input length, differs from it, and repeats for the same input. So
        // scrambling is deterministic.
        Assert.Equal(input.Length, output.Length);
        Assert.NotEqual(input, output);
        Assert.Equal(output, scrambler.Scramble(input));
        Assert.Empty(scrambler.Scramble(new byte[0]));
        // 1000 bytes is accepted, but 1001 throws with code 4096. The input limit is therefore
        // exactly 1000.
        Assert.Equal(1000, scrambler.Scramble(new byte[1000]).Length);
        CfgException e = Assert.Throws<CfgException>(() => scrambler.Scramble(new byte[1001]));
        Assert.Equal(4096, e.ErrorCode);

        scrambler.Dispose();
        // Reflection reads the private pointer field m_obj. After Dispose, Pointer.Unbox must give
        // null.
        object obj = typeof(CfgScrambler).GetField("m_obj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scrambler);
        Assert.True(Pointer.Unbox(obj) == null);
    }

    [Fact]
    public unsafe void NativeRecordsAreRead()
    {
        iw.group_range* ranges = stackalloc iw.group_range[2];
        ranges[0].group_begin = 10; ranges[0].group_end = 20;
        ranges[1].group_begin = 30; ranges[1].group_end = 40;
        iw.slot_group_list slots = new iw.slot_group_list { count = 2, ranges = ranges };
        // Pinning the string keeps its char pointer valid. Every record that stores name is used
        // only inside this block.
        fixed (char* name = "Dispatch")
        {
            // grplist_type 1 is read as PRIVATE_HASH_TABLE, and wildcard_flag 1 as true.
            iw.one_site_group_list list = new iw.one_site_group_list { name = name, wildcard_flag = 1, grplist_type = 1, grplist = &slots };
            GroupListType groupList = new GroupListType(&list);
            Assert.Equal("Dispatch", groupList.Name);
            Assert.True(groupList.WildcardFlag);
            Assert.Equal(GroupListTypeEnum.PRIVATE_HASH_TABLE, groupList.SlotGroupListType);
            Assert.Equal(new[] { 10, 20, 30, 40 }, groupList.GroupRanges.SelectMany(r => new[] { r.GrpBegin, r.GrpEnd }));

            GwCfg gw = new GwCfg();
            iw.site_group_list site = new iw.site_group_list { site_id = 3, default_groups = &list };
            iw.site_group_list* sitePtr = &site;
            // SiteCfg looks up the default group list by its name in gw.GroupListDict. Until that
            // list is registered, construction throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => new SiteCfg(gw, sitePtr));
            gw.GroupListDict.Add("Dispatch", groupList);
            SiteCfg siteCfg = new SiteCfg(gw, sitePtr);
            Assert.Equal(3, siteCfg.Id);
            // The site holds the registered instance itself, not a new wrapper.
            Assert.Same(groupList, siteCfg.GroupList);

            // ipv4 is read most significant byte first: 0xC0, 0xA8, 0x0A, 0x05 give 192.168.10.5.
            iw.port_fwd_rule rule = new iw.port_fwd_rule { port_begin = 80, port_end = 90, ipv4 = 0xC0A80A05 };
            PortFwdRule portFwdRule = new PortFwdRule(&rule);
            Assert.Equal(IPAddress.Parse("192.168.10.5"), portFwdRule.HostIP);
            Assert.Equal(90, portFwdRule.EndPort);

            byte* key = stackalloc byte[] { 7, 8 };
            iw.gps_coordinates* peers = stackalloc iw.gps_coordinates[1];
            peers[0].peer_id = 9; peers[0].gps_valid_flag = 1;
            iw.le_cfg rec = new iw.le_cfg { name = name, sys_config = (int)SysConfigEnum.TrunkingLcp, interm_ip = 0x0A000001,
                interm_port = 50010, gw_port = 50020, sfr_mode = 1, auth_key_len = 2, auth_key = key,
                peer_gps_count = 1, peer_gps = peers, rx_private_list = &list };
            // sys_config in the record (TrunkingLcp) takes precedence over the Conventional
            // argument. The LCP domain's first channel then has no sites, as in the defaults.
            LECfg le = new LECfg(gw, &rec, SysConfigEnum.Conventional);
            Assert.Equal("Dispatch", le.Name);
            Assert.Equal(SysConfigEnum.TrunkingLcp, le.SysConfig);
            Assert.Empty(le.Chans[0].SiteList);
            Assert.Equal(new IPEndPoint(IPAddress.Parse("10.0.0.1"), 50010), le.IntermEp);
            Assert.Equal(50020, le.GwPort);
            Assert.True(le.SFRMode);
            // An explicit gw_port of 50020 clears GwPortSystemAssignedFlag. auth_key_len 2 copies
            // exactly the two key bytes.
            Assert.False(le.GwPortSystemAssignedFlag);
            Assert.Equal(new byte[] { 7, 8 }, le.AuthKey);
            Assert.Equal(9, Assert.Single(le.PeerGpsCoordinateLst).PeerID);
            Assert.Equal("Dispatch", le.RxPrivateList.Name);

            rec.rx_private_list = null;
            // A null rx_private_list pointer yields a null RxPrivateList.
            Assert.Null(new LECfg(gw, &rec, SysConfigEnum.Conventional).RxPrivateList);
        }

        // A null record produces defaults: no name, channel slots up to 2, and a system-assigned
        // gateway port.
        LECfg defaults = new LECfg(new GwCfg(), (iw.le_cfg*)null, SysConfigEnum.Conventional);
        Assert.Null(defaults.Name);
        Assert.Equal(2, defaults.Chans[1].SlotNum);
        Assert.True(defaults.GwPortSystemAssignedFlag);
    }
}
