/*
 * Collects the default values for users created by an import, then runs that import. onShow sets
 * the wizard host's header and buttons and enables control groups according to the import source
 * and the import manager's template flags. It also loads the profile lists and the current
 * template user into the controls. onNext copies the control values into the manager's
 * UserDefaultValues, its templates and its own flags, clears the new-user state, and shows a modal
 * ProgressForm whose action depends on the import source. The page advances only when that dialog
 * did not end with Abort.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using System.Threading;

namespace DirectoryHelper.Wizzard
{
	/// <summary>
	/// The wizard host drives this page through the IWizzardSheet members and embeds it through the
	/// Form property, so the designer sets no border.
	/// </summary>
	public class DefaultValuesForm : System.Windows.Forms.Form, IWizzardSheet
	{
		#region Membervariables

		private AutoResetEvent m_AddUserFinished = new AutoResetEvent(false);

		/// <summary>
		/// Host whose header, buttons and cursor this page sets on every show and around long
		/// operations.
		/// </summary>
		private IWizzard wizzard;
		/// <summary>
		/// State shared with the rest of the wizard: onShow and the click handlers read it, and
		/// onNext writes the chosen defaults into it before the import runs.
		/// </summary>
		private UserImportManager importManager;
		/// <summary>
		/// Holds the last progress dialog; onNext reads its DialogResult after disposing it.
		/// </summary>
		private ProgressForm m_ProgressForm;

		#endregion
		private System.Windows.Forms.BindingSource valueListBindingSourceProfile;
		private System.Windows.Forms.BindingSource valueListBindingSouceLocation;
		private System.Windows.Forms.BindingSource valueListbindingSourceFeatureProfile;
		private System.Windows.Forms.Button buttonEMailConfig;
		private System.Windows.Forms.CheckBox checkBoxSendEMail;
		private System.Windows.Forms.Button buttonSelectDefaultUser;
		private System.Windows.Forms.ComboBox comboBoxFeatureProfile;
		private System.Windows.Forms.TextBox textBoxDefaultUserName;
		private System.Windows.Forms.ComboBox comboBoxProfile;
		private System.Windows.Forms.Label labelEmailConfig;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBoxUseDefaultUser;
		private System.Windows.Forms.GroupBox groupBoxEmailNotification;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.GroupBox groupBoxProfiles;
		private System.Windows.Forms.CheckBox checkBoxCopyCallRoutingsAnnouncements;
		private System.Windows.Forms.CheckBox checkBoxCreateInternalNumbers;
		private System.Windows.Forms.CheckBox checkBoxCreateInternalFaxNumbers;
		private System.Windows.Forms.TextBox textBoxFaxDigits;
		private System.Windows.Forms.CheckBox checkBoxFaxForwarding;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.CheckBox checkBoxForwardFaxClient;
		private System.Windows.Forms.GroupBox groupBoxImportingTelephoneNumbers;
		private System.Windows.Forms.TextBox textBoxDigists;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelFiles;
		private System.Windows.Forms.ComboBox comboBoxFaxForwarding;
        private System.ComponentModel.IContainer components;
        private Panel PanelCallPermissionProfile;
        private Panel panelFeatureProfile;
        private Panel panelCreateFaxNumbers;
        private Panel panelCreatePhoneNumbers;
        private Panel panelSendEMail;

		#region Construction
		public DefaultValuesForm(IWizzard wizzard, UserImportManager importManager)
		{
			InitializeComponent();
			this.wizzard = wizzard;
			this.importManager = importManager;
			// Selects the first format, "TIFF", so SelectedItem is non-null whenever fax
			// forwarding is checked in onNext.
			comboBoxFaxForwarding.SelectedIndex = 0;
		}
		#endregion

		#region IWizzardSheet Member

        public void onShow()
        {
            // Refreshed on every show, because Load runs only once while the page can be shown
            // many times.
            labelEmailConfig.Text = EMailConfig.GetConfigString();

            wizzard.SheetHeader  = Program.sResourceManager.GetString("SheetHeader_DefaultValues");
            wizzard.closeEnabled = true;
            wizzard.closeResult  = DialogResult.Cancel;
            wizzard.closeText			= Program.sResourceManager.GetString("Cancel");
            // Finish stays disabled: the page moves on through Next, which runs the import.
            wizzard.finishEnabled = false;
            wizzard.nextEnabled = true;
            wizzard.previousEnabled = true;

            // Reset first because an earlier show may have disabled it; the Excel and Directory
            // branches then recompute it, while Test leaves it enabled.
            groupBoxProfiles.Enabled = true;
            // A source matching no case leaves control states as the designer or an earlier show
            // left them.
            switch (importManager.ImportSource)
            {
                case UserImportManager.ImportSources.Test :
                    enableComponentsTest();
                    break;

                case UserImportManager.ImportSources.Excel :
                    enableComponentsExcel();
                    break;

                case UserImportManager.ImportSources.Directory :
                    enableComponentsDirectory();
                    break;
            }

            // The combos use "Key" as value and "Text" as display, so the lists must be bound
            // before SelectedValue is set below, or there is no item to match.
            valueListBindingSourceProfile.DataSource = importManager.Profiles.Values;
            valueListbindingSourceFeatureProfile.DataSource = importManager.FeatureProfiles.Values;

            comboBoxProfile.SelectedValue = importManager.UserDefaultValues.ProfileID;
            comboBoxFeatureProfile.SelectedValue = importManager.UserDefaultValues.FeatureProfileID;

            // After any successful import the button reads Close, but closeResult stays Cancel.
            if (importManager.SuccessfullyImportedUserEntries.Count > 0)
            {
                wizzard.closeText = Program.sResourceManager.GetString("Close");
            }

            if (importManager.DefaultUser != null)
            {
                textBoxDefaultUserName.Text = importManager.DefaultUser.Name;
            }
            else
            {
                textBoxDefaultUserName.Text = Program.sResourceManager.GetString("none");
            }

            // CheckedChanged fires only on a change, and the designer starts both checkboxes
            // checked, so the digit boxes are synced here as well.
            if (!checkBoxCreateInternalFaxNumbers.Checked)
            {
                textBoxFaxDigits.Enabled = false;
            }
            if (!checkBoxCreateInternalNumbers.Checked)
            {
                textBoxDigists.Enabled = false;
            }

        }


		public void onHide()
		{

		}

		public void onFinish()
		{
            throw new Exception("The method or operation is not implemented.");
		}

		public void onPrevious(out int offset)
		{
			// Excel and Test pages sit at sheet 1 and skipped the two directory sheets.
			offset = importManager.ImportSource == UserImportManager.ImportSources.Directory ? 1 : 3;
		}


		public bool onNext(out int offset)
		{
			offset = 1;
			// Every return path below restores oldCursor, including the two validation failures.
			Cursor oldCursor = wizzard.SetCursor(Cursors.WaitCursor);

		    importManager.UserDefaultValues.CopyCallRoutingsAndAnnouncements = checkBoxCopyCallRoutingsAnnouncements.Checked;
            // Unboxes the selected Key, so a profile must be selected; a null SelectedValue throws
            // here.
            importManager.UserDefaultValues.ProfileID = (int)comboBoxProfile.SelectedValue;

            // The raw checkbox state is stored even when its panel is disabled, while the digit
            // count below also requires Enabled.
            importManager.UserDefaultValues.createInternal = checkBoxCreateInternalNumbers.Checked;
            // Enabled is false while panelCreatePhoneNumbers or its group box is disabled, so a
            // disabled panel yields 0 digits even with the box checked.
            if (checkBoxCreateInternalNumbers.Checked && checkBoxCreateInternalNumbers.Enabled)
            {
                // MaxLength 2 allows "0" to "99"; empty or non-digit text keeps the user on this
                // page.
                if (!Int32.TryParse(textBoxDigists.Text, out importManager.UserDefaultValues.DigitsOfInternalNumber))
                {
                    MessageBox.Show("Please enter the number of digits.", "User Import Error");
                    wizzard.SetCursor(oldCursor);
                    return false;
                }

            }
            else
            {
                // Zero digits when the box is unchecked or its panel is disabled.
                importManager.UserDefaultValues.DigitsOfInternalNumber = 0;
            }

            if (checkBoxCreateInternalFaxNumbers.Checked && checkBoxCreateInternalFaxNumbers.Enabled)
            {
                // Same rule for fax digits: text "3" stores 3, while empty text shows the message
                // and keeps the page.
                if (!Int32.TryParse(textBoxFaxDigits.Text, out importManager.UserDefaultValues.DigitsOfInternalFaxNumber))
                {
                    MessageBox.Show("Please enter the number of digits.", "User Import Error");
                    wizzard.SetCursor(oldCursor);
                    return false;
                }
            }
            else
            {
                importManager.UserDefaultValues.DigitsOfInternalFaxNumber = 0;
            }

            // Enabled here also reflects the parent group box, so a disabled group reports
            // forwarding as not enabled.
            importManager.forwardToFaxClientEnabled = checkBoxForwardFaxClient.Enabled;
            importManager.forwardToFaxClient = checkBoxForwardFaxClient.Checked;
            importManager.UserDirectoryImportTemplate.forwardToFaxClient = checkBoxForwardFaxClient.Checked;

		    // One of "TIFF", "PDF" or "TIFF+PDF" is written to both the template and the manager;
		    // when unchecked, the previous format values are left as they were.
		    if (checkBoxFaxForwarding.Checked)
		    {
                importManager.UserDirectoryImportTemplate.faxForwarding = comboBoxFaxForwarding.SelectedItem.ToString();
            }


            importManager.faxForwardingEnabled = checkBoxFaxForwarding.Checked;
		    if (checkBoxFaxForwarding.Checked)
		    {
                importManager.faxForwarding = comboBoxFaxForwarding.SelectedItem.ToString();
            }

            importManager.UserDefaultValues.FeatureProfileID = (int)comboBoxFeatureProfile.SelectedValue;
            // These three settings are fixed on this page and do not depend on any control.
            importManager.allowLanPhone = true;
            importManager.emailNotification = checkBoxSendEMail.Checked;
            importManager.generatePIN = true;
		    importManager.DefaultLanPhonePIN = "";

            // Runs before any progress dialog, so each pass through this page starts with the
            // manager's new-user state cleared.
            importManager.clearNewUsers();
			if (importManager.ImportSource == UserImportManager.ImportSources.Directory)
			{
                // ShowDialog blocks until the import finishes; its DialogResult stays readable
                // after Dispose and decides the return value below.
                m_ProgressForm = new DirectoryHelper.Wizzard.ProgressForm(importManager, ProgressForm.Actions.UserDirectoryImport);
                m_ProgressForm.ShowDialog(Parent);
                m_ProgressForm.Dispose();
			}

            if (importManager.ImportSource == UserImportManager.ImportSources.Test)
            {
                m_ProgressForm = new ProgressForm(importManager, ProgressForm.Actions.TestUserGeneration);
                m_ProgressForm.ShowDialog(Parent);
                m_ProgressForm.Dispose();
            }

            if (importManager.ImportSource == UserImportManager.ImportSources.Excel)
            {
                m_ProgressForm = new ProgressForm(importManager, ProgressForm.Actions.UserExcelImport);
                m_ProgressForm.ShowDialog(Parent);
                m_ProgressForm.Dispose();
            }


			wizzard.SetCursor(oldCursor);
			// Advances one sheet unless the read failed; the progress dialog showed the error.
			return m_ProgressForm.DialogResult != DialogResult.Abort;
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

		/// <summary>
		/// Keeps the digit box usable only while internal numbers are to be created.
		/// </summary>
		private void checkBoxCreateInternalNumbers_CheckedChanged(object sender, System.EventArgs e)
		{
            textBoxDigists.Enabled = checkBoxCreateInternalNumbers.Checked;
		}

        /// <summary>
        /// Test source: the phone-number panel is always off. The fax panel is on only when the
        /// generation template makes fax numbers and its fax postfix is empty. The whole group is
        /// on only if a fax control stays enabled. For example, with a non-empty postfix only the
        /// FaxClient checkbox remains usable.
        /// </summary>
        private void enableComponentsTest()
        {
            // maintenance label                                 
            groupBoxImportingTelephoneNumbers.Enabled = true;

            // gernerate phone numbers
            panelCreatePhoneNumbers.Enabled = false;

            // generate fax nummbers panel
            panelCreateFaxNumbers.Enabled = importManager.UserGenerationTemplate.FaxNumberPostFixIsEmpty && importManager.UserGenerationTemplate.GenerateFaxNumber;

		    // fax client forwarding
            checkBoxForwardFaxClient.Enabled = !importManager.UserGenerationTemplate.FaxNumberPostFixIsEmpty;

            /* e mail notification panel */
            panelSendEMail.Enabled = false;

            // maintenance label
            groupBoxImportingTelephoneNumbers.Enabled = panelCreateFaxNumbers.Enabled || checkBoxForwardFaxClient.Enabled;
        }

        /// <summary>
        /// Excel source: each setting the spreadsheet template already supplies disables the
        /// matching control. For example, when the template provides both the call permission
        /// profile and the feature profile, both panels are disabled and so is groupBoxProfiles.
        /// The final line disables the number group when none of its parts stay enabled.
        /// </summary>
        private void enableComponentsExcel()
        {
            // default values from excel
            groupBoxUseDefaultUser.Enabled = true;

            // groupbox profile
            groupBoxProfiles.Enabled = true;

            // import phone numbers
            groupBoxImportingTelephoneNumbers.Enabled = true;

            // default values from excel
            groupBoxUseDefaultUser.Enabled = !importManager.UserExcelImportTemplate.DefaultUser;

            /* profile panels */
            PanelCallPermissionProfile.Enabled = !importManager.UserExcelImportTemplate.CallPermissionProfile;
            panelFeatureProfile.Enabled = !importManager.UserExcelImportTemplate.FeatureProfile;

            // maintenance groupbox
            groupBoxProfiles.Enabled = panelFeatureProfile.Enabled || PanelCallPermissionProfile.Enabled;

            /* panel create public numbers */
            panelCreatePhoneNumbers.Enabled = importManager.UserExcelImportTemplate.importPublicNumber;

            /* panel create internal phone numbers */
            panelCreatePhoneNumbers.Enabled  = !importManager.UserExcelImportTemplate.importInternalNumber;

            /* panel create public fax numbers */
            panelCreateFaxNumbers.Enabled = importManager.UserExcelImportTemplate.importFaxNumber;

            /* panel create internal fax numbers */
            panelCreateFaxNumbers.Enabled = !importManager.UserExcelImportTemplate.importInternalFaxNumber;

            // fax forwraing
		    checkBoxForwardFaxClient.Enabled = !importManager.UserExcelImportTemplate.ForwardingToFaxClient;

            /* Panel fax to mail*/
            panelSendEMail.Enabled = importManager.UserExcelImportTemplate.EmailAddress && !importManager.UserExcelImportTemplate.FaxForwarding && (importManager.UserExcelImportTemplate.importFaxNumber || importManager.UserExcelImportTemplate.importInternalFaxNumber);

            /* maintenance label*/
            groupBoxImportingTelephoneNumbers.Enabled =  panelCreatePhoneNumbers.Enabled || panelCreateFaxNumbers.Enabled || checkBoxForwardFaxClient.Enabled || panelSendEMail.Enabled;
        }

        /// <summary>
        /// Directory source: the profile group and phone panel follow importPublicNumber, and the
        /// fax controls follow importFaxNumber. Fax-to-mail additionally needs importEmailAddress,
        /// so with fax import on but e-mail import off that panel stays disabled.
        /// </summary>
        private void enableComponentsDirectory()
        {
            // groupbox profile
            groupBoxProfiles.Enabled = true;

            // import phone numbers
            groupBoxImportingTelephoneNumbers.Enabled = true;

            // maintenance groupbox
            groupBoxProfiles.Enabled = importManager.UserDirectoryImportTemplate.importPublicNumber;

            // generate phone numbers
            panelCreatePhoneNumbers.Enabled = importManager.UserDirectoryImportTemplate.importPublicNumber;

            // create internal fax numbers
            panelCreateFaxNumbers.Enabled = importManager.UserDirectoryImportTemplate.importFaxNumber;

            // fax client forwarding
		    checkBoxForwardFaxClient.Enabled  = importManager.UserDirectoryImportTemplate.importFaxNumber;

            /* Panel fax to mail*/
            panelSendEMail.Enabled = importManager.UserDirectoryImportTemplate.importFaxNumber && importManager.UserDirectoryImportTemplate.importEmailAddress;

            /* maintenance label*/
            groupBoxImportingTelephoneNumbers.Enabled =  panelCreatePhoneNumbers.Enabled || panelCreateFaxNumbers.Enabled || checkBoxForwardFaxClient.Enabled || panelSendEMail.Enabled;
        }

		private void DefaultValuesForm_Load(object sender, System.EventArgs e)
		{
			labelEmailConfig.Text = EMailConfig.GetConfigString();
		}

		/// <summary>
		/// The label is refreshed after the modal dialog closes so it shows any settings changed
		/// there.
		/// </summary>
		private void buttonEMailConfig_Click_1(object sender, System.EventArgs e)
		{
			EMailConfig emailConfigForm = new EMailConfig(importManager, wizzard.WizardIcon);
			emailConfigForm.ShowDialog(this);
			emailConfigForm.Dispose();
			labelEmailConfig.Text = EMailConfig.GetConfigString();
		}

		/// <summary>
		/// Lets the user choose an existing user as template; on OK the manager records that user,
		/// and the profile combos then follow its profiles.
		/// </summary>
		private void buttonSelectDefaultUser_Click(object sender, System.EventArgs e)
		{
			Cursor oldCursor = wizzard.SetCursor(Cursors.WaitCursor);

			DefaultUserForm form;
			// The finally block restores the cursor even if building the user list throws; the
			// dialog itself is then shown with the normal cursor.
			try
			{
				if (importManager.DefaultUser == null)
				{
					// Without a current template user, the dialog opens with ID 0 and the "none"
					// text preselected.
					form = new DefaultUserForm(importManager.ExisitingUsers, 0, Program.sResourceManager.GetString("none"), wizzard.WizardIcon);
				}
				else
				{
					form = new DefaultUserForm(importManager.ExisitingUsers, importManager.DefaultUser.UserID, importManager.DefaultUser.Name, wizzard.WizardIcon);
				}
			}
			finally
			{
				wizzard.SetCursor(oldCursor);
			}

			form.ShowDialog();
			if (form.DialogResult == DialogResult.OK)
			{
				textBoxDefaultUserName.Text = form.SelectedUserName;
				// The manager changes only on OK; Cancel leaves the previous template user.
				importManager.SetDefaultUser(form.SelectedUserID);
			}
			form.Dispose();

            // Runs on Cancel too, so whenever a template user is set, both combos are reset to
            // that user's profile IDs.
            if (importManager.DefaultUser != null)
            {
                comboBoxFeatureProfile.SelectedValue = importManager.DefaultUser.FeatureProfileID;
                comboBoxProfile.SelectedValue = importManager.DefaultUser.ProfileID;
            }
		}

		private void checkBoxFaxForwarding_CheckedChanged(object sender, System.EventArgs e)
		{
			// The format list is usable only while fax-to-mail forwarding is checked; onNext reads
			// it only then.
			comboBoxFaxForwarding.Enabled = checkBoxFaxForwarding.Checked;
		}

        private void checkBoxCreateInternalFaxNumbers_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCreateInternalFaxNumbers.Checked)
            {
                textBoxFaxDigits.Enabled = true;
            }
            else
            {
                textBoxFaxDigits.Enabled = false;
            }
        }

        /// <summary>
        /// Click fires after Checked has already toggled, so only a change to checked asks for
        /// confirmation. Answering No unchecks the box again, and that programmatic change does not
        /// raise Click.
        /// </summary>
        private void checkBoxCopyCallRoutingsAnnouncements_Click(object sender, EventArgs e)
        {
            if (checkBoxCopyCallRoutingsAnnouncements.Checked)
            {
                DialogResult result = MessageBox.Show(
                    "It is recommended to use globally stored files instead of copying call routings to every imported user. Do you want to proceed?",
                    "Attention",
                    MessageBoxButtons.YesNo);

                checkBoxCopyCallRoutingsAnnouncements.Checked = (result == DialogResult.Yes);
            }
        }

        private void checkBoxSendEMail_CheckedChanged(object sender, EventArgs e)
        {
            // The configuration label and button are usable only while notifications are to be
            // sent; both start disabled in the designer.
            labelEmailConfig.Enabled = checkBoxSendEMail.Checked;
            buttonEMailConfig.Enabled = checkBoxSendEMail.Checked;
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxProfiles = new System.Windows.Forms.GroupBox();
            this.panelFeatureProfile = new System.Windows.Forms.Panel();
            this.comboBoxFeatureProfile = new System.Windows.Forms.ComboBox();
            this.valueListbindingSourceFeatureProfile = new System.Windows.Forms.BindingSource(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.PanelCallPermissionProfile = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxProfile = new System.Windows.Forms.ComboBox();
            this.valueListBindingSourceProfile = new System.Windows.Forms.BindingSource(this.components);
            this.valueListBindingSouceLocation = new System.Windows.Forms.BindingSource(this.components);
            this.buttonEMailConfig = new System.Windows.Forms.Button();
            this.checkBoxSendEMail = new System.Windows.Forms.CheckBox();
            this.buttonSelectDefaultUser = new System.Windows.Forms.Button();
            this.textBoxDefaultUserName = new System.Windows.Forms.TextBox();
            this.labelEmailConfig = new System.Windows.Forms.Label();
            this.groupBoxUseDefaultUser = new System.Windows.Forms.GroupBox();
            this.checkBoxCopyCallRoutingsAnnouncements = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBoxEmailNotification = new System.Windows.Forms.GroupBox();
            this.checkBoxCreateInternalNumbers = new System.Windows.Forms.CheckBox();
            this.checkBoxCreateInternalFaxNumbers = new System.Windows.Forms.CheckBox();
            this.textBoxFaxDigits = new System.Windows.Forms.TextBox();
            this.checkBoxFaxForwarding = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxForwardFaxClient = new System.Windows.Forms.CheckBox();
            this.groupBoxImportingTelephoneNumbers = new System.Windows.Forms.GroupBox();
            this.panelSendEMail = new System.Windows.Forms.Panel();
            this.labelFiles = new System.Windows.Forms.Label();
            this.comboBoxFaxForwarding = new System.Windows.Forms.ComboBox();
            this.panelCreateFaxNumbers = new System.Windows.Forms.Panel();
            this.panelCreatePhoneNumbers = new System.Windows.Forms.Panel();
            this.textBoxDigists = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxProfiles.SuspendLayout();
            this.panelFeatureProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valueListbindingSourceFeatureProfile)).BeginInit();
            this.PanelCallPermissionProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.valueListBindingSourceProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueListBindingSouceLocation)).BeginInit();
            this.groupBoxUseDefaultUser.SuspendLayout();
            this.groupBoxEmailNotification.SuspendLayout();
            this.groupBoxImportingTelephoneNumbers.SuspendLayout();
            this.panelSendEMail.SuspendLayout();
            this.panelCreateFaxNumbers.SuspendLayout();
            this.panelCreatePhoneNumbers.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxProfiles
            // 
            this.groupBoxProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxProfiles.Controls.Add(this.panelFeatureProfile);
            this.groupBoxProfiles.Controls.Add(this.PanelCallPermissionProfile);
            this.groupBoxProfiles.Location = new System.Drawing.Point(12, 80);
            this.groupBoxProfiles.Name = "groupBoxProfiles";
            this.groupBoxProfiles.Size = new System.Drawing.Size(521, 79);
            this.groupBoxProfiles.TabIndex = 1;
            this.groupBoxProfiles.TabStop = false;
            this.groupBoxProfiles.Text = "User Profiles";
            // 
            // panelFeatureProfile
            // 
            this.panelFeatureProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFeatureProfile.Controls.Add(this.comboBoxFeatureProfile);
            this.panelFeatureProfile.Controls.Add(this.label3);
            this.panelFeatureProfile.Location = new System.Drawing.Point(6, 46);
            this.panelFeatureProfile.Name = "panelFeatureProfile";
            this.panelFeatureProfile.Size = new System.Drawing.Size(509, 27);
            this.panelFeatureProfile.TabIndex = 5;
            // 
            // comboBoxFeatureProfile
            // 
            this.comboBoxFeatureProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFeatureProfile.DataSource = this.valueListbindingSourceFeatureProfile;
            this.comboBoxFeatureProfile.DisplayMember = "Text";
            this.comboBoxFeatureProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFeatureProfile.FormattingEnabled = true;
            this.comboBoxFeatureProfile.Location = new System.Drawing.Point(229, 3);
            this.comboBoxFeatureProfile.Name = "comboBoxFeatureProfile";
            this.comboBoxFeatureProfile.Size = new System.Drawing.Size(277, 21);
            this.comboBoxFeatureProfile.TabIndex = 3;
            this.comboBoxFeatureProfile.ValueMember = "Key";
            // 
            // valueListbindingSourceFeatureProfile
            // 
            this.valueListbindingSourceFeatureProfile.DataSource = typeof(SWConfigDataClientLib.Proxies.ValueList);
            // 
            // label3
            // 
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(2, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(132, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "&Feature Profile:";
            // 
            // PanelCallPermissionProfile
            // 
            this.PanelCallPermissionProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelCallPermissionProfile.Controls.Add(this.label1);
            this.PanelCallPermissionProfile.Controls.Add(this.comboBoxProfile);
            this.PanelCallPermissionProfile.Location = new System.Drawing.Point(6, 16);
            this.PanelCallPermissionProfile.Name = "PanelCallPermissionProfile";
            this.PanelCallPermissionProfile.Size = new System.Drawing.Size(509, 27);
            this.PanelCallPermissionProfile.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "C&all Permission Profile:";
            // 
            // comboBoxProfile
            // 
            this.comboBoxProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxProfile.DataSource = this.valueListBindingSourceProfile;
            this.comboBoxProfile.DisplayMember = "Text";
            this.comboBoxProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProfile.FormattingEnabled = true;
            this.comboBoxProfile.Location = new System.Drawing.Point(229, 2);
            this.comboBoxProfile.Name = "comboBoxProfile";
            this.comboBoxProfile.Size = new System.Drawing.Size(277, 21);
            this.comboBoxProfile.TabIndex = 1;
            this.comboBoxProfile.ValueMember = "Key";
            // 
            // valueListBindingSourceProfile
            // 
            this.valueListBindingSourceProfile.DataSource = typeof(SWConfigDataClientLib.Proxies.ValueList);
            // 
            // valueListBindingSouceLocation
            // 
            this.valueListBindingSouceLocation.DataSource = typeof(SWConfigDataClientLib.Proxies.ValueList);
            // 
            // buttonEMailConfig
            // 
            this.buttonEMailConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEMailConfig.BackColor = System.Drawing.SystemColors.Control;
            this.buttonEMailConfig.Enabled = false;
            this.buttonEMailConfig.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonEMailConfig.Location = new System.Drawing.Point(397, 16);
            this.buttonEMailConfig.Name = "buttonEMailConfig";
            this.buttonEMailConfig.Size = new System.Drawing.Size(118, 23);
            this.buttonEMailConfig.TabIndex = 2;
            this.buttonEMailConfig.Text = "Config E-mail";
            this.buttonEMailConfig.UseVisualStyleBackColor = true;
            this.buttonEMailConfig.Click += new System.EventHandler(this.buttonEMailConfig_Click_1);
            // 
            // checkBoxSendEMail
            // 
            this.checkBoxSendEMail.AutoSize = true;
            this.checkBoxSendEMail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSendEMail.Location = new System.Drawing.Point(12, 0);
            this.checkBoxSendEMail.Name = "checkBoxSendEMail";
            this.checkBoxSendEMail.Size = new System.Drawing.Size(193, 17);
            this.checkBoxSendEMail.TabIndex = 0;
            this.checkBoxSendEMail.Text = "&Send e-mail notifications to all users";
            this.checkBoxSendEMail.UseVisualStyleBackColor = true;
            this.checkBoxSendEMail.CheckedChanged += new System.EventHandler(this.checkBoxSendEMail_CheckedChanged);
            // 
            // buttonSelectDefaultUser
            // 
            this.buttonSelectDefaultUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectDefaultUser.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSelectDefaultUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSelectDefaultUser.Location = new System.Drawing.Point(479, 19);
            this.buttonSelectDefaultUser.Name = "buttonSelectDefaultUser";
            this.buttonSelectDefaultUser.Size = new System.Drawing.Size(36, 20);
            this.buttonSelectDefaultUser.TabIndex = 2;
            this.buttonSelectDefaultUser.Text = "...";
            this.buttonSelectDefaultUser.UseVisualStyleBackColor = true;
            this.buttonSelectDefaultUser.Click += new System.EventHandler(this.buttonSelectDefaultUser_Click);
            // 
            // textBoxDefaultUserName
            // 
            this.textBoxDefaultUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDefaultUserName.Location = new System.Drawing.Point(235, 19);
            this.textBoxDefaultUserName.Name = "textBoxDefaultUserName";
            this.textBoxDefaultUserName.ReadOnly = true;
            this.textBoxDefaultUserName.Size = new System.Drawing.Size(238, 20);
            this.textBoxDefaultUserName.TabIndex = 1;
            // 
            // labelEmailConfig
            // 
            this.labelEmailConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelEmailConfig.Enabled = false;
            this.labelEmailConfig.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailConfig.Location = new System.Drawing.Point(11, 24);
            this.labelEmailConfig.Name = "labelEmailConfig";
            this.labelEmailConfig.Size = new System.Drawing.Size(380, 13);
            this.labelEmailConfig.TabIndex = 1;
            this.labelEmailConfig.Text = "[Config]";
            // 
            // groupBoxUseDefaultUser
            // 
            this.groupBoxUseDefaultUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxUseDefaultUser.Controls.Add(this.checkBoxCopyCallRoutingsAnnouncements);
            this.groupBoxUseDefaultUser.Controls.Add(this.label11);
            this.groupBoxUseDefaultUser.Controls.Add(this.textBoxDefaultUserName);
            this.groupBoxUseDefaultUser.Controls.Add(this.buttonSelectDefaultUser);
            this.groupBoxUseDefaultUser.Location = new System.Drawing.Point(12, 2);
            this.groupBoxUseDefaultUser.Name = "groupBoxUseDefaultUser";
            this.groupBoxUseDefaultUser.Size = new System.Drawing.Size(521, 72);
            this.groupBoxUseDefaultUser.TabIndex = 0;
            this.groupBoxUseDefaultUser.TabStop = false;
            this.groupBoxUseDefaultUser.Text = "Template User";
            // 
            // checkBoxCopyCallRoutingsAnnouncements
            // 
            this.checkBoxCopyCallRoutingsAnnouncements.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxCopyCallRoutingsAnnouncements.Location = new System.Drawing.Point(235, 45);
            this.checkBoxCopyCallRoutingsAnnouncements.Name = "checkBoxCopyCallRoutingsAnnouncements";
            this.checkBoxCopyCallRoutingsAnnouncements.Size = new System.Drawing.Size(272, 17);
            this.checkBoxCopyCallRoutingsAnnouncements.TabIndex = 3;
            this.checkBoxCopyCallRoutingsAnnouncements.Text = "&Copy call routings and announcements";
            this.checkBoxCopyCallRoutingsAnnouncements.UseVisualStyleBackColor = true;
            this.checkBoxCopyCallRoutingsAnnouncements.Click += new System.EventHandler(this.checkBoxCopyCallRoutingsAnnouncements_Click);
            // 
            // label11
            // 
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(8, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(160, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "&User to be used as template:";
            // 
            // groupBoxEmailNotification
            // 
            this.groupBoxEmailNotification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEmailNotification.Controls.Add(this.labelEmailConfig);
            this.groupBoxEmailNotification.Controls.Add(this.buttonEMailConfig);
            this.groupBoxEmailNotification.Controls.Add(this.checkBoxSendEMail);
            this.groupBoxEmailNotification.Location = new System.Drawing.Point(12, 291);
            this.groupBoxEmailNotification.Name = "groupBoxEmailNotification";
            this.groupBoxEmailNotification.Size = new System.Drawing.Size(521, 50);
            this.groupBoxEmailNotification.TabIndex = 3;
            this.groupBoxEmailNotification.TabStop = false;
            // 
            // checkBoxCreateInternalNumbers
            // 
            this.checkBoxCreateInternalNumbers.Checked = true;
            this.checkBoxCreateInternalNumbers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCreateInternalNumbers.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCreateInternalNumbers.Location = new System.Drawing.Point(5, 3);
            this.checkBoxCreateInternalNumbers.Name = "checkBoxCreateInternalNumbers";
            this.checkBoxCreateInternalNumbers.Size = new System.Drawing.Size(220, 17);
            this.checkBoxCreateInternalNumbers.TabIndex = 0;
            this.checkBoxCreateInternalNumbers.Text = "C&reate internal phone numbers from last";
            this.checkBoxCreateInternalNumbers.UseVisualStyleBackColor = true;
            this.checkBoxCreateInternalNumbers.CheckedChanged += new System.EventHandler(this.checkBoxCreateInternalNumbers_CheckedChanged);
            // 
            // checkBoxCreateInternalFaxNumbers
            // 
            this.checkBoxCreateInternalFaxNumbers.Checked = true;
            this.checkBoxCreateInternalFaxNumbers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCreateInternalFaxNumbers.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCreateInternalFaxNumbers.Location = new System.Drawing.Point(6, 3);
            this.checkBoxCreateInternalFaxNumbers.Name = "checkBoxCreateInternalFaxNumbers";
            this.checkBoxCreateInternalFaxNumbers.Size = new System.Drawing.Size(220, 17);
            this.checkBoxCreateInternalFaxNumbers.TabIndex = 3;
            this.checkBoxCreateInternalFaxNumbers.Text = "Cr&eate internal fax numbers from last";
            this.checkBoxCreateInternalFaxNumbers.UseVisualStyleBackColor = true;
            this.checkBoxCreateInternalFaxNumbers.CheckedChanged += new System.EventHandler(this.checkBoxCreateInternalFaxNumbers_CheckedChanged);
            // 
            // textBoxFaxDigits
            // 
            this.textBoxFaxDigits.Location = new System.Drawing.Point(232, 1);
            this.textBoxFaxDigits.MaxLength = 2;
            this.textBoxFaxDigits.Multiline = true;
            this.textBoxFaxDigits.Name = "textBoxFaxDigits";
            this.textBoxFaxDigits.Size = new System.Drawing.Size(37, 20);
            this.textBoxFaxDigits.TabIndex = 4;
            this.textBoxFaxDigits.Text = "3";
            // 
            // checkBoxFaxForwarding
            // 
            this.checkBoxFaxForwarding.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxFaxForwarding.Location = new System.Drawing.Point(6, 5);
            this.checkBoxFaxForwarding.Name = "checkBoxFaxForwarding";
            this.checkBoxFaxForwarding.Size = new System.Drawing.Size(220, 17);
            this.checkBoxFaxForwarding.TabIndex = 7;
            this.checkBoxFaxForwarding.Text = "Sen&d faxes to user\'s e-mail as";
            this.checkBoxFaxForwarding.UseVisualStyleBackColor = true;
            this.checkBoxFaxForwarding.CheckedChanged += new System.EventHandler(this.checkBoxFaxForwarding_CheckedChanged);
            // 
            // label10
            // 
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(275, 4);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(180, 13);
            this.label10.TabIndex = 5;
            this.label10.Text = "digits of the public fax number.";
            // 
            // checkBoxForwardFaxClient
            // 
            this.checkBoxForwardFaxClient.Checked = true;
            this.checkBoxForwardFaxClient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxForwardFaxClient.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxForwardFaxClient.Location = new System.Drawing.Point(12, 69);
            this.checkBoxForwardFaxClient.Name = "checkBoxForwardFaxClient";
            this.checkBoxForwardFaxClient.Size = new System.Drawing.Size(220, 17);
            this.checkBoxForwardFaxClient.TabIndex = 6;
            this.checkBoxForwardFaxClient.Text = "&Send faxes to user\'s FaxClient";
            this.checkBoxForwardFaxClient.UseVisualStyleBackColor = true;
            // 
            // groupBoxImportingTelephoneNumbers
            // 
            this.groupBoxImportingTelephoneNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxImportingTelephoneNumbers.Controls.Add(this.panelSendEMail);
            this.groupBoxImportingTelephoneNumbers.Controls.Add(this.panelCreateFaxNumbers);
            this.groupBoxImportingTelephoneNumbers.Controls.Add(this.panelCreatePhoneNumbers);
            this.groupBoxImportingTelephoneNumbers.Controls.Add(this.checkBoxForwardFaxClient);
            this.groupBoxImportingTelephoneNumbers.Location = new System.Drawing.Point(12, 165);
            this.groupBoxImportingTelephoneNumbers.Name = "groupBoxImportingTelephoneNumbers";
            this.groupBoxImportingTelephoneNumbers.Size = new System.Drawing.Size(521, 120);
            this.groupBoxImportingTelephoneNumbers.TabIndex = 2;
            this.groupBoxImportingTelephoneNumbers.TabStop = false;
            this.groupBoxImportingTelephoneNumbers.Text = "Phone Numbers and Fax Forwardings";
            // 
            // panelSendEMail
            // 
            this.panelSendEMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSendEMail.Controls.Add(this.checkBoxFaxForwarding);
            this.panelSendEMail.Controls.Add(this.labelFiles);
            this.panelSendEMail.Controls.Add(this.comboBoxFaxForwarding);
            this.panelSendEMail.Location = new System.Drawing.Point(6, 86);
            this.panelSendEMail.Name = "panelSendEMail";
            this.panelSendEMail.Size = new System.Drawing.Size(509, 28);
            this.panelSendEMail.TabIndex = 4;
            // 
            // labelFiles
            // 
            this.labelFiles.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelFiles.Location = new System.Drawing.Point(339, 6);
            this.labelFiles.Name = "labelFiles";
            this.labelFiles.Size = new System.Drawing.Size(71, 13);
            this.labelFiles.TabIndex = 9;
            this.labelFiles.Text = "attachment.";
            // 
            // comboBoxFaxForwarding
            // 
            this.comboBoxFaxForwarding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFaxForwarding.Enabled = false;
            this.comboBoxFaxForwarding.Items.AddRange(new object[] {
            "TIFF",
            "PDF",
            "TIFF+PDF"});
            this.comboBoxFaxForwarding.Location = new System.Drawing.Point(232, 3);
            this.comboBoxFaxForwarding.Name = "comboBoxFaxForwarding";
            this.comboBoxFaxForwarding.Size = new System.Drawing.Size(101, 21);
            this.comboBoxFaxForwarding.TabIndex = 8;
            // 
            // panelCreateFaxNumbers
            // 
            this.panelCreateFaxNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCreateFaxNumbers.Controls.Add(this.checkBoxCreateInternalFaxNumbers);
            this.panelCreateFaxNumbers.Controls.Add(this.textBoxFaxDigits);
            this.panelCreateFaxNumbers.Controls.Add(this.label10);
            this.panelCreateFaxNumbers.Location = new System.Drawing.Point(6, 43);
            this.panelCreateFaxNumbers.Name = "panelCreateFaxNumbers";
            this.panelCreateFaxNumbers.Size = new System.Drawing.Size(509, 24);
            this.panelCreateFaxNumbers.TabIndex = 4;
            // 
            // panelCreatePhoneNumbers
            // 
            this.panelCreatePhoneNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCreatePhoneNumbers.Controls.Add(this.checkBoxCreateInternalNumbers);
            this.panelCreatePhoneNumbers.Controls.Add(this.textBoxDigists);
            this.panelCreatePhoneNumbers.Controls.Add(this.label4);
            this.panelCreatePhoneNumbers.Location = new System.Drawing.Point(6, 17);
            this.panelCreatePhoneNumbers.Name = "panelCreatePhoneNumbers";
            this.panelCreatePhoneNumbers.Size = new System.Drawing.Size(509, 23);
            this.panelCreatePhoneNumbers.TabIndex = 10;
            // 
            // textBoxDigists
            // 
            this.textBoxDigists.Location = new System.Drawing.Point(232, 0);
            this.textBoxDigists.MaxLength = 2;
            this.textBoxDigists.Name = "textBoxDigists";
            this.textBoxDigists.Size = new System.Drawing.Size(37, 20);
            this.textBoxDigists.TabIndex = 1;
            this.textBoxDigists.Text = "3";
            // 
            // label4
            // 
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(275, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(174, 16);
            this.label4.TabIndex = 2;
            this.label4.Text = "digits of the public phone number.";
            // 
            // DefaultValuesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 355);
            this.Controls.Add(this.groupBoxProfiles);
            this.Controls.Add(this.groupBoxEmailNotification);
            this.Controls.Add(this.groupBoxUseDefaultUser);
            this.Controls.Add(this.groupBoxImportingTelephoneNumbers);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DefaultValuesForm";
            this.Load += new System.EventHandler(this.DefaultValuesForm_Load);
            this.groupBoxProfiles.ResumeLayout(false);
            this.panelFeatureProfile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.valueListbindingSourceFeatureProfile)).EndInit();
            this.PanelCallPermissionProfile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.valueListBindingSourceProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueListBindingSouceLocation)).EndInit();
            this.groupBoxUseDefaultUser.ResumeLayout(false);
            this.groupBoxUseDefaultUser.PerformLayout();
            this.groupBoxEmailNotification.ResumeLayout(false);
            this.groupBoxEmailNotification.PerformLayout();
            this.groupBoxImportingTelephoneNumbers.ResumeLayout(false);
            this.panelSendEMail.ResumeLayout(false);
            this.panelCreateFaxNumbers.ResumeLayout(false);
            this.panelCreateFaxNumbers.PerformLayout();
            this.panelCreatePhoneNumbers.ResumeLayout(false);
            this.panelCreatePhoneNumbers.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
