using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.DirectoryServices;
using DirectoryHelper.Properties;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Firs form of the import wizzard to select the directory sub tree to import the swyxware users from.
    /// </summary>
    public class OUSelectionForm : Form, IWizzardSheet
    {
        protected IWizzard wizzard;
        private ImportManager.UserImportManager importManager;
        private DirectoryHelper.Properties.Settings settings;
        private IContainer components;
        private TreeView treeView;
        private TextBox textBoxSelectedEntry;
        private Label label6;

        /// <summary>
        /// Initializes the <see cref="OUSelectionForm"/>.
        /// </summary>
        /// <param name="wizzard">The wizzard, the form depends on.</param>
        /// <param name="importManager">The Import Manager, that manages the import states in the wizzard.</param>
        public OUSelectionForm(IWizzard wizzard, ImportManager.UserImportManager importManager)
        {
            InitializeComponent();

            this.importManager = importManager;
            this.wizzard = wizzard;
            this.settings = new DirectoryHelper.Properties.Settings();
        }

        /// <summary>
        /// Method that is called by the wizzard before the form is shown.
        /// Maximizes the wizzard, builds the treel view with the domains structure
        /// Updates the buttons of the wizzard.
        /// </summary>
        public void onShow()
        {
            wizzard.SetMaxSize(true);
            // The wait cursor covers the directory walk below. The previous cursor is kept so it
            // can be restored once the tree is built.
            Cursor originalCursor = wizzard.SetCursor(Cursors.WaitCursor);
            wizzard.SheetHeader = Resources.SheetHeader_OU;

            // The tree is built only when it is empty. onPrevious clears it, so returning from the
            // previous page rebuilds it and resets the button states. Moving back from a later
            // page keeps the existing tree and selection.
            if (treeView.Nodes.Count == 0)
            {
                wizzard.closeEnabled = true;
                wizzard.closeResult = DialogResult.Cancel;
                wizzard.closeText = Resources.Cancel;
                wizzard.finishEnabled = false;
                wizzard.nextEnabled = true;
                wizzard.previousEnabled = true;
                // The tree is built from RootEntry as it stands now. Selecting a node overwrites
                // RootEntry, so a rebuild starts from the last selection. The whole subtree is
                // read up front, which can take long on large directories.
                treeView.Nodes.Add(GetTreeNode(importManager.UserDirectoryImportTemplate.RootEntry));
                // Setting SelectedNode raises AfterSelect. The root then fills the text box and
                // stays the import source if the user picks nothing else.
                treeView.SelectedNode = treeView.Nodes[0];
            }
            if (treeView.Nodes.Count > 0)
            {
                // Only the first level is opened; deeper branches stay collapsed.
                treeView.Nodes[0].Expand();
            }

            wizzard.SetCursor(originalCursor);
        }
        
        /// <summary>
        /// Method is called when the form is hidden.
        /// </summary>
        public void onHide()
        {
        }

        /// <summary>
        /// Method is called when the wizzard is finished
        /// </summary>
        public void onFinish()
        {
        }

        /// <summary>
        /// Method is called when the > Previous Button is pressed.
        /// Clears the treeview, which causes building it new, when this form is shown again. 
        /// </summary>
        /// <param name="offset">Returns the number of previous forms to go back. A number of 1 means back to the last form and 2 means 2 forms back.</param>
        public void onPrevious(out int offset)
        {
            offset = 1;
            // Clearing forces onShow to rebuild the tree next time.
            treeView.Nodes.Clear();
        }
        
        /// <summary>
        /// Method is called when the Next > Button is pressed.
        /// </summary>
        /// <param name="offset">Returns the number of the next form to go to. An offset of 1 means to the next form and a offset of 2 means 2 forms ahead.</param>
        /// <returns>Allways returns true.</returns>
        public bool onNext(out int offset)
        {
            offset = 1;
            return true;
        }

        /// <summary>
        /// Method is called when the wizzard is canceled.
        /// </summary>
        public void onCancel()
        {
        }
        /// <summary>
        /// The form to be added to the wizzard.
        /// </summary>
        public Form Form
        {
            get
        {
                return this;
            }
        }

        /// <summary>
        /// Makes a <see cref="TreeNode"/> out of a <see cref="DirectoryEntry"/>.
        /// The method recursively goes through all child entries down to the end of the tree.
        /// </summary>
        /// <param name="entry">The Diretory node to return a tree node for.</param>
        /// <returns>The build tree node.</returns>
        private TreeNode GetTreeNode(DirectoryEntry entry)
        {
            // The passed entry always becomes a node. Only its children are filtered through
            // isTreeEntry.
            TreeNode treeNode = new TreeNode(entry.Name);
            foreach (DirectoryEntry childEntry in entry.Children)
            {
                if (isTreeEntry(childEntry))
                {
                    treeNode.Nodes.Add(GetTreeNode(childEntry));
                }
            }
            // AfterSelect casts Tag back to DirectoryEntry, so every node must carry its entry.
            treeNode.Tag = entry;
            return treeNode;
        }

        /// <summary>
        /// Looks if the given <see cref="DirectoryEntry"/> is a node for the tree.
        /// Only OU- or CN-tupe entries are added to the tree. Other types definitely are no user import entries.
        /// </summary>
        /// <param name="entry">The <see cref="DirectoryEntry"/> to proof, if it is a node for the tree.</param>
        /// <returns>True iff the given <see cref="DirectoryEntry"/> is a node for the tree.</returns>
        private bool isTreeEntry(DirectoryEntry entry)
        {
            // A multi-valued objectClass comes back as object[]. Any other shape fails the check
            // below, and the entry is left out.
            object objectClass = entry.Properties["objectClass"].Value;
            if (objectClass is object[])
            {
                StringCollection objectCLassCollection = new StringCollection();
                foreach (object singleObjectClass in (object[])objectClass)
                {
                    objectCLassCollection.Add(singleObjectClass.ToString());
                }
                // StringCollection.Contains compares case-sensitively, so both spellings are
                // tested.
                if (objectCLassCollection.Contains("organizationalUnit"))
                {
                    return true;
                }
                else if (objectCLassCollection.Contains("container") && entry.Name.Equals("CN=Users", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else if (objectCLassCollection.Contains("organizationalunit"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called when the selected tree node switches.
        /// Writes the name of the node into the text box and sets the <see cref="DirectoryEntry"/> of the node as the <see cref="ImportManager.UserDirectoryImportTemplate.RootEntry"/>.
        /// </summary>
        /// <param name="sender">Varaible is not used.</param>
        /// <param name="e">Variable is not used</param>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // SelectedNode is the node just selected. Its Tag is set for every node in
            // GetTreeNode.
            DirectoryEntry entry = (DirectoryEntry)treeView.SelectedNode.Tag;
            textBoxSelectedEntry.Text = entry.Name;
            importManager.UserDirectoryImportTemplate.RootEntry = entry;
        }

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

        private void InitializeComponent()
        {
            this.treeView = new TreeView();
            this.label6 = new Label();
            this.textBoxSelectedEntry = new TextBox();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeView.Location = new Point(12, 77);
            this.treeView.Name = "treeView";
            this.treeView.Size = new Size(521, 271);
            this.treeView.TabIndex = 3;
            this.treeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label6.Location = new Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new Size(521, 39);
            this.label6.TabIndex = 1;
            this.label6.Text = "Select a sub tree of the directory. All users in this sub tree, that are not already VelvodexWare users, will be imported into the VelvodexWare.";
            // 
            // textBoxSelectedEntry
            // 
            this.textBoxSelectedEntry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxSelectedEntry.Location = new Point(12, 51);
            this.textBoxSelectedEntry.Name = "textBoxSelectedEntry";
            this.textBoxSelectedEntry.ReadOnly = true;
            this.textBoxSelectedEntry.Size = new Size(521, 20);
            this.textBoxSelectedEntry.TabIndex = 2;
            // 
            // OUSelectionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.textBoxSelectedEntry);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "OUSelectionForm";
            this.Text = "OUSelectionForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
