using System;
using System.IO;
using System.Windows.Forms;

namespace fenvoVan
{
    partial class selectActiveConfigWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button openButton;
        private System.Windows.Forms.ListBox configListBox;
        private System.Windows.Forms.Button cancelbutton;

        private System.Windows.Forms.GroupBox groupBox1;
        private ResourceHandler rHandler;

        public selectActiveConfigWindow(ResourceHandler rHandler)
        {            
            InitializeComponent();
            this.rHandler = rHandler;
            this.Text = rHandler.GetString("SELECT_CONFIGURATION");
            this.groupBox1.Text = rHandler.GetString("SELECT_CONFIGURATION");
            this.openButton.Text = rHandler.GetString("OK");
            this.cancelbutton.Text = rHandler.GetString("CANCEL");

            int itemHeight = DPI.DPISize(configListBox, configListBox.ItemHeight,true); 
            configListBox.ItemHeight = itemHeight;

           PopulateConfigList();

            configListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.configListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            
        }

        private void PopulateConfigList() {
            ConfigService cs = ConfigService.GetConfigService();
            System.Collections.Generic.List<string> xmlCfgFiles = cs.GetConfigFiles("*.gwcfg");
            System.Collections.Generic.List<string> extendedCfgFiles = cs.GetConfigFiles("*.gwcfgx");

            this.configListBox.Items.Clear();
            foreach (string file in extendedCfgFiles)
            {
                this.configListBox.Items.Add(file);
            }
            foreach (string file in xmlCfgFiles)
            {
                this.configListBox.Items.Add(file);
            }

        }

        private void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                e.DrawBackground();
                System.Drawing.Brush brush = System.Drawing.SystemBrushes.ControlText;
                System.Drawing.Font font = e.Font;

                string activeFileName = ConfigService.GetConfigService().GetActiveFile();

                if (configListBox.Items[e.Index].ToString() == activeFileName)
                {
                    if ((System.Windows.Forms.DrawItemState.Selected & e.State) > 0)
                    {
                        brush = System.Drawing.Brushes.White;
                    }
                    font = new System.Drawing.Font(font.FontFamily,
                                                   font.Size,
                                                   System.Drawing.FontStyle.Bold);
                }
                else
                {
                    if ((System.Windows.Forms.DrawItemState.Selected & e.State) > 0)
                    {
                        brush = System.Drawing.SystemBrushes.HighlightText;
                    }
                }
                e.Graphics.DrawString(this.configListBox.Items[e.Index].ToString(),
                        font,
                        brush,
                        e.Bounds);
                if (font != e.Font)
                {
                    font.Dispose();
                }
                
            }
        }
        private void open_button_Click(object sender, System.EventArgs e)
        {
            if (this.configListBox.SelectedItem != null)
            {
                ConfigService.GetConfigService().SetConfigurationName(this.configListBox.SelectedItem.ToString());
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void cancelbutton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void configListBox_Click(object sender, System.EventArgs e)
        {
            if (configListBox.SelectedItem != null)
            {
                openButton.Enabled = true;
            }
        }

        private void configListBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete && this.configListBox.SelectedItem != null)
            {
                string message = rHandler.GetString("SURE_TO_DELETE");
                string caption = rHandler.GetString("CONFIRM_DELETE");
                var result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if(result == System.Windows.Forms.DialogResult.Yes) {
                    ConfigService cs = ConfigService.GetConfigService();
                    string activeFile = cs.GetActiveFile();
                    if (configListBox.SelectedItem.ToString() != activeFile)
                    {
                        File.Delete(Path.Combine(ConfigService.getDefaultConfigDirectory(), configListBox.SelectedItem.ToString()));
                        PopulateConfigList();
                    }
                    else {
                        MessageBox.Show(rHandler.GetString("ACTIVE_FILE_DELETE"), 
                            rHandler.GetString("ACTIVE_FILE"),
                            MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    }
                }
                e.Handled = true;
            }
        }



        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(selectActiveConfigWindow));
            this.openButton = new System.Windows.Forms.Button();
            this.configListBox = new System.Windows.Forms.ListBox();
            this.cancelbutton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openButton
            // 
            this.openButton.Enabled = false;
            this.openButton.Location = new System.Drawing.Point(64, 168);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(75, 22);
            this.openButton.TabIndex = 2;
            this.openButton.Text = "OK";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.open_button_Click);
            // 
            // configListBox
            // 
            this.configListBox.FormattingEnabled = true;
            this.configListBox.Items.AddRange(new object[] {
            " "});
            this.configListBox.Location = new System.Drawing.Point(24, 28);
            this.configListBox.Name = "configListBox";
            this.configListBox.Size = new System.Drawing.Size(262, 108);
            this.configListBox.TabIndex = 4;
            this.configListBox.Click += new System.EventHandler(this.configListBox_Click);
            this.configListBox.DoubleClick += new System.EventHandler(this.open_button_Click);
            this.configListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.configListBox_KeyDown);
            // 
            // cancelbutton
            // 
            this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelbutton.Location = new System.Drawing.Point(162, 168);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(75, 22);
            this.cancelbutton.TabIndex = 3;
            this.cancelbutton.Text = "Cancel";
            this.cancelbutton.UseVisualStyleBackColor = true;
            this.cancelbutton.Click += new System.EventHandler(this.cancelbutton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cancelbutton);
            this.groupBox1.Controls.Add(this.configListBox);
            this.groupBox1.Controls.Add(this.openButton);
            this.groupBox1.Location = new System.Drawing.Point(22, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(301, 207);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Configuration";
            // 
            // selectActiveConfigWindow
            // 
            this.AcceptButton = this.openButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelbutton;
            this.ClientSize = new System.Drawing.Size(352, 240);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "selectActiveConfigWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Configuration";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
