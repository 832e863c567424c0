/*
 * Changes the management password. Confirm checks in order that the old password matches the copy
 * in StaticImpot, that the new one is not blank after trimming, and that both new entries agree.
 * The first failure shows its message and stops. On success it writes the new password to the
 * password file and the in-memory copy, passes it to PU_RegistryKey when the constructor flag is
 * set, and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewControl;
using PUBLIC;

namespace MelteLix
{
    /// <summary>
    /// 修改管理密码：原密码、新密码输两次。
    /// </summary>
    public class ChangePWD : Form
    {
        private bool unisNeedPWD;
        private PU_Label pU_Label6;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;

        /// <param name="unisNeedPWD">卸载需要密码时，卸载密码跟着改</param>
        public ChangePWD(bool unisNeedPWD)
        {
            this.unisNeedPWD = unisNeedPWD;
            PU_Label pU_Label1 = Skin.Label("pU_Label1", "请输入原密码：\r\n    \r\n  \r\n请输入新密码：\r\n   \r\n  \r\n请再输新密码：", 80, 45, 89, 84, Color.Black);
            pU_Label1.AutoSize = true;
            pU_Label6 = Skin.Label("pU_Label6", "", 145, 150, 200, 16, Color.Red);
            textBox1 = Skin.TextBox("textBox1", 42, true);
            textBox2 = Skin.TextBox("textBox2", 77, true);
            textBox3 = Skin.TextBox("textBox3", 112, true);
            textBox3.KeyPress += textBox3_KeyPress;
            Skin.Form(this, "ChangePWD", Skin.CloseButton(pU_Label5_Click), pU_Label6, textBox3, textBox2, textBox1, pU_Label1,
                Skin.Button("pU_Label4", "确认", 110, pU_Label4_Click), Skin.Button("pU_Label5", "取消", 225, pU_Label5_Click));
            this.DoubleBuffered = true;
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            // Compared exactly, with no trimming, so extra spaces make it fail.
            if (textBox1.Text != StaticImpot.PU_PWD)
            {
                pU_Label6.Text = "原密码错误";
                return;
            }
            // Trimming is used only for the blank check, so " a " is saved as typed, spaces
            // included.
            if (textBox2.Text.Trim() == "")
            {
                pU_Label6.Text = "输入不能为空";
                return;
            }
            if (textBox2.Text != textBox3.Text)
            {
                pU_Label6.Text = "两次密码不一样";
                return;
            }
            PU_XML.Update(Paths.PwdPath, "//PWD", "", textBox2.Text);
            // Updated in memory too, so the next change is checked against the new password
            // without rereading the file.
            StaticImpot.PU_PWD = textBox2.Text;
            if (unisNeedPWD)
            {
                StaticImpot.PU_RegistryKey("pwd", false, textBox2.Text);
            }
            this.Close();
        }

        private void pU_Label5_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void textBox3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Only Enter in the last box triggers Confirm.
                pU_Label4_Click(sender, e);
            }
        }
    }
}
