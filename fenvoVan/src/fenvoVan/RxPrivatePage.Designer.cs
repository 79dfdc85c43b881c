using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace fenvoVan

{

    partial class RxPrivatePage : ConfigviewTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Button AddBtn_RxPrivateGrid;
        private Button DeleteBtn_RxPrivateGrid;
        private DataGridView RXPrivateRange_Grid;
        private System.Windows.Forms.Label LBL_RXPrivatePage;
        private System.Windows.Forms.BindingSource rXPrivateCallRangeBindingSource;
        private System.Windows.Forms.Panel CenterPanel;
        private System.Windows.Forms.Label LBL_PrivateRange_Topic;
        private System.Windows.Forms.BindingSource rxPrivateFieldsBindingSource;
        private DataGridViewTextBoxColumn privateCallIDBeginDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn privateCallIDEndDataGridViewTextBoxColumn;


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
            this.components = new System.ComponentModel.Container();
            this.CenterPanel = new System.Windows.Forms.Panel();
            this.LBL_PrivateRange_Topic = new System.Windows.Forms.Label();
            this.RXPrivateRange_Grid = new System.Windows.Forms.DataGridView();
            this.rXPrivateCallRangeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.AddBtn_RxPrivateGrid = new System.Windows.Forms.Button();
            this.DeleteBtn_RxPrivateGrid = new System.Windows.Forms.Button();
            this.LBL_RXPrivatePage = new System.Windows.Forms.Label();
            this.rxPrivateFieldsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.privateCallIDBeginDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.privateCallIDEndDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CenterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RXPrivateRange_Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rXPrivateCallRangeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rxPrivateFieldsBindingSource)).BeginInit();
            this.SuspendLayout();
            //
            // CenterPanel
            //
            this.CenterPanel.AutoSize = true;
            this.CenterPanel.Controls.Add(this.LBL_PrivateRange_Topic);
            this.CenterPanel.Controls.Add(this.RXPrivateRange_Grid);
            this.CenterPanel.Controls.Add(this.AddBtn_RxPrivateGrid);
            this.CenterPanel.Controls.Add(this.DeleteBtn_RxPrivateGrid);
            this.CenterPanel.Location = new System.Drawing.Point(215, 49);
            this.CenterPanel.Margin = new System.Windows.Forms.Padding(4);
            this.CenterPanel.Name = "CenterPanel";
            this.CenterPanel.Size = new System.Drawing.Size(478, 355);
            this.CenterPanel.TabIndex = 0;
            //
            // LBL_PrivateRange_Topic
            //
            this.LBL_PrivateRange_Topic.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.LBL_PrivateRange_Topic.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.LBL_PrivateRange_Topic.ForeColor = System.Drawing.Color.White;
            this.LBL_PrivateRange_Topic.Location = new System.Drawing.Point(45, 45);
            this.LBL_PrivateRange_Topic.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LBL_PrivateRange_Topic.Name = "LBL_PrivateRange_Topic";
            this.LBL_PrivateRange_Topic.Size = new System.Drawing.Size(379, 32);
            this.LBL_PrivateRange_Topic.TabIndex = 1;
            this.LBL_PrivateRange_Topic.Text = " Private Call ID Ranges";
            this.LBL_PrivateRange_Topic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // RXPrivateRange_Grid
            //
            this.RXPrivateRange_Grid.AllowUserToResizeColumns = false;
            this.RXPrivateRange_Grid.AllowUserToResizeRows = false;
            this.RXPrivateRange_Grid.AutoGenerateColumns = false;
            this.RXPrivateRange_Grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.RXPrivateRange_Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RXPrivateRange_Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RXPrivateRange_Grid.Columns.AddRange(new DataGridViewColumn[] {
                this.privateCallIDBeginDataGridViewTextBoxColumn,
                this.privateCallIDEndDataGridViewTextBoxColumn});
            this.RXPrivateRange_Grid.DataSource = this.rXPrivateCallRangeBindingSource;
            this.RXPrivateRange_Grid.Location = new System.Drawing.Point(49, 135);
            this.RXPrivateRange_Grid.Margin = new System.Windows.Forms.Padding(4);
            this.RXPrivateRange_Grid.Name = "RXPrivateRange_Grid";
            this.RXPrivateRange_Grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.RXPrivateRange_Grid.Size = new System.Drawing.Size(379, 121);
            this.RXPrivateRange_Grid.TabIndex = 5;
            this.RXPrivateRange_Grid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.RXPrivateRange_Grid_CellValidating);
            this.RXPrivateRange_Grid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.RXPrivateRange_Grid_EditingControlShowing);
            this.RXPrivateRange_Grid.RowValidating += new DataGridViewCellCancelEventHandler(this.RXPrivateRange_Grid_RowValidating);
            this.RXPrivateRange_Grid.CellValidated += new DataGridViewCellEventHandler(this.RXPrivateRange_Grid_CellValidated);
            this.RXPrivateRange_Grid.CellEndEdit += new DataGridViewCellEventHandler(this.RXPrivateRange_Grid_CellEndEdit);
            this.RXPrivateRange_Grid.RowLeave += new DataGridViewCellEventHandler(this.RXPrivateRange_Grid_RowLeave);
            //
            // privateCallIDBeginDataGridViewTextBoxColumn
            //
            this.privateCallIDBeginDataGridViewTextBoxColumn.DataPropertyName = "CallIDBegin";
            this.privateCallIDBeginDataGridViewTextBoxColumn.HeaderText = "First Call ID";
            this.privateCallIDBeginDataGridViewTextBoxColumn.MaxInputLength = 8;
            this.privateCallIDBeginDataGridViewTextBoxColumn.Name = "privateCallIDBeginDataGridViewTextBoxColumn";
            this.privateCallIDBeginDataGridViewTextBoxColumn.Width = 130;
            //
            // privateCallIDEndDataGridViewTextBoxColumn
            //
            this.privateCallIDEndDataGridViewTextBoxColumn.DataPropertyName = "CallIDEnd";
            this.privateCallIDEndDataGridViewTextBoxColumn.HeaderText = "Last Call ID";
            this.privateCallIDEndDataGridViewTextBoxColumn.MaxInputLength = 8;
            this.privateCallIDEndDataGridViewTextBoxColumn.Name = "privateCallIDEndDataGridViewTextBoxColumn";
            this.privateCallIDEndDataGridViewTextBoxColumn.Width = 130;
            //
            // rXPrivateCallRangeBindingSource
            //
            this.rXPrivateCallRangeBindingSource.DataSource = typeof(RXPrivateCallRange);
            //
            // AddBtn_RxPrivateGrid
            //
            this.AddBtn_RxPrivateGrid.BackColor = System.Drawing.SystemColors.Control;
            this.AddBtn_RxPrivateGrid.Location = new System.Drawing.Point(137, 92);
            this.AddBtn_RxPrivateGrid.Margin = new System.Windows.Forms.Padding(4);
            this.AddBtn_RxPrivateGrid.Name = "AddBtn_RxPrivateGrid";
            this.AddBtn_RxPrivateGrid.Size = new System.Drawing.Size(94, 29);
            this.AddBtn_RxPrivateGrid.TabIndex = 3;
            this.AddBtn_RxPrivateGrid.Text = "Add";
            this.AddBtn_RxPrivateGrid.UseVisualStyleBackColor = false;
            this.AddBtn_RxPrivateGrid.Click += new System.EventHandler(this.AddBtn_RxPrivateGrid_Click);
            //
            // DeleteBtn_RxPrivateGrid
            //
            this.DeleteBtn_RxPrivateGrid.BackColor = System.Drawing.SystemColors.Control;
            this.DeleteBtn_RxPrivateGrid.Location = new System.Drawing.Point(249, 92);
            this.DeleteBtn_RxPrivateGrid.Margin = new System.Windows.Forms.Padding(4);
            this.DeleteBtn_RxPrivateGrid.Name = "DeleteBtn_RxPrivateGrid";
            this.DeleteBtn_RxPrivateGrid.Size = new System.Drawing.Size(94, 29);
            this.DeleteBtn_RxPrivateGrid.TabIndex = 4;
            this.DeleteBtn_RxPrivateGrid.Text = "Delete";
            this.DeleteBtn_RxPrivateGrid.UseVisualStyleBackColor = false;
            this.DeleteBtn_RxPrivateGrid.Click += new System.EventHandler(this.DeleteBtn_RxPrivateGrid_Click);
            //
            // LBL_RXPrivatePage
            //
            this.LBL_RXPrivatePage.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.LBL_RXPrivatePage.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_RXPrivatePage.Font = new System.Drawing.Font("Arial Black", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.LBL_RXPrivatePage.ForeColor = System.Drawing.Color.White;
            this.LBL_RXPrivatePage.Location = new System.Drawing.Point(0, 0);
            this.LBL_RXPrivatePage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LBL_RXPrivatePage.Name = "LBL_RXPrivatePage";
            this.LBL_RXPrivatePage.Size = new System.Drawing.Size(814, 40);
            this.LBL_RXPrivatePage.TabIndex = 1;
            this.LBL_RXPrivatePage.Text = "Private Call Range";
            this.LBL_RXPrivatePage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // rxPrivateFieldsBindingSource
            //
            this.rxPrivateFieldsBindingSource.DataSource = typeof(RxPrivatePage);
            //
            // RxPrivatePage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.CenterPanel);
            this.Controls.Add(this.LBL_RXPrivatePage);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "RxPrivatePage";
            this.Size = new System.Drawing.Size(814, 451);
            this.CenterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RXPrivateRange_Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rXPrivateCallRangeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rxPrivateFieldsBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }



        #endregion
    }
}
