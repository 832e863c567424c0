/*
 * Shows an About dialog with the product name and the given version string, built with the Skin
 * helpers; the confirm button and the close button both just close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewControl;

namespace MelteLix
{
    /// <summary>
    /// 关于：显示程序版本。
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(string version)
        {
            // The two line breaks leave a blank line between the name and the version.
            PU_Label pU_Label1 = Skin.Label("pU_Label1", Application.ProductName + "\r\n\r\n版本：" + version, 40, 50, 346, 100, Color.Black);
            pU_Label1.TextAlign = ContentAlignment.MiddleCenter;
            Skin.Form(this, "AboutForm", Skin.CloseButton(pU_Label4_Click), pU_Label1,
                Skin.Button("pU_Label4", "确认", 176, pU_Label4_Click));
            this.DoubleBuffered = true;
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
