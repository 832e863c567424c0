/*
 * A borderless modal dialog takes a new password twice and a mail address; when the two passwords
 * match it writes both to the XML file at PUBLIC.Paths.PwdPath, sets StaticImpot.PU_PWD and
 * closes. showDlg shows it and returns the static ReturnIndex, which is 1 after a save and 0 after
 * the cancel label or the close image. Clicking the confirm label and pressing Enter in any text
 * box run the same check-and-save steps. On load the form fades in through a timer.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using NewControl;
using PUBLIC;

namespace MelteLix
{
    public class SetPWD : Form
    {
        /// <summary>
        /// Used only for checkEmail on the mail box.
        /// </summary>
        private PWD pd = new PWD();
        public string tagFlag ;
        private IContainer components;
        private PU_Label pU_Label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private PU_Label pU_Label4;
        private PU_Label pU_Label5;
        private PU_Label pU_Label6;
        private PU_Label pU_Label2;
        private System.Windows.Forms.TextBox textBox3;
        /// <summary>
        /// Static, so the value is shared by every instance. showDlg reads it after ShowDialog
        /// returns.
        /// </summary>
        static int ReturnIndex;
        private System.Windows.Forms.Timer fadeInTimer = new System.Windows.Forms.Timer();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetPWD));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.pU_Label6 = new NewControl.PU_Label();
            this.pU_Label5 = new NewControl.PU_Label();
            this.pU_Label4 = new NewControl.PU_Label();
            this.pU_Label1 = new NewControl.PU_Label();
            this.pU_Label2 = new NewControl.PU_Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(163, 42);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(161, 21);
            this.textBox1.TabIndex = 3;
            this.textBox1.Tag = "reset";
            this.textBox1.UseSystemPasswordChar = true;
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(163, 77);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(161, 21);
            this.textBox2.TabIndex = 4;
            this.textBox2.Tag = "reset";
            this.textBox2.UseSystemPasswordChar = true;
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // textBox3
            // 
            this.textBox3.ForeColor = System.Drawing.Color.Gray;
            this.textBox3.Location = new System.Drawing.Point(163, 112);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(161, 21);
            this.textBox3.TabIndex = 5;
            this.textBox3.Tag = "reset";
            this.textBox3.Text = "用于找回密码和接受日志";
            this.textBox3.Click += new System.EventHandler(this.textBox3_Click);
            this.textBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // pU_Label6
            // 
            this.pU_Label6.AutoSize = true;
            this.pU_Label6.BackColor = System.Drawing.Color.Transparent;
            this.pU_Label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Label6.ForeColor = System.Drawing.Color.Red;
            this.pU_Label6.LeaveColor = System.Drawing.Color.Red;
            this.pU_Label6.Location = new System.Drawing.Point(145, 150);
            this.pU_Label6.MouseColor = System.Drawing.Color.Red;
            this.pU_Label6.Name = "pU_Label6";
            this.pU_Label6.Size = new System.Drawing.Size(0, 12);
            this.pU_Label6.TabIndex = 8;
            this.pU_Label6.Tag = "reset";
            this.pU_Label6.URL = null;
            // 
            // pU_Label5
            // 
            this.pU_Label5.BackColor = System.Drawing.Color.Transparent;
            this.pU_Label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Label5.ForeColor = System.Drawing.Color.Black;
            this.pU_Label5.Image = ((System.Drawing.Image)(resources.GetObject("pU_Label5.Image")));
            this.pU_Label5.LeaveColor = System.Drawing.Color.Black;
            this.pU_Label5.Location = new System.Drawing.Point(225, 173);
            this.pU_Label5.MouseColor = System.Drawing.SystemColors.Highlight;
            this.pU_Label5.Name = "pU_Label5";
            this.pU_Label5.Size = new System.Drawing.Size(73, 22);
            this.pU_Label5.TabIndex = 7;
            this.pU_Label5.Tag = "reset";
            this.pU_Label5.Text = "取消";
            this.pU_Label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_Label5.URL = null;
            this.pU_Label5.Click += new System.EventHandler(this.pU_Label5_Click);
            // 
            // pU_Label4
            // 
            this.pU_Label4.BackColor = System.Drawing.Color.Transparent;
            this.pU_Label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Label4.ForeColor = System.Drawing.Color.Black;
            this.pU_Label4.Image = ((System.Drawing.Image)(resources.GetObject("pU_Label4.Image")));
            this.pU_Label4.LeaveColor = System.Drawing.Color.Black;
            this.pU_Label4.Location = new System.Drawing.Point(110, 173);
            this.pU_Label4.MouseColor = System.Drawing.SystemColors.Highlight;
            this.pU_Label4.Name = "pU_Label4";
            this.pU_Label4.Size = new System.Drawing.Size(73, 22);
            this.pU_Label4.TabIndex = 6;
            this.pU_Label4.Tag = "reset";
            this.pU_Label4.Text = "确认";
            this.pU_Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pU_Label4.URL = null;
            this.pU_Label4.Click += new System.EventHandler(this.pU_Label4_Click);
            // 
            // pU_Label1
            // 
            this.pU_Label1.AutoSize = true;
            this.pU_Label1.BackColor = System.Drawing.Color.Transparent;
            this.pU_Label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Label1.ForeColor = System.Drawing.Color.Black;
            this.pU_Label1.LeaveColor = System.Drawing.Color.Black;
            this.pU_Label1.Location = new System.Drawing.Point(80, 45);
            this.pU_Label1.MouseColor = System.Drawing.Color.Black;
            this.pU_Label1.Name = "pU_Label1";
            this.pU_Label1.Size = new System.Drawing.Size(89, 84);
            this.pU_Label1.TabIndex = 0;
            this.pU_Label1.Tag = "reset";
            this.pU_Label1.Text = "请输入新密码：\r\n    \r\n  \r\n请再输密码：\r\n   \r\n  \r\n" +
                "请输入邮箱：";
            this.pU_Label1.URL = null;
            // 
            // pU_Label2
            // 
            this.pU_Label2.BackColor = System.Drawing.Color.Transparent;
            this.pU_Label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Label2.ForeColor = System.Drawing.Color.Black;
            this.pU_Label2.Image = global::MelteLix.Properties.Resources.close1;
            this.pU_Label2.LeaveColor = System.Drawing.Color.Black;
            this.pU_Label2.Location = new System.Drawing.Point(391, 5);
            this.pU_Label2.MouseColor = System.Drawing.Color.Black;
            this.pU_Label2.Name = "pU_Label2";
            this.pU_Label2.Size = new System.Drawing.Size(27, 17);
            this.pU_Label2.TabIndex = 9;
            this.pU_Label2.URL = null;
            this.pU_Label2.MouseLeave += new System.EventHandler(this.pU_Label2_MouseLeave);
            this.pU_Label2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Label2_MouseMove);
            this.pU_Label2.Click += new System.EventHandler(this.pU_Label2_Click);
            // 
            // SetPWD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(426, 230);
            this.Controls.Add(this.pU_Label2);
            this.Controls.Add(this.pU_Label6);
            this.Controls.Add(this.pU_Label5);
            this.Controls.Add(this.pU_Label4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pU_Label1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SetPWD";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.SetPWD_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public SetPWD()
        {
            InitializeComponent();
        }

        private void pU_Label4_Click(object sender, EventArgs e)
        {
            // Only the two password boxes must be filled here; the mail box may be blank.
            if (textBox1.Text.Trim() == "" || textBox2.Text.Trim() == "")
            {
                pU_Label6.Text = "输入不能为空";
                return;
            }
            // A failed address check does not stop the save; the cleared box makes the stored
            // Email an empty string. The error label is cleared only when the check passes.
            if (pd.checkEmail(textBox3.Text) == false)
            {
                textBox3.Text = "";
            }
            else
            {
                pU_Label6.Text = "";
            }
            if (textBox1.Text == textBox2.Text)
            {
                // The label is disabled during the two writes and enabled again before the form
                // closes.
                pU_Label4.Enabled = false;
                string[] tagValue=new string[]{"PWD", "Email"};
                string[] setPWD = new string[]{textBox1.Text, textBox3.Text};

                // PWD is written first, then Email, both with the "DataSet" argument to
                // PU_XML.Insert.
                PU_XML.Insert(PUBLIC.Paths.PwdPath, "DataSet", tagValue[0], setPWD[0]);
                PU_XML.Insert(PUBLIC.Paths.PwdPath, "DataSet", tagValue[1], setPWD[1]);
                StaticImpot.PU_PWD = textBox1.Text;
                pU_Label6.Text = "保存成功";
                ReturnIndex = 1;
                pU_Label4.Enabled = true;
                // Refresh paints the success text before the half-second Sleep blocks the UI
                // thread; without it the message would not show before the form closes.
                this.Refresh();
                System.Threading.Thread.Sleep(500);
                // closed before it is disposed: Mono leaves the owner disabled after a modal dialog disposed first
                this.Close();
                this.Dispose();
            }
            else
            {
                pU_Label6.Text = "两次密码不一样";
            }
        }
        
        private void pU_Label5_Click(object sender, EventArgs e)
        {
            ReturnIndex = 0;
            this.Close();
            this.Dispose();
        }

        private void SetPWD_Load(object sender, EventArgs e)
        {
            // The form starts invisible. The Tick handler is attached here, once per Load.
            this.Opacity = 0;
            fadeInTimer.Tick += new EventHandler(fadeInTimer_Tick);
            fadeInTimer.Interval = 200;
            fadeInTimer.Enabled = true;
        }

        private void fadeInTimer_Tick(object sender, EventArgs e)
        {
            // Opacity rises by 0.2 on each 200 ms tick, so full opacity takes about five ticks.
            // Once Opacity is no longer below 1, the timer stops.
            if (this.Opacity < 1) this.Opacity += 0.2;
            else fadeInTimer.Enabled = false;
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the confirmation box clears the status message, such as the mismatch
            // notice.
            pU_Label6.Text = "";
        }

        private void textBox3_Click(object sender, EventArgs e)
        {
            // Clearing the box on click removes the gray hint text, but it also wipes an address
            // that was already typed.
            textBox3.Text = "";
            textBox3.ForeColor = Color.Black;
            pU_Label6.Text = "";
        }

        public int showDlg()
        {
            this.ShowDialog();
            return ReturnIndex;
        }

        /// <summary>
        /// All three boxes share this handler, and only Enter acts. Unlike the confirm label, it
        /// also requires the mail box to be non-empty, and the gray hint text passes that test.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (textBox1.Text.Trim() == "" || textBox2.Text.Trim() == "" || textBox3.Text.Trim() == "")
                {
                    pU_Label6.Text = "输入不能为空";
                    return;
                }
                if (pd.checkEmail(textBox3.Text))
                {
                    pU_Label6.Text = "";
                }
                else
                {
                    // as the 确定 button: a text that is no address is not kept as the mail address
                    textBox3.Text = "";
                }
                if (textBox1.Text == textBox2.Text)
                {
                    pU_Label4.Enabled = false;
                    string[] tagValue = new string[] { "PWD", "Email" };
                    string[] setPWD = new string[] { textBox1.Text, textBox3.Text };

                    PU_XML.Insert(PUBLIC.Paths.PwdPath, "DataSet", tagValue[0], setPWD[0]);
                    PU_XML.Insert(PUBLIC.Paths.PwdPath, "DataSet", tagValue[1], setPWD[1]);
                    StaticImpot.PU_PWD = textBox1.Text;
                    pU_Label6.Text = "保存成功";
                    ReturnIndex = 1;
                    pU_Label4.Enabled = true;
                    this.Refresh();
                    System.Threading.Thread.Sleep(500);
                    this.Close();
                    this.Dispose();
                }
                else
                {
                    pU_Label6.Text = "两次密码不一样";
                }
            }
        }

        private void pU_Label2_MouseMove(object sender, MouseEventArgs e)
        {
            // The hover image is set on every mouse move; MouseLeave restores close1.
            this.pU_Label2.Image=MelteLix.Properties.Resources.close2;
        }

        private void pU_Label2_MouseLeave(object sender, EventArgs e)
        {
            this.pU_Label2.Image = MelteLix.Properties.Resources.close1;
        }

        private void pU_Label2_Click(object sender, EventArgs e)
        {
            ReturnIndex = 0;
            this.Close();
            this.Dispose();
        }
    }
}
