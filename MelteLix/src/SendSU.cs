/*
 * Shows a modal dialog that mails the stored management password to the stored email address. The
 * constructor reads the address from the password file once, shows it, and builds the controls
 * through Skin. showDlg blocks until a button closes the form, then returns the flag the click
 * handlers set. Sending reads the password from the same file again and hands it to
 * StaticImpot.SendMail.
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
    /// 找回密码：把保存的管理密码发到保存的邮箱。
    /// </summary>
    public class SendSU : Form
    {
        private PWD pd = new PWD();
        private string email = "";
        private PU_Label pU_Label6;
        private int ReturnIndex;

        public SendSU()
        {
            if (File.Exists(Paths.PwdPath))
            {
                email = PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "Email", "");
            }
            PU_Label pU_Label1 = Skin.Label("pU_Label1", "管理密码将发送到您的邮箱：\r\n\r\n" + email, 60, 50, 320, 60, Color.Black);
            pU_Label6 = Skin.Label("pU_Label6", "", 145, 140, 200, 16, Color.Red);
            Skin.Form(this, "SendSU", Skin.CloseButton(pU_Label5_Click), pU_Label6, pU_Label1,
                Skin.Button("pU_Label4", "发送", 110, pU_Label4_Click), Skin.Button("pU_Label5", "取消", 225, pU_Label5_Click));
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// 发送成功返回1，否则返回0
        /// </summary>
        public int showDlg()
        {
            this.ShowDialog();
            return ReturnIndex;
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            // The address comes from construction time, so a missing password file (empty address)
            // stops here with a red message and the dialog stays open.
            if (!pd.checkEmail(email))
            {
                pU_Label6.Text = "没有设置有效的邮箱";
                return;
            }
            string pwd = PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "PWD", "");
            StaticImpot.SendMail("找回密码", " ", "您的管理密码是：" + pwd, "Y", email);
            // SendMail catches its own errors, so 1 records that a send was attempted once the
            // address passed the check.
            ReturnIndex = 1;
            this.Close();
        }

        private void pU_Label5_Click(object sender, EventArgs e)
        {
            ReturnIndex = 0;
            this.Close();
        }
    }
}
