/*
 * Shows the users held by the import manager in an editable grid as one wizard sheet, and writes
 * the edited numbers back before import. onShow sets up the host's buttons, binds the grid to
 * NewUserList and fills the unbound number and mailbox cells by calling the RowsAdded handler. The
 * number columns have no DataPropertyName, so their values come from importManager.getUserNumbers,
 * looked up by user name, and GetNumberChanges copies them back when Import is pressed. Renaming a
 * user in the Name column calls renameUser so that the name-keyed data follows the user. onNext
 * accepts only when every named row has an internal number, and onPrevious clears the new users
 * unless that check has already passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using System.Xml.Serialization;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Form to View/Edit the selected users for import
    /// </summary>
    public class UserSelectForm : Form, IWizzardSheet
    {
        /// <summary>
        /// Host wizard whose buttons, header text and size this sheet sets.
        /// </summary>
        private IWizzard wizzard;
        /// <summary>
        /// Holds the bound user list and the per-name numbers and mailbox lookups that the grid
        /// reads and writes.
        /// </summary>
        private UserImportManager importManager;
        /// <summary>
        /// Set by onNext once the internal-number check accepts the import, and never reset in
        /// this class, so it stays true for the life of the form.
        /// </summary>
        private bool nextPressed = false;

        /// <summary>
        /// Container for the designer components, disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        private DataGridView dataGridViewUserEdit;
        private BindingSource userPrimaryCollectionBindingSource;
        /// <summary>
        /// Value list for LocationIDCol; valueListBindingSource1 feeds ProfileIDCol.
        /// </summary>
        private BindingSource valueListBindingSource;
        private BindingSource valueListBindingSource1;
        private Label label1;
        private BindingNavigator bindingNavigator1;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorDeleteItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private BindingSource valueListbindingSourceFeatureProfileIDs;
        private DataGridViewTextBoxColumn NameCol;
        /// <summary>
        /// This column and the three after it have no DataPropertyName, so they are unbound and get
        /// their values only from dataGridView1_RowsAdded.
        /// </summary>
        private DataGridViewTextBoxColumn PublicNumberCol;
        private DataGridViewTextBoxColumn InternalNumberCol;
        private DataGridViewTextBoxColumn PublicFaxNumberCol;
        private DataGridViewTextBoxColumn InternalFaxNumberCol;
        private DataGridViewTextBoxColumn NumberMobilePhone;
        private DataGridViewTextBoxColumn commentDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn LocationIDCol;
        private DataGridViewComboBoxColumn ProfileIDCol;
        private DataGridViewComboBoxColumn ColumnFeatureProfileID;
        private DataGridViewTextBoxColumn lanPhonePinDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn SIPLoginAllowed;
        private DataGridViewTextBoxColumn SIPUserID;
        private DataGridViewTextBoxColumn SIPUserName;
        private DataGridViewTextBoxColumn eMailAddrDataGridViewTextBoxColumn;
        /// <summary>
        /// Bound to ExchangeMailbox, but dataGridView1_RowsAdded overwrites each named row with the
        /// key from calendarAccessMailboxes.
        /// </summary>
        private DataGridViewTextBoxColumn CalendarAccessMailboxCol;

        /// <summary>
        /// Records the host size each time this sheet is hidden.
        /// </summary>
        private Size m_lastSize = new Size(0, 0);

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="wizzard">Containing wizzard</param>
        /// <param name="importManager">Import manager</param>
        public UserSelectForm(IWizzard wizzard, UserImportManager importManager)
        {
            // Must run before the fields are assigned, because it creates the grid and wires the
            // event handlers that use them.
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
        }



        #region IWizzardSheet Member

        /// <summary>
        /// Eventhandler: Called when the sheetform is displayed
        /// </summary>
        public void onShow()
        {
            wizzard.SetMaxSize(false);
            wizzard.SheetHeader = Properties.Resources.SheetHeader_EditUserList;
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Properties.Resources.Cancel;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = true;
            wizzard.previousEnabled = true;
            wizzard.nextText = "&Import";

            // The grid is rebound to NewUserList on every show, and Refresh rebuilds the rows from
            // the current contents of the list.
            userPrimaryCollectionBindingSource.DataSource = importManager.NewUserList;
            userPrimaryCollectionBindingSource.CurrencyManager.Refresh();
            // Mono rebuilds the rows of a later visit here without RowsAdded or DataBindingComplete.
            dataGridView1_RowsAdded(dataGridViewUserEdit, new DataGridViewRowsAddedEventArgs(0, dataGridViewUserEdit.Rows.Count));

                       
            // The column names given as strings must match the Name values set in
            // InitializeComponent, or the lists are not loaded into the right combo column.
            FormHelper.setValueList(importManager.Locations, dataGridViewUserEdit, "LocationIDCol", false);
            FormHelper.setValueList(importManager.Profiles, dataGridViewUserEdit, "ProfileIDCol", false);
            FormHelper.setValueList(importManager.FeatureProfiles, dataGridViewUserEdit, "ColumnFeatureProfileID", false);
            dataGridViewUserEdit.Update();

            //import was completed
            if (importManager.SuccessfullyImportedUserEntries.Count > 0)
            {
                // If some entries have already been imported, the button reads Close, but the
                // result stays DialogResult.Cancel.
                wizzard.closeText = Properties.Resources.Close;
            }
        }

        /// <summary>
        /// Eventhandler: Called when the sheetform is disappears
        /// </summary>
        public void onHide()
        {
            m_lastSize = wizzard.GetSize();
        }

        /// <summary>
        /// Eventhandler: Called when the "finish"-button is pressed
        /// </summary>
        public void onFinish()
        {
            // finishEnabled is set false in onShow, and this sheet leaves Finish to the host.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Eventhandler: Called when the "previous"-button is pressed
        /// </summary>
        /// <param name="offset">Offset to the requested sheet</param>
        public void onPrevious(out int offset)
        {
            // Clears the Import label set in onShow before the sheet is left.
            wizzard.nextText = null;

            // Once an import has passed the check, going back keeps the user list; only before
            // that is it cleared below.
            if (nextPressed)
            {
                offset = 1;
                return;
            }
            
            offset = 1; //one more
            
            // reset import list
            this.importManager.clearNewUsers();
        }

        /// <summary>
        /// Eventhandler: Called when the "next"-button is pressed
        /// </summary>
        /// <param name="offset">Offset to the requested sheet</param>
        /// <returns>True if the request is acceptable</returns>
        public bool onNext(out int offset)
        {
            // Clears the Import label; the offset is set before the check so it is assigned on
            // both return paths.
            wizzard.nextText = null;
            offset = 1; //next sheetform

            // Runs on every Import press. A false return keeps the user on this sheet with the
            // edited numbers already written back, and does not count as pressed.
            if (!GetNumberChanges())
            {
                return false;
            }
            nextPressed = true;
            return true;
        }

        /// <summary>
        /// Eventhandler: Called when the "Cancel"-button is pressed
        /// </summary>
        public void onCancel()
        {
        }
        #endregion

        #region IWizzardSheet Member

        public Form Form
        {
            get
            {
                return this;
            }
        }

        #endregion

        /// <summary>
        /// Eventhandler: Is called when rows are added to the grid
        /// </summary>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Visits the e.RowCount rows that start at e.RowIndex. For example, RowIndex 2 with
            // RowCount 3 visits rows 2, 3 and 4, and the calls from onShow and DataBindingComplete
            // cover the whole grid.
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
            {
                DataGridViewRow row = dataGridViewUserEdit.Rows[i];
                // Rows with no name are skipped, so their number and mailbox cells stay as they
                // are.
                if (row.Cells["NameCol"].Value != null)
                {
                    string name = (string)row.Cells["NameCol"].Value;

                    // Numbers are looked up by the name in the cell, so the lookup depends on
                    // renameUser having run after any edit to the name.
                    UserNumbers userNumbers = importManager.getUserNumbers(row.Cells["NameCol"].Value.ToString());

                    //Set the external numbers only if needed or from import
                    if (importManager.ImportSource == UserImportManager.ImportSources.Test)
                    {
                        // Public numbers are written only if the Test template generates them or
                        // the Directory template imports them. Any other source always gets
                        // them. The internal number is written in every case.
                        if (importManager.UserGenerationTemplate.GenerateNumber == true)
                        {
                            row.Cells["PublicNumberCol"].Value = userNumbers.PublicNumber;
                        }
                    }
                    else if (importManager.ImportSource == UserImportManager.ImportSources.Directory)
                    {
                        if (importManager.UserDirectoryImportTemplate.importPublicNumber == true)
                        {
                            row.Cells["PublicNumberCol"].Value = userNumbers.PublicNumber;
                        }
                    }
                    else
                    {
                        row.Cells["PublicNumberCol"].Value = userNumbers.PublicNumber;
                    }
                    row.Cells["InternalNumberCol"].Value = userNumbers.InternalNumber;
                    if (importManager.ImportSource == UserImportManager.ImportSources.Test)
                    {
                        if (importManager.UserGenerationTemplate.GenerateFaxNumber == true)
                        {
                            row.Cells["PublicFaxNumberCol"].Value = userNumbers.PublicFaxNumber;
                        }
                    }
                    else if (importManager.ImportSource == UserImportManager.ImportSources.Directory)
                    {
                        if (importManager.UserDirectoryImportTemplate.importFaxNumber == true)
                        {
                            row.Cells["PublicFaxNumberCol"].Value = userNumbers.PublicFaxNumber;
                        }
                    }
                    else
                    {
                        row.Cells["PublicFaxNumberCol"].Value = userNumbers.PublicFaxNumber;
                    }
                    row.Cells["InternalFaxNumberCol"].Value = userNumbers.InternalFaxNumber;

                    // now mark the calendar access mailbox
                    KeyValuePair<string, bool> pair = importManager.calendarAccessMailboxes[name];
                    row.Cells["CalendarAccessMailboxCol"].Value = pair.Key;
                    // default background
                    row.Cells["CalendarAccessMailboxCol"].Style.BackColor = Color.White;
                    // An empty key leaves the cell white with no validity tooltip.
                    if (!String.IsNullOrEmpty(pair.Key))
                    {
                        if (pair.Value == true)
                        {
                            // set green background, because we found the mailbox for calendar access
                            row.Cells["CalendarAccessMailboxCol"].Style.BackColor = Color.Green;
                            row.Cells["CalendarAccessMailboxCol"].ToolTipText = "The mailbox for calendar access is valid";
                        }
                        else
                        {
                            // set red background, because we found no valid mailbox for calendar access
                            row.Cells["CalendarAccessMailboxCol"].Style.BackColor = Color.Red;
                            row.Cells["CalendarAccessMailboxCol"].ToolTipText = "The mailbox for calendar access is invalid";
                        }
                    }
                }
            }
            // Repaints the grid so the values written above show at once.
            dataGridViewUserEdit.Update();
        }

        /// <summary>
        /// Takes the edited numbers from the grid and checks that every user has an internal number
        /// </summary>
        /// <returns>True if every user has an internal number</returns>
        private bool GetNumberChanges()
        {
            bool nameWithoutInternalNumber = false;
            // The loop does not stop at the first missing number, so every named row writes its
            // numbers back before the result is decided.
            foreach (DataGridViewRow row in dataGridViewUserEdit.Rows)
            {
                if (row.Cells["NameCol"].Value != null)
                {
                    UserNumbers userNumbers = importManager.getUserNumbers(row.Cells["NameCol"].Value.ToString());
                    // A null cell becomes an empty string, and a cell whose value is not a string
                    // gives null through the as cast.
                    userNumbers.PublicNumber = (row.Cells["PublicNumberCol"].Value ?? "") as string;
                    userNumbers.InternalNumber = (row.Cells["InternalNumberCol"].Value ?? "") as string;
                    userNumbers.PublicFaxNumber = (row.Cells["PublicFaxNumberCol"].Value ?? "") as string;
                    userNumbers.InternalFaxNumber = (row.Cells["InternalFaxNumberCol"].Value ?? "") as string;

                    //we need an internal number for every user or the login won't be possible later
                    if ((row.Cells["InternalNumberCol"].Value == null) || (String.IsNullOrEmpty(row.Cells["InternalNumberCol"].Value.ToString())))
                    {
                        nameWithoutInternalNumber = true;
                    }
                }
            }

            if (nameWithoutInternalNumber)
            {
                MessageBox.Show("Cannot import users without internal number. Please set the internal number or delete the user(s).", "User Import Error");
                // The user stays on this sheet to fill in the number or delete the row.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Eventhandler: Marks the changed cell if a required field is empty
        /// </summary>
        private void dataGridViewUserEdit_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn column = dataGridViewUserEdit.Columns[e.ColumnIndex];

            // Only the Name and Internal Number columns are required, so only those two are
            // coloured.
            if ((column.Name.Equals("InternalNumberCol") == true) || (column.Name.Equals("NameCol")))
            {
                DataGridViewCell cell = dataGridViewUserEdit.Rows[e.RowIndex].Cells[e.ColumnIndex];

                if ((cell.Value == null) || (String.IsNullOrEmpty(cell.Value.ToString())))
                {
                    // Red with a tooltip marks a required field that has been cleared.
                    cell.Style.BackColor = Color.Red;
                    cell.ToolTipText = "Field is required";
                }
                else
                {
                    // A filled cell turns white again and loses its "Field is required" tooltip.
                    cell.Style.BackColor = Color.White;
                    cell.ToolTipText = "";
                }
            }
        }


        /// <summary>
        /// Eventhandler: Called when the "DeleteRow"-Button is pressed
        /// </summary>
        private void bindingNavigatorDeleteItem_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only for two or more selected rows. A single row is deleted
            // without asking, and with no selection nothing happens.
            if (dataGridViewUserEdit.SelectedRows.Count > 1)
            {
                string question = String.Format(Properties.Resources.ConfirmDeleteRows, dataGridViewUserEdit.SelectedRows.Count);
                if (MessageBox.Show(question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            foreach (DataGridViewRow row in dataGridViewUserEdit.SelectedRows)
            {
                // Removes the bound user object through the binding source, which takes it out of
                // the list the grid is bound to.
                userPrimaryCollectionBindingSource.Remove(row.DataBoundItem);
            }
        }

        /// <summary>
        /// Runs before an edited cell's value is committed, so the cell Value still holds the old
        /// name and e.FormattedValue holds the typed text.
        /// </summary>
        private void dataGridViewUserEdit_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The numbers and the mailbox are kept by name, so a renamed user takes them along.
            object name = dataGridViewUserEdit.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // For example, changing Ann to Anne calls renameUser("Ann", "Anne"). An unchanged
            // name, an empty old value or any other column causes no rename.
            if (dataGridViewUserEdit.Columns[e.ColumnIndex].Name.Equals("NameCol") && (name != null) && !name.Equals(e.FormattedValue))
            {
                importManager.renameUser(name.ToString(), e.FormattedValue.ToString());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only when called from Dispose(), not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, binds the grid to userPrimaryCollectionBindingSource, and wires
        /// CellValueChanged, CellValidating, RowsAdded and DataBindingComplete to this form's
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserSelectForm));
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.bindingNavigator1 = new BindingNavigator(this.components);
            this.userPrimaryCollectionBindingSource = new BindingSource(this.components);
            this.bindingNavigatorCountItem = new ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new ToolStripButton();
            this.bindingNavigatorSeparator = new ToolStripSeparator();
            this.bindingNavigatorPositionItem = new ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new ToolStripButton();
            this.bindingNavigatorMoveLastItem = new ToolStripButton();
            this.bindingNavigatorSeparator2 = new ToolStripSeparator();
            this.bindingNavigatorDeleteItem = new ToolStripButton();
            this.dataGridViewUserEdit = new DataGridView();
            this.valueListBindingSource = new BindingSource(this.components);
            this.valueListBindingSource1 = new BindingSource(this.components);
            this.valueListbindingSourceFeatureProfileIDs = new BindingSource(this.components);
            this.NameCol = new DataGridViewTextBoxColumn();
            this.PublicNumberCol = new DataGridViewTextBoxColumn();
            this.InternalNumberCol = new DataGridViewTextBoxColumn();
            this.PublicFaxNumberCol = new DataGridViewTextBoxColumn();
            this.InternalFaxNumberCol = new DataGridViewTextBoxColumn();
            this.NumberMobilePhone = new DataGridViewTextBoxColumn();
            this.commentDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.LocationIDCol = new DataGridViewComboBoxColumn();
            this.ProfileIDCol = new DataGridViewComboBoxColumn();
            this.ColumnFeatureProfileID = new DataGridViewComboBoxColumn();
            this.lanPhonePinDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.SIPLoginAllowed = new DataGridViewCheckBoxColumn();
            this.SIPUserID = new DataGridViewTextBoxColumn();
            this.SIPUserName = new DataGridViewTextBoxColumn();
            this.eMailAddrDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.CalendarAccessMailboxCol = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.bindingNavigator1)).BeginInit();
            this.bindingNavigator1.SuspendLayout();
            ((ISupportInitialize)(this.userPrimaryCollectionBindingSource)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewUserEdit)).BeginInit();
            ((ISupportInitialize)(this.valueListBindingSource)).BeginInit();
            ((ISupportInitialize)(this.valueListBindingSource1)).BeginInit();
            ((ISupportInitialize)(this.valueListbindingSourceFeatureProfileIDs)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(521, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "This table contains all new users from the selected directory tree. The entries can be modified in the table.";
            // 
            // bindingNavigator1
            // 
            this.bindingNavigator1.AddNewItem = null;
            this.bindingNavigator1.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.bindingNavigator1.BindingSource = this.userPrimaryCollectionBindingSource;
            this.bindingNavigator1.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigator1.DeleteItem = null;
            this.bindingNavigator1.Dock = DockStyle.None;
            this.bindingNavigator1.GripStyle = ToolStripGripStyle.Hidden;
            this.bindingNavigator1.Items.AddRange(new ToolStripItem[] {
                this.bindingNavigatorMoveFirstItem,
                this.bindingNavigatorMovePreviousItem,
                this.bindingNavigatorSeparator,
                this.bindingNavigatorPositionItem,
                this.bindingNavigatorCountItem,
                this.bindingNavigatorSeparator1,
                this.bindingNavigatorMoveNextItem,
                this.bindingNavigatorMoveLastItem,
                this.bindingNavigatorSeparator2,
                this.bindingNavigatorDeleteItem});
            this.bindingNavigator1.Location = new Point(15, 326);
            this.bindingNavigator1.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigator1.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigator1.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigator1.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigator1.Name = "bindingNavigator1";
            this.bindingNavigator1.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigator1.Size = new Size(223, 25);
            this.bindingNavigator1.TabIndex = 2;
            this.bindingNavigator1.Text = "bindingNavigator1";
            // 
            // userPrimaryCollectionBindingSource
            // 
            this.userPrimaryCollectionBindingSource.DataSource = typeof(SWConfigDataClientLib.Proxies.Users.UserPrimaryCollection);
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new Size(35, 22);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new Size(50, 21);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new Size(6, 25);
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorDeleteItem.Image = ((Image)(resources.GetObject("bindingNavigatorDeleteItem.Image")));
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new Size(23, 22);
            this.bindingNavigatorDeleteItem.Text = "Delete";
            this.bindingNavigatorDeleteItem.Click += new EventHandler(this.bindingNavigatorDeleteItem_Click);
            // 
            // dataGridViewUserEdit
            // 
            this.dataGridViewUserEdit.AllowUserToAddRows = false;
            this.dataGridViewUserEdit.AllowUserToOrderColumns = true;
            this.dataGridViewUserEdit.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridViewUserEdit.AutoGenerateColumns = false;
            this.dataGridViewUserEdit.BackgroundColor = SystemColors.Control;
            this.dataGridViewUserEdit.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUserEdit.Columns.AddRange(new DataGridViewColumn[] {
                this.NameCol,
                this.PublicNumberCol,
                this.InternalNumberCol,
                this.PublicFaxNumberCol,
                this.InternalFaxNumberCol,
                this.NumberMobilePhone,
                this.commentDataGridViewTextBoxColumn,
                this.LocationIDCol,
                this.ProfileIDCol,
                this.ColumnFeatureProfileID,
                this.lanPhonePinDataGridViewTextBoxColumn,
                this.SIPLoginAllowed,
                this.SIPUserID,
                this.SIPUserName,
                this.eMailAddrDataGridViewTextBoxColumn,
                this.CalendarAccessMailboxCol});
            this.dataGridViewUserEdit.DataSource = this.userPrimaryCollectionBindingSource;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.NullValue = " ";
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewUserEdit.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewUserEdit.Location = new Point(15, 36);
            this.dataGridViewUserEdit.Name = "dataGridViewUserEdit";
            this.dataGridViewUserEdit.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewUserEdit.Size = new Size(518, 287);
            this.dataGridViewUserEdit.TabIndex = 0;
            this.dataGridViewUserEdit.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewUserEdit_CellValueChanged);
            this.dataGridViewUserEdit.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewUserEdit_CellValidating);
            this.dataGridViewUserEdit.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            // Mono's grid raises no RowsAdded for bound rows, so the cells are filled once binding completes.
            this.dataGridViewUserEdit.DataBindingComplete += (s, e) => this.dataGridView1_RowsAdded(s, new DataGridViewRowsAddedEventArgs(0, this.dataGridViewUserEdit.Rows.Count));
            // 
            // valueListBindingSource
            // 
            this.valueListBindingSource.DataSource = typeof(SWConfigDataClientLib.Proxies.SimpleValueList);
            // 
            // valueListBindingSource1
            // 
            this.valueListBindingSource1.DataSource = typeof(SWConfigDataClientLib.Proxies.SimpleValueList);
            // 
            // valueListbindingSourceFeatureProfileIDs
            // 
            this.valueListbindingSourceFeatureProfileIDs.DataSource = typeof(SWConfigDataClientLib.Proxies.SimpleValueList);
            // 
            // NameCol
            // 
            this.NameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.NameCol.DataPropertyName = "Name";
            this.NameCol.HeaderText = "Name";
            this.NameCol.MinimumWidth = 80;
            this.NameCol.Name = "NameCol";
            this.NameCol.Width = 150;
            // 
            // PublicNumberCol
            // 
            this.PublicNumberCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.PublicNumberCol.HeaderText = "Public Number";
            this.PublicNumberCol.MinimumWidth = 10;
            this.PublicNumberCol.Name = "PublicNumberCol";
            // 
            // InternalNumberCol
            // 
            this.InternalNumberCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.InternalNumberCol.HeaderText = "Internal Number";
            this.InternalNumberCol.MinimumWidth = 10;
            this.InternalNumberCol.Name = "InternalNumberCol";
            this.InternalNumberCol.Width = 80;
            // 
            // PublicFaxNumberCol
            // 
            this.PublicFaxNumberCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.PublicFaxNumberCol.HeaderText = "Public Fax Number";
            this.PublicFaxNumberCol.MinimumWidth = 10;
            this.PublicFaxNumberCol.Name = "PublicFaxNumberCol";
            // 
            // InternalFaxNumberCol
            // 
            this.InternalFaxNumberCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.InternalFaxNumberCol.HeaderText = "Internal Fax Number";
            this.InternalFaxNumberCol.MinimumWidth = 10;
            this.InternalFaxNumberCol.Name = "InternalFaxNumberCol";
            // 
            // NumberMobilePhone
            // 
            this.NumberMobilePhone.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.NumberMobilePhone.DataPropertyName = "NumberMobilePhone";
            this.NumberMobilePhone.HeaderText = "Mobile Phone Number";
            this.NumberMobilePhone.MinimumWidth = 10;
            this.NumberMobilePhone.Name = "NumberMobilePhone";
            // 
            // commentDataGridViewTextBoxColumn
            // 
            this.commentDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.commentDataGridViewTextBoxColumn.DataPropertyName = "Comment";
            this.commentDataGridViewTextBoxColumn.HeaderText = "Comment";
            this.commentDataGridViewTextBoxColumn.MinimumWidth = 80;
            this.commentDataGridViewTextBoxColumn.Name = "commentDataGridViewTextBoxColumn";
            // 
            // LocationIDCol
            // 
            this.LocationIDCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.LocationIDCol.DataPropertyName = "LocationID";
            this.LocationIDCol.DataSource = this.valueListBindingSource;
            this.LocationIDCol.DisplayMember = "Text";
            this.LocationIDCol.HeaderText = "Location";
            this.LocationIDCol.MinimumWidth = 80;
            this.LocationIDCol.Name = "LocationIDCol";
            this.LocationIDCol.SortMode = DataGridViewColumnSortMode.Automatic;
            this.LocationIDCol.ValueMember = "Key";
            this.LocationIDCol.Width = 150;
            // 
            // ProfileIDCol
            // 
            this.ProfileIDCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ProfileIDCol.DataPropertyName = "ProfileID";
            this.ProfileIDCol.DataSource = this.valueListBindingSource1;
            this.ProfileIDCol.DisplayMember = "Text";
            this.ProfileIDCol.HeaderText = "Profile ID";
            this.ProfileIDCol.MinimumWidth = 80;
            this.ProfileIDCol.Name = "ProfileIDCol";
            this.ProfileIDCol.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ProfileIDCol.ValueMember = "Key";
            this.ProfileIDCol.Width = 150;
            // 
            // ColumnFeatureProfileID
            // 
            this.ColumnFeatureProfileID.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnFeatureProfileID.DataPropertyName = "FeatureProfileID";
            this.ColumnFeatureProfileID.DataSource = this.valueListbindingSourceFeatureProfileIDs;
            this.ColumnFeatureProfileID.DisplayMember = "Text";
            this.ColumnFeatureProfileID.HeaderText = "Feature Profile";
            this.ColumnFeatureProfileID.MinimumWidth = 80;
            this.ColumnFeatureProfileID.Name = "ColumnFeatureProfileID";
            this.ColumnFeatureProfileID.SortMode = DataGridViewColumnSortMode.Automatic;
            this.ColumnFeatureProfileID.ValueMember = "Key";
            this.ColumnFeatureProfileID.Width = 150;
            // 
            // lanPhonePinDataGridViewTextBoxColumn
            // 
            this.lanPhonePinDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.lanPhonePinDataGridViewTextBoxColumn.DataPropertyName = "LanPhonePin";
            this.lanPhonePinDataGridViewTextBoxColumn.HeaderText = "VelvodexPhone Pin";
            this.lanPhonePinDataGridViewTextBoxColumn.MinimumWidth = 10;
            this.lanPhonePinDataGridViewTextBoxColumn.Name = "lanPhonePinDataGridViewTextBoxColumn";
            this.lanPhonePinDataGridViewTextBoxColumn.Width = 80;
            // 
            // SIPLoginAllowed
            // 
            this.SIPLoginAllowed.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.SIPLoginAllowed.DataPropertyName = "SIPLoginAllowed";
            this.SIPLoginAllowed.HeaderText = "SIP LoginAllowed";
            this.SIPLoginAllowed.MinimumWidth = 10;
            this.SIPLoginAllowed.Name = "SIPLoginAllowed";
            this.SIPLoginAllowed.SortMode = DataGridViewColumnSortMode.Automatic;
            this.SIPLoginAllowed.Width = 80;
            // 
            // SIPUserID
            // 
            this.SIPUserID.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.SIPUserID.DataPropertyName = "SIPUserID";
            this.SIPUserID.HeaderText = "SIP User ID";
            this.SIPUserID.MinimumWidth = 10;
            this.SIPUserID.Name = "SIPUserID";
            this.SIPUserID.Width = 80;
            // 
            // SIPUserName
            // 
            this.SIPUserName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.SIPUserName.DataPropertyName = "SIPUserName";
            this.SIPUserName.HeaderText = "SIP UserName";
            this.SIPUserName.MinimumWidth = 10;
            this.SIPUserName.Name = "SIPUserName";
            // 
            // eMailAddrDataGridViewTextBoxColumn
            // 
            this.eMailAddrDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.eMailAddrDataGridViewTextBoxColumn.DataPropertyName = "EMailAddr";
            this.eMailAddrDataGridViewTextBoxColumn.HeaderText = "E-Mail Address";
            this.eMailAddrDataGridViewTextBoxColumn.MinimumWidth = 10;
            this.eMailAddrDataGridViewTextBoxColumn.Name = "eMailAddrDataGridViewTextBoxColumn";
            // 
            // CalendarAccessMailboxCol
            // 
            this.CalendarAccessMailboxCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.CalendarAccessMailboxCol.DataPropertyName = "ExchangeMailbox";
            this.CalendarAccessMailboxCol.HeaderText = "Calendar Access Mailbox";
            this.CalendarAccessMailboxCol.MinimumWidth = 10;
            this.CalendarAccessMailboxCol.Name = "CalendarAccessMailboxCol";
            this.CalendarAccessMailboxCol.Width = 150;
            // 
            // UserSelectForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bindingNavigator1);
            this.Controls.Add(this.dataGridViewUserEdit);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "UserSelectForm";
            this.Text = "UserSelectForm";
            ((ISupportInitialize)(this.bindingNavigator1)).EndInit();
            this.bindingNavigator1.ResumeLayout(false);
            this.bindingNavigator1.PerformLayout();
            ((ISupportInitialize)(this.userPrimaryCollectionBindingSource)).EndInit();
            ((ISupportInitialize)(this.dataGridViewUserEdit)).EndInit();
            ((ISupportInitialize)(this.valueListBindingSource)).EndInit();
            ((ISupportInitialize)(this.valueListBindingSource1)).EndInit();
            ((ISupportInitialize)(this.valueListbindingSourceFeatureProfileIDs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
