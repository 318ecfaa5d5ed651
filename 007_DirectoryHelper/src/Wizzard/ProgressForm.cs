using System.DirectoryServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Properties;

namespace DirectoryHelper.Wizzard
{
    /// <summary>
    /// Shows the progress of the preview of the import or the import itself 
    /// </summary>
    public class ProgressForm : Form
    {
        /// <summary>
        /// Set once in the constructor. Read on the UI thread in Load and on the worker thread in
        /// DoWork.
        /// </summary>
        private Actions m_Action;
        /// <summary>
        /// Defines the progress that is shown.
        /// </summary>
        public enum Actions
        {
            /// <summary>
            /// The preview of the user generation progess.
            /// </summary>
            TestUserGeneration,
            /// <summary>
            /// The importing of the users from the directory.
            /// </summary>
            UserDirectoryImport,
            /// <summary>
            /// The import of users from the excel sheet.
            /// </summary>
            UserExcelImport
        }

        private delegate void IncreaseCallback(int text);

        private UserImportManager m_ImportManager;
        private IContainer components;
        private BackgroundWorker backgroundWorkerTestUserGeneration;
        private ProgressBar progressBar;
        private Label labelAction;
        
        /// <summary>
        /// Initializes the <see cref="ProgressForm"/>.
        /// </summary>
        /// <param name="importManager">The Import manager, to manage to check, which users to import.</param>
        /// <param name="action">Defines what progress is to be shown here.</param>
        public ProgressForm(UserImportManager importManager, Actions action)
        {
            InitializeComponent();
            m_Action = action;
            m_ImportManager = importManager;
        }

        /// <summary>
        /// Method that is called when the form is loaded.
        /// Sets the texts to tell the user what to wait for and sets the maximum value of the progress bar.
        /// Starts the background worker that is the process to wait for.
        /// </summary>
        /// <param name="sender">Variable is not used.</param>
        /// <param name="e">Variable is not used.</param>
        private void ProgressForm_Load(object sender, System.EventArgs e)
        {
            // Only the test generation knows its total in advance. The imports set Maximum later
            // through a progress report with percentage 0.
            switch (m_Action)
            {
                case Actions.TestUserGeneration:
                    Text = Resources.Progress_GeneratingUsers;
                    progressBar.Maximum = m_ImportManager.UserGenerationTemplate.NumberNewUsers;
                    backgroundWorkerTestUserGeneration.RunWorkerAsync();
                    break;
                case Actions.UserDirectoryImport:
                    Text = Resources.Progress_ReadingDirectory;
                    // All three actions share one worker; DoWork picks the work again from
                    // m_Action.
                    backgroundWorkerTestUserGeneration.RunWorkerAsync();
                    break;
                case Actions.UserExcelImport:
                    Text = Resources.Progress_ReadingExcel;
                    backgroundWorkerTestUserGeneration.RunWorkerAsync();
                    break;
            }
            // Runs after the switch so the label picks up the caption just set. For an unlisted
            // action, the designer caption stays.
            labelAction.Text = string.Format("{0}. {1}", Text, Resources.PleaseWait);
        }

        /// <summary>
        /// Method to represent the background process.
        /// </summary>
        /// <param name="sender">Variable is not used.</param>
        /// <param name="e">Variable is used to define that the operation cannot be canceled.</param>
        private void backgroundWorkerTestUserGeneration_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            switch (m_Action)
            {
                case Actions.TestUserGeneration:
                    m_ImportManager.UserGenerationTemplate.AddUsers(m_ImportManager, worker);
                    // Marks the run as not cancelled, so RunWorkerCompleted sees Cancelled false.
                    e.Cancel = false;
                    break;
                case Actions.UserDirectoryImport:
                    m_ImportManager.UserDirectoryImportTemplate.AddDirectoryUsers(m_ImportManager, worker);
                    e.Cancel = false;
                    break;
                case Actions.UserExcelImport:
                    m_ImportManager.UserExcelImportTemplate.AddExcelUsers(m_ImportManager, worker);
                    e.Cancel = false;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Method is called, when the operation is completed and closes the form.
        /// </summary>
        /// <param name="sender">Variable is not used.</param>
        /// <param name="e">Carries the error of a run that threw.</param>
        private void backgroundWorkerTestUserGeneration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the UI thread once DoWork returns, whether or not it threw. Since
            // ControlBox is off, this is the only place the window closes. A run that threw shows
            // its error and ends the dialog with Abort.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, Text);
                DialogResult = DialogResult.Abort;
            }
            Close();
        }
        
        /// <summary>
        /// This method is caused by a report in the background progress.
        /// Increases the progress bar. If the progress is 100% it sets the maximum value of the progress bar to be the number of the users read by the background process.
        /// </summary>
        /// <param name="sender">Variable is not used.</param>
        /// <param name="e">Returns the progress as a whole number between 0 and 100. The progress is defined in the background process.</param>
        private void backgroundWorkerTestUserGeneration_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            
            // ProgressPercentage is used as a message code, and UserState must be a boxed int. 0
            // sets Maximum to UserState and resets Value. 100 sets both Maximum and Value to
            // UserState, filling the bar. Any other value adds UserState to Value. Example: (0,
            // 50) gives 0 of 50, five reports of (10, 1) give 5 of 50, and (100, 48) gives 48 of
            // 48.
            if (e.ProgressPercentage == 100)
            {
                progressBar.Maximum = (int)e.UserState;
                progressBar.Value = (int)e.UserState;
            }
            else if (e.ProgressPercentage == 0)
            {
                progressBar.Maximum = (int)e.UserState;
                progressBar.Value = 0;
            }
            else
            {
                // The running total must stay within Maximum; ProgressBar throws
                // ArgumentOutOfRangeException past it.
                progressBar.Value+= (int)e.UserState;
                // Repaints now instead of waiting for the next paint message.
                progressBar.Update();
            }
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

        /// <summary>
        /// WorkerReportsProgress must stay true, or ReportProgress from the templates throws
        /// InvalidOperationException.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorkerTestUserGeneration = new BackgroundWorker();
            this.progressBar = new ProgressBar();
            this.labelAction = new Label();
            this.SuspendLayout();
            // 
            // backgroundWorkerTestUserGeneration
            // 
            this.backgroundWorkerTestUserGeneration.WorkerReportsProgress = true;
            this.backgroundWorkerTestUserGeneration.WorkerSupportsCancellation = true;
            this.backgroundWorkerTestUserGeneration.DoWork += new DoWorkEventHandler(this.backgroundWorkerTestUserGeneration_DoWork);
            this.backgroundWorkerTestUserGeneration.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerTestUserGeneration_RunWorkerCompleted);
            this.backgroundWorkerTestUserGeneration.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerTestUserGeneration_ProgressChanged);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(12, 33);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(362, 23);
            this.progressBar.TabIndex = 0;
            // 
            // labelAction
            // 
            this.labelAction.Location = new Point(12, 9);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new Size(362, 21);
            this.labelAction.TabIndex = 1;
            this.labelAction.Text = "Please wait ...";
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(382, 68);
            this.ControlBox = false;
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ProgressForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ProgressForm_Load);
            this.ResumeLayout(false);
        }
    }
}
