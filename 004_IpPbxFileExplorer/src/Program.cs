/*
 * Starts the Windows Forms application with Form1 as its main window and sends unhandled
 * exceptions from both the UI thread and other threads to one Abort/Retry/Ignore dialog. Each
 * handler writes the message to Trace, shows the dialog and exits on Abort; if the dialog itself
 * throws, a plain fatal message box is shown and the application exits whatever happens.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using IpPbxFileExplorer;
using System.Security;

namespace IpPbxFileExplorer
{
    /// <summary>
    /// Program class containing the Main entry point for the
    /// application.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Entry point for main application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Hooked first so exceptions thrown on non-UI threads, which Windows Forms does not
            // catch, still reach a handler.
            AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Must run before any window is created, which is why it precedes constructing Form1;
            // it routes UI-thread exceptions to ThreadException instead of ending the process.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            Application.Run(new Form1());
        }

        static void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            Trace.WriteLine("AppDomain_UnhandledException:: " + e.Message);
            // Cancel is the default so that, if the dialog fails, the Abort check below does
            // nothing and the exit comes from the finally block instead.
            DialogResult result = DialogResult.Cancel;
            try
            {
                result = ShowThreadExceptionDialog("Application Error", e);
            }
            catch
            {
                try
                {
                    MessageBox.Show("Fatal Application Error", "Fatal Application Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    // Sits in finally so the application still exits even if the fallback message
                    // box throws.
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
                Application.Exit();
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs t)
        {
            Exception e = t.Exception;

            Trace.WriteLine("Application_ThreadException:: " + e.Message);

            // Same default as the other handler: without a dialog result the Abort check is
            // skipped.
            DialogResult result = DialogResult.Cancel;
            try
            {
                result = ShowThreadExceptionDialog("Windows Forms Error", e);
            }
            catch
            {
                try
                {
                    MessageBox.Show("Fatal Windows Forms Error", "Fatal Windows Forms Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
                Application.Exit();
        }

        /// <summary>
        /// Creates the error message and displays it.
        /// </summary>
        /// <param name="title">Window Tile</param>
        /// <param name="e">Exception being handled</param>
        /// <returns></returns>
        private static DialogResult ShowThreadExceptionDialog(string title, Exception e)
        {
            string errorMsg = "An application error occurred. Please contact the adminstrator " +
                "with the following information:\n\n";
            // The stack trace is appended so the user can pass it on along with the message.
            errorMsg = errorMsg + e.Message + "\n\nStack Trace:\n" + e.StackTrace;
            // Only Abort ends the program in the callers; Retry and Ignore both let it carry on.
            return MessageBox.Show(errorMsg, title, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
        }
    }
}
