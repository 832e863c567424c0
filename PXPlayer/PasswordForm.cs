/*
 * A modal password prompt built entirely in code. Ask shows it over owner, returns the typed text
 * on OK or null otherwise, and disposes the form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PXPlayer
{
    /// <summary>
    /// 中途退出时询问管理密码。
    /// </summary>
    internal class PasswordForm : Form
    {
        private readonly TextBox pwdBox = new TextBox();

        /// <summary>输入的密码；取消时为 null。</summary>
        internal static string Ask(IWin32Window owner)
        {
            using (PasswordForm f = new PasswordForm())
            {
                // Escape or closing the window gives Cancel and so null, while OK with an empty
                // box gives "" rather than null.
                return f.ShowDialog(owner) == DialogResult.OK ? f.pwdBox.Text : null;
            }
        }

        private PasswordForm()
        {
            Text = "中途退出";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 100);

            Label tip = new Label();
            tip.Text = "请输入管理密码：";
            tip.SetBounds(12, 12, 236, 18);

            pwdBox.PasswordChar = '*';
            pwdBox.SetBounds(12, 34, 236, 20);

            Button ok = new Button();
            ok.Text = "确定";
            // The button's DialogResult closes the dialog with that result, so no click handlers
            // are needed.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(92, 66, 75, 24);

            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(173, 66, 75, 24);

            Controls.Add(tip);
            Controls.Add(pwdBox);
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
