/*
 * Shows the record file in a read-only, vertically scrolling text box inside the shared dialog
 * frame, scrolled to its end. The text is read once when the form is built, so lines written later
 * appear only in a new instance.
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
    /// 查看控制日志（Paths.RecordPath）。
    /// </summary>
    public class ViewRecord : Form
    {
        public ViewRecord()
        {
            TextBox textBox1 = new TextBox();
            textBox1.Location = new Point(15, 30);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Size = new Size(396, 185);
            if (File.Exists(Paths.RecordPath))
            {
                // ReadAllText without an encoding argument reads UTF-8, the same encoding
                // Log.WriteLog appends with.
                textBox1.Text = File.ReadAllText(Paths.RecordPath);
            }
            PU_Label pU_Label1 = Skin.Label("pU_Label1", "控制日志", 15, 8, 100, 16, Color.Black);
            Skin.Form(this, "ViewRecord", Skin.CloseButton(pU_Label2_Click), textBox1, pU_Label1);
            this.DoubleBuffered = true;
            // 显示最新的记录
            textBox1.Select(textBox1.TextLength, 0);
            textBox1.ScrollToCaret();
        }

        private void pU_Label2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
