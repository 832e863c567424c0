/*
 * Shows a topmost reminder or confirmation dialog whose text is chosen by a code from 1 to 5.
 * Codes below 4 are plain reminders with only a centered Confirm button; codes 4 and 5 also show
 * Cancel. showDlg blocks until the form closes and reports whether the user declined. Closing the
 * window counts as declining, since isCancel starts true and only Confirm clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewControl;

namespace MelteLix
{
    /// <summary>
    /// 提醒框：1 运动操1分钟后开始，2 运动操3分钟后开始，3 晚间加班提醒，4 3分钟后关机，5 确认故意忘记管理密码。
    /// </summary>
    public class PICMES : Form
    {
        private PU_Label pU_Label1;
        private PU_Label pU_Label4;
        private PU_Label pU_Label5;
        // 只有点“确认”才算同意提示的操作
        private bool isCancel = true;

        public PICMES(int code)
        {
            pU_Label1 = Skin.Label("pU_Label1", "", 40, 50, 346, 100, Color.Black);
            pU_Label1.TextAlign = ContentAlignment.MiddleCenter;
            pU_Label4 = Skin.Button("pU_Label4", "确认", 110, pU_Label4_Click);
            pU_Label5 = Skin.Button("pU_Label5", "取消", 225, pU_Label5_Click);
            Skin.Form(this, "PICMES", Skin.CloseButton(pU_Label5_Click), pU_Label5, pU_Label4, pU_Label1);
            this.DoubleBuffered = true;
            this.TopMost = true;
            // An unlisted code leaves the text empty, and a code of 0 or below also hides Cancel
            // because the check below is code < 4.
            switch (code)
            {
                case 1:
                    pU_Label1.Text = "您设定的运动操将在1分钟后开始，请做好准备。";
                    break;
                case 2:
                    pU_Label1.Text = "您设定的运动操将在3分钟后开始，请做好准备。";
                    break;
                case 3:
                    pU_Label1.Text = "夜深了，您还在加班。\r\n请注意休息，早点睡觉。";
                    break;
                case 4:
                    pU_Label1.Text = "电脑将在3分钟后关机，请保存好您的文件。\r\n点“取消”不关机。";
                    break;
                case 5:
                    pU_Label1.Text = "故意忘记管理密码后，管理密码将被随机修改，\r\n只能通过“找回密码”发到您的邮箱。\r\n确定要故意忘记管理密码吗？";
                    break;
            }
            // 1~3 只是提醒，只有一个按钮
            if (code < 4)
            {
                pU_Label5.Visible = false;
                // Recentres the lone button: for a 400-pixel client area and an 80-pixel button,
                // Left becomes 160.
                pU_Label4.Left = (ClientSize.Width - pU_Label4.Width) / 2;
            }
        }

        /// <summary>
        /// 显示提醒，用户取消提示的操作时返回true
        /// </summary>
        public bool showDlg()
        {
            // ShowDialog returns only after Close, so isCancel reflects the button that closed the
            // form.
            this.ShowDialog();
            return isCancel;
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            isCancel = false;
            this.Close();
        }

        private void pU_Label5_Click(object sender, EventArgs e)
        {
            isCancel = true;
            this.Close();
        }
    }
}
