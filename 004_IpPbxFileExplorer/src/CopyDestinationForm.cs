using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SWConfigDataClientLib.Proxies.Files;
using IpPbxFileExplorer;
using IpPbxFileExplorer.Properties;

namespace IpPbxFileExplorer
{
    /// <summary>
    /// Form class for allowing the user to select a destination.
    /// </summary>
    ///
    /// This form presents the user with a check list box of users, and a "file scope"
    /// combo box, where they can select a destination for a file copy or move.
    /// The form can be opened with enableScopeOption disabled, meaning that the
    /// user will not be allowed to select a file scope (instead, only users can be selected).
    public class CopyDestinationForm : Form
    {
        /// <summary>
        /// Maps user ID to display name; the constructor replaces it with the caller's dictionary
        /// itself, so later changes to that dictionary show here.
        /// </summary>
        Dictionary<int, string> _users = new Dictionary<int, string>();
        private Form1 parent;

        private IContainer components = null;
        private CheckedListBox checkedListBoxUsers;
        private Button buttonOK;
        private Button buttonSelectAll;
        private Button buttonDeselect;
        private RadioButton radioButtonUsers;
        private RadioButton radioButtonScope;
        private ComboBox comboBoxScope;
        private Button buttonCancel;

        /// <summary>
        /// Constructor for the CopyDestinationForm class.
        /// </summary>
        /// <param name="parent">Parent window to control the child window</param>
        /// <param name="users">List of users to initialise checklistbox</param>
        public CopyDestinationForm(Form1 parent, Dictionary<int, string> users, string ActionName)
        {
            this.parent = parent;
            InitializeComponent();
            this.Icon = Resources.IpPbx;
            // Runs after InitializeComponent, which sets the text to "{0} to &scope:"; an
            // ActionName of "Move" gives "Move to &scope:".
            radioButtonScope.Text = String.Format(radioButtonScope.Text, ActionName);

            _users = users;
            foreach (KeyValuePair<int, string> user in users)
            {
                // ignore System user
                if (user.Key != 0)
                {
                    // Only names are stored and the list is sorted, so positions do not follow ID
                    // order; IDs are recovered from names when read back.
                    this.checkedListBoxUsers.Items.Add(user.Value);
                }
            }
            this.comboBoxScope.Items.Add(FileScope.Global.ToString());
            this.comboBoxScope.Items.Add(FileScope.User.ToString());
            // Preselecting the first entry keeps SelectedItem non-null, which the Scope getter
            // dereferences.
            this.comboBoxScope.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds all selected users to form's SelectedUser
        /// </summary>
        /// <value>SelectedUser List of users to be selected</value>
        public List<int> SelectedUserIDs
        {
            get
            {
                List<int> selected_ids = new List<int>();
                int selected_user_id;
                // IDs come back in the list's sorted name order, not the order they were checked.
                foreach (string selected_user in this.checkedListBoxUsers.CheckedItems)
                {
                    selected_user_id = parent.FindUserID(selected_user);
                    selected_ids.Add(selected_user_id);
                }
                return selected_ids;
            }
            set
            {
                // Deselect and uncheck everything
                this.checkedListBoxUsers.ClearSelected();
                for (int i = 0; i < this.checkedListBoxUsers.Items.Count; i++)
                {
                    this.checkedListBoxUsers.SetItemChecked(i, false);
                }
                // Select ids in list
                string selected_user_name;
                int selected_user_id;
                foreach(int selected_user in value)
                {
                    // Every ID must be a key of _users, or the indexer throws
                    // KeyNotFoundException.
                    selected_user_name = _users[selected_user];
                    selected_user_id = this.checkedListBoxUsers.FindStringExact(selected_user_name);
                    // -1 means the name is not listed, as for ID 0; with duplicate names only the
                    // first match gets checked.
                    if (selected_user_id != -1)
                    {
                        this.checkedListBoxUsers.SetItemChecked(selected_user_id, true);
                    }
                }
            }
        }
        /// <summary>
        /// Enables the scope option, disabling the "files for users" option.
        /// </summary>
        /// <value>EnableScopeOption</value>
        public bool EnableScopeOption
        {
           get
            {
               return this.radioButtonScope.Enabled;
            }
           set {
                this.radioButtonScope.Enabled = value;
                // Checking the users button fires its CheckedChanged handler, which disables the
                // combo box so Scope reports int.MaxValue.
                if (!value)
                {
                    // Enable the other radio button. This triggers the event that disables the other options.
                    radioButtonUsers.Checked = true;
                }
            }
        }
        /// <summary>
        /// Returns the scope selected, or INT_MAX if the option is not enabled
        /// </summary>
        /// <value>Selected FileScope or undefined if disabled</value>
        public FileScope Scope
        {
            get {
                if (!comboBoxScope.Enabled)
                {
                    // The combo box is disabled exactly while the users option is checked, so this
                    // value marks that users, not a scope, were chosen.
                    return (FileScope)int.MaxValue;
                }
                return parent.FindFileScope(comboBoxScope.SelectedItem.ToString());
            }
            set {
                // Only the two names added in the constructor, Global and User, exist in
                // the combo box to be matched.
                comboBoxScope.SelectedItem=Enum.GetName(typeof(FileScope), value);
            }
        }
        /// <summary>
        /// Evemt handler for the select all button
        /// </summary>
        /// <param name="sender">Triggering object</param>
        /// <param name="e">Event arguments</param>
        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }
        /// <summary>
        /// Event handler for the deselect button
        /// </summary>
        /// <param name="sender">Triggering object</param>
        /// <param name="e">Event arguments</param>
        private void buttonDeselect_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        /// <summary>
        /// Select or deselects all items in the listbox
        /// </summary>
        /// <param name="bSelectAll">Or select none</param>
        private void SelectAll(bool bSelectAll) {
            for (int i = 0; i < checkedListBoxUsers.Items.Count; i++) {
                checkedListBoxUsers.SetItemChecked(i, bSelectAll);
            }
        }
        /// <summary>
        /// Event handler for the scope/users radio button
        /// </summary>
        /// <param name="sender">Triggering object</param>
        /// <param name="e">Event arguments</param>
        private void radioButtonUsers_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share one container, so a switch fires this and the scope
            // handler; each sets the same pair of states.
            checkedListBoxUsers.Enabled = radioButtonUsers.Checked;
            comboBoxScope.Enabled = !radioButtonUsers.Checked;
        }
        /// <summary>
        /// Event handler for the scope/user list radio button
        /// </summary>
        /// <param name="sender">Triggering object</param>
        /// <param name="e">Event arguments</param>
        private void radioButtonScope_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxScope.Enabled = radioButtonScope.Checked;
            checkedListBoxUsers.Enabled = !radioButtonScope.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CopyDestinationForm));
            this.checkedListBoxUsers = new CheckedListBox();
            this.buttonOK = new Button();
            this.buttonSelectAll = new Button();
            this.buttonDeselect = new Button();
            this.radioButtonUsers = new RadioButton();
            this.radioButtonScope = new RadioButton();
            this.comboBoxScope = new ComboBox();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            //
            // checkedListBoxUsers
            //
            this.checkedListBoxUsers.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.checkedListBoxUsers.CheckOnClick = true;
            this.checkedListBoxUsers.FormattingEnabled = true;
            this.checkedListBoxUsers.Location = new Point(32, 35);
            this.checkedListBoxUsers.Name = "checkedListBoxUsers";
            this.checkedListBoxUsers.Size = new Size(265, 154);
            this.checkedListBoxUsers.Sorted = true;
            this.checkedListBoxUsers.TabIndex = 0;
            //
            // buttonOK
            //
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(141, 299);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // buttonSelectAll
            //
            this.buttonSelectAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonSelectAll.Location = new Point(32, 195);
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new Size(75, 23);
            this.buttonSelectAll.TabIndex = 2;
            this.buttonSelectAll.Text = "Select all";
            this.buttonSelectAll.UseVisualStyleBackColor = true;
            this.buttonSelectAll.Click += new EventHandler(this.buttonSelectAll_Click);
            //
            // buttonDeselect
            //
            this.buttonDeselect.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonDeselect.Location = new Point(113, 195);
            this.buttonDeselect.Name = "buttonDeselect";
            this.buttonDeselect.Size = new Size(75, 23);
            this.buttonDeselect.TabIndex = 3;
            this.buttonDeselect.Text = "Select none";
            this.buttonDeselect.UseVisualStyleBackColor = true;
            this.buttonDeselect.Click += new EventHandler(this.buttonDeselect_Click);
            //
            // radioButtonUsers
            //
            this.radioButtonUsers.AutoSize = true;
            this.radioButtonUsers.Checked = true;
            this.radioButtonUsers.Location = new Point(12, 12);
            this.radioButtonUsers.Name = "radioButtonUsers";
            this.radioButtonUsers.Size = new Size(86, 17);
            this.radioButtonUsers.TabIndex = 0;
            this.radioButtonUsers.TabStop = true;
            this.radioButtonUsers.Text = "&Select users:";
            this.radioButtonUsers.UseVisualStyleBackColor = true;
            this.radioButtonUsers.CheckedChanged += new EventHandler(this.radioButtonUsers_CheckedChanged);
            //
            // radioButtonScope
            //
            this.radioButtonScope.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.radioButtonScope.AutoSize = true;
            this.radioButtonScope.Location = new Point(12, 237);
            this.radioButtonScope.Name = "radioButtonScope";
            this.radioButtonScope.Size = new Size(86, 17);
            this.radioButtonScope.TabIndex = 4;
            this.radioButtonScope.Text = "{0} to &scope:";
            this.radioButtonScope.UseVisualStyleBackColor = true;
            this.radioButtonScope.CheckedChanged += new EventHandler(this.radioButtonScope_CheckedChanged);
            //
            // comboBoxScope
            //
            this.comboBoxScope.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.comboBoxScope.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxScope.Enabled = false;
            this.comboBoxScope.FormattingEnabled = true;
            this.comboBoxScope.Location = new Point(32, 261);
            this.comboBoxScope.Name = "comboBoxScope";
            this.comboBoxScope.Size = new Size(265, 21);
            this.comboBoxScope.TabIndex = 5;
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(222, 299);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // CopyDestinationForm
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(309, 334);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxScope);
            this.Controls.Add(this.radioButtonScope);
            this.Controls.Add(this.radioButtonUsers);
            this.Controls.Add(this.buttonDeselect);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkedListBoxUsers);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(325, 370);
            this.Name = "CopyDestinationForm";
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = "Select Destination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
