using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies;
using SWConfigDataClientLib.Proxies.Files;
using IpPbxFileExplorer.Properties;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace IpPbxFileExplorer
{
    /// <summary>
    /// Main window: lists the files of the configuration server and copies or moves the selected
    /// ones to users or to a scope.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Connection used instead of the login dialog when set (by the tests).
        /// </summary>
        internal static LibManager libManager;
        /// <summary>
        /// Shows the destination dialog; the tests replace it to make the choice.
        /// </summary>
        internal Func<CopyDestinationForm, DialogResult> ShowDestination;

        /// <summary>
        /// Maps user ID to display name; CopyDestinationForm lists these names.
        /// </summary>
        Dictionary<int, string> users = new Dictionary<int, string>();
        private FilesFacade filesFacade;

        private ListView listViewFiles;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonMove;
        private ToolStripButton toolStripButtonRefresh;

        public Form1()
        {
            InitializeComponent();
            this.Icon = Resources.IpPbx;
            ShowDestination = dialog => dialog.ShowDialog(this);
            LibManager lm = libManager ?? UserImportManager.CreateLibManager();
            // Login cancelled: the window closes as soon as it opens.
            if (lm == null)
            {
                Load += delegate { Close(); };
                return;
            }
            Text += " - " + lm.WSBaseUrl;
            filesFacade = lm.GetFilesFacade();
            foreach (ValueItem user in lm.GetUserEnum().getValueLists(ValueLists.Users)["UserID"].Values)
                users[user.KeyInt] = user.Text;
            RefreshList();
        }

        /// <summary>
        /// Returns the ID of the first user with this display name.
        /// </summary>
        internal int FindUserID(string userName)
        {
            return users.First(user => user.Value == userName).Key;
        }

        /// <summary>
        /// Turns a scope name, as the destination combo box shows it, back into the scope.
        /// </summary>
        internal FileScope FindFileScope(string scopeName)
        {
            return (FileScope)Enum.Parse(typeof(FileScope), scopeName);
        }

        private void RefreshList()
        {
            listViewFiles.Items.Clear();
            foreach (FileListEntry file in filesFacade.GetAllFiles())
            {
                string owner;
                if (file.IsUserIDNull || !users.TryGetValue(file.UserID, out owner))
                    owner = "";
                ListViewItem item = new ListViewItem(new string[] { file.Name, file.Scope.ToString(), file.Category, owner, file.OriginalFileSize.ToString() });
                item.Tag = file;
                listViewFiles.Items.Add(item);
            }
        }

        /// <summary>
        /// Copy and Move: asks for the destination, copies each selected file there, and for Move
        /// deletes the source afterwards.
        /// </summary>
        private void Transfer_Click(object sender, EventArgs e)
        {
            string action = sender == toolStripButtonMove ? "Move" : "Copy";
            using (CopyDestinationForm dialog = new CopyDestinationForm(this, users, action))
            {
                if (ShowDestination(dialog) != DialogResult.OK)
                    return;
                foreach (ListViewItem item in listViewFiles.SelectedItems)
                {
                    FileListEntry file = (FileListEntry)item.Tag;
                    byte[] buffer = filesFacade.GetIpPbxFileBuffer(file);
                    bool ontoSource = false;
                    // The users marker: one copy in scope User for each chosen user.
                    if (dialog.Scope == (FileScope)int.MaxValue)
                        foreach (int userID in dialog.SelectedUserIDs)
                            ontoSource |= AddFile(file, FileScope.User, userID, buffer);
                    else
                        ontoSource = AddFile(file, dialog.Scope, file.UserID, buffer);
                    // A copy onto the source itself (same scope and owner) replaced it: it stays.
                    if (action == "Move" && !ontoSource)
                    {
                        Trace.WriteLine("Delete " + file.Name + " (" + file.Scope + ")");
                        filesFacade.DeleteIpPbxFile(file);
                    }
                }
            }
            RefreshList();
        }

        /// <summary>
        /// Stores a copy of the file with its own attributes; true when it lands on the file itself.
        /// </summary>
        private bool AddFile(FileListEntry file, FileScope scope, int userID, byte[] buffer)
        {
            Trace.WriteLine("Copy " + file.Name + " to " + scope + " " + userID);
            filesFacade.AddIpPbxFile(file.Name, scope, file.Category, userID, file.Hidden, file.Private,
                file.Description, file.SystemFile, file.ReadOnly, file.Culture, buffer, true);
            return scope == file.Scope && userID == file.UserID;
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void InitializeComponent()
        {
            this.listViewFiles = new ListView();
            this.toolStrip = new ToolStrip();
            this.toolStripButtonCopy = new ToolStripButton();
            this.toolStripButtonMove = new ToolStripButton();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // listViewFiles
            //
            this.listViewFiles.Columns.Add("Name", 170);
            this.listViewFiles.Columns.Add("Scope", 90);
            this.listViewFiles.Columns.Add("Category", 170);
            this.listViewFiles.Columns.Add("Owner", 110);
            this.listViewFiles.Columns.Add("Size", 60, HorizontalAlignment.Right);
            this.listViewFiles.Dock = DockStyle.Fill;
            this.listViewFiles.FullRowSelect = true;
            this.listViewFiles.HideSelection = false;
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.TabIndex = 1;
            this.listViewFiles.View = View.Details;
            //
            // toolStrip
            //
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonCopy,
            this.toolStripButtonMove,
            this.toolStripButtonRefresh});
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 0;
            //
            // toolStripButtonCopy
            //
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Text = "&Copy...";
            this.toolStripButtonCopy.Click += new EventHandler(this.Transfer_Click);
            //
            // toolStripButtonMove
            //
            this.toolStripButtonMove.Name = "toolStripButtonMove";
            this.toolStripButtonMove.Text = "&Move...";
            this.toolStripButtonMove.Click += new EventHandler(this.Transfer_Click);
            //
            // toolStripButtonRefresh
            //
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Text = "&Refresh";
            this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.toolStrip);
            this.Name = "Form1";
            this.Text = "IpPbx File Explorer";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
