namespace GALNOFEN
{
    public partial class Pu_Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Pu_Main));
            this.PU_MainRongQi = new System.Windows.Forms.SplitContainer();
            this.labelBuffering = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pU_Label1 = new NewControl.PU_Label();
            this.pU_ChangeSportLab = new NewControl.PU_Label();
            this.pU_DelSportLab = new NewControl.PU_Label();
            this.pU_PlayLab = new NewControl.PU_Label();
            this.solutionItemList1 = new Utilities.UI.SolutionItemList();
            this.TimeMes = new System.Windows.Forms.Timer(this.components);
            this.TimerToPlay = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.PU_Alive = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOperate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSolution = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiParentControl = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPlayNow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSuggest = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMinToNotify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.melteLixBtn = new NewControl.PU_Label();
            this.pU_VideoBtn = new NewControl.PU_Label();
            this.pU_PlayQKBtn = new NewControl.PU_Label();
            this.pU_ControlBtn = new NewControl.PU_Label();
            this.pU_SportBtn = new NewControl.PU_Label();
            this.dowloadRefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.pU_Shut = new NewControl.PU_Label();
            this.pU_Mini = new NewControl.PU_Label();
            this.pU_Why = new NewControl.PU_Label();
            PU_MainRongQi.Panel1.SuspendLayout();
            PU_MainRongQi.Panel2.SuspendLayout();
            PU_MainRongQi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // PU_MainRongQi
            // 
            this.PU_MainRongQi.BackColor = System.Drawing.Color.Gray;
            this.PU_MainRongQi.IsSplitterFixed = true;
            this.PU_MainRongQi.Location = new System.Drawing.Point(0, 88);
            this.PU_MainRongQi.Margin = new System.Windows.Forms.Padding(0);
            this.PU_MainRongQi.Name = "PU_MainRongQi";
            // 
            // PU_MainRongQi.Panel1
            // 
            this.PU_MainRongQi.Panel1.BackColor = System.Drawing.Color.Gray;
            this.PU_MainRongQi.Panel1.BackgroundImage = global::GALNOFEN.Properties.Resources.A_02;
            this.PU_MainRongQi.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PU_MainRongQi.Panel1.Controls.Add(this.labelBuffering);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pictureBox1);
            this.PU_MainRongQi.Panel1.Controls.Add(this.pU_Label1);
            this.PU_MainRongQi.Panel1.Tag = "0";
            // 
            // PU_MainRongQi.Panel2
            // 
            this.PU_MainRongQi.Panel2.BackColor = System.Drawing.Color.Gray;
            this.PU_MainRongQi.Panel2.BackgroundImage = global::GALNOFEN.Properties.Resources.A_03;
            this.PU_MainRongQi.Panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PU_MainRongQi.Panel2.Controls.Add(this.pU_ChangeSportLab);
            this.PU_MainRongQi.Panel2.Controls.Add(this.pU_DelSportLab);
            this.PU_MainRongQi.Panel2.Controls.Add(this.pU_PlayLab);
            this.PU_MainRongQi.Panel2.Controls.Add(this.solutionItemList1);
            this.PU_MainRongQi.Panel2.Tag = "0";
            this.PU_MainRongQi.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.PU_MainRongQi_Panel2_Paint);
            this.PU_MainRongQi.Size = new System.Drawing.Size(880, 452);
            this.PU_MainRongQi.SplitterDistance = 682;
            this.PU_MainRongQi.SplitterWidth = 1;
            this.PU_MainRongQi.TabIndex = 0;
            this.PU_MainRongQi.Tag = "0";
            // 
            // labelBuffering
            // 
            this.labelBuffering.BackColor = System.Drawing.Color.Transparent;
            this.labelBuffering.Font = new System.Drawing.Font("宋体", 10F);
            this.labelBuffering.ForeColor = System.Drawing.Color.White;
            this.labelBuffering.Image = global::GALNOFEN.Properties.Resources.Buffering;
            this.labelBuffering.Location = new System.Drawing.Point(274, 135);
            this.labelBuffering.Name = "labelBuffering";
            this.labelBuffering.Size = new System.Drawing.Size(131, 121);
            this.labelBuffering.TabIndex = 9;
            this.labelBuffering.Tag = "sport";
            this.labelBuffering.Text = "            \r\n\r\n\r\n\r\n     加载中...";
            this.labelBuffering.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::GALNOFEN.Properties.Resources.A_500_260_S_souye;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(91, 67);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(500, 260);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "kaishi";
            // 
            // pU_Label1
            // 
            this.pU_Label1.AutoSize = true;
            this.pU_Label1.BackColor = System.Drawing.Color.Transparent;
            this.pU_Label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Label1.ForeColor = System.Drawing.Color.Black;
            this.pU_Label1.LeaveColor = System.Drawing.Color.Black;
            this.pU_Label1.Location = new System.Drawing.Point(357, 22);
            this.pU_Label1.MouseColor = System.Drawing.Color.Black;
            this.pU_Label1.Name = "pU_Label1";
            this.pU_Label1.Size = new System.Drawing.Size(0, 12);
            this.pU_Label1.TabIndex = 1;
            this.pU_Label1.Tag = "Control";
            this.pU_Label1.URL = null;
            this.pU_Label1.Visible = false;
            // 
            // pU_ChangeSportLab
            // 
            this.pU_ChangeSportLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_ChangeSportLab.Enabled = false;
            this.pU_ChangeSportLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ChangeSportLab.ForeColor = System.Drawing.Color.Black;
            this.pU_ChangeSportLab.Image = global::GALNOFEN.Properties.Resources.C_28_xiugai_1;
            this.pU_ChangeSportLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_ChangeSportLab.Location = new System.Drawing.Point(118, 418);
            this.pU_ChangeSportLab.MouseColor = System.Drawing.Color.Black;
            this.pU_ChangeSportLab.Name = "pU_ChangeSportLab";
            this.pU_ChangeSportLab.Size = new System.Drawing.Size(28, 28);
            this.pU_ChangeSportLab.TabIndex = 3;
            this.pU_ChangeSportLab.URL = null;
            this.pU_ChangeSportLab.MouseLeave += new System.EventHandler(this.pU_PlayLab_MouseLeave);
            this.pU_ChangeSportLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_DelSportLab_MouseMove);
            this.pU_ChangeSportLab.Click += new System.EventHandler(this.pU_ChangeSportLab_Click);
            // 
            // pU_DelSportLab
            // 
            this.pU_DelSportLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_DelSportLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_DelSportLab.ForeColor = System.Drawing.Color.Black;
            this.pU_DelSportLab.Image = global::GALNOFEN.Properties.Resources.C_28_sanchu_1;
            this.pU_DelSportLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_DelSportLab.Location = new System.Drawing.Point(152, 418);
            this.pU_DelSportLab.MouseColor = System.Drawing.Color.Black;
            this.pU_DelSportLab.Name = "pU_DelSportLab";
            this.pU_DelSportLab.Size = new System.Drawing.Size(28, 28);
            this.pU_DelSportLab.TabIndex = 2;
            this.pU_DelSportLab.Tag = "删除";
            this.toolTip1.SetToolTip(this.pU_DelSportLab, "删除");
            this.pU_DelSportLab.URL = null;
            this.pU_DelSportLab.MouseLeave += new System.EventHandler(this.pU_PlayLab_MouseLeave);
            this.pU_DelSportLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_DelSportLab_MouseMove);
            this.pU_DelSportLab.Click += new System.EventHandler(this.pU_DelSportLab_Click);
            // 
            // pU_PlayLab
            // 
            this.pU_PlayLab.BackColor = System.Drawing.Color.Transparent;
            this.pU_PlayLab.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_PlayLab.ForeColor = System.Drawing.Color.Black;
            this.pU_PlayLab.Image = global::GALNOFEN.Properties.Resources.C_28_bofang_1;
            this.pU_PlayLab.LeaveColor = System.Drawing.Color.Black;
            this.pU_PlayLab.Location = new System.Drawing.Point(16, 418);
            this.pU_PlayLab.MouseColor = System.Drawing.Color.Black;
            this.pU_PlayLab.Name = "pU_PlayLab";
            this.pU_PlayLab.Size = new System.Drawing.Size(28, 28);
            this.pU_PlayLab.TabIndex = 4;
            this.pU_PlayLab.Tag = "播放";
            this.toolTip1.SetToolTip(this.pU_PlayLab, "播放");
            this.pU_PlayLab.URL = null;
            this.pU_PlayLab.MouseLeave += new System.EventHandler(this.pU_PlayLab_MouseLeave);
            this.pU_PlayLab.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_DelSportLab_MouseMove);
            this.pU_PlayLab.Click += new System.EventHandler(this.pU_PlayLab_Click);
            // 
            // solutionItemList1
            // 
            this.solutionItemList1.AutoScroll = true;
            this.solutionItemList1.BackColor = System.Drawing.Color.Transparent;
            this.solutionItemList1.HidedStrings = true;
            this.solutionItemList1.InsertStyle = Utilities.UI.InsertStyles.Append;
            this.solutionItemList1.ItemHeight = 121;
            this.solutionItemList1.ItemHorInterval = 20;
            this.solutionItemList1.ItemStyle = Utilities.UI.ItemStyles.ImageAndText;
            this.solutionItemList1.ItemVerInterval = 10;
            this.solutionItemList1.ItemWidth = 150;
            this.solutionItemList1.LineCounts = 1;
            this.solutionItemList1.Location = new System.Drawing.Point(23, 35);
            this.solutionItemList1.MatrixStyle = Utilities.UI.MatrixStyles.Horizontal;
            this.solutionItemList1.Name = "solutionItemList1";
            this.solutionItemList1.Size = new System.Drawing.Size(169, 384);
            this.solutionItemList1.TabIndex = 0;
            this.solutionItemList1.Text = "solutionItemList1";
            this.solutionItemList1.DoubleClickItem += new System.EventHandler<Utilities.UI.ItemEventArgs>(this.solutionItemList1_DoubleClickItem);
            // 
            // TimeMes
            // 
            this.TimeMes.Interval = 2000;
            this.TimeMes.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // TimerToPlay
            // 
            this.TimerToPlay.Interval = 500;
            this.TimerToPlay.Tick += new System.EventHandler(this.TimerToPlay_Tick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            // 
            // PU_Alive
            // 
            this.PU_Alive.Interval = 1000;
            this.PU_Alive.Tick += new System.EventHandler(this.PU_Alive_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = (System.Drawing.Icon)resources.GetObject("notifyIcon1.Icon");
            this.notifyIcon1.Text = "皮休健康助理";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDown);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.AutoSize = false;
            this.contextMenuStrip1.BackgroundImage = global::GALNOFEN.Properties.Resources.按钮渐变;
            this.contextMenuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.contextMenuStrip1.DropShadowEnabled = false;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAbout,
            this.tsmiHelp,
            this.tsmiOperate,
            this.tsmiMinToNotify,
            this.tsmiExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(108, 120);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(105, 22);
            this.tsmiAbout.Text = "   关于...";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(105, 22);
            this.tsmiHelp.Text = "   帮助";
            this.tsmiHelp.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // tsmiOperate
            // 
            this.tsmiOperate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSolution,
            this.tsmiParentControl,
            this.tsmiVideo,
            this.tsmiPlayNow,
            this.tsmiSuggest});
            this.tsmiOperate.Name = "tsmiOperate";
            this.tsmiOperate.Size = new System.Drawing.Size(105, 22);
            this.tsmiOperate.Text = "   操作";
            // 
            // tsmiSolution
            // 
            this.tsmiSolution.Name = "tsmiSolution";
            this.tsmiSolution.Size = new System.Drawing.Size(130, 22);
            this.tsmiSolution.Text = "下载运动操";
            this.tsmiSolution.Click += new System.EventHandler(this.tsmiSolution_Click);
            // 
            // tsmiParentControl
            // 
            this.tsmiParentControl.Name = "tsmiParentControl";
            this.tsmiParentControl.Size = new System.Drawing.Size(130, 22);
            this.tsmiParentControl.Text = "家长管理";
            this.tsmiParentControl.Click += new System.EventHandler(this.tsmiParentControl_Click);
            // 
            // tsmiVideo
            // 
            this.tsmiVideo.Name = "tsmiVideo";
            this.tsmiVideo.Size = new System.Drawing.Size(130, 22);
            this.tsmiVideo.Text = "健康视频";
            this.tsmiVideo.Click += new System.EventHandler(this.tsmiVideo_Click);
            // 
            // tsmiPlayNow
            // 
            this.tsmiPlayNow.Name = "tsmiPlayNow";
            this.tsmiPlayNow.Size = new System.Drawing.Size(130, 22);
            this.tsmiPlayNow.Text = "立即运动";
            this.tsmiPlayNow.Click += new System.EventHandler(this.tsmiPlayNow_Click);
            // 
            // tsmiSuggest
            // 
            this.tsmiSuggest.Name = "tsmiSuggest";
            this.tsmiSuggest.Size = new System.Drawing.Size(130, 22);
            this.tsmiSuggest.Text = "反馈意见";
            this.tsmiSuggest.Click += new System.EventHandler(this.tsmiSuggest_Click);
            // 
            // tsmiMinToNotify
            // 
            this.tsmiMinToNotify.Name = "tsmiMinToNotify";
            this.tsmiMinToNotify.Size = new System.Drawing.Size(105, 22);
            this.tsmiMinToNotify.Text = "   关闭";
            this.tsmiMinToNotify.Click += new System.EventHandler(this.tsmiMinToNotify_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(105, 22);
            this.tsmiExit.Text = "   退出";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // melteLixBtn
            // 
            this.melteLixBtn.BackColor = System.Drawing.Color.Transparent;
            this.melteLixBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.melteLixBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.melteLixBtn.ForeColor = System.Drawing.Color.White;
            this.melteLixBtn.Image = global::GALNOFEN.Properties.Resources.B_48_yijian;
            this.melteLixBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.melteLixBtn.LeaveColor = System.Drawing.Color.White;
            this.melteLixBtn.Location = new System.Drawing.Point(480, 11);
            this.melteLixBtn.MouseColor = System.Drawing.Color.White;
            this.melteLixBtn.Name = "melteLixBtn";
            this.melteLixBtn.Size = new System.Drawing.Size(73, 77);
            this.melteLixBtn.TabIndex = 0;
            this.melteLixBtn.Tag = "0";
            this.melteLixBtn.Text = "\r\n\r\n\r\n\r\n宝贵意见";
            this.melteLixBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.melteLixBtn, "宝贵意见");
            this.melteLixBtn.URL = null;
            this.melteLixBtn.MouseLeave += new System.EventHandler(this.melteLixBtn_MouseLeave);
            this.melteLixBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.melteLixBtn_MouseMove);
            this.melteLixBtn.Click += new System.EventHandler(this.melteLixBtn_Click);
            // 
            // pU_VideoBtn
            // 
            this.pU_VideoBtn.BackColor = System.Drawing.Color.Transparent;
            this.pU_VideoBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pU_VideoBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_VideoBtn.ForeColor = System.Drawing.Color.White;
            this.pU_VideoBtn.Image = global::GALNOFEN.Properties.Resources.B_48_shiping;
            this.pU_VideoBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.pU_VideoBtn.LeaveColor = System.Drawing.Color.White;
            this.pU_VideoBtn.Location = new System.Drawing.Point(373, 11);
            this.pU_VideoBtn.MouseColor = System.Drawing.Color.White;
            this.pU_VideoBtn.Name = "pU_VideoBtn";
            this.pU_VideoBtn.Size = new System.Drawing.Size(73, 77);
            this.pU_VideoBtn.TabIndex = 0;
            this.pU_VideoBtn.Tag = "0";
            this.pU_VideoBtn.Text = "\r\n\r\n\r\n\r\n健康视频";
            this.pU_VideoBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.pU_VideoBtn, "健康视频");
            this.pU_VideoBtn.URL = null;
            this.pU_VideoBtn.MouseLeave += new System.EventHandler(this.melteLixBtn_MouseLeave);
            this.pU_VideoBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.melteLixBtn_MouseMove);
            this.pU_VideoBtn.Click += new System.EventHandler(this.pU_VideoBtn_Click);
            // 
            // pU_PlayQKBtn
            // 
            this.pU_PlayQKBtn.BackColor = System.Drawing.Color.Transparent;
            this.pU_PlayQKBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pU_PlayQKBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_PlayQKBtn.ForeColor = System.Drawing.Color.White;
            this.pU_PlayQKBtn.Image = global::GALNOFEN.Properties.Resources.B_48_yundong;
            this.pU_PlayQKBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.pU_PlayQKBtn.LeaveColor = System.Drawing.Color.White;
            this.pU_PlayQKBtn.Location = new System.Drawing.Point(266, 11);
            this.pU_PlayQKBtn.MouseColor = System.Drawing.Color.White;
            this.pU_PlayQKBtn.Name = "pU_PlayQKBtn";
            this.pU_PlayQKBtn.Size = new System.Drawing.Size(73, 77);
            this.pU_PlayQKBtn.TabIndex = 3;
            this.pU_PlayQKBtn.Tag = "0";
            this.pU_PlayQKBtn.Text = "\r\n\r\n\r\n\r\n立即运动";
            this.pU_PlayQKBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.pU_PlayQKBtn, "立即运动");
            this.pU_PlayQKBtn.URL = null;
            this.pU_PlayQKBtn.MouseLeave += new System.EventHandler(this.melteLixBtn_MouseLeave);
            this.pU_PlayQKBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.melteLixBtn_MouseMove);
            this.pU_PlayQKBtn.Click += new System.EventHandler(this.pU_PlayQKBtn_Click);
            // 
            // pU_ControlBtn
            // 
            this.pU_ControlBtn.BackColor = System.Drawing.Color.Transparent;
            this.pU_ControlBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pU_ControlBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_ControlBtn.ForeColor = System.Drawing.Color.White;
            this.pU_ControlBtn.Image = global::GALNOFEN.Properties.Resources.B_48_jiazhang;
            this.pU_ControlBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.pU_ControlBtn.LeaveColor = System.Drawing.Color.White;
            this.pU_ControlBtn.Location = new System.Drawing.Point(159, 11);
            this.pU_ControlBtn.MouseColor = System.Drawing.Color.White;
            this.pU_ControlBtn.Name = "pU_ControlBtn";
            this.pU_ControlBtn.Size = new System.Drawing.Size(73, 77);
            this.pU_ControlBtn.TabIndex = 2;
            this.pU_ControlBtn.Tag = "0";
            this.pU_ControlBtn.Text = "\r\n\r\n\r\n\r\n家长管理";
            this.pU_ControlBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.pU_ControlBtn, "家长管理");
            this.pU_ControlBtn.URL = null;
            this.pU_ControlBtn.MouseLeave += new System.EventHandler(this.melteLixBtn_MouseLeave);
            this.pU_ControlBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.melteLixBtn_MouseMove);
            this.pU_ControlBtn.Click += new System.EventHandler(this.pU_ControlBtn_Click);
            // 
            // pU_SportBtn
            // 
            this.pU_SportBtn.BackColor = System.Drawing.Color.Transparent;
            this.pU_SportBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pU_SportBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_SportBtn.ForeColor = System.Drawing.Color.White;
            this.pU_SportBtn.Image = global::GALNOFEN.Properties.Resources.B_48_chao;
            this.pU_SportBtn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.pU_SportBtn.LeaveColor = System.Drawing.Color.White;
            this.pU_SportBtn.Location = new System.Drawing.Point(52, 11);
            this.pU_SportBtn.MouseColor = System.Drawing.Color.White;
            this.pU_SportBtn.Name = "pU_SportBtn";
            this.pU_SportBtn.Size = new System.Drawing.Size(73, 77);
            this.pU_SportBtn.TabIndex = 1;
            this.pU_SportBtn.Tag = "0";
            this.pU_SportBtn.Text = "\r\n\r\n\r\n\r\n运动操";
            this.pU_SportBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.pU_SportBtn, "运动操");
            this.pU_SportBtn.URL = null;
            this.pU_SportBtn.MouseLeave += new System.EventHandler(this.melteLixBtn_MouseLeave);
            this.pU_SportBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.melteLixBtn_MouseMove);
            this.pU_SportBtn.Click += new System.EventHandler(this.pU_SportBtn_Click);
            // 
            // dowloadRefreshTimer
            // 
            this.dowloadRefreshTimer.Interval = 3000;
            this.dowloadRefreshTimer.Tick += new System.EventHandler(this.dowloadRefreshTimer_Tick);
            // 
            // pU_Shut
            // 
            this.pU_Shut.BackColor = System.Drawing.Color.Transparent;
            this.pU_Shut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Shut.ForeColor = System.Drawing.Color.Black;
            this.pU_Shut.Image = global::GALNOFEN.Properties.Resources.A_27_17_guanbi_0;
            this.pU_Shut.LeaveColor = System.Drawing.Color.Black;
            this.pU_Shut.Location = new System.Drawing.Point(841, 7);
            this.pU_Shut.MouseColor = System.Drawing.Color.Black;
            this.pU_Shut.Name = "pU_Shut";
            this.pU_Shut.Size = new System.Drawing.Size(27, 17);
            this.pU_Shut.TabIndex = 8;
            this.pU_Shut.URL = null;
            this.pU_Shut.MouseLeave += new System.EventHandler(this.pU_Shut_MouseLeave);
            this.pU_Shut.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Why_MouseMove);
            this.pU_Shut.Click += new System.EventHandler(this.pU_Shut_Click);
            // 
            // pU_Mini
            // 
            this.pU_Mini.BackColor = System.Drawing.Color.Transparent;
            this.pU_Mini.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Mini.ForeColor = System.Drawing.Color.Black;
            this.pU_Mini.Image = global::GALNOFEN.Properties.Resources.A_27_17_zuixiao_0;
            this.pU_Mini.LeaveColor = System.Drawing.Color.Black;
            this.pU_Mini.Location = new System.Drawing.Point(807, 7);
            this.pU_Mini.MouseColor = System.Drawing.Color.Black;
            this.pU_Mini.Name = "pU_Mini";
            this.pU_Mini.Size = new System.Drawing.Size(27, 17);
            this.pU_Mini.TabIndex = 7;
            this.pU_Mini.URL = null;
            this.pU_Mini.MouseLeave += new System.EventHandler(this.pU_Shut_MouseLeave);
            this.pU_Mini.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Why_MouseMove);
            this.pU_Mini.Click += new System.EventHandler(this.pU_Label1_Click);
            // 
            // pU_Why
            // 
            this.pU_Why.BackColor = System.Drawing.Color.Transparent;
            this.pU_Why.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pU_Why.ForeColor = System.Drawing.Color.Black;
            this.pU_Why.Image = global::GALNOFEN.Properties.Resources.A_27_17_wenhao_0;
            this.pU_Why.LeaveColor = System.Drawing.Color.Black;
            this.pU_Why.Location = new System.Drawing.Point(773, 7);
            this.pU_Why.MouseColor = System.Drawing.Color.Black;
            this.pU_Why.Name = "pU_Why";
            this.pU_Why.Size = new System.Drawing.Size(27, 17);
            this.pU_Why.TabIndex = 5;
            this.pU_Why.URL = null;
            this.pU_Why.MouseLeave += new System.EventHandler(this.pU_Shut_MouseLeave);
            this.pU_Why.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pU_Why_MouseMove);
            this.pU_Why.Click += new System.EventHandler(this.pU_Why_Click);
            // 
            // Pu_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.BackgroundImage = global::GALNOFEN.Properties.Resources.A_01;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(880, 540);
            this.Controls.Add(this.PU_MainRongQi);
            this.Controls.Add(this.pU_Shut);
            this.Controls.Add(this.pU_Mini);
            this.Controls.Add(this.pU_Why);
            this.Controls.Add(this.melteLixBtn);
            this.Controls.Add(this.pU_VideoBtn);
            this.Controls.Add(this.pU_PlayQKBtn);
            this.Controls.Add(this.pU_ControlBtn);
            this.Controls.Add(this.pU_SportBtn);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Pu_Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "皮休健康助理";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.Deactivate += new System.EventHandler(this.Pu_Main_Deactivate);
            this.Load += new System.EventHandler(this.Pu_Main_Load);
            this.Activated += new System.EventHandler(this.Pu_Main_Activated);
            this.VisibleChanged += new System.EventHandler(this.Pu_Main_VisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Pu_Main_MouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Pu_Main_FormClosing);
            this.Resize += new System.EventHandler(this.Pu_Main_Resize);
            this.LocationChanged += new System.EventHandler(this.Pu_Main_LocationChanged);
            PU_MainRongQi.Panel1.ResumeLayout(false);
            PU_MainRongQi.Panel1.PerformLayout();
            PU_MainRongQi.Panel2.ResumeLayout(false);
            PU_MainRongQi.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);

        }

    }
}
