/*
 * A configuration page that shows only a "Private List" header label docked at the top, and
 * registers itself with the config service under a fixed key.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fenvoVan
{
  public class RxPrivateHeadPage : ConfigviewTemplate
  {
    private IContainer components;
    private Label LBL_RXPrivateHeadpage;

    public RxPrivateHeadPage(ResourceHandler rh)
    {
      this.InitializeComponent();
      this.resourceHandler = rh;
      this.LoadFromResource();
    }

    public RxPrivateHeadPage(string pgName)
      : base(pgName)
    {
      this.InitializeComponent();
      // Only this constructor fills the parent; the resource constructor leaves Dock at its
      // default.
      this.Dock = DockStyle.Fill;
    }

    public override void RegisterPageToConfigService()
    {
      // The key is a constant, so every instance registers under the same name.
      ConfigService.GetConfigService().RegisterPage(this, "RXPRIVATEHEADPAGE");
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.LBL_RXPrivateHeadpage = new Label();
      this.SuspendLayout();
      this.LBL_RXPrivateHeadpage.BackColor = SystemColors.GradientActiveCaption;
      this.LBL_RXPrivateHeadpage.Dock = DockStyle.Top;
      this.LBL_RXPrivateHeadpage.Font = new Font("Arial Black", 11f, FontStyle.Bold);
      this.LBL_RXPrivateHeadpage.ForeColor = Color.White;
      this.LBL_RXPrivateHeadpage.Location = new Point(0, 0);
      this.LBL_RXPrivateHeadpage.Name = "LBL_RXPrivateHeadpage";
      this.LBL_RXPrivateHeadpage.Size = new Size(588, 32);
      this.LBL_RXPrivateHeadpage.Text = "Private List";
      this.LBL_RXPrivateHeadpage.TextAlign = ContentAlignment.MiddleCenter;
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.BackColor = SystemColors.Window;
      this.Controls.Add(this.LBL_RXPrivateHeadpage);
      this.TabStop = false;
      this.Name = "RXPrivateHeadPage";
      this.Size = new Size(588, 252);
      this.ResumeLayout(false);
    }
  }
}
