/*
 * Edits the list of private call ID ranges, each a first and last call ID, in a grid bound to the
 * page's RxPrivate data. RegisterPageToConfigService must run before the buttons, validation or
 * Refresh are used, because it is the only place that sets the data object and binds the grid to
 * its RxPrivateCallRanges collection. While a cell is edited, key presses are limited to digits
 * and backspace, and CellValidating clamps each value to a range that depends on the list type.
 * RowValidating then checks that the first ID is not above the last, and writes an error onto the
 * row if it is.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Garlevik;
using System.Data.OleDb;

namespace fenvoVan

{
    public partial class RxPrivatePage : ConfigviewTemplate
    {
        /// <summary>
        /// Set only in RegisterPageToConfigService from PageData, so it stays null until the page
        /// is registered.
        /// </summary>
        private RxPrivate data;
        /// <summary>
        /// Holds the value of the cell that last passed CellValidated, so that CellEndEdit can
        /// write it back.
        /// </summary>
        private object validatedValue;

        public RxPrivatePage(ResourceHandler rh)
        {

            InitializeComponent();

            resourceHandler = rh;
            Init();
            this.LoadFromResource(this);
            this.Click += new EventHandler(ConfigviewTemplate_Click);

            this.RXPrivateRange_Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.RXPrivateRange_Grid.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        private void Init()
        {
        }

        /// <summary>
        ///  Needed for creating a custom page programmatically.
        /// </summary>
        /// <param name="pgName">Page name</param>        
        public RxPrivatePage(string pgName)
            : base(pgName)
        {

            InitializeComponent();
        }

        private void BindData()
        {
            // Binds the grid straight to the data's collection, replacing the designer's binding
            // source as the data source.
            RXPrivateRange_Grid.DataSource = data.RxPrivateCallRanges;
        }

        private void AddBtn_RxPrivateGrid_Click(object sender, System.EventArgs e)
        {
            // Adds a row to the data only; the grid shows it through the collection bound in
            // BindData.
            data.AddNext();
        }

        private void DeleteBtn_RxPrivateGrid_Click(object sender, System.EventArgs e)
        {
            if (RXPrivateRange_Grid.SelectedRows.Count > 0)
            {
                // Unhooked so that the range check does not run while rows are removed and the
                // current row moves; it is hooked back on at the end.
                RXPrivateRange_Grid.RowValidating -= RXPrivateRange_Grid_RowValidating;
                foreach (DataGridViewRow row in RXPrivateRange_Grid.SelectedRows)
                {
                    // Each pass deletes the row at the index of the first entry in SelectedRows,
                    // not the row held by the loop variable.
                    data.DeleteRow(RXPrivateRange_Grid.SelectedRows[0].Index);
                }
                if(RXPrivateRange_Grid.CurrentRow != null)
                {
                    RXPrivateRange_Grid.CurrentRow.Selected = true;
                }
                RXPrivateRange_Grid.RowValidating += RXPrivateRange_Grid_RowValidating;
            }
        }

        public override void RegisterPageToConfigService()
        {
            ConfigService.GetConfigService().RegisterPage(this, "RX_PRIVATE_LIST");
            // PageData must be an RxPrivate, and it has to be assigned before BindData reads
            // data.RxPrivateCallRanges.
            this.data = (RxPrivate)PageData;
            BindData();

            this.rxPrivateFieldsBindingSource.DataSource = this.data;
        }

        public override void DeRegisterPageToConfigService()
        {
            ConfigService.GetConfigService().DeregisterPage(this, "RX_PRIVATE_LIST");
        }

        private int GetMaxCallID()
        {
            int maxID = 16776415;
            // A private hash table list caps IDs at 254; every other list type gets the larger
            // cap.
            if(data.ListType == GroupListTypeEnum.PRIVATE_HASH_TABLE)
            {
                maxID = 254;
            }
            return maxID; 
        }

        private void RXPrivateRange_Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //All values are ints.
            int valueInt;
            // Text that does not parse, such as an empty cell, clears the cell to an empty string.
            // Values below 1 become 1 and values above the cap become the cap: for example, 0
            // becomes 1, and 300 in a hash table list becomes 254. The editing control's text is
            // updated too, so the visible text matches the clamped value.
            if (int.TryParse(e.FormattedValue.ToString(), out valueInt))
            {
                if (valueInt < 1)
                {
                    valueInt = 1;
                    RXPrivateRange_Grid.EditingControl.Text = valueInt.ToString();
                }
                if (valueInt > GetMaxCallID())
                {
                    valueInt = GetMaxCallID();
                    RXPrivateRange_Grid.EditingControl.Text = valueInt.ToString();
                }
                RXPrivateRange_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = valueInt.ToString();
            }
            else
            {
                RXPrivateRange_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
            }
        }

        private void RXPrivateRange_Grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            validatedValue = RXPrivateRange_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        private void RXPrivateRange_Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's grid commits the edited text after CellValidating, over the value set there.
            RXPrivateRange_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = validatedValue;
        }

        /// <summary>
        /// The index check skips a row index past the end of the grid, such as one for a row that
        /// was just removed.
        /// </summary>
        private void RXPrivateRange_Grid_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's grid raises RowLeave where RowValidating is due, but never RowValidating.
            if (e.RowIndex < RXPrivateRange_Grid.Rows.Count)
                RXPrivateRange_Grid_RowValidating(sender, new DataGridViewCellCancelEventArgs(e.ColumnIndex, e.RowIndex));
        }

        private void RXPrivateRange_Grid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = RXPrivateRange_Grid.Rows[e.RowIndex];
            DataGridViewCell beginCell = row.Cells[RXPrivateRange_Grid.Columns["privateCallIDBeginDataGridViewTextBoxColumn"].Index];
            DataGridViewCell endCell = row.Cells[RXPrivateRange_Grid.Columns["privateCallIDEndDataGridViewTextBoxColumn"].Index];
            bool showError = false;
            // A row whose two cells are both null, such as a fresh empty row, gets no check and
            // keeps its current error text.
            if(beginCell.Value == null && endCell.Value == null )
            {
                return;
            }
            int valueInt;
            bool beginIsValid = int.TryParse(beginCell.Value.ToString(), out valueInt);
            int endValueInt;
            bool endIsValid = int.TryParse(endCell.Value.ToString(), out endValueInt);
            // An error is set when both cells parse and begin is greater than end (10 and 5), or
            // when only one side parses (5 and empty). When neither side parses, or begin is less
            // than or equal to end (5 and 10), the error text is cleared.
            if (beginIsValid)
            {
                if (endIsValid)
                {
                    if (valueInt > endValueInt)
                        showError = true;
                }
                else
                {
                    showError = true;
                }
            }
            else if (endIsValid)
            {
                showError = true;
            }
            if (showError)
            {
                // The message comes from the resource handler under this key, and is shown as the
                // row's error text; the edit is not cancelled.
                string errString = resourceHandler.GetString("INVALIDPRIVATEMSG");
                row.ErrorText = errString;
            }
            else
            {
                row.ErrorText = string.Empty;
            }
        }

        public override bool ValidData(List<string> errorList)
        {
            // Page validity is decided by the data object, not by the ErrorText set on grid rows.
            return data.IsValidated(errorList);
        }

        private void RXPrivateRange_Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            //remove old Handlers and add new ones.
            RXPrivateRange_Grid.EditingControl.KeyPress -= new KeyPressEventHandler(EditingControl_KeyPress);
            // Removing the handler before adding it keeps one copy of it on an editing control
            // that the grid shows again.
            RXPrivateRange_Grid.EditingControl.KeyPress += new KeyPressEventHandler(EditingControl_KeyPress);
        }

        /// <summary>
        /// Intercept key presses and only allow digits to enter the text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditingControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The e.KeyChar == 8 allows entry of the backspace key
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                // Marking the key handled stops it reaching the text box, so only digits and
                // backspace can be typed.
                e.Handled = true;   // will chew up all other characters
            }
        }


        public override void Refresh()
        {
            LBL_RXPrivatePage.Text = base.PageData.PageName;
            // When all private calls are enabled, the grid and both buttons are disabled, and the
            // range list cannot be edited.
            if (data.AllPrivateEnabled)
            {
                RXPrivateRange_Grid.Enabled = false;
                AddBtn_RxPrivateGrid.Enabled = false;
                DeleteBtn_RxPrivateGrid.Enabled = false;
            }
            else
            {
                RXPrivateRange_Grid.Enabled = true;
                AddBtn_RxPrivateGrid.Enabled = true;
                DeleteBtn_RxPrivateGrid.Enabled = true;
            }
            // This runs after the per-page enabling, so a global disable overrides the state set
            // above.
            if (ConfigService.GetConfigService().DisableAllControls)
            {
                EnableAllControls(false);
            }
            base.Refresh();
            //Need to clear the grid selection because it was highlighting the trailing row after locking/unlocking the config.
            RXPrivateRange_Grid.RowValidating -= RXPrivateRange_Grid_RowValidating;
            RXPrivateRange_Grid.ClearSelection();
            RXPrivateRange_Grid.CurrentCell = null;
            RXPrivateRange_Grid.RowValidating += RXPrivateRange_Grid_RowValidating;
        }

        private void Private_List_Type_Validating(object sender, CancelEventArgs e)
        {

        }
    }
}
