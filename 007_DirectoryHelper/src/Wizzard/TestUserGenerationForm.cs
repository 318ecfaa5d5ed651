/*
 * Gathers the settings for generating numbered test users and stores them in the import manager
 * when Next is pressed. The layout is built in code: Add places each control on a grid row and
 * appends it to the form, and Number wraps Add for up-down fields with a wide range. onNext copies
 * every field into the manager's UserGenerationTemplate and the avatar options into the manager
 * itself, then jumps three sheets ahead. The avatar file box is filled by a file dialog behind the
 * button next to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Sets up the generation of test users: names, numbers, e-mail, Windows account and avatar.
    /// Next skips the directory sheets and goes on to the default values.
    /// </summary>
    public partial class TestUserGenerationForm : Form, IWizzardSheet
    {
        private IWizzard wizzard;
        private UserImportManager importManager;
        private IContainer components = null;
        private TextBox textBoxNamePrefix;
        private NumericUpDown numericFirstPostfix;
        private NumericUpDown numericNumberNewUsers;
        private CheckBox checkBoxGenerateNumber;
        private TextBox textBoxNumberPrefix;
        private NumericUpDown numericFirstNumberPostFix;
        private NumericUpDown numericInternalNumberPrefix;
        private CheckBox checkBoxGenerateFaxNumber;
        private TextBox textBoxFaxNumberPrefix;
        private TextBox textBoxFirstFaxNumberPostFix;
        private NumericUpDown numericInternalFaxNumberPrefix;
        private CheckBox checkBoxMobile;
        private TextBox textBoxMobilePrefix;
        private NumericUpDown numericMobilePostNumber;
        private CheckBox checkBoxEmail;
        private TextBox textBoxEmailPrefix;
        private NumericUpDown numericEmailFirstPostfix;
        private TextBox textBoxEmailDomain;
        private CheckBox checkBoxWindowsUser;
        private TextBox textBoxNTNamePrefix;
        private NumericUpDown numericNTNameFirstPostfix;
        private TextBox textBoxNTDomain;
        private CheckBox checkBoxRandomAvatar;
        private NumericUpDown numericAvatarMinWidth;
        private NumericUpDown numericAvatarMinHeight;
        private NumericUpDown numericAvatarMaxWidth;
        private NumericUpDown numericAvatarMaxHeight;
        private TextBox textBoxAvatarPath;
        private Button buttonAvatarPath;

        public TestUserGenerationForm(IWizzard wizzard, UserImportManager importManager)
        {
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
        }

        #region IWizzardSheet Member

        public void onShow()
        {
            wizzard.SetMaxSize(true);
            wizzard.SheetHeader = "Define the test users";
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Properties.Resources.Cancel;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = true;
            wizzard.previousEnabled = true;
            // The close button reads Close once anything has been imported, as on the other
            // sheets.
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
            // Back moves one sheet back, while Next below moves three sheets forward.
            offset = 1;
        }

        /// <summary>
        /// Fills the generation template and the avatar options. The offset 3 skips the directory
        /// sheets 2 and 3.
        /// </summary>
        public bool onNext(out int offset)
        {
            offset = 3;
            UserGenerationTemplate template = importManager.UserGenerationTemplate;
            template.NamePrefix = textBoxNamePrefix.Text;
            // Number caps every up-down field at 999999999, so casting its decimal Value to int
            // cannot overflow.
            template.FirstPostfix = (int)numericFirstPostfix.Value;
            // At least 1 user, since InitializeComponent raises this field's Minimum to 1.
            template.NumberNewUsers = (int)numericNumberNewUsers.Value;

            template.GenerateNumber = checkBoxGenerateNumber.Checked;
            template.NumberPrefix = textBoxNumberPrefix.Text;
            template.FirstNumberPostFix = (long)numericFirstNumberPostFix.Value;
            template.InternalNumberPrefix = (int)numericInternalNumberPrefix.Value;

            // An empty (or unreadable) fax postfix means no fax numbers unless they are generated
            // with a prefix; the default values page offers its fax options from this.
            template.GenerateFaxNumber = checkBoxGenerateFaxNumber.Checked;
            template.FaxNumberPrefix = textBoxFaxNumberPrefix.Text;
            // Worked example: "250" gives FirstFaxNumberPostFix 250 and FaxNumberPostFixIsEmpty
            // false, while "" or "25x" fails to parse, leaves the postfix 0 and sets the flag
            // true.
            template.FaxNumberPostFixIsEmpty = !long.TryParse(textBoxFirstFaxNumberPostFix.Text, out template.FirstFaxNumberPostFix);
            template.InternalFaxNumberPrefix = (int)numericInternalFaxNumberPrefix.Value;

            template.EnableMobileExtensionNumber = checkBoxMobile.Checked;
            template.NumberMobilePhone = textBoxMobilePrefix.Text;
            template.NumberMobilePhonePostNumber = (int)numericMobilePostNumber.Value;

            template.AssignUserEmailAddress = checkBoxEmail.Checked;
            template.UserEmailPrefix = textBoxEmailPrefix.Text;
            template.UserEmailFirstPostfix = (int)numericEmailFirstPostfix.Value;
            template.UserEmailDomain = textBoxEmailDomain.Text;

            template.AssignWindowsUser = checkBoxWindowsUser.Checked;
            template.NTNamePrefix = textBoxNTNamePrefix.Text;
            template.NTNameFirstPostfix = (int)numericNTNameFirstPostfix.Value;
            template.NTDomain = textBoxNTDomain.Text;

            // The avatar options belong to the manager, not to the generation template.
            importManager.GenerateRandomAvatar = checkBoxRandomAvatar.Checked;
            importManager.AvatarBitmapMinWidth = (int)numericAvatarMinWidth.Value;
            importManager.AvatarBitmapMinHeight = (int)numericAvatarMinHeight.Value;
            importManager.AvatarBitmapMaxWidth = (int)numericAvatarMaxWidth.Value;
            importManager.AvatarBitmapMaxHeight = (int)numericAvatarMaxHeight.Value;
            // Stays empty unless a path is typed or picked with the button.
            importManager.AvatarBitmapPath = textBoxAvatarPath.Text;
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

        private void buttonAvatarPath_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after it closes, whatever the result.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.png;*.jpg;*.gif|All files|*.*";
                // Passing this form as owner makes the dialog modal to it; the text box changes
                // only on OK, so Cancel leaves the old path.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxAvatarPath.Text = dialog.FileName;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A grid of nine rows; the columns are at x = 12, 165, 255, 320, 385 and 438.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "TestUserGenerationForm";
            this.Text = "TestUserGenerationForm";

            Add(new Label(), 12, 0, 150, "User &name prefix:");
            this.textBoxNamePrefix = Add(new TextBox(), 165, 0, 85, "User");
            Add(new Label(), 255, 0, 62, "first postfix:");
            this.numericFirstPostfix = Number(320, 0, 60, 1);
            Add(new Label(), 385, 0, 50, "users:");
            this.numericNumberNewUsers = Number(438, 0, 95, 3);
            this.numericNumberNewUsers.Minimum = 1;

            this.checkBoxGenerateNumber = Add(new CheckBox(), 12, 1, 150, "&Public numbers, prefix:");
            this.checkBoxGenerateNumber.Checked = true;
            this.textBoxNumberPrefix = Add(new TextBox(), 165, 1, 85, "+4930123");
            Add(new Label(), 255, 1, 62, "first postfix:");
            this.numericFirstNumberPostFix = Number(320, 1, 60, 250);
            Add(new Label(), 385, 1, 50, "int. prefix:");
            this.numericInternalNumberPrefix = Number(438, 1, 95, 0);

            this.checkBoxGenerateFaxNumber = Add(new CheckBox(), 12, 2, 150, "&Fax numbers, prefix:");
            this.textBoxFaxNumberPrefix = Add(new TextBox(), 165, 2, 85, "");
            Add(new Label(), 255, 2, 62, "first postfix:");
            this.textBoxFirstFaxNumberPostFix = Add(new TextBox(), 320, 2, 60, "");
            Add(new Label(), 385, 2, 50, "int. prefix:");
            this.numericInternalFaxNumberPrefix = Number(438, 2, 95, 0);

            this.checkBoxMobile = Add(new CheckBox(), 12, 3, 150, "&Mobile numbers, prefix:");
            this.textBoxMobilePrefix = Add(new TextBox(), 165, 3, 85, "+49170123");
            Add(new Label(), 255, 3, 62, "first postfix:");
            this.numericMobilePostNumber = Number(320, 3, 60, 100);

            this.checkBoxEmail = Add(new CheckBox(), 12, 4, 150, "&E-mail, prefix:");
            this.textBoxEmailPrefix = Add(new TextBox(), 165, 4, 85, "user");
            Add(new Label(), 255, 4, 62, "first postfix:");
            this.numericEmailFirstPostfix = Number(320, 4, 60, 1);
            Add(new Label(), 385, 4, 50, "domain:");
            this.textBoxEmailDomain = Add(new TextBox(), 438, 4, 95, "@example.com");

            this.checkBoxWindowsUser = Add(new CheckBox(), 12, 5, 150, "&Windows user, prefix:");
            this.textBoxNTNamePrefix = Add(new TextBox(), 165, 5, 85, "user");
            Add(new Label(), 255, 5, 62, "first postfix:");
            this.numericNTNameFirstPostfix = Number(320, 5, 60, 1);
            Add(new Label(), 385, 5, 50, "domain:");
            this.textBoxNTDomain = Add(new TextBox(), 438, 5, 95, Environment.UserDomainName);

            this.checkBoxRandomAvatar = Add(new CheckBox(), 12, 6, 150, "&Random avatar, width:");
            this.numericAvatarMinWidth = Number(165, 6, 85, 32);
            Add(new Label(), 255, 6, 62, "to:");
            this.numericAvatarMaxWidth = Number(320, 6, 60, 128);
            Add(new Label(), 30, 7, 132, "height:");
            this.numericAvatarMinHeight = Number(165, 7, 85, 32);
            Add(new Label(), 255, 7, 62, "to:");
            this.numericAvatarMaxHeight = Number(320, 7, 60, 128);

            Add(new Label(), 12, 8, 150, "&Avatar file:");
            this.textBoxAvatarPath = Add(new TextBox(), 165, 8, 330, "");
            this.buttonAvatarPath = Add(new Button(), 500, 8, 33, "...");
            this.buttonAvatarPath.Click += new EventHandler(this.buttonAvatarPath_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Places a control in the grid: row 0 is at y = 12, each further row 28 below.
        /// </summary>
        private T Add<T>(T control, int x, int row, int width, string text) where T : Control
        {
            // Example: row 8, the avatar file row, lands at y = 12 + 28 * 8 = 236.
            control.Location = new Point(x, 12 + 28 * row);
            control.Size = new Size(width, 20);
            // The control count before adding becomes the tab index, so tab order follows the
            // order of the Add calls, starting at 0.
            control.TabIndex = this.Controls.Count;
            // Number passes null, so up-down fields keep the text their Value produces.
            if (text != null)
            {
                control.Text = text;
            }
            this.Controls.Add(control);
            return control;
        }

        private NumericUpDown Number(int x, int row, int width, decimal value)
        {
            NumericUpDown number = Add(new NumericUpDown(), x, row, width, null);
            // Maximum must be raised before Value is set: NumericUpDown's default range is 0 to
            // 100, and a Value outside the range throws, so defaults such as 250 or 128 would
            // fail.
            number.Maximum = 999999999;
            number.Value = value;
            return number;
        }
    }
}
