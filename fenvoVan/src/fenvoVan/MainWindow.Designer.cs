namespace fenvoVan
{
    partial class MainWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl ConfigTabControl;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.Button SelectConfigBtn;
        private System.Windows.Forms.Button ApplyBtn;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ConfigTabControl = new System.Windows.Forms.TabControl();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.SelectConfigBtn = new System.Windows.Forms.Button();
            this.ApplyBtn = new System.Windows.Forms.Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfigTabControl
            // 
            this.ConfigTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigTabControl.Location = new System.Drawing.Point(0, 0);
            this.ConfigTabControl.Name = "ConfigTabControl";
            this.ConfigTabControl.SelectedIndex = 0;
            this.ConfigTabControl.Size = new System.Drawing.Size(860, 520);
            this.ConfigTabControl.TabIndex = 0;
            this.ConfigTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.ConfigTabControl_Selected);
            this.ConfigTabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.ConfigTabControl_Deselecting);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SelectConfigBtn);
            this.ButtonPanel.Controls.Add(this.ApplyBtn);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonPanel.Location = new System.Drawing.Point(0, 520);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(860, 40);
            this.ButtonPanel.TabIndex = 1;
            // 
            // SelectConfigBtn
            // 
            this.SelectConfigBtn.Location = new System.Drawing.Point(12, 8);
            this.SelectConfigBtn.Name = "SelectConfigBtn";
            this.SelectConfigBtn.Size = new System.Drawing.Size(140, 25);
            this.SelectConfigBtn.TabIndex = 0;
            this.SelectConfigBtn.Text = "Select Configuration";
            this.SelectConfigBtn.UseVisualStyleBackColor = true;
            this.SelectConfigBtn.Click += new System.EventHandler(this.SelectConfigBtn_Click);
            // 
            // ApplyBtn
            // 
            this.ApplyBtn.Location = new System.Drawing.Point(164, 8);
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.Size = new System.Drawing.Size(90, 25);
            this.ApplyBtn.TabIndex = 1;
            this.ApplyBtn.Text = "Apply";
            this.ApplyBtn.UseVisualStyleBackColor = true;
            this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 560);
            this.Controls.Add(this.ConfigTabControl);
            this.Controls.Add(this.ButtonPanel);
            this.Name = "MainWindow";
            this.Text = "Gateway Configuration";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
