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
            template.FirstPostfix = (int)numericFirstPostfix.Value;
            template.NumberNewUsers = (int)numericNumberNewUsers.Value;

            template.GenerateNumber = checkBoxGenerateNumber.Checked;
            template.NumberPrefix = textBoxNumberPrefix.Text;
            template.FirstNumberPostFix = (long)numericFirstNumberPostFix.Value;
            template.InternalNumberPrefix = (int)numericInternalNumberPrefix.Value;

            // An empty (or unreadable) fax postfix means no fax numbers unless they are generated
            // with a prefix; the default values page offers its fax options from this.
            template.GenerateFaxNumber = checkBoxGenerateFaxNumber.Checked;
            template.FaxNumberPrefix = textBoxFaxNumberPrefix.Text;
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

            importManager.GenerateRandomAvatar = checkBoxRandomAvatar.Checked;
            importManager.AvatarBitmapMinWidth = (int)numericAvatarMinWidth.Value;
            importManager.AvatarBitmapMinHeight = (int)numericAvatarMinHeight.Value;
            importManager.AvatarBitmapMaxWidth = (int)numericAvatarMaxWidth.Value;
            importManager.AvatarBitmapMaxHeight = (int)numericAvatarMaxHeight.Value;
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
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.png;*.jpg;*.gif|All files|*.*";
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
        /// A grid of nine rows; the columns are at x = 12, 165, 255, 333, 398 and 459.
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
            Add(new Label(), 255, 0, 75, "first postfix:");
            this.numericFirstPostfix = Number(333, 0, 60, 1);
            Add(new Label(), 398, 0, 58, "users:");
            this.numericNumberNewUsers = Number(459, 0, 74, 3);
            this.numericNumberNewUsers.Minimum = 1;

            this.checkBoxGenerateNumber = Add(new CheckBox(), 12, 1, 150, "&Public numbers, prefix:");
            this.checkBoxGenerateNumber.Checked = true;
            this.textBoxNumberPrefix = Add(new TextBox(), 165, 1, 85, "+4930123");
            Add(new Label(), 255, 1, 75, "first postfix:");
            this.numericFirstNumberPostFix = Number(333, 1, 60, 100);
            Add(new Label(), 398, 1, 58, "int. prefix:");
            this.numericInternalNumberPrefix = Number(459, 1, 74, 0);

            this.checkBoxGenerateFaxNumber = Add(new CheckBox(), 12, 2, 150, "&Fax numbers, prefix:");
            this.textBoxFaxNumberPrefix = Add(new TextBox(), 165, 2, 85, "");
            Add(new Label(), 255, 2, 75, "first postfix:");
            this.textBoxFirstFaxNumberPostFix = Add(new TextBox(), 333, 2, 60, "");
            Add(new Label(), 398, 2, 58, "int. prefix:");
            this.numericInternalFaxNumberPrefix = Number(459, 2, 74, 0);

            this.checkBoxMobile = Add(new CheckBox(), 12, 3, 150, "&Mobile numbers, prefix:");
            this.textBoxMobilePrefix = Add(new TextBox(), 165, 3, 85, "+49170123");
            Add(new Label(), 255, 3, 75, "first postfix:");
            this.numericMobilePostNumber = Number(333, 3, 60, 100);

            this.checkBoxEmail = Add(new CheckBox(), 12, 4, 150, "&E-mail, prefix:");
            this.textBoxEmailPrefix = Add(new TextBox(), 165, 4, 85, "user");
            Add(new Label(), 255, 4, 75, "first postfix:");
            this.numericEmailFirstPostfix = Number(333, 4, 60, 1);
            Add(new Label(), 398, 4, 58, "domain:");
            this.textBoxEmailDomain = Add(new TextBox(), 459, 4, 74, "@example.com");

            this.checkBoxWindowsUser = Add(new CheckBox(), 12, 5, 150, "&Windows user, prefix:");
            this.textBoxNTNamePrefix = Add(new TextBox(), 165, 5, 85, "user");
            Add(new Label(), 255, 5, 75, "first postfix:");
            this.numericNTNameFirstPostfix = Number(333, 5, 60, 1);
            Add(new Label(), 398, 5, 58, "domain:");
            this.textBoxNTDomain = Add(new TextBox(), 459, 5, 74, Environment.UserDomainName);

            this.checkBoxRandomAvatar = Add(new CheckBox(), 12, 6, 150, "&Random avatar, min. width:");
            this.numericAvatarMinWidth = Number(165, 6, 85, 32);
            Add(new Label(), 255, 6, 75, "min. height:");
            this.numericAvatarMinHeight = Number(333, 6, 60, 32);
            Add(new Label(), 30, 7, 132, "max. width:");
            this.numericAvatarMaxWidth = Number(165, 7, 85, 128);
            Add(new Label(), 255, 7, 75, "max. height:");
            this.numericAvatarMaxHeight = Number(333, 7, 60, 128);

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
            control.Location = new Point(x, 12 + 28 * row);
            control.Size = new Size(width, 20);
            control.TabIndex = this.Controls.Count;
            control.Text = text;
            this.Controls.Add(control);
            return control;
        }

        private NumericUpDown Number(int x, int row, int width, decimal value)
        {
            NumericUpDown number = Add(new NumericUpDown(), x, row, width, "");
            number.Maximum = 999999999;
            number.Value = value;
            return number;
        }
    }
}
