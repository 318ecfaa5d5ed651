/*
 * Imports the prepared user list into the server on the last wizzard sheet and shows one result
 * line per user. onShow empties the message list and leaves only Back and close usable. onFinish
 * walks the manager's NewUserList, imports each entry and lists its message. It then has the
 * manager drop the imported entries and relabels the close button if any import succeeded.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using SWConfigDataClientLib.Proxies.Users;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Last sheet: imports the users of the list into the server and shows one message per user.
    /// The wizzard calls onFinish as soon as this sheet is reached.
    /// </summary>
    public partial class ImportForm : Form, IWizzardSheet
    {
        private IWizzard wizzard;
        private UserImportManager importManager;
        private IContainer components = null;
        private Label label1;
        private ListBox listBoxMessages;

        public ImportForm(IWizzard wizzard, UserImportManager importManager)
        {
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
        }

        #region IWizzardSheet Member

        /// <summary>
        /// Next stays disabled: the wizzard imports again on every Next while this sheet is shown.
        /// </summary>
        public void onShow()
        {
            wizzard.SetMaxSize(false);
            wizzard.SheetHeader = "Importing the users";
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Properties.Resources.Cancel;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = false;
            wizzard.previousEnabled = true;
            // Cleared on each show, so lines from an earlier run, made before going back and
            // correcting users, do not mix with the new ones.
            listBoxMessages.Items.Clear();
        }

        public void onHide()
        {
        }

        /// <summary>
        /// Imports every user of the list. The imported ones are then taken off the list, so the
        /// failed ones stay there to be corrected after Back.
        /// </summary>
        public void onFinish()
        {
            // The returned cursor is kept so it can be put back once every user has been tried.
            Cursor oldCursor = wizzard.SetCursor(Cursors.WaitCursor);
            UserPrimaryCollection users = importManager.NewUserList;
            for (int i = 0; i < users.Count; i++)
            {
                string message;
                importManager.importUser(users[i], out message);
                listBoxMessages.Items.Add(users[i].Name + ": " + message);
                // Repaints the list at once, so each line shows while the loop still runs on the
                // UI thread rather than all at the end.
                listBoxMessages.Update();
            }
            // Removing the imported entries only after the loop keeps the indices used above valid
            // while it runs.
            importManager.clearSuccessfullyImported();
            if (importManager.SuccessfullyImportedUserEntries.Count > 0)
            {
                wizzard.closeText = Properties.Resources.Close;
            }
            wizzard.SetCursor(oldCursor);
        }

        public void onPrevious(out int offset)
        {
            offset = 1;
        }

        public bool onNext(out int offset)
        {
            // Next does nothing here: it gives no offset and returns false.
            offset = 0;
            return false;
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
            this.listBoxMessages = new ListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(521, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "The result of each user is listed below. Users that could not be imported stay in the user list: go back to correct them and import again.";
            // 
            // listBoxMessages
            // 
            this.listBoxMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxMessages.HorizontalScrollbar = true;
            this.listBoxMessages.IntegralHeight = false;
            this.listBoxMessages.Location = new Point(12, 51);
            this.listBoxMessages.Name = "listBoxMessages";
            this.listBoxMessages.Size = new Size(521, 297);
            this.listBoxMessages.TabIndex = 1;
            // 
            // ImportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxMessages);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ImportForm";
            this.Text = "ImportForm";
            this.ResumeLayout(false);
        }
    }
}
