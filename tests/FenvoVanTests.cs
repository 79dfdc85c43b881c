/*
 * Exercises the private-list editor and its helpers through the real ConfigService singleton. Page
 * tests host an RxPrivatePage on a shown form and drive its grid by clicks and simulated typing.
 * Data tests call RxPrivate directly. The last class covers the head pages, the file selector, the
 * wrapping spinner and string hashing. Because the service is shared, each fixture sets
 * GwCfgManager itself and deregisters its pages on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garlevik;
using fenvoVan;
using Xunit;

public class PrivateListPageTests : IDisposable
{
    private Form form = new Form();
    private RxPrivatePage page;
    private ConfigService cs = ConfigService.GetConfigService();

    /// <summary>
    /// One list named Dispatch, with ranges 100–199 and 300–310, of the given type and wildcard
    /// flag.
    /// </summary>
    private static GwCfg Config(GroupListTypeEnum type, bool wildcard)
    {
        GwCfg cfg = new GwCfg();
        cfg.PrivateListDict.Add("Dispatch", new GroupListType { Name = "Dispatch", WildcardFlag = wildcard, SlotGroupListType = type,
            GroupRanges = new List<GroupRange> { new GroupRange { GrpBegin = 100, GrpEnd = 199 }, new GroupRange { GrpBegin = 300, GrpEnd = 310 } } });
        return cfg;
    }

    private DataGridView Show(GroupListTypeEnum type = GroupListTypeEnum.BOTH, bool wildcard = false)
    {
        // The configuration must be in place before registering, because registration loads the
        // page's data from it.
        cs.GwCfgManager = Config(type, wildcard);
        page = new RxPrivatePage("Dispatch");
        form.Controls.Add(page);
        // Showing the form creates the control handles, so grid edits and clicks behave as they do
        // on screen.
        form.Show();
        page.RegisterPageToConfigService();
        page.Refresh();
        return Find<DataGridView>("RXPrivateRange_Grid");
    }

    private T Find<T>(string name) where T : Control
    {
        return (T)page.Controls.Find(name, true)[0];
    }

    private static string[] Cells(DataGridView grid)
    {
        // Flattens the grid row by row into begin and end pairs.
        return grid.Rows.Cast<DataGridViewRow>().SelectMany(r => new[] { (string)r.Cells[0].Value, (string)r.Cells[1].Value }).ToArray();
    }

    private static void Type(DataGridView grid, int row, int column, string text)
    {
        // Entering, editing and ending the edit raises the same events as typing, so the page's
        // validation runs.
        grid.CurrentCell = grid.Rows[row].Cells[column];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.EndEdit();
    }

    public void Dispose()
    {
        // Deregistering and clearing DisableAllControls keep this test's state out of the shared
        // service.
        if (page != null)
            page.DeRegisterPageToConfigService();
        cs.DisableAllControls = false;
        form.Dispose();
    }

    [Fact]
    public void ShowsTheRangesAddsUpTo14AndDeletes()
    {
        DataGridView grid = Show();
        Assert.Equal("Dispatch", Find<Label>("LBL_RXPrivatePage").Text);
        Assert.Equal(new[] { "100", "199", "300", "310" }, Cells(grid));

        Button add = Find<Button>("AddBtn_RxPrivateGrid");
        // Thirteen clicks on two rows would make 15 rows. The count stops at 14, so the last click
        // adds nothing, and each new row is empty.
        for (int i = 0; i < 13; i++)
            add.PerformClick();
        Assert.Equal(14, grid.Rows.Count);
        Assert.Equal(new[] { "", "" }, Cells(grid).Skip(26));

        grid.ClearSelection();
        grid.Rows[0].Selected = true;
        grid.Rows[2].Selected = true;
        // Deleting both selected rows leaves 12, and the old second row, 300–310, moves to the
        // top.
        Find<Button>("DeleteBtn_RxPrivateGrid").PerformClick();
        Assert.Equal(12, grid.Rows.Count);
        Assert.Equal(new[] { "300", "310" }, Cells(grid).Take(2));
    }

    [Fact]
    public void TypedValuesAreClampedAndABackwardRangeIsFlagged()
    {
        DataGridView grid = Show(GroupListTypeEnum.PRIVATE_HASH_TABLE);
        // On a PRIVATE_HASH_TABLE list typed values are held to 1–254, so 300 becomes 254 and 0
        // becomes 1. A begin above its end, 250 over 199, is kept as typed.
        Type(grid, 1, 1, "300");
        Type(grid, 1, 0, "0");
        Type(grid, 0, 0, "250");
        Assert.Equal(new[] { "250", "199", "1", "254" }, Cells(grid));
        // Moving to another row validates the row just left, which marks the backward range with
        // the resource message.
        grid.CurrentCell = grid.Rows[1].Cells[0];
        Assert.Equal(cs.RHandler.GetString("INVALIDPRIVATEMSG"), grid.Rows[0].ErrorText);
        // Checks that the message really exists and is not empty.
        Assert.NotEmpty(grid.Rows[0].ErrorText);

        // 12 to 199 is a forward range, so leaving the row clears the error.
        Type(grid, 0, 0, "12");
        grid.CurrentCell = grid.Rows[1].Cells[0];
        Assert.Equal("", grid.Rows[0].ErrorText);

        // Under a BOTH list the same 300 is kept, so the clamp depends on the list type.
        cs.GwCfgManager = Config(GroupListTypeEnum.BOTH, false);
        page.DeRegisterPageToConfigService();
        page.RegisterPageToConfigService();
        grid.Rows[0].Cells[1].Value = "";
        Type(grid, 0, 1, "300");
        Assert.Equal("300", grid.Rows[0].Cells[1].Value);
    }

    [Fact]
    public void ValidDataDropsEmptyRowsAndFailsAHalfFilledOne()
    {
        DataGridView grid = Show();
        // A fully empty row is dropped by ValidData and counts as no error.
        Find<Button>("AddBtn_RxPrivateGrid").PerformClick();
        List<string> errors = new List<string>();
        Assert.True(page.ValidData(errors));
        Assert.Equal(2, grid.Rows.Count);
        Assert.Empty(errors);

        Find<Button>("AddBtn_RxPrivateGrid").PerformClick();
        // A row with only a begin value fails validation with one page-level message.
        Type(grid, 2, 0, "5");
        Assert.False(page.ValidData(errors));
        Assert.Equal(new[] { cs.RHandler.GetString("INVALID_RX_PRIVATE_PAGE_MSG") }, errors);
        Assert.NotNull(errors[0]);
    }

    [Fact]
    public void RefreshDisablesTheRangesOfAWildcardListAndEverythingWhenAsked()
    {
        // A wildcard list disables the range grid and its buttons but leaves the title label
        // enabled.
        DataGridView grid = Show(wildcard: true);
        Assert.False(grid.Enabled);
        Assert.False(Find<Button>("AddBtn_RxPrivateGrid").Enabled);
        Assert.False(Find<Button>("DeleteBtn_RxPrivateGrid").Enabled);
        Assert.True(Find<Label>("LBL_RXPrivatePage").Enabled);

        // With DisableAllControls set, the next Refresh disables every control, the label and the
        // panel included.
        cs.DisableAllControls = true;
        page.Refresh();
        Assert.False(Find<Label>("LBL_RXPrivatePage").Enabled);
        Assert.False(Find<Panel>("CenterPanel").Enabled);
    }
}

public class PrivateListDataTests : IDisposable
{
    private ConfigService cs = ConfigService.GetConfigService();
    private List<RxPrivatePage> pages = new List<RxPrivatePage>();

    /// <summary>
    /// Registering with the service gives the page an RxPrivate loaded from the current
    /// GwCfgManager.
    /// </summary>
    private RxPrivate Register(string name)
    {
        RxPrivatePage page = new RxPrivatePage(name);
        page.RegisterPageToConfigService();
        pages.Add(page);
        return (RxPrivate)page.PageData;
    }

    public void Dispose()
    {
        foreach (RxPrivatePage page in pages)
            page.DeRegisterPageToConfigService();
    }

    [Fact]
    public void FirstOrderWritesValidRowsAndTheFirstWriteWins()
    {
        cs.GwCfgManager = new GwCfg();
        RxPrivate data = Register("Dispatch");
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("5", "9"));
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("", ""));
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("20", "10"));
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("30", ""));
        Assert.True(data.IsModified);

        // Of the four rows only 5–9 is written; the empty row, the backward 20–10 row and the
        // half-filled 30 row are left out.
        cs.GwCfgManager = new GwCfg();
        data.ToConfigurationMangerFirstOrder();
        RxPrivate second = new RxPrivate { PageName = "Dispatch" };
        second.RxPrivateCallRanges.Add(new RXPrivateCallRange("1", "2"));
        // A second writer for the same name, running after the first, leaves the first list in
        // place.
        second.ToConfigurationMangerFirstOrder();

        GroupListType written = cs.GwCfgManager.PrivateListDict["Dispatch"];
        Assert.Equal("Dispatch", written.Name);
        GroupRange range = Assert.Single(written.GroupRanges);
        Assert.Equal(new[] { 5, 9 }, new[] { range.GrpBegin, range.GrpEnd });
    }

    [Fact]
    public void RenameRefusesATakenNameAndCarriesTheRename()
    {
        GwCfg cfg = new GwCfg();
        cfg.PrivateListDict.Add("A", new GroupListType { Name = "A", GroupRanges = new List<GroupRange>() });
        cfg.PrivateListDict.Add("B", new GroupListType { Name = "B", GroupRanges = new List<GroupRange>() });
        cs.GwCfgManager = cfg;
        RxPrivate a = Register("A");
        Register("B");

        // Another registered page holds B, so the rename is refused and the name stays A.
        Assert.False(a.RenamePage("B"));
        Assert.Equal("A", a.PageName);

        // A free name is accepted, and the list moves in the configuration from key A to key C
        // with its Name updated.
        Assert.True(a.RenamePage("C"));
        Assert.Equal("C", a.PageName);
        Assert.False(cfg.PrivateListDict.ContainsKey("A"));
        Assert.Equal("C", cfg.PrivateListDict["C"].Name);
    }

    [Fact]
    public void LoadingAnUnknownNameThrows()
    {
        cs.GwCfgManager = new GwCfg();
        // With no lists at all, loading an unknown name yields no ranges instead of failing.
        Assert.Empty(Register("Any").RxPrivateCallRanges);

        cs.GwCfgManager.PrivateListDict.Add("A", new GroupListType { Name = "A", GroupRanges = new List<GroupRange>() });
        // Once lists exist, an unknown name throws Exception itself, since Assert.Throws checks
        // the exact type.
        Assert.Throws<Exception>(() => new RxPrivate { PageName = "Other" }.FromConfigurationManger());
    }

    [Fact]
    public void CapacityRangeAndPageNameByType()
    {
        RxPrivate data = new RxPrivate { PageName = "P" };
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("1", "254"));
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("", ""));
        // 1–254 fits and the empty row is ignored; an end of 255 falls outside the capacity range.
        Assert.True(data.IsInCapacityRange());
        data.RxPrivateCallRanges.Add(new RXPrivateCallRange("10", "255"));
        Assert.False(data.IsInCapacityRange());

        Assert.Equal("P", data.GetPageName(GroupListTypeEnum.BOTH));
        // A PRIVATE_HASH_TABLE list reports an empty page name, and a BOTH list reports its own.
        Assert.Equal("", data.GetPageName(GroupListTypeEnum.PRIVATE_HASH_TABLE));
    }
}

public class OtherPartsTests
{
    [Fact]
    public void HeaderPagesShowTheirTitlesAndRegisterUnderTheirKeys()
    {
        ConfigService cs = ConfigService.GetConfigService();
        LCPDomainHeadPage lcp = new LCPDomainHeadPage(cs.RHandler);
        RxPrivateHeadPage rx = new RxPrivateHeadPage(cs.RHandler);
        Assert.Equal("Linked Capacity Plus Link Establishment", lcp.Controls.Find("LBL_LCPDomainHeadPage", false)[0].Text);
        Assert.Equal("Private List", rx.Controls.Find("LBL_RXPrivateHeadpage", false)[0].Text);

        lcp.RegisterPageToConfigService();
        rx.RegisterPageToConfigService();
        Assert.Contains(lcp, cs.GetPages());
        // Deregistering needs the key each page was registered under.
        cs.DeregisterPage(lcp, "LCPDOMAINHEADPAGE");
        cs.DeregisterPage(rx, "RXPRIVATEHEADPAGE");
        Assert.DoesNotContain(lcp, cs.GetPages());
        Assert.DoesNotContain(rx, cs.GetPages());
    }

    [Fact]
    public void SelectDialogListsFilesAndOpensTheSelectedOne()
    {
        // On Unix, .NET takes ApplicationData from XDG_CONFIG_HOME, so this points the config
        // folder at a new temporary directory.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        string dir = ConfigService.getDefaultConfigDirectory();
        File.WriteAllText(Path.Combine(dir, "b.gwcfg"), "<GwCfg />");
        File.WriteAllText(Path.Combine(dir, "a.gwcfg"), "<GwCfg />");
        // This file holds one wildcard private list with no ranges.
        File.WriteAllText(Path.Combine(dir, "z.gwcfgx"), "<GwCfg><PrivateList Name=\"Z\" WildcardFlag=\"true\" SlotGroupListType=\"BOTH\" /></GwCfg>");
        ConfigService cs = ConfigService.GetConfigService();

        using (selectActiveConfigWindow window = new selectActiveConfigWindow(cs.RHandler))
        {
            ListBox list = (ListBox)window.Controls.Find("configListBox", true)[0];
            // The .gwcfgx file is listed before the .gwcfg files, which follow in name order.
            Assert.Equal(new[] { "z.gwcfgx", "a.gwcfg", "b.gwcfg" }, list.Items.Cast<string>());
            Assert.Equal(cs.RHandler.GetString("SELECT_CONFIGURATION"), window.Text);
            // The open handler is private, so the test reaches it by reflection and passes a null
            // sender.
            MethodInfo ok = typeof(selectActiveConfigWindow).GetMethod("open_button_Click", BindingFlags.NonPublic | BindingFlags.Instance);

            GwCfg before = cs.GwCfgManager;
            // With nothing selected, the dialog neither closes with OK nor changes the
            // configuration.
            ok.Invoke(window, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.None, window.DialogResult);
            Assert.Same(before, cs.GwCfgManager);

            list.SelectedIndex = 0;
            // Choosing the first entry opens z.gwcfgx, makes it the active file and loads its
            // list.
            ok.Invoke(window, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, window.DialogResult);
            Assert.Equal("z.gwcfgx", cs.GetActiveFile());
            Assert.True(cs.GwCfgManager.PrivateListDict["Z"].WildcardFlag);
        }
    }

    [Fact]
    public void SpinnerWrapsAtBothEndsAndShowsZeroText()
    {
        TextNumericUpDown spinner = new TextNumericUpDown { Minimum = 0, Maximum = 10, Value = 10 };
        // Up at the maximum wraps to the minimum, and down at the minimum wraps back to the
        // maximum.
        spinner.UpButton();
        Assert.Equal(0, spinner.Value);
        spinner.DownButton();
        Assert.Equal(10, spinner.Value);

        spinner.Increment = 4;
        spinner.Value = 9;
        // With a step of 4, 9 up gives 1 and 1 down gives 9 again.
        spinner.UpButton();
        Assert.Equal(1, spinner.Value);
        spinner.DownButton();
        Assert.Equal(9, spinner.Value);

        // ZeroText replaces the text only while the value is 0.
        spinner.ZeroText = "Off";
        Assert.Equal("9", spinner.Text);
        spinner.Value = 0;
        Assert.Equal("Off", spinner.Text);
    }

    [Fact]
    public void Fnv1aHashesStrings()
    {
        // Null hashes to 0; the other two values fix the results for the empty string and for "a".
        Assert.Equal(0u, Fnv1aStringHasher.ComputeStringHash(null));
        Assert.Equal(2166136261u, Fnv1aStringHasher.ComputeStringHash(""));
        Assert.Equal(0xE40C292Cu, Fnv1aStringHasher.ComputeStringHash("a"));
    }
}
