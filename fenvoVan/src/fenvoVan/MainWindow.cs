/*
 * Runs the main window's page cycle. Load builds the tabs from the initial configuration. Shown
 * and the select button let the user pick a file, and an OK rebuilds the tabs. Apply validates
 * every page, writes all page data into a new configuration and rebuilds from it. Leaving a tab
 * whose data fails validation is refused with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace fenvoVan
{
    /// <summary>
    /// Shows a tab for each page of the active configuration.
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// The pages now shown, kept so a rebuild can deregister them first.
        /// </summary>
        private List<ConfigviewTemplate> pages = new List<ConfigviewTemplate>();

        public MainWindow()
        {
            InitializeComponent();
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            BuildPages();
        }

        private void MainWindow_Shown(object sender, EventArgs e)
        {
            SelectConfiguration();
        }

        private void SelectConfigBtn_Click(object sender, EventArgs e)
        {
            SelectConfiguration();
        }

        private void SelectConfiguration()
        {
            using (selectActiveConfigWindow window = new selectActiveConfigWindow(ConfigService.GetConfigService().RHandler))
            {
                if (window.ShowDialog(this) == DialogResult.OK)
                    BuildPages();
            }
        }

        private void BuildPages()
        {
            ConfigService cs = ConfigService.GetConfigService();
            // Old pages leave the service first, so a later write does not collect their data.
            foreach (ConfigviewTemplate page in pages)
                page.DeRegisterPageToConfigService();
            pages.Clear();
            // Disposing a tab page removes it from the collection, so index 0 holds the next one
            // until none are left.
            while (ConfigTabControl.TabPages.Count > 0)
                ConfigTabControl.TabPages[0].Dispose();

            // Tab order is the two head pages, then one page for each private list name in
            // GwCfgManager.
            pages.Add(new LCPDomainHeadPage(cs.RHandler));
            pages.Add(new RxPrivateHeadPage(cs.RHandler));
            foreach (string name in cs.GwCfgManager.PrivateListDict.Keys)
                pages.Add(new RxPrivatePage(name));
            foreach (ConfigviewTemplate page in pages)
            {
                // Registration attaches and loads the page's data before Refresh.
                page.RegisterPageToConfigService();
                page.Refresh();
                page.Dock = DockStyle.Fill;
                // The label at the top of a page holds its title.
                TabPage tab = new TabPage(page.Controls.OfType<Label>().First().Text);
                tab.Controls.Add(page);
                ConfigTabControl.TabPages.Add(tab);
            }
        }

        private void ConfigTabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage != null)
                e.TabPage.Controls[0].Refresh();
        }

        private void ConfigTabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            List<string> errorList = new List<string>();
            // Controls[0] is the page that BuildPages placed in the tab.
            if (e.TabPage != null && !((ConfigviewTemplate)e.TabPage.Controls[0]).ValidData(errorList))
            {
                MessageBox.Show(this, string.Join(Environment.NewLine, errorList), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            List<string> errorList = new List<string>();
            bool valid = true;
            foreach (ConfigviewTemplate page in pages)
                valid &= page.ValidData(errorList);
            if (valid)
            {
                ConfigService.GetConfigService().WritePagesToConfiguration();
                // The rebuild shows tabs for the lists in the configuration just written.
                BuildPages();
            }
            else
            {
                MessageBox.Show(this, string.Join(Environment.NewLine, errorList), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
