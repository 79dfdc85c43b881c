using System.Windows.Forms;

namespace fenvoVan
{
    partial class LCPDomainHeadPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LBL_LCPDomainHeadPage;



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LBL_LCPDomainHeadPage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LBL_LCPDomainHeadPage
            // 
            this.LBL_LCPDomainHeadPage.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.LBL_LCPDomainHeadPage.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_LCPDomainHeadPage.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.LBL_LCPDomainHeadPage.Location = new System.Drawing.Point(0, 0);
            this.LBL_LCPDomainHeadPage.Name = "LBL_LCPDomainHeadPage";
            this.LBL_LCPDomainHeadPage.Size = new System.Drawing.Size(740, 32);            
            this.LBL_LCPDomainHeadPage.Text = "Linked Capacity Plus Link Establishment";
            this.LBL_LCPDomainHeadPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LCPDomainHeadPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.LBL_LCPDomainHeadPage);

            this.TabStop = false;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "LCPDomainHeadPage";
            this.Size = new System.Drawing.Size(740, 317);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
