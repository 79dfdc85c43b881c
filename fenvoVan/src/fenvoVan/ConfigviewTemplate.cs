using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace fenvoVan
{
    /// <summary>
    /// The base of every configuration page.
    /// </summary>
    public class ConfigviewTemplate : UserControl
    {
        protected ResourceHandler resourceHandler;
        private string pageName;

        public ConfigviewTemplate()
        {
        }

        /// <summary>
        ///  Needed for creating a custom page programmatically.
        /// </summary>
        /// <param name="pgName">Page name</param>
        public ConfigviewTemplate(string pgName)
        {
            pageName = pgName;
            resourceHandler = ConfigService.GetConfigService().RHandler;
        }

        /// <summary>
        /// The name given to a page made by name; a page built from resources is named by its Name.
        /// </summary>
        public string PageName
        {
            get { return pageName != null ? pageName : Name; }
        }

        public PageDataModel PageData { get; set; }

        public void LoadFromResource()
        {
            LoadFromResource(this);
        }

        public void LoadFromResource(Control control)
        {
            string text = resourceHandler.GetString(control.Name);
            if (text != null)
                control.Text = text;
            foreach (Control child in control.Controls)
                LoadFromResource(child);
        }

        protected void ConfigviewTemplate_Click(object sender, EventArgs e)
        {
            // Taking the focus ends an edit in progress, which is then validated.
            this.Focus();
        }

        public virtual void RegisterPageToConfigService()
        {
        }

        public virtual void DeRegisterPageToConfigService()
        {
        }

        public virtual bool ValidData(List<string> errorList)
        {
            return true;
        }

        public void EnableAllControls(bool enable)
        {
            foreach (Control control in Controls)
                control.Enabled = enable;
        }
    }
}
