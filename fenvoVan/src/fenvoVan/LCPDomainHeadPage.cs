using System.ComponentModel.Design;
using System.Windows.Forms;
using Garlevik;
using System.Data.OleDb;

namespace fenvoVan
{
    /// <summary>
    /// This Page is for creating LCP Link Establishment Page.
    /// </summary>
    public partial class LCPDomainHeadPage : ConfigviewTemplate
    {
        public LCPDomainHeadPage(ResourceHandler rh)
        {
            
            InitializeComponent();

            resourceHandler = rh;
            // resourceHandler must be set before LoadFromResource.
            this.LoadFromResource();
        }

        /// <summary>
        ///  Needed for creating a custom page programmatically.
        /// </summary>
        /// <param name="pgName">Page name</param>        
        public LCPDomainHeadPage(string pgName) : base(pgName)
        {            
            InitializeComponent();
            
            // Fill docking applies only to pages built by name; the resource-based constructor
            // leaves the dock as the designer set it.
            this.Dock = DockStyle.Fill;
        }

        public override void RegisterPageToConfigService()
        {
            // Registration only; this header page binds no page data.
            ConfigService.GetConfigService().RegisterPage(this, "LCPDOMAINHEADPAGE");
        }
    }
}
