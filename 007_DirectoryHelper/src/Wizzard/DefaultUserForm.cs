/*
 * Builds a list of id and name pairs, with "none" as id 0 followed by the users in collection
 * order, binds it to the list box and preselects the given id. The caller reads SelectedUserID and
 * SelectedUserName after an OK close, which a double-click on an entry also produces.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SWConfigDataClientLib.Proxies.Users;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Lets the user pick the template ("default") user among the existing users; the first entry
    /// "none" (id 0) means no template user.
    /// </summary>
    public class DefaultUserForm : Form
    {
        private ListBox listBoxUsers;
        private Button buttonOK;
        private Button buttonCancel;

        public DefaultUserForm(UserEntrySortableCollection users, int selectedUserId, string selectedUserName, Icon icon)
        {
            InitializeComponent();
            Icon = icon;
            List<KeyValuePair<int, string>> items = new List<KeyValuePair<int, string>>();
            items.Add(new KeyValuePair<int, string>(0, Program.sResourceManager.GetString("none")));
            foreach (UserEntry user in users)
                items.Add(new KeyValuePair<int, string>(user.UserID, user.Name));
            listBoxUsers.DataSource = items;
            listBoxUsers.DisplayMember = "Value";
            listBoxUsers.ValueMember = "Key";
            // This must come after ValueMember is set, because SelectedValue is matched against
            // the Key of each pair.
            listBoxUsers.SelectedValue = selectedUserId;
        }

        public int SelectedUserID
        {
            // The selected item is one of the KeyValuePair entries bound in the constructor, so
            // the cast returns its id.
            get { return ((KeyValuePair<int, string>)listBoxUsers.SelectedItem).Key; }
        }

        public string SelectedUserName
        {
            get { return ((KeyValuePair<int, string>)listBoxUsers.SelectedItem).Value; }
        }

        private void InitializeComponent()
        {
            listBoxUsers = new ListBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            listBoxUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBoxUsers.IntegralHeight = false;
            listBoxUsers.Location = new Point(12, 12);
            listBoxUsers.Size = new Size(280, 270);
            listBoxUsers.TabIndex = 0;
            listBoxUsers.DoubleClick += delegate { DialogResult = DialogResult.OK; };
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(136, 292);
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(217, 292);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(304, 327);
            Controls.Add(listBoxUsers);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Template User";
            ResumeLayout(false);
        }
    }
}
