/*
 * Builds the shared look of the small dialogs: transparent labels, image-backed buttons, a close
 * button that swaps images on hover, a text box, and a form setup that applies the fixed
 * background and size. Dialogs create their controls with these factories first, then pass them
 * all to Form. Form adds them in one batch between SuspendLayout and ResumeLayout. Positions are
 * absolute pixels fitted to the 426×230 background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewControl;
using MelteLix.Properties;

namespace MelteLix
{
    /// <summary>
    /// 对话框共用的外观：和 SetPWD 一样的 426×230 无边框底图、73×22 按钮和 27×17 关闭按钮。
    /// </summary>
    internal static class Skin
    {
        public static PU_Label Label(string name, string text, int x, int y, int w, int h, Color color)
        {
            PU_Label lab = new PU_Label();
            lab.BackColor = Color.Transparent;
            lab.FlatStyle = FlatStyle.Flat;
            lab.ForeColor = color;
            // Leave and hover colors equal the text color, so a plain label does not change under
            // the mouse; Button then overrides only the hover color.
            lab.LeaveColor = color;
            lab.MouseColor = color;
            lab.Location = new Point(x, y);
            lab.Name = name;
            lab.Size = new Size(w, h);
            lab.Text = text;
            lab.URL = null;
            return lab;
        }

        public static PU_Label Button(string name, string text, int x, EventHandler click)
        {
            // Every button sits at y=173 near the bottom of the background, so callers choose only
            // x, for example 110 and 225 for a pair.
            PU_Label lab = Label(name, text, x, 173, 73, 22, Color.Black);
            lab.Image = Resources.G_73_22_anniu;
            lab.MouseColor = SystemColors.Highlight;
            lab.TextAlign = ContentAlignment.MiddleCenter;
            lab.Click += click;
            return lab;
        }

        public static PU_Label CloseButton(EventHandler click)
        {
            PU_Label lab = Label("pU_Label2", "", 391, 5, 27, 17, Color.Black);
            lab.Image = Resources.close1;
            lab.MouseMove += delegate { lab.Image = Resources.close2; };
            lab.MouseLeave += delegate { lab.Image = Resources.close1; };
            lab.Click += click;
            return lab;
        }

        public static TextBox TextBox(string name, int y, bool password)
        {
            TextBox box = new TextBox();
            box.Location = new Point(163, y);
            box.Name = name;
            box.Size = new Size(161, 21);
            box.UseSystemPasswordChar = password;
            return box;
        }

        public static void Form(Form f, string name, params Control[] controls)
        {
            f.SuspendLayout();
            f.AutoScaleDimensions = new SizeF(6F, 12F);
            f.AutoScaleMode = AutoScaleMode.Font;
            f.BackgroundImage = Resources.T_426_230_dishe;
            f.ClientSize = new Size(426, 230);
            // Controls are added in the given order, which sets their z-order: earlier ones stay
            // in front of later ones where they overlap.
            f.Controls.AddRange(controls);
            f.FormBorderStyle = FormBorderStyle.None;
            f.Name = name;
            f.ShowIcon = false;
            f.ShowInTaskbar = false;
            f.StartPosition = FormStartPosition.CenterScreen;
            f.ResumeLayout(false);
        }
    }
}
