/*
 * A wizard sheet: onShow sets the wizard's buttons and refills the combo box with the saved LDAP
 * profiles, and picking a profile copies its user settings into the controls. onNext builds a
 * profile from the controls and binds a DirectoryEntry with it. Only if that bind succeeds is the
 * profile stored, the profiles saved and RootEntry set, so the next sheet always starts from an
 * entry that could be read.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Picks a saved directory profile or enters a new one and connects to it. The connected entry
    /// becomes the root of the tree on the next sheet.
    /// </summary>
    public partial class DirectoryConnectionForm : Form, IWizzardSheet
    {
        private IWizzard wizzard;
        private UserImportManager importManager;
        private IContainer components = null;
        private Label label1;
        private ComboBox comboBoxRootDN;
        private CheckBox checkBoxExplicitUserDN;
        private TextBox textBoxUserDN;
        private Label label2;
        private TextBox textBoxPassword;

        public DirectoryConnectionForm(IWizzard wizzard, UserImportManager importManager)
        {
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
        }

        #region IWizzardSheet Member

        /// <summary>
        /// Lists the saved profiles again, so a profile saved by an earlier Next shows up.
        /// </summary>
        public void onShow()
        {
            wizzard.SetMaxSize(true);
            wizzard.SheetHeader = "Connect to the directory";
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Properties.Resources.Cancel;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = true;
            wizzard.previousEnabled = true;
            // Once some users have been imported, the close button reads Close instead of Cancel,
            // while closeResult stays Cancel.
            if (importManager.SuccessfullyImportedUserEntries.Count > 0)
            {
                wizzard.closeText = Properties.Resources.Close;
            }

            // Keeps the typed or chosen path across clearing and refilling the list.
            string text = comboBoxRootDN.Text;
            comboBoxRootDN.Items.Clear();
            foreach (LDAPProfile profile in importManager.UserDirectoryImportTemplate.LDAPProfiles.Values)
            {
                // The items are the LDAPProfile objects themselves, so the combo box shows their
                // ToString text and SelectionChangeCommitted can cast them back.
                comboBoxRootDN.Items.Add(profile);
            }
            comboBoxRootDN.Text = text;
        }

        public void onHide()
        {
        }

        public void onFinish()
        {
        }

        public void onPrevious(out int offset)
        {
            offset = 1;
        }

        /// <summary>
        /// Stays on this sheet when the path is empty or the directory cannot be read. Otherwise the
        /// profile is saved under its RootDN and the entry becomes RootEntry.
        /// </summary>
        public bool onNext(out int offset)
        {
            offset = 1;
            LDAPProfile profile = new LDAPProfile();
            // The trimmed path becomes the profile key, so paths that differ only in surrounding
            // spaces share one profile.
            profile.RootDN = comboBoxRootDN.Text.Trim();
            profile.HasExcplicitUserDN = checkBoxExplicitUserDN.Checked;
            // The user DN is stored even when the box is unchecked; the password never goes into
            // the profile and is only handed to the DirectoryEntry.
            profile.UserDN = textBoxUserDN.Text;
            if (profile.RootDN.Length == 0)
            {
                return false;
            }

            // Without an explicit user, the entry binds with the credentials of the running
            // process.
            DirectoryEntry entry = profile.HasExcplicitUserDN ? new DirectoryEntry(profile.RootDN, profile.UserDN, textBoxPassword.Text) : new DirectoryEntry(profile.RootDN);
            Cursor oldCursor = wizzard.SetCursor(Cursors.WaitCursor);
            try
            {
                // DirectoryEntry binds lazily; RefreshCache forces the bind, so a wrong path or
                // bad credentials fail here rather than on the next sheet.
                entry.RefreshCache();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Directory connection failed");
                return false;
            }
            finally
            {
                // Runs on every path, including the early return in the catch, so the wait cursor
                // is always replaced.
                wizzard.SetCursor(oldCursor);
            }

            // Indexer assignment replaces any saved profile with the same RootDN instead of adding
            // a duplicate.
            importManager.UserDirectoryImportTemplate.LDAPProfiles[profile.RootDN] = profile;
            importManager.UserDirectoryImportTemplate.saveLdapProfiles();
            importManager.UserDirectoryImportTemplate.RootEntry = entry;
            return true;
        }

        public void onCancel()
        {
        }

        public Form Form
        {
            get
            {
                return this;
            }
        }

        #endregion

        private void comboBoxRootDN_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only when the user picks a list item, not while
            // typing, so SelectedItem is one of the profiles added in onShow.
            LDAPProfile profile = (LDAPProfile)comboBoxRootDN.SelectedItem;
            // Setting Checked raises CheckedChanged, which enables or disables the user and
            // password boxes to match.
            checkBoxExplicitUserDN.Checked = profile.HasExcplicitUserDN;
            textBoxUserDN.Text = profile.UserDN;
        }

        private void checkBoxExplicitUserDN_CheckedChanged(object sender, EventArgs e)
        {
            // Both boxes start disabled in InitializeComponent, matching the initially unchecked
            // box.
            textBoxUserDN.Enabled = checkBoxExplicitUserDN.Checked;
            textBoxPassword.Enabled = checkBoxExplicitUserDN.Checked;
        }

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
            this.label1 = new Label();
            this.comboBoxRootDN = new ComboBox();
            this.checkBoxExplicitUserDN = new CheckBox();
            this.textBoxUserDN = new TextBox();
            this.label2 = new Label();
            this.textBoxPassword = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(521, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select a saved directory or enter the path of a new one, e.g. LDAP://server:389/dc=example,dc=com.";
            // 
            // comboBoxRootDN
            // 
            this.comboBoxRootDN.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxRootDN.Location = new Point(12, 51);
            this.comboBoxRootDN.Name = "comboBoxRootDN";
            this.comboBoxRootDN.Size = new Size(521, 21);
            this.comboBoxRootDN.TabIndex = 1;
            this.comboBoxRootDN.SelectionChangeCommitted += new EventHandler(this.comboBoxRootDN_SelectionChangeCommitted);
            // 
            // checkBoxExplicitUserDN
            // 
            this.checkBoxExplicitUserDN.Location = new Point(12, 85);
            this.checkBoxExplicitUserDN.Name = "checkBoxExplicitUserDN";
            this.checkBoxExplicitUserDN.Size = new Size(130, 20);
            this.checkBoxExplicitUserDN.TabIndex = 2;
            this.checkBoxExplicitUserDN.Text = "Connect as &user:";
            this.checkBoxExplicitUserDN.CheckedChanged += new EventHandler(this.checkBoxExplicitUserDN_CheckedChanged);
            // 
            // textBoxUserDN
            // 
            this.textBoxUserDN.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxUserDN.Enabled = false;
            this.textBoxUserDN.Location = new Point(148, 85);
            this.textBoxUserDN.Name = "textBoxUserDN";
            this.textBoxUserDN.Size = new Size(385, 20);
            this.textBoxUserDN.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new Point(30, 114);
            this.label2.Name = "label2";
            this.label2.Size = new Size(112, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "&Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Enabled = false;
            this.textBoxPassword.Location = new Point(148, 111);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new Size(200, 20);
            this.textBoxPassword.TabIndex = 5;
            // 
            // DirectoryConnectionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxRootDN);
            this.Controls.Add(this.checkBoxExplicitUserDN);
            this.Controls.Add(this.textBoxUserDN);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxPassword);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DirectoryConnectionForm";
            this.Text = "DirectoryConnectionForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
