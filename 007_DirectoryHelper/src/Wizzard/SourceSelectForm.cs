/*
 * Lets the user pick one of three user sources and swaps the matching page into wizzard sheet 1 on
 * Next. The manager's ImportSource then holds the choice. Its integer value indexes both the
 * header texts and the per-source pages, so the two arrays must keep the same order. The directory
 * page is not built here but borrowed from the wizzard the first time Next is pressed, and is kept
 * for later swaps.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// First sheet of the wizzard: chooses where the new users come from and puts that source's
    /// own page at sheet 1.
    /// </summary>
    public partial class SourceSelectForm : Form, IWizzardSheet
    {
        private IWizzard wizzard;
        private UserImportManager importManager;
        /// <summary>
        /// The page for each source, indexed by ImportSources. The directory page is the one added
        /// to the wizzard at sheet 1; it is taken on the first Next, before any page is swapped in.
        /// </summary>
        private IWizzardSheet[] sourceSheets;
        /// <summary>
        /// One header per source: index 0 is the directory, 1 Excel, 2 the test users, matching
        /// sourceSheets.
        /// </summary>
        private static readonly string[] headers = { "Import Users from a Directory", "Import Users from an Excel File", "Generate Test Users" };
        private IContainer components = null;
        private Label label1;
        private RadioButton radioButtonDirectory;
        private RadioButton radioButtonExcel;
        private RadioButton radioButtonTest;

        public SourceSelectForm(IWizzard wizzard, UserImportManager importManager)
        {
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
            // The Excel and test pages are built once and reused on every later Next, so the
            // values entered on them stay when going back and forth.
            sourceSheets = new IWizzardSheet[] { null, new ExcelImportForm(wizzard, importManager), new TestUserGenerationForm(wizzard, importManager) };
        }

        #region IWizzardSheet Member

        public void onShow()
        {
            wizzard.SetMaxSize(true);
            wizzard.SheetHeader = "Select the source of the new users";
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Properties.Resources.Cancel;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = true;
            wizzard.previousEnabled = false;
            // As on the other sheets, the close button reads Close once anything has been
            // imported.
            if (importManager.SuccessfullyImportedUserEntries.Count > 0)
            {
                wizzard.closeText = Properties.Resources.Close;
            }
        }

        public void onHide()
        {
        }

        public void onFinish()
        {
        }

        public void onPrevious(out int offset)
        {
            // Offset 0: there is no sheet before this one, and Back is disabled in onShow.
            offset = 0;
        }

        public bool onNext(out int offset)
        {
            offset = 1;
            if (sourceSheets[0] == null)
            {
                sourceSheets[0] = wizzard.GetSheet(1);
            }
            // Directory is the else branch, so it is chosen whenever neither of the other two
            // buttons is checked.
            if (radioButtonExcel.Checked)
            {
                importManager.ImportSource = UserImportManager.ImportSources.Excel;
            }
            else if (radioButtonTest.Checked)
            {
                importManager.ImportSource = UserImportManager.ImportSources.Test;
            }
            else
            {
                importManager.ImportSource = UserImportManager.ImportSources.Directory;
            }
            // Example: with the test button checked, ImportSource casts to 2, giving the header
            // "Generate Test Users" and the TestUserGenerationForm as sheet 1.
            wizzard.Header = headers[(int)importManager.ImportSource];
            // Sheet 1 is replaced on every Next, so going back and choosing another source swaps
            // the page again.
            wizzard.SetSheet(1, sourceSheets[(int)importManager.ImportSource]);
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
            this.radioButtonDirectory = new RadioButton();
            this.radioButtonExcel = new RadioButton();
            this.radioButtonTest = new RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(521, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Choose where the new PBX users come from.";
            // 
            // radioButtonDirectory
            // 
            this.radioButtonDirectory.Checked = true;
            this.radioButtonDirectory.Location = new Point(30, 50);
            this.radioButtonDirectory.Name = "radioButtonDirectory";
            this.radioButtonDirectory.Size = new Size(480, 24);
            this.radioButtonDirectory.TabIndex = 1;
            this.radioButtonDirectory.TabStop = true;
            this.radioButtonDirectory.Text = "Import users from a &directory (Active Directory / LDAP)";
            // 
            // radioButtonExcel
            // 
            this.radioButtonExcel.Location = new Point(30, 80);
            this.radioButtonExcel.Name = "radioButtonExcel";
            this.radioButtonExcel.Size = new Size(480, 24);
            this.radioButtonExcel.TabIndex = 2;
            this.radioButtonExcel.Text = "Import users from an &Excel file";
            // 
            // radioButtonTest
            // 
            this.radioButtonTest.Location = new Point(30, 110);
            this.radioButtonTest.Name = "radioButtonTest";
            this.radioButtonTest.Size = new Size(480, 24);
            this.radioButtonTest.TabIndex = 3;
            this.radioButtonTest.Text = "Generate &test users";
            // 
            // SourceSelectForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButtonDirectory);
            this.Controls.Add(this.radioButtonExcel);
            this.Controls.Add(this.radioButtonTest);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SourceSelectForm";
            this.Text = "SourceSelectForm";
            this.ResumeLayout(false);
        }
    }
}
