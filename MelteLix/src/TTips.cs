/*
 * Exit confirmation dialog: it shows an optional picture ad on the left and asks for the
 * management password before allowing exit. The caller passes the expected password, the ad file
 * path and an optional link, then reads IsPassed after the dialog closes. Clicking the exit button
 * and pressing Enter in the password box run the same check. Both the accept path and the cancel
 * path close and dispose the form themselves.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NewControl;

namespace MelteLix
{
    /// <summary>
    /// 退出确认：显示图片广告（有链接时点击打开），输入管理密码后才能退出。
    /// </summary>
    public class TTips : Form
    {
        private string pwd;
        private PU_Label pU_Label3;
        private PU_Label pU_Label6;
        private TextBox textBox1;
        /// <summary>
        /// 确认退出且密码正确（或没有密码）时为true
        /// </summary>
        public bool IsPassed;

        public TTips(string pwd, string adFile, string link)
        {
            this.pwd = pwd;
            pU_Label3 = Skin.Label("pU_Label3", "", 20, 35, 160, 130, Color.Black);
            PU_Label pU_Label1 = Skin.Label("pU_Label1", "确定要退出吗？\r\n请输入管理密码：", 195, 50, 200, 30, Color.Black);
            pU_Label6 = Skin.Label("pU_Label6", "", 195, 125, 200, 16, Color.Red);
            textBox1 = Skin.TextBox("textBox1", 90, true);
            // Skin.TextBox fixes x at 163 for a two-column layout; here it moves to 195 to line up
            // with the prompt beside the picture.
            textBox1.Left = 195;
            textBox1.KeyPress += textBox1_KeyPress;
            Skin.Form(this, "TTips", Skin.CloseButton(pU_Label5_Click), pU_Label6, pU_Label3, textBox1, pU_Label1,
                Skin.Button("pU_Label4", "退出", 110, pU_Label4_Click), Skin.Button("pU_Label5", "取消", 225, pU_Label5_Click));
            this.DoubleBuffered = true;
            // Without an ad file on disk, the picture label is hidden rather than shown as an
            // empty box.
            if (!string.IsNullOrEmpty(adFile) && File.Exists(adFile))
            {
                // 读到内存里，不占用广告文件
                pU_Label3.BackgroundImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(adFile)));
                pU_Label3.BackgroundImageLayout = ImageLayout.Zoom;
                if (!string.IsNullOrEmpty(link))
                {
                    pU_Label3.URL = link;
                    pU_Label3.Cursor = Cursors.Hand;
                }
            }
            else
            {
                pU_Label3.Visible = false;
            }
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            // A null or empty expected password lets any input through, including an empty box.
            if (string.IsNullOrEmpty(pwd) || textBox1.Text == pwd)
            {
                IsPassed = true;
                // closed before it is disposed: Mono leaves the owner disabled after a modal dialog disposed first
                this.Close();
                this.Dispose();
            }
            else
            {
                pU_Label6.Text = "密码错误";
                // The box is cleared after a wrong entry so the next attempt starts empty.
                textBox1.Text = "";
            }
        }

        private void pU_Label5_Click(object sender, EventArgs e)
        {
            IsPassed = false;
            this.Close();
            this.Dispose();
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                pU_Label4_Click(sender, e);
            }
        }
    }
}
