/*
 * Shows a read-only text report of the imported users, built by the import manager. onShow
 * disables Next and Back and labels the close button Close. It also rebuilds the report each time
 * the sheet appears, so the report reflects the latest imports.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.Helper;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Report of the imported users. The wizzard shows it on the first close after an import,
    /// outside its sheet order, so only the close button is left enabled.
    /// </summary>
    public partial class ResultForm : Form, IWizzardSheet
    {
        private IWizzard wizzard;
        private UserImportManager importManager;
        private IContainer components = null;
        private Label label1;
        private RichTextBoxPrintCtrl richTextBoxReport;

        public ResultForm(IWizzard wizzard, UserImportManager importManager)
        {
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
        }

        #region IWizzardSheet Member

        public void onShow()
        {
            wizzard.SetMaxSize(false);
            wizzard.SheetHeader = "Imported users";
            wizzard.closeEnabled = true;
            wizzard.closeText = Properties.Resources.Close;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = false;
            wizzard.previousEnabled = false;
            // The whole text is replaced, not appended, on every show.
            richTextBoxReport.Text = importManager.GenerateReport();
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

        public bool onNext(out int offset)
        {
            // No forward move is possible from the report.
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

        /// <summary>
        /// The report box uses a fixed-width font with word wrap off, so each report line stays on
        /// one line with its characters in even columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.richTextBoxReport = new RichTextBoxPrintCtrl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(521, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "These users were imported into the PBX.";
            // 
            // richTextBoxReport
            // 
            this.richTextBoxReport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBoxReport.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            this.richTextBoxReport.Location = new Point(12, 38);
            this.richTextBoxReport.Name = "richTextBoxReport";
            this.richTextBoxReport.ReadOnly = true;
            this.richTextBoxReport.Size = new Size(521, 310);
            this.richTextBoxReport.TabIndex = 1;
            this.richTextBoxReport.WordWrap = false;
            // 
            // ResultForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.richTextBoxReport);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ResultForm";
            this.Text = "ResultForm";
            this.ResumeLayout(false);
        }
    }
}
