/*
 * Collects how imported directory users are named and which of their directory attributes are
 * copied, and writes these choices into the import manager when Next is pressed. The constructor
 * preselects the account-name template, and onShow sets up the wizzard's buttons and header.
 * onNext copies the combo box index and every check box state into the manager's
 * UserDirectoryImportTemplate and its separate flags. Nothing is validated, so Next always
 * succeeds.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Chooses how directory users are named and which of their attributes are imported.
    /// </summary>
    public partial class DirectoryOptionsForm : Form, IWizzardSheet
    {
        private IWizzard wizzard;
        private UserImportManager importManager;
        private IContainer components = null;
        private Label label1;
        private ComboBox comboBoxNameTemplate;
        private GroupBox groupBoxImport;
        private CheckBox checkBoxPublicNumber;
        private CheckBox checkBoxFaxNumber;
        private CheckBox checkBoxMobileNumber;
        private CheckBox checkBoxEmailAddress;
        private CheckBox checkBoxComment;
        private CheckBox checkBoxNTAccount;
        private CheckBox checkBoxOnlyWithPhoneNumber;

        public DirectoryOptionsForm(IWizzard wizzard, UserImportManager importManager)
        {
            // InitializeComponent has to run first: it adds the four combo box items that the
            // SelectedIndex below points into.
            InitializeComponent();
            this.wizzard = wizzard;
            this.importManager = importManager;
            // The items follow the order of the UserNameTemplate members, so the index is the value.
            comboBoxNameTemplate.SelectedIndex = (int)UserNameTemplate.sAMAccountName;
        }

        #region IWizzardSheet Member

        public void onShow()
        {
            wizzard.SetMaxSize(true);
            wizzard.SheetHeader = "Select what is imported from the directory";
            wizzard.closeEnabled = true;
            wizzard.closeResult = DialogResult.Cancel;
            wizzard.closeText = Properties.Resources.Cancel;
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = true;
            wizzard.previousEnabled = true;
            // Once any user has been imported in this session, the cancel button is relabelled
            // Close, while its result stays Cancel.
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

        public bool onNext(out int offset)
        {
            // Offset 1 moves on to the next sheet.
            offset = 1;
            UserDirectoryImportTemplate template = importManager.UserDirectoryImportTemplate;
            // The index maps straight onto the enum: the third item, "Surname, given name" (index
            // 2), becomes the third UserNameTemplate member.
            template.UserNameTemplate = (UserNameTemplate)comboBoxNameTemplate.SelectedIndex;
            template.importPublicNumber = checkBoxPublicNumber.Checked;
            template.importFaxNumber = checkBoxFaxNumber.Checked;
            template.importMobileNumber = checkBoxMobileNumber.Checked;
            template.importEmailAddress = checkBoxEmailAddress.Checked;
            template.importComment = checkBoxComment.Checked;
            template.importNTAccount = checkBoxNTAccount.Checked;
            // This filter is kept on the manager itself rather than on the template.
            importManager.ImportOnlyUsersWithPhoneNumber = checkBoxOnlyWithPhoneNumber.Checked;
            // The number code reads this flag, not importPublicNumber.
            importManager.UserDefaultValues.importPublic = template.importPublicNumber;
            // Always true: any combination of options is accepted, even with every box cleared.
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
            this.comboBoxNameTemplate = new ComboBox();
            this.groupBoxImport = new GroupBox();
            this.checkBoxPublicNumber = new CheckBox();
            this.checkBoxFaxNumber = new CheckBox();
            this.checkBoxMobileNumber = new CheckBox();
            this.checkBoxEmailAddress = new CheckBox();
            this.checkBoxComment = new CheckBox();
            this.checkBoxNTAccount = new CheckBox();
            this.checkBoxOnlyWithPhoneNumber = new CheckBox();
            this.groupBoxImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(130, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Name of the new users:";
            // 
            // comboBoxNameTemplate
            // 
            this.comboBoxNameTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxNameTemplate.Items.AddRange(new object[] {
            "Account name (sAMAccountName)",
            "Full name (cn)",
            "Surname, given name",
            "Surname"});
            this.comboBoxNameTemplate.Location = new Point(148, 12);
            this.comboBoxNameTemplate.Name = "comboBoxNameTemplate";
            this.comboBoxNameTemplate.Size = new Size(250, 21);
            this.comboBoxNameTemplate.TabIndex = 1;
            // 
            // groupBoxImport
            // 
            this.groupBoxImport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxImport.Controls.Add(this.checkBoxPublicNumber);
            this.groupBoxImport.Controls.Add(this.checkBoxFaxNumber);
            this.groupBoxImport.Controls.Add(this.checkBoxMobileNumber);
            this.groupBoxImport.Controls.Add(this.checkBoxEmailAddress);
            this.groupBoxImport.Controls.Add(this.checkBoxComment);
            this.groupBoxImport.Controls.Add(this.checkBoxNTAccount);
            this.groupBoxImport.Location = new Point(12, 45);
            this.groupBoxImport.Name = "groupBoxImport";
            this.groupBoxImport.Size = new Size(521, 100);
            this.groupBoxImport.TabIndex = 2;
            this.groupBoxImport.TabStop = false;
            this.groupBoxImport.Text = "Import from the directory";
            // 
            // checkBoxPublicNumber
            // 
            this.checkBoxPublicNumber.Checked = true;
            this.checkBoxPublicNumber.Location = new Point(12, 20);
            this.checkBoxPublicNumber.Name = "checkBoxPublicNumber";
            this.checkBoxPublicNumber.Size = new Size(240, 20);
            this.checkBoxPublicNumber.TabIndex = 0;
            this.checkBoxPublicNumber.Text = "&Phone number (telephoneNumber)";
            // 
            // checkBoxFaxNumber
            // 
            this.checkBoxFaxNumber.Location = new Point(12, 45);
            this.checkBoxFaxNumber.Name = "checkBoxFaxNumber";
            this.checkBoxFaxNumber.Size = new Size(240, 20);
            this.checkBoxFaxNumber.TabIndex = 1;
            this.checkBoxFaxNumber.Text = "&Fax number (facsimileTelephoneNumber)";
            // 
            // checkBoxMobileNumber
            // 
            this.checkBoxMobileNumber.Location = new Point(12, 70);
            this.checkBoxMobileNumber.Name = "checkBoxMobileNumber";
            this.checkBoxMobileNumber.Size = new Size(240, 20);
            this.checkBoxMobileNumber.TabIndex = 2;
            this.checkBoxMobileNumber.Text = "&Mobile number (mobile)";
            // 
            // checkBoxEmailAddress
            // 
            this.checkBoxEmailAddress.Checked = true;
            this.checkBoxEmailAddress.Location = new Point(270, 20);
            this.checkBoxEmailAddress.Name = "checkBoxEmailAddress";
            this.checkBoxEmailAddress.Size = new Size(240, 20);
            this.checkBoxEmailAddress.TabIndex = 3;
            this.checkBoxEmailAddress.Text = "&E-mail address (mail)";
            // 
            // checkBoxComment
            // 
            this.checkBoxComment.Location = new Point(270, 45);
            this.checkBoxComment.Name = "checkBoxComment";
            this.checkBoxComment.Size = new Size(240, 20);
            this.checkBoxComment.TabIndex = 4;
            this.checkBoxComment.Text = "&Comment (description)";
            // 
            // checkBoxNTAccount
            // 
            this.checkBoxNTAccount.Location = new Point(270, 70);
            this.checkBoxNTAccount.Name = "checkBoxNTAccount";
            this.checkBoxNTAccount.Size = new Size(240, 20);
            this.checkBoxNTAccount.TabIndex = 5;
            this.checkBoxNTAccount.Text = "&Windows account (objectSid)";
            // 
            // checkBoxOnlyWithPhoneNumber
            // 
            this.checkBoxOnlyWithPhoneNumber.Location = new Point(24, 155);
            this.checkBoxOnlyWithPhoneNumber.Name = "checkBoxOnlyWithPhoneNumber";
            this.checkBoxOnlyWithPhoneNumber.Size = new Size(400, 20);
            this.checkBoxOnlyWithPhoneNumber.TabIndex = 3;
            this.checkBoxOnlyWithPhoneNumber.Text = "Import &only users with a phone number";
            // 
            // DirectoryOptionsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 360);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxNameTemplate);
            this.Controls.Add(this.groupBoxImport);
            this.Controls.Add(this.checkBoxOnlyWithPhoneNumber);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DirectoryOptionsForm";
            this.Text = "DirectoryOptionsForm";
            this.groupBoxImport.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
