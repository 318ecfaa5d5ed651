/*
 * Hosts a sequence of sheet forms inside one window and steps between them by offsets that each
 * sheet chooses. Sheets are added in order, and SheetIdx points at the one on display. Back, Next,
 * Finish and Cancel forward to the current sheet's callbacks. Reaching an ImportForm sheet through
 * Next runs its onFinish at once. Closing switches to the result page and cancels the close while
 * the import manager holds successfully imported entries. The window position is saved in settings
 * on closing and restored on load.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using System.Resources;
using System.Collections;
using DirectoryHelper.ImportManager;
#endregion
namespace  DirectoryHelper.Wizzard
{
	/// <summary>
	/// Defines a wizard.
	/// </summary>
	public partial class WizzardForm : Form, IWizzard
	{
        /// <summary>
        /// Sheets in the order Add was called; SetSheet, GetSheet and SheetIdx all index into this
        /// list.
        /// </summary>
        private ArrayList sheets;
        /// <summary>
        /// Index in sheets of the page on display; WizzardForm_Load sets it to 0 before the first
        /// sheet is shown.
        /// </summary>
        private int SheetIdx;
        private UserImportManager ImportManager;
        /// <summary>
        /// Result page, built in the constructor from this wizard and the import manager;
        /// WizzardForm_FormClosing switches to it.
        /// </summary>
        private ResultForm resultForm;
        /// <summary>
        /// Last sheet shown by either ShowSheet or showSheet; WizzardForm_FormClosing compares it
        /// with resultForm.
        /// </summary>
        IWizzardSheet currentSheet;
        private  Properties.Settings settings;
        /// <summary>
        /// Next caption as set by the designer; assigning null to nextText restores it.
        /// </summary>
        private string buttonNextTextDefault;
#region constructor
		#region Public Constructor-
        public WizzardForm(UserImportManager manager)
		{
            InitializeComponent();
            sheets = new ArrayList();
            SheetIdx++;
            this.ImportManager = manager;
            resultForm = new ResultForm(this, manager);
            settings = new Properties.Settings();
            buttonNextTextDefault = this.buttonNext.Text;
		}
		#endregion Public Constructor-
#endregion constructor

#region IWizzard members

#region sheets
        /// <summary>
        /// Only replaces an existing slot. An out-of-range index is silently ignored, so the list
        /// grows only through Add.
        /// </summary>
        public void SetSheet(int idx, IWizzardSheet sheet)
        {
            if (idx < 0 || idx >= sheets.Count)
            {
                return;
            }
            sheets[idx] = sheet;
        }


        /// <summary>
        /// Returns null for an index outside the list; showSheet relies on this to do nothing.
        /// </summary>
        public IWizzardSheet GetSheet(int idx)
        {
            if (idx < 0 || idx >= sheets.Count)
            {
                return null;
            }

            return (IWizzardSheet)sheets[idx];
        }

        /// <summary>
        /// Embeds any sheet, even one that was never added, and leaves SheetIdx unchanged. Next and
        /// Previous therefore keep acting on the indexed sheet.
        /// </summary>
        public void ShowSheet(IWizzardSheet sheet)
        {
            Form form = sheet.Form;

            form.MinimizeBox = false;

            form.MaximizeBox = false;

            form.ControlBox = false;

            // A top-level form cannot be made a child control, so TopLevel must be cleared before
            // Parent is set.
            form.TopLevel = false;

            form.FormBorderStyle = FormBorderStyle.None;

            form.Parent = panelSheets;

            form.Dock = DockStyle.Fill;

            // onShow runs before the form becomes visible, so the sheet can set buttons and
            // headers first.
            sheet.onShow();

            form.Show();

            // Earlier sheets remain children of panelSheets, so this one is brought to the front
            // to be the topmost.
            form.BringToFront();

            currentSheet = sheet;
        }

        /// <summary>
        /// Same embedding as ShowSheet, but by index; an index outside the list leaves the display
        /// and currentSheet unchanged.
        /// </summary>
        private void showSheet(int idx)
        {
            if (GetSheet(idx) == null)
            {
                return;
            }

            Form form = GetSheet(idx).Form;

            form.MinimizeBox = false;

            form.MaximizeBox = false;

            form.ControlBox = false;

            form.TopLevel = false;

            form.FormBorderStyle = FormBorderStyle.None;

            form.Parent = panelSheets;

            form.Dock = DockStyle.Fill;

            GetSheet(idx).onShow();

            form.Show();

            form.BringToFront();

            currentSheet = GetSheet(idx);
        }
        #endregion sheets
#region General load event
        /// <summary>
        /// Restores the saved window position, then shows sheet 0 and gives the Next button focus.
        /// </summary>
        private void WizzardForm_Load(object sender, System.EventArgs e)
        {
            this.Left = settings.LastXPos;
            this.Top = settings.LastYPos;
            SheetIdx = 0;
            showSheet(SheetIdx);
            //set focus on next
            buttonNext.Select();
        }
        #endregion General load event
#region control properties
        public bool previousEnabled
        {
            get
            {
                return buttonBack.Enabled;
            }
            set
            {
                buttonBack.Enabled = value;
            }

        }

        public bool nextEnabled
        {
            get
            {
                return buttonNext.Enabled;
            }
            set
            {
                buttonNext.Enabled= value;
            }
        }


        public bool finishEnabled
        {
            get
            {
                return buttonFinish.Enabled;
            }
            set
            {
                buttonFinish.Enabled = value;
            }
        }

        public bool closeEnabled
        {
            get
            {
                return buttonCancel.Enabled;
            }
            set
            {
                buttonCancel.Enabled = value;
            }
        }

        public string closeText
        {
            set
            {
                buttonCancel.Text = value;
            }
        }

        /// <summary>
        /// Setting null restores buttonNextTextDefault, so a sheet can undo a custom caption.
        /// </summary>
        public string nextText
        {
            get
            {
                return buttonNext.Text;
            }
            set
            {
                if (value == null)
                {
                    buttonNext.Text = buttonNextTextDefault;
                }
                else
                {
                    buttonNext.Text = value;
                }
            }
        }


        /// <summary>
        /// Returns the previous cursor so the caller can restore it afterwards.
        /// </summary>
        public Cursor SetCursor(Cursor cursor)
        {
            Cursor oldCursor = Cursor;
            Cursor = cursor;
            return oldCursor;
        }
        public DialogResult closeResult
        {
            set
            {
                buttonCancel.DialogResult = value;
            }
        }
        #endregion control properties

        #region public members

        public void Add(IWizzardSheet sheet)
        {
            sheets.Add(sheet);
        }

        public string Header
        {
            set
            {
                labelHeader.Text = value;
            }
        }

        public string SheetHeader
        {
            set
            {
                labelSheetHeader.Text =  value ;
            }
        }
	   #endregion public members

        /// <summary>
        /// The current sheet's offset is subtracted without a bounds check. For example, index 3
        /// with offset 2 shows sheet 1. If the result falls outside the list, showSheet shows
        /// nothing while SheetIdx keeps the new value.
        /// </summary>
        public void Previous()
        {
            if (SheetIdx > 0)
            {
                int nOffset;
                GetSheet(SheetIdx).onPrevious(out nOffset);
                GetSheet(SheetIdx).onHide();
                SheetIdx -= nOffset;
                showSheet(SheetIdx);
                buttonBack.Select();
            }
        }

        /// <summary>
        /// Acts only when a later sheet exists. With 4 sheets at index 2 and offset 1, it moves to
        /// sheet 3; at index 3 nothing happens. If onNext returns false, the current sheet stays.
        /// </summary>
        public void Next()
        {
            if (sheets.Count > SheetIdx + 1)
            {
                int nOffset;
                if (GetSheet(SheetIdx).onNext(out nOffset))
                {
                    GetSheet(SheetIdx).onHide();
                    SheetIdx += nOffset;
                    showSheet(SheetIdx);
                    buttonNext.Select();
                }
            }
        }

        /// <summary>
        /// Only takes a maximized window back to normal; it never maximizes.
        /// </summary>
        public void SetMaxSize(bool ShowNormalState)
        {
            if (ShowNormalState && (WindowState == FormWindowState.Maximized))
            {
                WindowState = FormWindowState.Normal;
            }
        }

        public System.Drawing.Size GetSize()
        {
            return this.Size;
        }
        public Icon WizardIcon
        {
            get
            {
                return Icon;
            }
            set
            {
                Icon = value;
            }
        }

        #endregion IWizzard members

#region Form private events

        /// <summary>
        /// Same steps as Previous, without moving focus to the Back button.
        /// </summary>
        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            if (SheetIdx > 0)
            {
                int nOffset;
                GetSheet(SheetIdx).onPrevious(out nOffset);
                GetSheet(SheetIdx).onHide();
                SheetIdx -= nOffset;
                showSheet(SheetIdx);
            }
        }

        /// <summary>
        /// After any move, an ImportForm sheet has onFinish run immediately. Pressing Next again
        /// while it is the last sheet runs onFinish again, because the check happens even when no
        /// move occurs.
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            int nOffset;
            if (sheets.Count > SheetIdx + 1)
            {
                if (GetSheet(SheetIdx).onNext(out nOffset))
                {
                    GetSheet(SheetIdx).onHide();
                    SheetIdx += nOffset;
                    showSheet(SheetIdx);
                }
            }
            if (GetSheet(SheetIdx).Form is ImportForm)
            {
                GetSheet(SheetIdx).onFinish();
            }
        }

        /// <summary>
        /// Finish delegates entirely to the current sheet; moving on or closing is the sheet's own
        /// business.
        /// </summary>
        private void buttonFinish_Click(object sender, System.EventArgs e)
        {
            GetSheet(SheetIdx).onFinish();
        }

        /// <summary>
        /// Close goes through WizzardForm_FormClosing, which can cancel it and show the result page
        /// instead.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            GetSheet(SheetIdx).onCancel();
            Close();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// While imported entries exist and the result page is not on screen, it shows the result
        /// page and cancels the close. The user must close again from there.
        /// </summary>
        private void WizzardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.ImportManager.SuccessfullyImportedUserEntries.Count > 0 &&
                (this.currentSheet != (IWizzardSheet)resultForm))
            {
                
                //we should not shut down if there are successfully imported users and we do not have result page open
                ShowSheet(resultForm);
                e.Cancel = true;
            }
            // Reloads stored settings, overwrites only the position and saves. This runs even when
            // the close was cancelled above.
            settings.Reload();
            settings.LastXPos = this.Left;
            settings.LastYPos = this.Top;
            settings.Save();
        }
#endregion Form private events

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
