/*
 * Lets the user change the e-mail address kept in the password file. The box is prefilled with the
 * current address when that file exists. Confirm validates the address, writes it back and closes.
 * An invalid address only shows a red message and keeps the form open. Enter in the box acts as
 * Confirm.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NewControl;
using PUBLIC;

namespace MelteLix
{
    /// <summary>
    /// 修改找回密码和接受日志用的邮箱。
    /// </summary>
    public class ChangeEmail : Form
    {
        private PWD pd = new PWD();
        private PU_Label pU_Label6;
        private TextBox textBox1;

        public ChangeEmail()
        {
            PU_Label pU_Label1 = Skin.Label("pU_Label1", "请输入新邮箱：", 80, 80, 89, 12, Color.Black);
            pU_Label1.AutoSize = true;
            pU_Label6 = Skin.Label("pU_Label6", "", 145, 150, 200, 16, Color.Red);
            textBox1 = Skin.TextBox("textBox1", 77, false);
            // When the file is missing, the box starts empty.
            if (File.Exists(Paths.PwdPath))
            {
                textBox1.Text = PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "Email", "");
            }
            textBox1.KeyPress += textBox1_KeyPress;
            Skin.Form(this, "ChangeEmail", Skin.CloseButton(pU_Label5_Click), pU_Label6, textBox1, pU_Label1,
                Skin.Button("pU_Label4", "确认", 110, pU_Label4_Click), Skin.Button("pU_Label5", "取消", 225, pU_Label5_Click));
            this.DoubleBuffered = true;
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            if (!pd.checkEmail(textBox1.Text))
            {
                pU_Label6.Text = "邮箱格式不正确";
                return;
            }
            // Reached only after checkEmail accepts the text, so the file is never written on a
            // failed check.
            PU_XML.Update(Paths.PwdPath, "//Email", "", textBox1.Text);
            this.Close();
        }

        private void pU_Label5_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Passes the KeyPressEventArgs on as plain EventArgs; the click handler does not
                // read it.
                pU_Label4_Click(sender, e);
            }
        }
    }
}
