/*
 * Shows a modal, always-on-top message box with OK, OK/Cancel or Yes/No buttons, and can close
 * itself after a countdown with a preset result. A ShowMsgBox overload fills in the text, shows
 * one button panel and sets the Enter/Esc buttons, then blocks in ShowDialog until a button or the
 * countdown sets DialogResult. The countdown overloads fix an end time that two timers share: a 20
 * ms background timer drains the progress bar and triggers AutoClose, while a one-second UI timer
 * rewrites the seconds label. Clicking the bar cancels the countdown, and any mouse-down on the
 * form or its panels drags the window.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DownloadMag
{
    public class MsgBox : Form
    {
        /// <summary>
        /// Win32 non-client left-button-down message; sent with HT_CAPTION it makes Windows treat
        /// the click as a press on the title bar and start a window drag.
        /// </summary>
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HT_CAPTION = 0x2;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool ReleaseCapture();

        #region 窗体布局

        /// <summary>
        /// Owns imageList1, timer2 and toolTip1, so Dispose releases them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Panel pan_okcancel;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Panel pan_yesno;
        private System.Windows.Forms.Button btn_no;
        private System.Windows.Forms.Button btn_yes;
        private System.Windows.Forms.Panel pan_ok;
        private System.Windows.Forms.Button btn_ok1;
        private System.Windows.Forms.Panel pan_time;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel pan_msg;
        private System.Windows.Forms.Label lab_msg;
        private System.Windows.Forms.Label lab_time;
        private System.Windows.Forms.Timer timer2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The message panel fills the space left above the bottom-docked panels; pan_okcancel sits
        /// lowest, then pan_yesno, pan_ok and pan_time. All four start hidden and take no space
        /// until shown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgBox));
            this.btn_ok = new System.Windows.Forms.Button();
            this.pan_okcancel = new System.Windows.Forms.Panel();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.pan_yesno = new System.Windows.Forms.Panel();
            this.btn_no = new System.Windows.Forms.Button();
            this.btn_yes = new System.Windows.Forms.Button();
            this.pan_ok = new System.Windows.Forms.Panel();
            this.btn_ok1 = new System.Windows.Forms.Button();
            this.pan_time = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lab_time = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pan_msg = new System.Windows.Forms.Panel();
            this.lab_msg = new System.Windows.Forms.Label();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pan_okcancel.SuspendLayout();
            this.pan_yesno.SuspendLayout();
            this.pan_ok.SuspendLayout();
            this.pan_time.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pan_msg.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_ok
            // 
            this.btn_ok.AutoSize = true;
            this.btn_ok.Location = new System.Drawing.Point(80, 4);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(57, 26);
            this.btn_ok.TabIndex = 0;
            this.btn_ok.Text = "确定(&O)";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // pan_okcancel
            // 
            this.pan_okcancel.Controls.Add(this.btn_cancel);
            this.pan_okcancel.Controls.Add(this.btn_ok);
            this.pan_okcancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pan_okcancel.Location = new System.Drawing.Point(0, 172);
            this.pan_okcancel.Name = "pan_okcancel";
            this.pan_okcancel.Size = new System.Drawing.Size(298, 35);
            this.pan_okcancel.TabIndex = 1;
            this.pan_okcancel.Visible = false;
            this.pan_okcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // btn_cancel
            // 
            this.btn_cancel.AutoSize = true;
            this.btn_cancel.Location = new System.Drawing.Point(162, 4);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(57, 26);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "取消(&C)";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // pan_yesno
            // 
            this.pan_yesno.Controls.Add(this.btn_no);
            this.pan_yesno.Controls.Add(this.btn_yes);
            this.pan_yesno.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pan_yesno.Location = new System.Drawing.Point(0, 137);
            this.pan_yesno.Name = "pan_yesno";
            this.pan_yesno.Size = new System.Drawing.Size(298, 35);
            this.pan_yesno.TabIndex = 2;
            this.pan_yesno.Visible = false;
            this.pan_yesno.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // btn_no
            // 
            this.btn_no.AutoSize = true;
            this.btn_no.Location = new System.Drawing.Point(162, 4);
            this.btn_no.Name = "btn_no";
            this.btn_no.Size = new System.Drawing.Size(57, 26);
            this.btn_no.TabIndex = 1;
            this.btn_no.Text = "否(&N)";
            this.btn_no.UseVisualStyleBackColor = true;
            this.btn_no.Click += new System.EventHandler(this.btn_no_Click);
            // 
            // btn_yes
            // 
            this.btn_yes.AutoSize = true;
            this.btn_yes.Location = new System.Drawing.Point(80, 4);
            this.btn_yes.Name = "btn_yes";
            this.btn_yes.Size = new System.Drawing.Size(57, 26);
            this.btn_yes.TabIndex = 0;
            this.btn_yes.Text = "是(&Y)";
            this.btn_yes.UseVisualStyleBackColor = true;
            this.btn_yes.Click += new System.EventHandler(this.btn_yes_Click);
            // 
            // pan_ok
            // 
            this.pan_ok.AutoSize = true;
            this.pan_ok.Controls.Add(this.btn_ok1);
            this.pan_ok.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pan_ok.Location = new System.Drawing.Point(0, 104);
            this.pan_ok.Name = "pan_ok";
            this.pan_ok.Size = new System.Drawing.Size(298, 33);
            this.pan_ok.TabIndex = 3;
            this.pan_ok.Visible = false;
            this.pan_ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // btn_ok1
            // 
            this.btn_ok1.Location = new System.Drawing.Point(121, 4);
            this.btn_ok1.Name = "btn_ok1";
            this.btn_ok1.Size = new System.Drawing.Size(57, 26);
            this.btn_ok1.TabIndex = 0;
            this.btn_ok1.Text = "确定(&O)";
            this.btn_ok1.UseVisualStyleBackColor = true;
            this.btn_ok1.Click += new System.EventHandler(this.btn_ok1_Click);
            // 
            // pan_time
            // 
            this.pan_time.Controls.Add(this.panel1);
            this.pan_time.Controls.Add(this.lab_time);
            this.pan_time.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pan_time.Location = new System.Drawing.Point(0, 59);
            this.pan_time.Name = "pan_time";
            this.pan_time.Size = new System.Drawing.Size(298, 45);
            this.pan_time.TabIndex = 4;
            this.pan_time.Visible = false;
            this.pan_time.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(298, 26);
            this.panel1.TabIndex = 2;
            // 
            // progressBar1
            // 
            this.progressBar1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.progressBar1.Location = new System.Drawing.Point(11, 7);
            this.progressBar1.MarqueeAnimationSpeed = 20;
            this.progressBar1.Maximum = 1000000000;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(277, 15);
            this.progressBar1.Step = -20;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.progressBar1, "点击取消倒计时");
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // lab_time
            // 
            this.lab_time.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lab_time.Location = new System.Drawing.Point(0, 26);
            this.lab_time.Name = "lab_time";
            this.lab_time.Size = new System.Drawing.Size(298, 19);
            this.lab_time.TabIndex = 1;
            this.lab_time.Text = "1 秒后自动 确认";
            this.lab_time.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lab_time.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "point_blue.ico");
            this.imageList1.Images.SetKeyName(1, "point_cyan.ico");
            this.imageList1.Images.SetKeyName(2, "point_green.ico");
            this.imageList1.Images.SetKeyName(3, "point_red.ico");
            this.imageList1.Images.SetKeyName(4, "point_yellow.ico");
            // 
            // pan_msg
            // 
            this.pan_msg.AutoSize = true;
            this.pan_msg.Controls.Add(this.lab_msg);
            this.pan_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_msg.Location = new System.Drawing.Point(0, 0);
            this.pan_msg.Name = "pan_msg";
            this.pan_msg.Size = new System.Drawing.Size(298, 59);
            this.pan_msg.TabIndex = 5;
            this.pan_msg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // lab_msg
            // 
            this.lab_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_msg.Location = new System.Drawing.Point(0, 0);
            this.lab_msg.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lab_msg.Name = "lab_msg";
            this.lab_msg.Padding = new System.Windows.Forms.Padding(10, 5, 10, 0);
            this.lab_msg.Size = new System.Drawing.Size(298, 59);
            this.lab_msg.TabIndex = 0;
            this.lab_msg.Text = "label1";
            this.lab_msg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lab_msg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 50;
            this.toolTip1.AutoPopDelay = 3000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 50;
            // 
            // MsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(298, 207);
            this.Controls.Add(this.pan_msg);
            this.Controls.Add(this.pan_time);
            this.Controls.Add(this.pan_ok);
            this.Controls.Add(this.pan_yesno);
            this.Controls.Add(this.pan_okcancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.MsgBox_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MsgBox_MouseDown);
            this.Load += new System.EventHandler(this.MsgBox_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MsgBox_FormClosed);
            this.pan_okcancel.ResumeLayout(false);
            this.pan_okcancel.PerformLayout();
            this.pan_yesno.ResumeLayout(false);
            this.pan_yesno.PerformLayout();
            this.pan_ok.ResumeLayout(false);
            this.pan_time.ResumeLayout(false);
            this.pan_time.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pan_msg.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// Result AutoClose assigns; None until a countdown overload picks it.
        /// </summary>
        private DialogResult m_defResult;
        /// <summary>
        /// Countdown length in seconds; timer2 lowers it to the whole seconds still left.
        /// </summary>
        private int m_timeout;
        /// <summary>
        /// Word shown at the end of the countdown label.
        /// </summary>
        private string m_defStr;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Fires on a thread-pool thread, so every control access inside its handler is marshalled
        /// with Invoke.
        /// </summary>
        private System.Timers.Timer timer1;


        /// <summary>
        /// Created stopped; only the countdown overloads start it.
        /// </summary>
        private void timerInit()
        {
            this.timer1 = new System.Timers.Timer(20);
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
        }

        public MsgBox()
        {
            InitializeComponent();
            timerInit();
            this.m_defResult = DialogResult.None;
            this.Height = 20;
        }

        /// <summary>
        /// Sets TopMost again once the form is on screen, on top of the designer setting.
        /// </summary>
        private void MsgBox_Shown(object sender, EventArgs e)
        {
            this.TopMost = true;
        }

        /// <summary>
        /// Shows the single OK button with no title and no Enter/Esc mapping; clicking it returns
        /// OK.
        /// </summary>
        public DialogResult ShowMsgBox(string msg)
        {
            lab_msg.Text = msg;
            pan_ok.Show();
            return ShowDialog();
        }
        /// <summary>
        /// Enter clicks AcceptButton and Esc clicks CancelButton; for OK both are btn_ok1, so Esc
        /// also answers OK. A value none of the cases match leaves every button panel hidden.
        /// </summary>
        public DialogResult ShowMsgBox(string msg, string title, MsgBoxButtons btns)
        {
            lab_msg.Text = msg;
            this.Text = title;
            switch (btns)
            {
                case MsgBoxButtons.OK:
                    DialogResult = DialogResult.OK;
                    this.AcceptButton = btn_ok1;
                    this.CancelButton = btn_ok1;
                    pan_ok.Show();
                    break;
                case MsgBoxButtons.OKCANCEL:
                    DialogResult = DialogResult.Cancel;
                    this.AcceptButton = btn_ok;
                    this.CancelButton = btn_cancel;
                    pan_okcancel.Show();
                    break;
                case MsgBoxButtons.YESNO:
                    DialogResult = DialogResult.No;
                    this.AcceptButton = btn_yes;
                    this.CancelButton = btn_no;
                    pan_yesno.Show();
                    break;
            }
            return ShowDialog();
        }
        /// <summary>
        /// Example: timeout 5, defResult true with YESNO gives m_defResult Yes, bar 5000 of 5000,
        /// and the label reads "5 秒后自动 确认".
        /// </summary>
        public DialogResult ShowMsgBox(string msg, string title, MsgBoxButtons btns, bool defResult, int timeout)
        {
            lab_msg.Text = msg;
            this.Text = title;
            switch (btns)
            {
                case MsgBoxButtons.OK:
                    DialogResult = DialogResult.OK;
                    this.AcceptButton = btn_ok1;
                    this.CancelButton = btn_ok1;
                    pan_ok.Show();
                    m_defResult = DialogResult.OK;
                    m_defStr = "确认";
                    break;
                case MsgBoxButtons.OKCANCEL:
                    DialogResult = DialogResult.Cancel;
                    this.AcceptButton = btn_ok;
                    this.CancelButton = btn_cancel;
                    pan_okcancel.Show();
                    m_defResult = defResult ? DialogResult.OK : DialogResult.Cancel;
                    m_defStr = defResult ? "确认" : "取消";
                    break;
                case MsgBoxButtons.YESNO:
                    DialogResult = DialogResult.No;
                    this.AcceptButton = btn_yes;
                    this.CancelButton = btn_no;
                    pan_yesno.Show();
                    m_defResult = defResult ? DialogResult.Yes : DialogResult.No;
                    m_defStr = defResult ? "确认" : "取消";
                    break;
            }
            pan_time.Show();
            // Zero or negative timeouts become one second.
            m_timeout = (timeout > 0) ? timeout : 1;
            // Measured in milliseconds so timer1 can write the remaining milliseconds straight
            // into Value.
            progressBar1.Maximum = m_timeout * 1000;
            progressBar1.Value = progressBar1.Maximum;
            lab_time.Text = string.Format("{0} 秒后自动 {1}", m_timeout, m_defStr);

            // Both timers measure against this wall-clock end time rather than counting ticks, so
            // late or skipped ticks do not stretch the countdown.
            m_EndTime = DateTime.Now.AddSeconds(m_timeout);
            // Started before ShowDialog because that call blocks until the form closes.
            timer2.Start();
            timer1.Start();
            return ShowDialog();
        }
        /// <summary>
        /// Same as the previous overload, but showtime only controls whether the bar and label are
        /// visible; the countdown and auto-close still run when they are hidden, and then the bar
        /// cannot be clicked to cancel.
        /// </summary>
        public DialogResult ShowMsgBox(string msg, string title, MsgBoxButtons btns, bool defResult, int timeout,bool showtime)
        {
            lab_msg.Text = msg;
            this.Text = title;
            switch (btns)
            {
                case MsgBoxButtons.OK:
                    DialogResult = DialogResult.OK;
                    this.AcceptButton = btn_ok1;
                    this.CancelButton = btn_ok1;
                    pan_ok.Show();
                    m_defResult = DialogResult.OK;
                    m_defStr = "确认";
                    break;
                case MsgBoxButtons.OKCANCEL:
                    DialogResult = DialogResult.Cancel;
                    this.AcceptButton = btn_ok;
                    this.CancelButton = btn_cancel;
                    pan_okcancel.Show();
                    m_defResult = defResult ? DialogResult.OK : DialogResult.Cancel;
                    m_defStr = defResult ? "确认" : "取消";
                    break;
                case MsgBoxButtons.YESNO:
                    DialogResult = DialogResult.No;
                    this.AcceptButton = btn_yes;
                    this.CancelButton = btn_no;
                    pan_yesno.Show();
                    m_defResult = defResult ? DialogResult.Yes : DialogResult.No;
                    m_defStr = defResult ? "确认" : "取消";
                    break;
            }
            pan_time.Visible = showtime;
            m_timeout = (timeout > 0) ? timeout : 1;
            progressBar1.Maximum = m_timeout * 1000;
            progressBar1.Value = progressBar1.Maximum;
            lab_time.Text = string.Format("{0} 秒后自动 {1}", m_timeout, m_defStr);

            m_EndTime = DateTime.Now.AddSeconds(m_timeout);
            timer2.Start();
            timer1.Start();
            return ShowDialog();
        }

        /// <summary>
        /// Any exception raised here, including one from Invoke, is caught and dropped so the timer
        /// thread carries on.
        /// </summary>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (progressBar1.Value > 0)
                {
                    // Example: a 5 s countdown 1.3 s in gives 3700, clamped to 0 once the end time
                    // has passed.
                    int _value = (int)this.m_EndTime.Subtract(DateTime.Now).TotalMilliseconds;
                    _value = _value > 0 ? _value : 0;

                    if (this.progressBar1.InvokeRequired)
                    {
                        work w = delegate()
                        {
                            // Only ever lowers Value.
                            if (progressBar1.Value > _value)
                            {
                                progressBar1.Value = _value;
                            }
                        };
                        this.Invoke(w);
                    }
                    else
                    {
                        if (progressBar1.Value > _value)
                        {
                            progressBar1.Value = _value;
                        }
                    }
                }
                else
                {
                    // Value reached 0 on an earlier tick, so the form closes on the UI thread with
                    // the preset result.
                    if (this.InvokeRequired)
                    {
                        work w = AutoClose;
                        this.Invoke(w);
                    }
                    else
                    {
                        AutoClose();
                    }
                }
            }
            catch
            {
            }
        }
        DateTime m_EndTime;         //倒计时结束时间
        /// <summary>
        /// Example: 5 s countdown with 4200 ms left gives 4, so m_timeout drops to 4 and the label
        /// shows 5, rounding the remaining time up; with 3200 ms left it shows 4. Once the end
        /// passes, the label shows 0 and only this timer stops, while timer1 closes the form.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            int _lastTime = (int)this.m_EndTime.Subtract(DateTime.Now).TotalMilliseconds;
            if (_lastTime > 0)
            {
                int _value = _lastTime / 1000;
                if (m_timeout > _value)
                {
                    m_timeout = _value;
                    lab_time.Text = string.Format("{0} 秒后自动 {1}", m_timeout + 1, m_defStr);
                }
            }
            else
            {
                lab_time.Text = string.Format("0 秒后自动 {0}", m_defStr);
                timer2.Stop();                //停止定时器
            }
        }
        /// <summary>
        /// Parameterless callback used to pass work to the UI thread through Invoke.
        /// </summary>
        private delegate void work();
        /// <summary>
        /// 自动关闭
        /// </summary>
        private void AutoClose()
        {
            // Both timers stop before Close so neither keeps running against the closing form.
            this.timer1.Stop();
            this.timer2.Stop();

            this.DialogResult = m_defResult;
            this.Close();
        }

        /// <summary>
        /// Stops both timers and hides the countdown, so the box then waits for a button press and
        /// m_defResult is no longer used.
        /// </summary>
        private void progressBar1_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
            pan_time.Hide();
        }

        /// <summary>
        /// Attached to the form, every panel and both labels, so a left press almost anywhere drags
        /// the window. ReleaseCapture first frees the mouse captured by the clicked control so
        /// Windows can run its move loop.
        /// </summary>
        private void MsgBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// Each button handler stops the countdown first, so a pending tick cannot call AutoClose
        /// and replace the user's choice.
        /// </summary>
        private void btn_ok1_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Yes in the Yes/No panel.
        /// </summary>
        private void btn_yes_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }
        /// <summary>
        /// No in the Yes/No panel.
        /// </summary>
        private void btn_no_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// OK in the OK/Cancel panel, apart from btn_ok1.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel in the OK/Cancel panel.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// A box closed from its title bar (or Alt+F4) stops the countdown too.
        /// </summary>
        private void MsgBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.timer1.Stop();
            this.timer2.Stop();
        }

        private void MsgBox_Load(object sender, EventArgs e)
        {
            // With the constructor's Height of 20 this gives 100 at load; the form's AutoSize
            // setting may still enlarge it to fit the visible panels.
            this.Height += 80;
        }
    }
}
