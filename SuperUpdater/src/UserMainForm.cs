/*
 * Checks a server for a newer build of the main application, downloads the package on a worker
 * thread and installs it into the startup folder. The worker writes the shared fields
 * progressValue, updateReady and filePath, and UpdateTimer polls them on the UI thread. Once
 * updateReady is set, the timer kills the running main application, decompresses the package over
 * Application.StartupPath and starts a countdown that relaunches it. Interactively the user
 * presses check and then update; in silent mode Load runs the check, Init and the download in that
 * order behind an invisible window. The trueExit flag decides whether closing the window hides it
 * or lets the process end.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;


using System.IO;
using System.Net;
using System.Threading;
using System.Diagnostics;
using DBMgr;
using System.Security.Principal;
using Microsoft.Win32;


namespace SuperUpdater
{
    public partial class UserMainForm : Form
    {
        /// <summary>
        /// appName is matched case-insensitively as a process-name prefix by CloseMainProcess;
        /// appFile is the full executable path, used for the version caption, the restart and the
        /// /proc match.
        /// </summary>
        private string appName = "皮休健康助理";
        private string appFile = Path.Combine(Application.StartupPath, "皮休健康助理.exe");
        
        /// <summary>
        /// Percentage from 0 to 100, written by the download thread and copied into the progress
        /// bar on each UpdateTimer tick.
        /// </summary>
        private int progressValue;
        /// <summary>
        /// Set only by the bAuto constructor: the window stays transparent, the tray menu is
        /// removed, Load runs the update unattended, and a download failure exits instead of
        /// asking.
        /// </summary>
        private bool silent;
        /// <summary>
        /// Holds the downloaded zip's path in the temp folder, then the same name with a .udf
        /// extension, which UpdateTimer_Tick checks and decompresses.
        /// </summary>
        private string filePath;
        private string tempPath;
        //文件是否下载完成
        private bool updateReady;
        //是否显示升级按钮
        private bool _updateVisible;
        /// <summary>
        /// Keeps DownLoad retrying; it is cleared on success, when the user gives up, or by
        /// TrueExit.
        /// </summary>
        private Boolean downloading = true;
        //服务器上的升级数据
        private VersionData verData;
        //重启程序倒计时
        private int countDown = 5;
        /// <summary>
        /// Windows sends this message when the session is ending; WndProc answers it by exiting.
        /// </summary>
        private const int   WM_QUERYENDSESSION  =   0x0011;

        /// <summary>
        /// Frame counter for the tray-icon animation; it only grows, and the tick code wraps it
        /// with a modulo.
        /// </summary>
        private int icoIndex;
        private Thread downloadThread;
        public UserMainForm()
        {
            InitializeComponent();
            this.tempPath = System.IO.Path.GetTempPath();
            // Starts in the check state; the bAuto constructor leaves this to Load instead.
            this.updateVisible = false;

            labelMessage.Text="";
        }

        //自动运行的程序,完成升级后需要重新启动进程
        public UserMainForm(bool bAuto)
        {
            InitializeComponent();
            this.tempPath = System.IO.Path.GetTempPath();
            labelMessage.Text = "";
            
            this.silent = bAuto;
            if (this.silent)
            {                
                // Opacity 0 hides the form while its Load handler still fires and runs the update.
                this.Opacity = 0;
                notifyIcon.ContextMenuStrip = null;
            }
        }

        //显示/隐藏升级按钮
        private bool updateVisible
        {
            get { return _updateVisible; }
            // The update and cancel buttons always appear together, and the check button only
            // while they are hidden.
            set 
            {
                this._updateVisible = value;
                btnUpdate.Visible = value;
                btnCancel.Visible = value;
                btnCheck.Visible = !value;
            }
        }

        //升级前的判断处理
        private void ValidateUpdate()
        {
            // The server call is synchronous and blocks the UI thread, so the wait cursor covers
            // its whole duration.
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            GetNewVersion();
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
        }

        //从升级服务器获取升级包数据
        private void GetNewVersion() 
        {
            // appFile is already rooted, so Path.Combine returns it unchanged. verData can be
            // null, which btnCheck_Click treats as not upgradable.
            string appPath = Path.Combine(Application.StartupPath,appFile);
            this.verData = VersionValidate.ValidateUpdate(appPath, false);
        }

        private void UserMainForm_Load(object sender, EventArgs e)
        {
            //进程提权,听说可以避免访问拒绝问题
            ProcessPrivilege.SetProcessPrivilege();

            FileVersionInfo fv = FileVersionInfo.GetVersionInfo(appFile);
            this.Text = " 皮休健康助理在线升级 (当前版本:" + fv.FileVersion + ")";

            if (!this.silent)
            {
                this.updateVisible = false;
            }
            else
            {
                // Silent path: same layout as after a positive check, with the update button
                // hidden. If the check returns no data, the worker's first read of verData throws
                // inside its try block, and the silent catch branch exits.
                this.updateVisible = true;
                this.progressBar.Visible = true;
                this.btnUpdate.Visible = false;
                this.btnCancel.Text = "取消";
                ValidateUpdate();
                Init();
                StartDownloadFile();
                labelMessage.Text = "程序正在升级中,请稍候...";
            }
        }

        //下载前的初始处理
        private void Init()
        {
            // Must run before StartDownloadFile: it clears the ready flag and the progress, and it
            // starts the polling timer that later performs the install.
            updateReady = false;
            progressValue = 0;
            this.UpdateTimer.Enabled = true;
        }

        /// <summary>
        /// 开始下载升级包文件
        /// </summary>
        private void StartDownloadFile()
        {
            //创建一个线程来下载文件
            downloadThread = new Thread(DownLoad);
            downloadThread.Priority = ThreadPriority.Highest;
            downloadThread.Start();
        }

        /// <summary>
        /// 从服务器下载升级包文件
        /// </summary>
        private void DownLoad()
        {
            // The whole retry loop holds the form's monitor, so a second download thread waits
            // until the first one finishes.
            lock (this)
            {
                while (downloading)
                {
                    WebResponse response = null;
                    try
                    {
                        updateReady = false;
                        string fileUrl = verData.FileUrl;
                        // Takes the text after the last slash, so ".../pkg/update.zip" gives
                        // "update.zip".
                        string fileName= fileUrl.Substring(fileUrl.LastIndexOf("/") + 1);

                        //临时保存下载的升级包的目录(zip文件保存的目录)
                        filePath = Path.Combine(tempPath,fileName);

                        //连接到服务器,读取下载文件数据
                        long fileLen = 0;
                        WebRequest request = System.Net.WebRequest.Create(new System.Uri(fileUrl));
                        response = request.GetResponse();
                        fileLen = response.ContentLength;
                        Stream st = response.GetResponseStream();

                        //开始读取数据流
                        byte[] bufferBytes = new byte[fileLen];
                        // Tracks the free space left in the buffer, so a Read never writes past
                        // the end. Example: for a 1000-byte file, a 400-byte read leaves offset
                        // 400 and 600 bytes free.
                        int intNumBytes = bufferBytes.Length;
                        int intTotalBytes = 0;
                        // The loop leaves through the break: once the buffer is full the requested
                        // count is 0, Read returns 0, and the loop ends.
                        while (fileLen > 0)
                        {
                            Application.DoEvents();
                            int intReadBytes = st.Read(bufferBytes, intTotalBytes, intNumBytes);
                            if (intReadBytes == 0)
                            {
                                break;
                            }
                            else
                            {
                                intTotalBytes = intTotalBytes + intReadBytes;
                                intNumBytes = intNumBytes - intReadBytes;
                                // The 100L forces long arithmetic, so total times 100 cannot
                                // overflow int. Example: 512 of 2048 bytes gives 25.
                                progressValue = (int)(intTotalBytes * 100L / fileLen);
                            }
                        }
                        response.Close();
                        request.Abort();

                        //数据流读取完成,写入到临时文件
                        using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                            fs.Write(bufferBytes, 0, bufferBytes.Length);
                        st.Close();

                        //解压文件数据包到临时目录
                        string[] files = new string[2];
                        files[0] = filePath;
                        files[1] = tempPath;
                        // UnZip takes the archive path and the target folder as a two-element
                        // array and extracts the package into the temp folder.
                        Compress.UnZipClass.UnZip(files);

                        //修改下载文件的后缀(从zip换成udf)
                        filePath = Path.ChangeExtension(filePath, "udf");
                        // The flag is raised only after extraction, and UpdateTimer_Tick expects
                        // the extracted .udf file beside the zip.
                        updateReady = true;

                        // Success ends the retry loop.
                        downloading = false;
                    }
                    catch (Exception ex)
                    {
                        if (response != null) response.Close();
                        updateReady = false;
                        // If TrueExit has already cleared downloading, the catch does nothing
                        // further and the loop ends.
                        if (downloading)
                        {
                            if (this.silent)
                            {
                                downloading = false;
                                // Runs on the worker thread, so TrueExit skips aborting the worker
                                // itself.
                                this.TrueExit(false);
                            }
                            else
                            {
                                DialogResult result = MessageBox.Show("下载文件失败.", "皮休健康助理", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (result == DialogResult.Cancel)
                                {
                                    downloading = false;
                                    TrueExit(false);
                                }
                                else
                                {
                                    // Retry waits five seconds, then the loop restarts the
                                    // download from the beginning.
                                    Thread.Sleep(5000);
                                }
                            }
                        }
                    }
                }
            }
        }

        //结束进程
        private bool CloseMainProcess(string name)
        {
            System.Diagnostics.Process[] myProcess = System.Diagnostics.Process.GetProcesses();
            foreach (System.Diagnostics.Process clsProcess in myProcess)
            {
                // under Mono another process is named after the runtime (mono-sgen): its command line names the exe it runs
                bool runsApp = false;
                try
                {
                    string cmdline = "/proc/" + clsProcess.Id + "/cmdline";
                    // Where /proc does not exist, File.Exists returns false; errors from processes
                    // that exit mid-read are swallowed.
                    runsApp = File.Exists(cmdline) && File.ReadAllText(cmdline).Split('\0').Any(arg => Path.GetFileName(arg) == Path.GetFileName(appFile));
                }
                catch (Exception)
                {
                }
                // Kills every process whose name starts with appName, ignoring case, or whose
                // command line names the main executable's file.
                if (clsProcess.ProcessName.ToLower().StartsWith(name.ToLower()) || runsApp)
                {
                    clsProcess.Kill();
                    clsProcess.Close();
                }
            }
            // Always returns true; the caller ignores the value.
            return true;
        }

        //重新启动应用程序
        private void StartMainApp()
        {
            try
            {
                // A failed launch is ignored, so callers still go on to TrueExit.
                System.Diagnostics.Process.Start(appFile);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// With showbox set, the user must confirm with Yes; without it, the exit happens at once.
        /// </summary>
        private void TrueExit(bool showbox)
        { 
            System.Windows.Forms.DialogResult dres=System.Windows.Forms.DialogResult.No;
            if (showbox)
            {
                dres = System.Windows.Forms.MessageBox.Show("程序正在升级中,您确定要退出吗(Y/N)?", "皮休健康助理", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            }
            
            if (dres == System.Windows.Forms.DialogResult.Yes || (showbox==false))
            {
                downloading = false;
                // When called from the worker itself, the abort is skipped and the worker leaves
                // its loop because downloading is now false.
                if (downloadThread != null && downloadThread != Thread.CurrentThread)
                {
                    downloadThread.Abort();
                }
                // Must be set before Application.Exit, or FormClosing would cancel the close and
                // only hide the form.
                trueExit = true;
                System.Windows.Forms.Application.Exit();
            }
        }

        //捕获徐操作系统消息
        protected override void WndProc(ref Message m)
        {
            try
            {
                //当关机时关闭程序
                if (m.Msg == WM_QUERYENDSESSION)
                {
                    TrueExit(false);
                    m.Result = (IntPtr)0;
                }

                base.WndProc(ref m);
            }
            catch
            { 
            }
        }
        /// <summary>
        /// While false, closing the window only hides it. It becomes true when the app is current
        /// or not upgradable, after a successful install, or on an explicit exit.
        /// </summary>
        private bool trueExit = false;
        #region 界面事件
        private void btnCheck_Click(object sender, EventArgs e)
        {
            // The button gets the exit caption only in the up-to-date branch below, so a second
            // press quits.
            if (this.btnCheck.Text == "退出")
            {
                trueExit = true;
                System.Windows.Forms.Application.Exit();
                return;
            }

            this.btnCheck.Enabled = false;
            this.labelMessage.Text = "正在检查程序是否有更新...";
            this.progressBar.Visible = false;
            // Refresh paints the status text before the blocking server call.
            this.Refresh();
            this.ValidateUpdate();
            this.Init();
            this.btnCheck.Enabled = true;

            if (this.verData == null)
            {
                this.labelMessage.Text = "不可升级!";
                btnCheck.Enabled = true;
                trueExit = true;
                return;
            }

            // A result of 1 means a newer version exists and 0 means the install is current; any
            // other value is treated as not upgradable.
            switch (this.verData.Result)
            {
                case 1:
                    this.labelMessage.Text = "皮休健康助理软件已有新版本,您可以升级更新到版本:" + verData.NewVersion;
                    this.updateVisible = true;
                    break;
                case 0:
                    this.updateVisible = false;
                    this.labelMessage.Text = "您安装的皮休健康助理软件已是最新版本!";
                    this.btnCheck.Text = "退出";
                    trueExit = true;
                    break;
                default:
                    this.labelMessage.Text = "不可升级!";
                    btnCheck.Enabled = true;
                    trueExit = true;
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // UpdateTimer_Tick sets the done caption after a successful install, and the countdown
            // adds the remaining seconds to it, so Contains matches both forms.
            if (btn.Text.Contains("完成"))
            {
                countDownTimer.Enabled = false;
                StartMainApp();//重新启动应用程序
                TrueExit(false);
            }
            else
            {
                TrueExit(true);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (this.updateVisible)
            {
                labelMessage.Text = "正在升级中...请稍候...";
                btnUpdate.Enabled = false;
                btnCancel.Text = "取消";
                progressBar.Visible = true;
                // Same order as the silent path: reset the state and start the timer before the
                // worker begins.
                Init();
                StartDownloadFile();
            }
        }
        #endregion

        #region 窗体事件
        private void UserMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!trueExit)
            {
                // Closing the window before trueExit is set keeps the process and tray icon alive.
                e.Cancel = true;
                this.Hide();
            }            
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only while trueExit is still false.
            TrueExit(!trueExit);
        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.silent)
            {
                // Silent mode ignores tray clicks.
                return;//如果是自动运行则静默退出,不显示界面
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.Visible)
                {
                    this.TopLevel = false;
                    this.Hide();
                }
                else
                {
                    this.TopLevel = true;
                    this.Show();
                }
            }
        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // Copies the worker's latest percentage; the timer does the UI work because the worker
            // only sets fields.
            progressBar.Value = progressValue;

            //提示图标的闪烁动画
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("SuperUpdater.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Cycles through the resource icons _1 to _20: icoIndex 0 gives _1, 19 gives _20, and
            // 20 wraps back to _1.
            notifyIcon.Icon = (Icon)rm.GetObject("_" + (this.icoIndex++ % 20 + 1).ToString(), culture);
            notifyIcon.Text = "皮休健康助理升级中...";

            //检查是否下载完成
            if (this.updateReady)
            {
                this.UpdateTimer.Enabled = false;
                notifyIcon.Icon = (Icon)rm.GetObject("_1", culture);
                if (!this.Visible)
                {
                    this.TopLevel = true;
                    this.Show();
                }
                //检查下载的升级包是否存在
                if (!File.Exists(this.filePath) || System.IO.Path.GetExtension(filePath) != ".udf")
                {
                    // The timer is already stopped here, so after this message nothing retries the
                    // install.
                    System.Windows.Forms.MessageBox.Show("升级文件出错!", this.Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                //写安装升级标记
                try
                {
                    // Records the new version and an updated flag under the machine hive; any
                    // failure, such as missing rights, is ignored so the install continues.
                    Microsoft.Win32.RegistryKey hkML = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalnoFen");
                    hkML.SetValue("Version", this.verData.NewVersion);
                    hkML.SetValue("IsUpdate", 1);//设置一个标记(标记已升级)
                    hkML.Close();
                }
                catch 
                { 
                }

                //升级前先关闭主应用程序
                CloseMainProcess(appName);
                // Pauses two seconds after killing the main application, before the decompression.
                Thread.Sleep(2000);
                

                //解压升级包到安装目录进行升级
                var result = Compress.GZip.Decompress(this.filePath,Application.StartupPath);
                // On errors, waits four seconds and retries the decompression once.
                if (result.Errors)
                {
                    Thread.Sleep(4000);
                    result = Compress.GZip.Decompress(this.filePath,Application.StartupPath);
                }

                //升级包解压完成
                if (!result.Errors)
                {
                    labelMessage.Text = "升级更新成功!";
                    this.Text = " 皮休健康助理在线升级 (当前版本:" + this.verData.NewVersion + ")";
 
                    btnCancel.Text = "完成";

                    // Starts the roughly six-second countdown that relaunches the main
                    // application.
                    countDownTimer.Enabled = true;
                    notifyIcon.Text = "皮休健康助理升级完成,正在重启软件...\n当前版本:" + verData.NewVersion;

                    // From now on, closing the window ends the process.
                    this.trueExit = true;
                    notifyIcon.ShowBalloonTip(5000);//消息框显示
                }
                else
                {
                    labelMessage.Text = "升级更新失败!!!!!";
                    // The cancel button now reads exit; its caption lacks the done text, so a
                    // click asks for confirmation through TrueExit(true).
                    btnCancel.Text = "退出";
                }
            }
        }
        #endregion

        //计时处理重启应用程序
        private void countDownTimer_Tick(object sender, EventArgs e)
        {
            // Shows the value before decrementing: the ticks show 5 down to 0, and on the sixth
            // tick countDown reaches -1, which triggers the relaunch and exit.
            this.btnCancel.Text = "完成(" + countDown.ToString() + ")";
            countDown--;
            if (countDown < 0)
            {
                countDownTimer.Enabled = false;
                StartMainApp();//重新启动应用程序
                TrueExit(false);
            }
        }
    }
}
