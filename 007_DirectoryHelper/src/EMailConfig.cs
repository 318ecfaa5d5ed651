/*
 * Keeps the server's mail settings in static fields, so every window shares them and SendMessage
 * and GetConfigString read whatever the last LoadServerConfiguration call stored; the constructor
 * and Program.CreateImportManager both load them, so sending relies on a load having happened
 * first. The dialog itself only edits the subject and RTF template, reading them from the settings
 * when it opens and writing them back when OK is clicked.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using DirectoryHelper.Helper;
using DirectoryHelper.ImportManager;

namespace DirectoryHelper
{
    /// <summary>
    /// Edits the welcome e-mail (subject and RTF template in the settings) and shows the server's
    /// mail settings, which SendMessage uses. The server settings are kept statically, read with
    /// LoadServerConfiguration (at start-up and whenever the dialog opens).
    /// </summary>
    public class EMailConfig : Form
    {
        /// <summary>
        /// Result of the server query; while false, GetConfigString returns the notice and
        /// SendMessage throws it.
        /// </summary>
        private static bool sConfigured;
        private static string sServer = "";
        private static string sFrom = "";
        private static bool sSmtpAuthentication;
        private static string sUser = "";
        private static string sPassword = "";

        private Label labelServer;
        private Label labelSubject;
        private TextBox textBoxSubject;
        private Label labelTemplate;
        private RichTextBoxPrintCtrl richTextBoxTemplate;
        private Button buttonOK;
        private Button buttonCancel;

        public EMailConfig(UserImportManager manager, Icon icon)
        {
            InitializeComponent();
            Icon = icon;
            LoadServerConfiguration(manager);
            labelServer.Text = GetConfigString();
            Properties.Settings settings = new Properties.Settings();
            textBoxSubject.Text = settings.Subject;
            richTextBoxTemplate.Rtf = settings.EMailTemplate;
        }

        /// <summary>
        /// Reads the mail server settings of the configuration server.
        /// </summary>
        public static void LoadServerConfiguration(UserImportManager manager)
        {
            // Each call overwrites all five fields, so a later load fully replaces the earlier
            // values, including when the server now reports no configuration.
            sConfigured = manager.getServerEmailConfiguration(out sServer, out sFrom, out sSmtpAuthentication, out sUser, out sPassword);
        }

        /// <summary>
        /// One line describing how the welcome mails are sent.
        /// </summary>
        public static string GetConfigString()
        {
            if (!sConfigured)
                return "No mail server or sender address is configured on the server.";
            // The SMTP user is shown only when authentication is on; the password is never part of
            // the text.
            return string.Format("Mail server: {0}, sender: {1}{2}", sServer, sFrom,
                sSmtpAuthentication ? ", SMTP user: " + sUser : "");
        }

        /// <summary>
        /// Sends a mail through the server's mail server ("host" or "host:port", port 25 by
        /// default). A user without an address gets no mail.
        /// </summary>
        public static void SendMessage(string to, string subject, string body)
        {
            // This test comes before the configuration check, so a recipient without an address
            // never raises the not-configured exception.
            if (string.IsNullOrEmpty(to))
                return;
            if (!sConfigured)
                throw new InvalidOperationException(GetConfigString());
            // "host:587" splits into two parts and gives port 587, while "host" gives one part and
            // port 25; a non-numeric port makes int.Parse throw a FormatException.
            string[] hostAndPort = sServer.Split(':');
            using (SmtpClient client = new SmtpClient(hostAndPort[0], hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : 25))
            using (MailMessage message = new MailMessage(sFrom, to, subject, body))
            {
                // Credentials are only attached when the server asks for SMTP authentication.
                if (sSmtpAuthentication)
                    client.Credentials = new NetworkCredential(sUser, sPassword);
                client.Send(message);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Save reassigns every setting (see Settings.Save), so Reload first brings the other
            // settings back to their stored values before they are written out together with the
            // new subject and template.
            Properties.Settings settings = new Properties.Settings();
            settings.Reload();
            settings.Subject = textBoxSubject.Text;
            settings.EMailTemplate = richTextBoxTemplate.Rtf;
            settings.Save();
        }

        private void InitializeComponent()
        {
            labelServer = new Label();
            labelSubject = new Label();
            textBoxSubject = new TextBox();
            labelTemplate = new Label();
            richTextBoxTemplate = new RichTextBoxPrintCtrl();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            labelServer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelServer.Location = new Point(12, 12);
            labelServer.Size = new Size(456, 30);
            labelSubject.AutoSize = true;
            labelSubject.Location = new Point(12, 51);
            labelSubject.Text = "&Subject:";
            textBoxSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxSubject.Location = new Point(80, 48);
            textBoxSubject.Size = new Size(388, 20);
            textBoxSubject.TabIndex = 0;
            labelTemplate.Location = new Point(12, 78);
            labelTemplate.Size = new Size(456, 30);
            labelTemplate.Text = "&Text (placeholders: <UserName> <LanPhonePin> <PublicNumber> <InternalNumber>):";
            richTextBoxTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBoxTemplate.Location = new Point(12, 111);
            richTextBoxTemplate.Size = new Size(456, 207);
            richTextBoxTemplate.TabIndex = 1;
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(312, 328);
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(393, 328);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            CancelButton = buttonCancel;
            ClientSize = new Size(480, 363);
            Controls.AddRange(new Control[] { labelServer, labelSubject, textBoxSubject, labelTemplate, richTextBoxTemplate, buttonOK, buttonCancel });
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "E-mail Notification";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
