/*
 * Sets up the main form and runs its sport-exercise and control-panel views. On Load, the form is
 * clipped to a chamfered shape and its settings object `controlCC` is read from, or created into,
 * a binary file. The sport XML list and the UI are then built in a fixed order, and a background
 * worker and timer are started. Sport items are downloaded through a `DownloadMag` downloader: a
 * timer copies progress into `solutionItemList2`, and the finished-download handler unzips the
 * file, appends an XML record and reloads the lists. The views are switched by showing or hiding
 * the panel's child controls by their `Tag` string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Utilities.UI;
using GALNOFEN.Properties;
using NewControl;
using System.Threading;
using System.Data;
using PXPlayer;
using PUBLIC;
using MelteLix;


namespace GALNOFEN
{
    public partial class Pu_Main : Form  //界面1
    {

        public Pu_Main()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The argument's value is never read. Only its presence sets `isStartRun`, which makes
        /// Load end by hiding the taskbar icon and minimizing the window.
        /// </summary>
        public Pu_Main(string arg)
        {
            InitializeComponent();
            isStartRun = true;
        }
        /// <summary>
        /// 窗体无边框
        /// </summary>
        /// 
        private void NoneBorder()
        {
            // `SetWindowLong` with index `GWL_STYLE` (-16) replaces the whole style value with the
            // OR of the two flags rather than adding them to the current style. Reading
            // `this.Handle` creates the window handle if it does not exist yet.
            StaticImpot.SetWindowLong(new HandleRef(this, this.Handle), GWL_STYLE, AW_ACTIVATE | AW_BLEND);
        }
        /// <summary>
        /// These are the child element names for each sport record, in stored order. The readers
        /// below fetch children by position, so the order must stay: `Item(0)` is the path,
        /// `Item(1)` the title, `Item(2)` the peiyin value and `Item(3)` the code.
        /// </summary>
        string[] NameSP = new string[] { "path", "title", "peiyin", "code" };
        /// <summary>
        /// One `XmlDocument` is shared by `LoadSportCase`, `refreshSport` and `ReadSportToControl`;
        /// each `doc.Load` replaces whatever the previous caller left in it.
        /// </summary>
        XmlDocument doc = new XmlDocument();
        /// <summary>
        /// This stays true while Load builds the UI and is cleared only after all setup steps have
        /// run.
        /// </summary>
        bool ReadUI = true;
        MelteLix.View viewControl = new MelteLix.View();
        PU_Control oldcontrolCC = new PU_Control();

        /// <summary>
        /// 窗体加载触发事件
        /// </summary>
        private void Pu_Main_Load(object sender, EventArgs e)
        {
            // Mono raises Load again whenever the window handle is re-created (ShowInTaskbar does that): set up once
            this.Load -= Pu_Main_Load;
            // The six points trace the client area with its top two corners cut diagonally by 6
            // pixels. For example, with `Width` 800, client width 784, `Height` 600 and client
            // height 570, `border` is 8 and `captionHeight` is 22. That gives (8,28), (14,22),
            // (776,22), (792,36), (792,592) and (8,592).
            Point[] pt = new Point[6];
            // This assumes the left and right frames are equally wide, so half the width
            // difference is one side's frame.
            int border = (Width - ClientRectangle.Width) / 2;
            int captionHeight = Height - ClientRectangle.Height - border;
            pt[0] = new Point(border, captionHeight + 6);
            pt[1] = new Point(border + 6, captionHeight);
            pt[2] = new Point(ClientRectangle.Width - border, captionHeight);
            pt[3] = new Point(ClientRectangle.Width + border, Height - ClientRectangle.Height + 6);
            pt[4] = new Point(ClientRectangle.Width + border, Height - border);
            pt[5] = new Point(border, Height - border);
            System.Drawing.Drawing2D.GraphicsPath oGraphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            oGraphicsPath.AddLines(pt);
            this.Region = new System.Drawing.Region(oGraphicsPath);

            // An existing settings file is deserialized. If the object read is not a `PU_Control`,
            // `as` leaves `controlCC` null, and any exception from opening or deserializing leaves
            // Load at this point.
            if (File.Exists(Paths.ControlPath))
            {
                using (FileStream streamReader = new FileStream(Paths.ControlPath, FileMode.Open))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    controlCC = formatter.Deserialize(streamReader) as PU_Control;
                }
            }
            else
            {
                // On first run, a `PU_Control` built with "o" is written straight to the settings
                // path, so the next start takes the deserialize branch instead.
                controlCC = new PU_Control("o");
                BinaryFormatter formatter = new BinaryFormatter();
                FileStream stream = new FileStream(Paths.ControlPath, FileMode.Create);
                formatter.Serialize(stream, controlCC);
                stream.Close();
            }
            // 如果密码存在赋值给静态变量
            if (File.Exists(Paths.PwdPath))
            {

                StaticImpot.PU_PWD = PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "PWD", "");
            }
            // 写运行记录
            if (!Log.readLastLine(Paths.RecordPath, "退出正常"))
            {
                Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "上一次退出异常");
            }
            Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "运行软件");
           
            // The order matters. `InitSportUI` creates `solutionItemList2`, and `LoadSportCase`
            // creates the sport XML if needed and fills `solutionItemList1`. `ReadSportToControl`
            // copies those titles into the six combo boxes, and `readToUI` then sets combo text
            // and checkboxes from `controlCC`, which must already be loaded.
            InitSportUI();
            LoadSportCase();
            VideoUI();
            InitControlUI();
            
            ReadSportToControl();
            readToUI();
            AdvanceUI();
            DelTemp();
            RunVideo = GetSportTime(controlCC.Mode, controlCC.Starttime, controlCC.DingShiOrGuDing);
            // The worker is started here once. The sport button only starts it again when `IsBusy`
            // is false, because `RunWorkerAsync` throws `InvalidOperationException` on a busy
            // worker.
            backgroundWorker1.RunWorkerAsync();
            PU_Alive.Enabled = true;
            ReadUI = false;
            // With `tagged` false and `visible` false, every currently visible direct child of
            // `Panel1` whose `Tag` is not "kaishi" is hidden. Controls tagged "kaishi" keep their
            // current visibility.
            IsViewControl("kaishi", false, false, PU_MainRongQi.Panel1);
            if (isStartRun)
            {
                // before minimizing: Mono never finishes re-creating the handle of a minimized window
                ShowInTaskbar = false; //不显示任务栏图标
                WindowState = FormWindowState.Minimized;
            }
        }
        private void Logon()
        {
            // Settings properties cannot be passed by `ref`, so the three stored flags are copied
            // into locals. After `OnLogon` may change them, they are written back and saved.
            // `logonSucceed` later decides whether `Logout` does anything.
            bool logonError = Settings.Default.logonError,
                   logoutError = Settings.Default.logoutError,
                   affairError = Settings.Default.affairError;
            logonSucceed = OnLineUserStat.OnLogon(ref logonError, ref logoutError, ref affairError);
            Settings.Default.logonError = logonError;
            Settings.Default.logoutError = logoutError;
            Settings.Default.affairError = affairError;
            Settings.Default.Save();
        }
        private void Logout()
        {
            if (logonSucceed)
            {
                bool logonError = Settings.Default.logonError,
                    logoutError = Settings.Default.logoutError,
                    affairError = Settings.Default.affairError;
                // An exception from `OnLogout` is discarded, and the flags are saved with whatever
                // values the locals hold at that point.
                try
                {
                    OnLineUserStat.OnLogout(ref logonError, ref logoutError, ref affairError);
                }
                catch
                {
                }
                Settings.Default.logonError = logonError;
                Settings.Default.logoutError = logoutError;
                Settings.Default.affairError = affairError;
                Settings.Default.Save();
            }
        }
        /// <summary>
        /// Returns true only when `ValidateUpdate` reports an update and `UpdateStart(true)`
        /// returns without throwing. A thrown error is shown in a message box and yields false.
        /// </summary>
        private bool ValidateUpdate()
        {
            if (VersionValidate.ValidateUpdate())
            {
                try
                {
                    VersionValidate.UpdateStart(true);
                    return true;
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message, "皮休健康助理升级程序出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// PU_Main无边框拖动
        /// </summary>
        private void Pu_Main_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse capture is released and `WM_NCLBUTTONDOWN` (0xA1) is sent with `HTCAPTION`
            // (2). Windows then handles the press as if it were on a title bar and starts dragging
            // the window.
            this.Capture = false;
            StaticImpot.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }
        #region //运动操UI
        /// <summary>
        /// 运动操按钮单击触发事件
        /// </summary>
        private void pU_SportBtn_Click(object sender, EventArgs e)
        {
            sportPerclick();
            if (!backgroundWorker1.IsBusy)
            {
                // The worker is restarted only while `PU_BanGongDS` is null or its first table has
                // no rows.
                if (PU_BanGongDS == null || PU_BanGongDS.Tables[0].Rows.Count <= 0)
                {
                    backgroundWorker1.RunWorkerAsync();
                }
            }
        }


        private void sportPerclick()
        {
            try
            {
                clickLab(pU_SportBtn, true);
                ClosePlayer();
                // This first hides every child not tagged "sport", then shows every child tagged
                // "sport". Together the two passes leave only the sport controls visible. Any
                // exception in the switch is discarded.
                IsViewControl("sport", false, false, PU_MainRongQi.Panel1);
                IsViewControl("sport", true, true, PU_MainRongQi.Panel1);
                if (!TimerToPlay.Enabled)
                    TimerToPlay.Enabled = true;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 初始化运动操容器
        /// </summary>
        private void InitSportUI()
        {
            // The list is built in code and tagged "sport", so the sport view's `IsViewControl`
            // calls show and hide it along with the rest of that view.
            solutionItemList2 = new SolutionItemList();

            solutionItemList2.BackColor = Color.Transparent;
            solutionItemList2.Dock = DockStyle.None;
            solutionItemList2.ItemHeight = 133;
            solutionItemList2.ItemWidth = 166;
            // `ItemStyle` is assigned again further down; the `Matching` value set there is the
            // one that stays.
            solutionItemList2.ItemStyle = ItemStyles.Picture;
            solutionItemList2.Location = new Point(60, 60);
            solutionItemList2.Name = "solutionItemList2";
            solutionItemList2.Padding = new System.Windows.Forms.Padding(120);
            solutionItemList2.Size = new Size(618, 391);
            solutionItemList2.TabIndex = 0;
            solutionItemList2.Tag = "sport";
            solutionItemList2.Text = "solutionItemList2";

            solutionItemList2.ItemHorInterval = 30;
            solutionItemList2.ItemVerInterval = 30;
            solutionItemList2.MatrixStyle = MatrixStyles.Ellipse;
            solutionItemList2.InsertStyle = InsertStyles.VerFirst;
            solutionItemList2.LineCounts = 3;
            solutionItemList2.ItemStyle = ItemStyles.Matching;
            // These three events drive the download flow: a click starts a task, a cancel removes
            // it, and a finished download unzips it into the sport list.
            solutionItemList2.ClickDownload += new EventHandler<ItemEventArgs>(solutionItemList2_ClickDownload);
            solutionItemList2.ClickCancelDownload += new EventHandler<ItemEventArgs>(solutionItemList2_ClickCancelDownload);
            solutionItemList2.DownloadFinished += new EventHandler<ItemEventArgs>(solutionItemList2_DownloadFinished);
            PU_MainRongQi.Panel1.Controls.Add(solutionItemList2);
        }
        /// <summary>
        /// 隐藏缓冲图片加载动画
        /// </summary>
        private void HideBufferImage()
        {
            // The null check lets this run before `labelBuffering` has been created.
            if ((labelBuffering != null) && labelBuffering.Visible)
                labelBuffering.Visible = false;
        }
        /// <summary>
        /// 加载运动操
        /// </summary>
        private void LoadSportCase()
        {
            StaticImpot.PU_InfoStruct PU_DrawSPort = new StaticImpot.PU_InfoStruct();
            ArrayList PU_Search = new ArrayList();
            // When the sport XML is missing, it is seeded from the `.kavi` files that
            // `PU_StrFileRead` returns for the download folder. A null result leaves the list
            // empty, so only an empty record file is implied.
            if (!File.Exists(Paths.SportPath))
            {
                if (StaticImpot.PU_StrFileRead(Paths.DownLoadSport, "kavi") != null)
                {
                    PU_Search = new ArrayList(StaticImpot.PU_StrFileRead(Paths.DownLoadSport, "kavi"));
                }
                for (int i = 0; i < PU_Search.Count; i++)
                {
                    PU_DrawSPort = StaticImpot.PU_DrawImage(144, 90, PU_Search[i].ToString(), false);
                    // `PU_Os` follows the `NameSP` order: the path, then info entries 1, 4 and 0
                    // as title, peiyin and code. The code in `PU_Os[3]` is also passed to
                    // `PU_XML.Insert` as the record's key argument.
                    string[] PU_Os = new string[] { PU_Search[i].ToString(), PU_DrawSPort.PU_InfoBuf[1], PU_DrawSPort.PU_InfoBuf[4], PU_DrawSPort.PU_InfoBuf[0] };
                    PU_XML.Insert(Paths.SportPath, "DataSet", PU_Os[3], "Name", "运动操", NameSP, PU_Os);
                }

            }
            try
            {
                doc.Load(Paths.SportPath);

                PU_XML.relaxM(ref doc);
                XmlNode PU_Buf_doc = doc.SelectSingleNode("DataSet");
                // `RecordCode` is only resized here; it is filled by `refreshSport` and
                // `ReadSportToControl`.
                RecordCode = new string[PU_Buf_doc.ChildNodes.Count];
                for (int i = 0; i < PU_Buf_doc.ChildNodes.Count; i++)
                {
                    string PU_Path = PU_Buf_doc.ChildNodes[i].ChildNodes.Item(0).InnerText;
                    string[] PU_Buf = new string[3];

                    PU_DrawSPort = StaticImpot.PU_DrawImage(144, 90, PU_Path, false);
                    PU_Buf[0] = PU_DrawSPort.PU_InfoBuf[2];
                    PU_Buf[1] = "";
                    PU_Buf[2] = "";
                    // Items are appended to `solutionItemList1`, not `solutionItemList2`, using
                    // the code, thumbnail, title and peiyin from the record. The list is never
                    // cleared here, so callers that reload it must clear it first, as
                    // `DownloadFinished` does.
                    SolutionItem solutionItem2 = new SolutionItem(PU_Buf_doc.ChildNodes[i].ChildNodes.Item(3).InnerText, PU_DrawSPort.imaged, PU_Buf_doc.ChildNodes[i].ChildNodes.Item(1).InnerText, "", PU_Buf, PU_Buf_doc.ChildNodes[i].ChildNodes.Item(2).InnerText);
                    solutionItem2.Tag = "sport";
                    solutionItemList1.Add(solutionItem2);
                }
            }
            catch (Exception err)
            {
                // Any load or parse error is shown here instead of being thrown. A file without a
                // `DataSet` node ends up here through a null reference.
                MessageBox.Show(err.Message);
            }


        }

        private void DownloadSolution(string url, string code)
        {
            // Nothing happens while `IsConnected` is false, not even the download counter update.
            if (StaticImpot.IsConnected())
            {
                Sql.UpdateSolutionDownloadCount(code);
                // The downloader is created lazily because the refresh timer disposes it and sets
                // it to null once all tasks complete.
                if (downloader == null)
                {
                    downloader = new DownloadMag.Download();
                }
                DownloadMag.Core.DTaskData DTD = new DownloadMag.Core.DTaskData();
                // The task is named by the item code. The refresh timer and the cancel handler
                // find it by that name, and `DownloadFinished` rebuilds the same `.zip` path from
                // the code.
                DTD.Name = code;
                DownloadMag.Core.ResourceLocation res = new DownloadMag.Core.ResourceLocation();
                res.URL = url;
                res.Referer = "http:///www.healthsite.example";
                DTD.Location = res;
                DTD.FileName = Paths.DownLoadtemp + code + ".zip";
                DTD.Num = 4;
                if (DTD != null)
                {
                    downloader.AddDownloadTask(DTD);
                    downloader.TaskMag.SaveTaskList(Application.StartupPath + "\\dlist.config");
                    // Removing the handler before adding it keeps a single subscription, however
                    // many downloads are started on the same downloader.
                    downloader.Completed -= new EventHandler<DownloadMag.DTaskEventArgs>(aLLTasks_Completed);
                    downloader.Completed += new EventHandler<DownloadMag.DTaskEventArgs>(aLLTasks_Completed);
                    downloader.Start();
                    // The completion flag is reset only when the timer is started, so a download
                    // added while others are running does not clear a completion already recorded.
                    if (!dowloadRefreshTimer.Enabled)
                    {
                        bAllTasksCompleted = false;

                        dowloadRefreshTimer.Enabled = true;
                    }
                }
            }
        }
        private void dowloadRefreshTimer_Tick(object sender, EventArgs e)
        {

            try
            {
                // Each task's fractional `ProgressValue` is shown as a percentage, with a floor of
                // 1. For example, 0.37 shows 37 and 0.005 shows 1, so a started task never shows
                // an empty bar. `ToArray` lets completed tasks be removed inside the loop.
                if (downloader.TaskMag.TaskList.Count > 0)
                {
                    foreach (DownloadMag.DTask item in downloader.TaskMag.TaskList.ToArray())
                    {
                        solutionItemList2.SetDownloadValue(item.Name, item.ProgressValue > 0.01f ? (int)(item.ProgressValue * 100) : 1);
                        if (item.IsCompleted)
                        {
                            downloader.Remove(item, 1);
                        }
                    }
                    //所有任务下载完成
                    if (bAllTasksCompleted)
                    {
                        dowloadRefreshTimer.Enabled = false;
                        downloader.ClearCompletedTasks();
                        downloader.Dispose();
                        downloader = null;
                    }
                }
                else
                {
                    // With no tasks left, the timer stops but the downloader is kept.
                    dowloadRefreshTimer.Enabled = false;
                }
            }
            catch (Exception)
            {

            }
        }

        private void aLLTasks_Completed(object sender, DownloadMag.DTaskEventArgs e)
        {
            // This only records completion; the teardown happens on the next timer tick.
            bAllTasksCompleted = true;
        }

        private void solutionItemList2_ClickDownload(object sender, ItemEventArgs e)
        {
            // The bar is set to 1 before the task exists, matching the floor the refresh timer
            // uses.
            e.Item.ProgressBarValue = 1;
            DownloadSolution(e.Item.Url, e.Item.Code);
        }

        private void solutionItemList2_ClickCancelDownload(object sender, ItemEventArgs e)
        {
            // When no downloader exists, the cancel does nothing and the bar keeps its value.
            if (downloader != null)
            {
                downloader.Remove(e.Item.Code, 1);
                e.Item.ProgressBarValue = 0;
            }
        }
        private void solutionItemList2_DownloadFinished(object sender, ItemEventArgs e)
        {
            // `unzipfile` signals failure by returning "error"; in that case the lists and XML are
            // left unchanged.
            string unfiles = StaticImpot.unzipfile(Paths.DownLoadtemp + e.Item.Code + ".zip", Paths.DownLoadSport);
            if (unfiles != "error")
            {
                // `LoadSportCase` appends, so the list is emptied first to avoid duplicating every
                // existing item.
                solutionItemList1.ItemCollections.Clear();
                StaticImpot.PU_InfoStruct PU_DrawSPort = new StaticImpot.PU_InfoStruct();
                // This expects the archive to contain a file named after the item code with a
                // `.kavi` extension in the sport download folder.
                string PU_UnfileSport = Paths.DownLoadSport + e.Item.Code + ".kavi";
                PU_DrawSPort = StaticImpot.PU_DrawImage(144, 90, PU_UnfileSport, false);
                string[] PU_BufSport = new string[] { PU_UnfileSport, PU_DrawSPort.PU_InfoBuf[1], PU_DrawSPort.PU_InfoBuf[4], PU_DrawSPort.PU_InfoBuf[0] };
                PU_XML.Insert(Paths.SportPath, "DataSet", PU_BufSport[3], "Name", "运动操", NameSP, PU_BufSport);
                LoadSportCase();// 如果没建xml文件会自动建文件
                // With `add` true, `refreshSport` adds only titles not already in the combo boxes,
                // so existing selections are kept.
                refreshSport(true);
                Sql.UpdateSolutionFullDownloadCount(e.Item.Code);
            }
        }
        #endregion

        #region //控制面板UI
        ///<summary>
        /// 控制面板按钮单击触发事件
        /// </summary>
        private void pU_ControlBtn_Click(object sender, EventArgs e)
        {
            // The click is ignored while `BtnSelect` is 2.
            if (BtnSelect != 2)
            {
                pU_ControlPerClick();
                HideBufferImage();
            }
        }
        private void pU_ControlPerClick()
        {

            try
            {
                clickLab(pU_ControlBtn, true);
                ClosePlayer();
                // This uses the same hide-then-show pass as the sport view, keyed on the "Control"
                // tag. The six mode boxes are then made visible, and the password labels and
                // disabled settings are reset each time the panel opens.
                IsViewControl("Control", false, false, PU_MainRongQi.Panel1);
                IsViewControl("Control", true, true, PU_MainRongQi.Panel1);
                pU_ZiDingYiBox.Visible = true;
                pU_PlayerBox.Visible = true;
                pU_fourteenBox.Visible = true;
                pU_eighteenBox.Visible = true;
                pU_TimeJianGEBox.Visible = true;
                pU_OFFICEBox.Visible = true;
                readPWD();
                FalseControl();
                if (!TimerToPlay.Enabled)
                    TimerToPlay.Enabled = true;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Only direct children of `cont` are checked, and only those whose `Visible` differs from
        /// `visible`. With `tagged` true, controls whose `Tag` equals `tag` are set. With `tagged`
        /// false, controls with a null or different `Tag` are set. For example, ("sport", false,
        /// false) hides everything except "sport" controls.
        /// </summary>
        private void IsViewControl(string tag, bool tagged, bool visible, Panel cont)//是否在控件中显示 前面是值 后面是true或false
        {
            if (cont.Controls.Count > 0)
            {
                foreach (Control crl in cont.Controls)
                {
                    if (crl.Visible != visible)
                    {
                        if (tagged)
                        {
                            if (crl.Tag != null && crl.Tag.ToString() == tag)
                            {
                                crl.Visible = visible;
                            }
                        }
                        else
                        {
                            if (crl.Tag == null || crl.Tag.ToString() != tag)
                            {
                                crl.Visible = visible;
                            }
                        }
                    }
                }
            }
        }
        // 运动模式
        public void SportModeRadio(string mode)
        {
            // An unknown mode string leaves every radio box as it was.
            switch (mode)
            {
                case "o":
                    pU_OFFICEBox.Checked = true;
                    break;
                case "y":
                    pU_PlayerBox.Checked = true;
                    break;
                case "e":
                    pU_fourteenBox.Checked = true;
                    break;
                case "q":
                    pU_eighteenBox.Checked = true;
                    break;
                case "j":
                    pU_TimeJianGEBox.Checked = true;
                    break;
                case "z":
                    pU_ZiDingYiBox.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// `RecordCode` and `RecordTitle` are rebuilt from the XML before either branch runs. The
        /// removal branch needs `RecordTitle` to be current.
        /// </summary>
        private void refreshSport(bool add)
        {
            doc.Load(Paths.SportPath);
            PU_XML.relaxM(ref doc);
            XmlNode PU_Buf_doc = doc.SelectSingleNode("DataSet");
            RecordCode = new string[PU_Buf_doc.ChildNodes.Count];
            RecordTitle = new string[PU_Buf_doc.ChildNodes.Count];
            for (int i = 0; i < PU_Buf_doc.ChildNodes.Count; i++)
            {
                RecordCode[i] = PU_Buf_doc.ChildNodes[i].ChildNodes.Item(3).InnerText;
                RecordTitle[i] = PU_Buf_doc.ChildNodes[i].ChildNodes.Item(1).InnerText;
            }
            ComboBox[] comcb = new ComboBox[] { comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, comboBox6 }; //定义运动case的使用对象
            if (add)//真加载运动操
            {
                // `comboBox1` is the reference list. A title missing there is added to all six
                // boxes, which keeps their item lists in step by index.
                for (int i = 0; i < solutionItemList1.ItemCollections.Count; i++)
                {
                    if (comcb[0].Items.IndexOf(solutionItemList1.ItemCollections[i].Title) < 0)
                    {
                        for (int j = 0; j < comcb.Length; j++)
                        {
                            comcb[j].Items.Add(solutionItemList1.ItemCollections[i].Title);
                        }
                    }
                }
            }
            else//假加载运动操
            {
                // from the end, so a removal moves no item still to be checked; Items[0] is the "选择运动操" placeholder
                for (int i = comcb[0].Items.Count - 1; i > 0; i--)
                {
                    // `Array.IndexOf(Array, object)` compares with `Equals`, so string items match
                    // `RecordTitle` entries by value.
                    if (Array.IndexOf(RecordTitle, comcb[0].Items[i]) < 0)//判断是否需要删除
                    {
                        for (int j = 0; j < comcb.Length; j++)
                        {
                            comcb[j].Items.Remove(comcb[j].Items[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 从配置文件读取数据把运动操combox的Items实例化
        /// </summary>
        private void ReadSportToControl()
        {
            // Every box is rebuilt from `solutionItemList1` titles with the placeholder at index
            // 0, which the removal loop in `refreshSport` always skips.
            doc.Load(Paths.SportPath);
            PU_XML.relaxM(ref doc);
            XmlNode PU_Buf_doc = doc.SelectSingleNode("DataSet");
            RecordCode = new string[PU_Buf_doc.ChildNodes.Count];
            RecordTitle = new string[PU_Buf_doc.ChildNodes.Count];
            for (int i = 0; i < PU_Buf_doc.ChildNodes.Count; i++)
            {
                RecordCode[i] = PU_Buf_doc.ChildNodes[i].ChildNodes.Item(3).InnerText;
                RecordTitle[i] = PU_Buf_doc.ChildNodes[i].ChildNodes.Item(1).InnerText;
            }
            ComboBox[] comcb = new ComboBox[] { comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, comboBox6 };
            for (int j = 0; j < comcb.Length; j++)
            {
                comcb[j].Items.Clear();
                comcb[j].Items.Add("选择运动操");
                for (int i = 0; i < solutionItemList1.ItemCollections.Count; i++)
                {
                    comcb[j].Items.Add(solutionItemList1.ItemCollections[i].Title);
                }
            }
        }
        // 从控制面板读取UI
        ArrayList sportCodes = new ArrayList();
        ArrayList sportTimes = new ArrayList();
        PUBLIC.Down down = new PUBLIC.Down();
        System.Data.DataTable GGDT = new System.Data.DataTable();
        System.Data.DataTable GGEND = new System.Data.DataTable();
        bool ThreeFlag = true;
        bool OneFlag = true;
        bool StartFlag = true;
        bool ShutFlag = true;
        /// <summary>
        /// Any combo not already on the placeholder is reset to it, and its time is set to "00:00",
        /// before the saved schedule is applied.
        /// </summary>
        private void readToUI()
        {
            SportModeRadio(controlCC.Mode);

            DateTimePicker[] dat = new DateTimePicker[6] { dateTimePicker1, dateTimePicker2, dateTimePicker3, dateTimePicker4, dateTimePicker5, dateTimePicker6 };
            ComboBox[] comb = new ComboBox[6] { comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, comboBox6 };
            for (int i = 0; i < dat.Length; i++)
            {
                if (comb[i].Text != "选择运动操")
                {
                    comb[i].Text = "选择运动操";
                    dat[i].Text = "00:00";
                }
            }
            if (controlCC.Mode == "z")
            {
                // Mode "z" pairs `SportCase[i]` with `Starttime[i]` for each case, so `Starttime`
                // must have at least as many entries as `SportCase`. Each case fills combo and
                // picker `i`.
                sportCodes.AddRange(controlCC.SportCode);
                sportTimes.AddRange(controlCC.SportTime);
                if (controlCC.Starttime.Length > 0)
                {
                    for (int i = 0; i < controlCC.SportCase.Length; i++)
                    {
                        comb[i].Text = controlCC.SportCase[i];
                        dat[i].Text = controlCC.Starttime[i];
                    }
                }
            }
            else if (controlCC.Mode == "j")
            {
                // Mode "j" shows only the first `Starttime` entry, followed by the suffix "分钟".
                PU_JianGeTimePicker.Text = controlCC.Starttime[0] + "分钟";
            }
            CheckBoxState();
            ChangeControl();
        }
        string[] overTi = { "21:00", "22:00", "23:00", "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00" };
        /// <summary>
        /// Each boolean setting is mapped to its checkbox through `toCheckState`.
        /// </summary>
        private void CheckBoxState()
        {
            pU_StopDelSportBox.CheckState = toCheckState(controlCC.StopDelCase);
            pU_StopChangeSportBox.CheckState = toCheckState(controlCC.StopChangeMode);
            pU_StopOutBox.CheckState = toCheckState(controlCC.StopOut);
            pU_TimeToShutDBox.CheckState = toCheckState(controlCC.TimeShutDown);
            if (controlCC.TimeShutDown)
            {
                // The shutdown time is copied only when `TimeShutDown` is set; otherwise the
                // picker keeps its previous text.
                PU_DingShiTimePicker.Text = controlCC.ShutTime;
            }
            pU_RecordTXTBox.CheckState = toCheckState(controlCC.Record);
            pU_OverTimeBox.CheckState = toCheckState(controlCC.OverTime);
            pU_OutNeedPWDBox.CheckState = toCheckState(controlCC.OutNeedPWD);
            pU_UninsNeedPWDBox.CheckState = toCheckState(controlCC.unisNeedPWD);
            pU_LetForgetBox.CheckState = toCheckState(controlCC.ForgetPWD);
            pU_AutoStartBox.CheckState = toCheckState(controlCC.AuroStart);
        }

        /// <summary>
        /// `GWL_STYLE` is the style index used in `NoneBorder`. The other two values are the
        /// message and hit-test code that `Pu_Main_MouseDown` sends.
        /// </summary>
        public const int GWL_STYLE = -16;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HTCAPTION = 2;
        private void readPWD()
        {
            // With no password file, all password-handling controls are hidden and only the setup
            // hint and reset label are shown. With a file present, the entry box is shown empty,
            // along with its prompt, confirm and find labels.
            if (!File.Exists(Paths.PwdPath))
            {
                pU_ChangeEmailLab.Visible = false;
                pU_ChangePWDLab.Visible = false;
                pU_FindPWDLab.Visible = false;
                pU_ClearPWDLab.Visible = false;
                pU_SureLab.Visible = false;
                pU_ViewRecordLab.Visible = false;
                pU_ControlPwdLab.Visible = false;
                PWDtextBox1.Visible = false;
                pU_ChuShiMiMaTiShiLab.Visible = true;
                pU_ReSetLab.Visible = true;
            }
            else
            {
                pU_ChangeEmailLab.Visible = false;
                pU_ChangePWDLab.Visible = false;
                pU_FindPWDLab.Visible = true;
                pU_ClearPWDLab.Visible = false;
                pU_ViewRecordLab.Visible = false;
                pU_ReSetLab.Visible = false;
                pU_ChuShiMiMaTiShiLab.Visible = false;
                PWDtextBox1.Visible = true;
                // The box is cleared on every visit so an earlier entry does not stay filled in.
                PWDtextBox1.Text = "";
                pU_ControlPwdLab.Visible = true;
                pU_SureLab.Visible = true;

            }

        }
        private void FalseControl()
        {
            // All setting controls are disabled each time the control panel opens; this method
            // never re-enables them.
            PU_DingShiTimePicker.Enabled = false;
            pU_AutoStartBox.Enabled = false;
            pU_LetForgetBox.Enabled = false;
            pU_RecordTXTBox.Enabled = false;
            pU_OverTimeBox.Enabled = false;
            pU_TimeToShutDBox.Enabled = false;
            pU_UninsNeedPWDBox.Enabled = false;
            pU_OutNeedPWDBox.Enabled = false;
            pU_StopOutBox.Enabled = false;
            pU_StopChangeSportBox.Enabled = false;
            pU_StopDelSportBox.Enabled = false;
        }
        System.Windows.Forms.Timer t1 = new System.Windows.Forms.Timer();
        #endregion

    }
}
