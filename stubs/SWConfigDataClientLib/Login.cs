// Stand-in for the login library (CommonLoginLib): asks for server, user name and password in a plain
// WinForms dialog. No Windows login is offered.
using System.Drawing;
using System.Windows.Forms;

namespace CommonLoginLib
{
    public class PasswordStorageClass
    {
        /// <summary>
        /// Shows the dialog prefilled with server and user. OK: sets server, user and password and
        /// pdwErr |= 1 (bit 4, Windows login, stays 0). Cancel: pdwErr = 0. flags, x and c are not used.
        /// </summary>
        public void QueryPassword(int flags, string title, string prompt, ref string server, ref string user, ref int x,
            ref string password, ref int c, ref int pdwErr)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ClientSize = new Size(360, 190);
                Label label = new Label { Text = prompt, Location = new Point(12, 9), Size = new Size(336, 40) };
                TextBox serverBox = AddField(form, "&Server:", server, 55);
                TextBox userBox = AddField(form, "&User:", user, 85);
                TextBox passwordBox = AddField(form, "&Password:", "", 115);
                passwordBox.UseSystemPasswordChar = true;
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 152) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 152) };
                form.Controls.AddRange(new Control[] { label, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    server = serverBox.Text;
                    user = userBox.Text;
                    password = passwordBox.Text;
                    pdwErr = (pdwErr | 1) & ~4;
                }
                else
                    pdwErr = 0;
            }
        }

        static TextBox AddField(Form form, string caption, string text, int top)
        {
            TextBox box = new TextBox { Text = text ?? "", Location = new Point(100, top), Size = new Size(248, 20) };
            form.Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true });
            form.Controls.Add(box);
            return box;
        }
    }
}
