// Stands in for the product's COM login dialog (CommonLoginLib, a native COM server whose type library
// is not in the code): the interop declarations the callers use, and PasswordStorageClass, a plain
// dialog that asks for the server, the user and the password and hands back what it is given.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CommonLoginLib
{
    /// <summary>What QueryPassword reports in its flags.</summary>
    [Flags]
    public enum PasswordStorageFlags
    {
        /// <summary>The user confirmed the dialog: server, user and password hold what was entered.</summary>
        PS_PASSWORDUPDATED = 1,
        /// <summary>The user chose to sign in with the Windows account instead of a user and password.</summary>
        PS_USEWINDOWSINTEGRATEDAUTHENTICATION = 2,
    }

    /// <summary>The login dialog's interface.</summary>
    [ComVisible(true)]
    public interface IPasswordStorage
    {
        /// <summary>
        /// Shows the dialog with <paramref name="server"/> and <paramref name="user"/> filled in. On OK
        /// they and <paramref name="password"/> hold what was entered and <paramref name="flags"/> has
        /// PS_PASSWORDUPDATED; on Cancel the flags are 0.
        /// </summary>
        void QueryPassword(int options, string caption, string text, ref string server, ref string user, ref int reserved, ref string password, ref int maxSize, ref int flags);
    }

    /// <summary>The login dialog.</summary>
    [ComVisible(true)]
    public class PasswordStorageClass : IPasswordStorage
    {
        public void QueryPassword(int options, string caption, string text, ref string server, ref string user, ref int reserved, ref string password, ref int maxSize, ref int flags)
        {
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ClientSize = new Size(360, 200);

                Label prompt = new Label { Text = text, Location = new Point(12, 9), Size = new Size(336, 32) };
                TextBox serverBox = Field(form, "Server:", server, 48);
                TextBox userBox = Field(form, "User:", user, 76);
                TextBox passwordBox = Field(form, "Password:", password, 104);
                passwordBox.UseSystemPasswordChar = true;
                CheckBox windows = new CheckBox { Text = "Windows authentication", Location = new Point(100, 132), Size = new Size(248, 20) };
                windows.CheckedChanged += delegate { userBox.Enabled = passwordBox.Enabled = !windows.Checked; };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 164), Size = new Size(75, 24) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 164), Size = new Size(75, 24) };
                form.Controls.AddRange(new Control[] { prompt, windows, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Shown += delegate { (string.IsNullOrEmpty(userBox.Text) ? userBox : passwordBox).Focus(); };

                if (form.ShowDialog() != DialogResult.OK)
                {
                    flags = 0;
                    return;
                }
                server = serverBox.Text;
                user = userBox.Text;
                password = passwordBox.Text;
                flags = (int)PasswordStorageFlags.PS_PASSWORDUPDATED;
                if (windows.Checked)
                {
                    flags |= (int)PasswordStorageFlags.PS_USEWINDOWSINTEGRATEDAUTHENTICATION;
                }
            }
        }

        private static TextBox Field(Form form, string label, string value, int top)
        {
            TextBox box = new TextBox { Text = value ?? string.Empty, Location = new Point(100, top), Size = new Size(248, 20) };
            form.Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), Size = new Size(84, 20) });
            form.Controls.Add(box);
            return box;
        }
    }
}
