using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using GALNOFEN;
using PUBLIC;
using PXPlayer;
using Utilities.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the main program's window, tray menu and timers, each run from the program's start.
    /// Every job runs in a process of its own in a copy of the install folder, where the program finds its
    /// files: a small driver exe, with the program's version and config, calls Program.Main on its main
    /// thread, and a timer started from the program's message loop clicks through the job's script.
    /// </summary>
    public class MainJobsTests
    {
        const string DriverSrc = @"using System; using System.Reflection;
[assembly: AssemblyVersion(""1.0.0.0"")] [assembly: AssemblyFileVersion(""1.0.0.0"")]
class D { [STAThread] static void Main(string[] a) {
  try { Assembly.LoadFrom(a[0]).GetType(a[1]).GetMethod(""Drive"", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { a[2] }); }
  catch (Exception e) { System.IO.File.WriteAllText(""job.err"", e.ToString()); Environment.Exit(1); } } }";

        // Runs the script named job; prepare gets the install folder before the start, check after the end.
        // The driver leaves job.ok when the script is done, unless the program ends itself first.
        static void RunJob(string job, Action<string> prepare = null, Action<string> check = null, bool programEnds = false)
        {
            MainTests.SetNewest("1.0.0.0");   // the driver has the program's version: no update on offer
            try
            {
                MainTests.WithInstall((install, start) =>
                {
                    UpdaterTests.Emit(install, "driver.exe", DriverSrc, "System.dll");
                    File.Copy(Path.Combine(install, "皮休健康助理.exe.config"), Path.Combine(install, "driver.exe.config"));
                    if (prepare != null) prepare(install);
                    Process p = start("driver.exe", "\"" + new Uri(typeof(MainJobsTests).Assembly.CodeBase).LocalPath + "\" " + typeof(MainJobsTests).FullName + " " + job);
                    if (!p.WaitForExit(240000)) { p.Kill(); Assert.Fail(job + " did not finish"); }
                    string error = Path.Combine(install, "job.err");
                    Assert.True(p.ExitCode == 0 && (programEnds || File.Exists(Path.Combine(install, "job.ok"))),
                        File.Exists(error) ? File.ReadAllText(error) : job + " exited with " + p.ExitCode + " before its end");
                    if (check != null) check(install);
                });
            }
            finally { MainTests.SetNewest("1.0.0.1"); }
        }

        // ---- what runs in the driver process ----

        /// <summary>Runs Program.Main and walks the script: each step it yields is
        /// polled every 100 ms until true (at most 90 s); the first step waits for the online routine list.</summary>
        internal static void Drive(string job)
        {
            var steps = ((IEnumerable<Func<bool>>)typeof(MainJobsTests).GetMethod(job, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null)).GetEnumerator();
            Func<bool> wait = () => Main != null && Main.IsHandleCreated && Get<SolutionItemList>("solutionItemList2").ItemCollections.Count > 0;
            DateTime until = DateTime.Now.AddSeconds(90);
            int step = 0;
            bool busy = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                if (busy) return;   // a dialog's loop ticks while a step still runs
                busy = true;
                try
                {
                    while (wait())
                    {
                        if (!steps.MoveNext())
                        {
                            File.WriteAllText(Path.Combine(Application.StartupPath, "job.ok"), job);
                            Environment.Exit(0);
                        }
                        wait = steps.Current;
                        until = DateTime.Now.AddSeconds(90);
                        step++;
                    }
                    if (DateTime.Now > until) throw new TimeoutException(job + ": step " + step + " never came true");
                }
                catch (Exception e)
                {
                    File.WriteAllText(Path.Combine(Application.StartupPath, "job.err"), e.ToString());
                    Environment.Exit(1);
                }
                busy = false;
            };
            // started from the program's own message loop: a tick while the window is being created and
            // shown (from the constructor, on Mono) takes the message its creation waits for
            EventHandler idle = null;
            idle = delegate { Application.Idle -= idle; timer.Start(); };
            Application.Idle += idle;
            typeof(Pu_Main).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        const BindingFlags Member = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static Pu_Main Main { get { return Application.OpenForms.OfType<Pu_Main>().FirstOrDefault(); } }

        static T Get<T>(string field) { return Get<T>(Main, field); }

        static T Get<T>(object owner, string field)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Member);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        static void Set(string field, object value) { typeof(Pu_Main).GetField(field, Member).SetValue(Main, value); }

        static object Call(string method, params object[] args) { return typeof(Pu_Main).GetMethod(method, Member).Invoke(Main, args); }

        /// <summary>Raises a control's event the way the user's mouse does (OnClick, OnDoubleClick, OnMouseDown...).</summary>
        static void Raise(Control c, string on, EventArgs e)
        {
            Assert.True(c.Enabled, c.Name + " is disabled");
            typeof(Control).GetMethod(on, Member).Invoke(c, new object[] { e });
        }

        static void Click(Control c) { Raise(c, "OnClick", EventArgs.Empty); }

        static void Click(string control) { Click(Get<Control>(control)); }

        /// <summary>Runs an action from the program's message loop, for clicks that open a modal dialog.</summary>
        static void Later(Action a) { Main.BeginInvoke(a); }

        static T Dialog<T>() where T : Form { return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible); }

        /// <summary>The open message box (Mono's MessageBoxForm) and its text.</summary>
        static Form MessageBoxShown(out string text)
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
            text = box == null ? null : Get<string>(box, "msgbox_text");
            return box;
        }

        static string Text(Control c) { return c.Text + string.Concat(c.Controls.Cast<Control>().Select(Text)); }

        static Func<bool> Seconds(double s)
        {
            DateTime end = DateTime.Now.AddSeconds(s);
            return () => DateTime.Now >= end;
        }

        static SolutionItem Item(SolutionItemList list, string code)
        {
            return Enumerable.Range(0, list.ItemCollections.Count).Select(i => list.ItemCollections[i]).FirstOrDefault(item => item.Code == code);
        }

        static void Select(SolutionItem item) { Raise(Get<Control>(item, "ePicture"), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }

        static ComboBox[] Combos() { return new[] { 1, 2, 3, 4, 5, 6 }.Select(n => Get<ComboBox>("comboBox" + n)).ToArray(); }

        static PU_Control Saved()
        {
            using (var f = File.OpenRead(Paths.ControlPath))
                return (PU_Control)new BinaryFormatter().Deserialize(f);
        }

        static string LastLog() { return File.ReadAllLines(Paths.RecordPath).Last(); }

        static MelteLix.PICMES Reminder(string text) { return Application.OpenForms.OfType<MelteLix.PICMES>().FirstOrDefault(f => f.Visible && Text(f).Contains(text)); }

        static Control Find(Form f, string name) { return f.Controls.Find(name, true)[0]; }

        static string[] Mails() { return Directory.GetFiles(Environment.GetEnvironmentVariable("STUB_MAIL_DIR"), "*.eml"); }

        // ---- the jobs ----

        [Fact]
        public void Tray_ShowsTheWindow_RunsTheMenu_AndExitsBehindThePassword()
        {
            const string logouts = "select count(*) from Tab_Logon where IsLogon='0'";
            int before = MainTests.Scalar(logouts);
            RunJob("Tray", install => PU_XML.Insert(Path.Combine(install, "pwd.xml"), "DataSet", "PWD", "abc123"), install =>
            {
                // 退出 logs the exit and the logout
                Assert.EndsWith("退出正常", File.ReadAllLines(Path.Combine(install, "record.log")).Last());
                Assert.True(MainTests.Scalar(logouts) > before);
            }, programEnds: true);
        }

        static IEnumerable<Func<bool>> Tray()
        {
            Pu_Main main = Main;
            // the program sits in the tray (minimized, which takes a window manager, and off the taskbar);
            // a left click shows the window, fading in
            Assert.False(main.ShowInTaskbar);
            Call("notifyIcon1_MouseClick", main, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            yield return () => main.Opacity >= 1;
            Assert.True(main.Visible);
            Assert.Equal(FormWindowState.Normal, main.WindowState);
            // 关于 shows the version
            Later(() => Get<ToolStripMenuItem>("tsmiAbout").PerformClick());
            yield return () => Dialog<MelteLix.AboutForm>() != null;
            Assert.Contains("1.0.0.0", Text(Dialog<MelteLix.AboutForm>()));
            Dialog<MelteLix.AboutForm>().Close();
            // the 操作 shortcuts open their pages, the player and the health-video window
            foreach (var item in new[] { Tuple.Create("tsmiSolution", 1), Tuple.Create("tsmiParentControl", 2), Tuple.Create("tsmiSuggest", 5) })
            {
                Get<ToolStripMenuItem>(item.Item1).PerformClick();
                Assert.Equal(item.Item2, Get<int>("BtnSelect"));
            }
            Get<ToolStripMenuItem>("tsmiPlayNow").PerformClick();
            Assert.True(Get<PXPlayer.PlayerForm>("PU_Player").Visible);
            Get<ToolStripMenuItem>("tsmiVideo").PerformClick();
            Assert.True(Get<PU_Video.Video>("PU_video").Visible);
            Get<PU_Video.Video>("PU_video").Close();
            // 关闭 hides the window to the tray, closing the player
            Get<ToolStripMenuItem>("tsmiMinToNotify").PerformClick();
            Assert.False(main.Visible);
            Assert.Null(Get<PXPlayer.PlayerForm>("PU_Player"));
            // 退出 asks for the password beside the picture ad: a wrong one is refused, the right one ends the program
            yield return () => File.Exists(Path.Combine(Paths.PU_Gd, "P0001.png"));
            Later(() => Get<ToolStripMenuItem>("tsmiExit").PerformClick());
            yield return () => Dialog<MelteLix.TTips>() != null;
            MelteLix.TTips tips = Dialog<MelteLix.TTips>();
            Assert.NotNull(Find(tips, "pU_Label3").BackgroundImage);
            Find(tips, "textBox1").Text = "wrong";
            Click(Find(tips, "pU_Label4"));
            Assert.Contains("密码错误", Text(tips));
            Find(tips, "textBox1").Text = "abc123";
            Click(Find(tips, "pU_Label4"));
            yield return () => false;   // the program exits
        }
        [Fact]
        public void Download_UnpacksTheRoutine_IntoTheListAndTheSchedule_AndCancelStopsOne()
        {
            RunJob("Download");
        }

        static IEnumerable<Func<bool>> Download()
        {
            var online = Get<SolutionItemList>("solutionItemList2");
            var local = Get<SolutionItemList>("solutionItemList1");
            Click("pU_SportBtn");
            Assert.Equal(1, Get<int>("BtnSelect"));
            SolutionItem ad002 = Item(online, "AD002"), ad003 = Item(online, "AD003");
            Assert.Equal(0, ad002.ProgressBarValue);
            // a click on the bar downloads the package in 4 ranged segments; it is unpacked into the list and the
            // six schedule rows
            Click(Get<Control>(ad002, "eProgressBar"));
            DownloadMag.DTask task = Get<DownloadMag.Download>("downloader").TaskMag.TaskList.Single();
            yield return () => Item(local, "AD002") != null;
            Assert.Equal(4, task.TaskConfigs.Count);
            Assert.Equal(File.ReadAllBytes(Path.Combine(DownloadTests.RepoRoot(), "stubs", "www", "sport", "AD002.zip")), File.ReadAllBytes(Paths.DownLoadtemp + "AD002.zip"));
            Assert.Equal(100, ad002.ProgressBarValue);
            Assert.True(File.Exists(Paths.DownLoadSport + "AD002.kavi"));
            Assert.All(Combos(), c => Assert.Contains(Item(local, "AD002").Title, c.Items.Cast<string>()));
            // cancel stops a download: nothing arrives
            Click(Get<Control>(ad003, "eProgressBar"));
            Click(Get<Control>(ad003, "eButton"));
            yield return Seconds(3);
            Assert.Equal(0, ad003.ProgressBarValue);
            Assert.Null(Item(local, "AD003"));
            Assert.False(File.Exists(Paths.DownLoadSport + "AD003.kavi"));
        }

        [Fact]
        public void Play_OpensThePlayerWithTheRoutinesFilesAndTheAds_FullScreenAndClose()
        {
            RunJob("Play");
        }

        static IEnumerable<Func<bool>> Play()
        {
            yield return () => File.Exists(Path.Combine(Paths.PU_Gd, "E0001.avi"));   // the ads come after the list
            var local = Get<SolutionItemList>("solutionItemList1");
            // 播放 plays the selected routine: its video and lyrics unpacked, its dubbing and music, the ads around it
            Select(Item(local, "AD001"));
            Click("pU_PlayLab");
            PlayerForm player = Get<PlayerForm>("PU_Player");
            Assert.True(player.Visible);
            Assert.Equal(Paths.PU_PlayFile + "AD001.avi", player.VideoURL);
            Assert.True(File.Exists(player.VideoURL));
            Assert.Equal(Paths.PU_PlayFile + "AD001.lrc", player.LyricPath);
            Assert.Equal(Paths.DownLoadSport + "AD001-CN.mp3", player.DupURL);
            Assert.Equal(Paths.DownLoadSport + "AD001-B.mp3", player.BackMusicURL);
            Assert.Equal(20, player.Duration);
            Assert.Equal(Path.Combine(Paths.PU_Gd, "F0001.avi"), player.ADTitleFile);
            Assert.Equal(Path.Combine(Paths.PU_Gd, "E0001.avi"), player.ADTrailerFile);
            // 全屏播放, then 关闭
            Click("PU_FullScreen");
            Assert.Equal(Screen.FromControl(player).Bounds, player.Bounds);
            Click("PU_Close");
            Assert.Null(Get<PlayerForm>("PU_Player"));
            Assert.True(player.IsDisposed);
            // a double-click on a routine plays it too
            Select(Item(local, "AD004"));
            Raise(Get<Control>(Item(local, "AD004"), "ePicture"), "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(Paths.PU_PlayFile + "AD004.avi", Get<PlayerForm>("PU_Player").VideoURL);
            // 立即运动 plays one of them, once the play buttons are back
            yield return () => Get<Control>("pU_PlayQKBtn").Enabled;
            Click("pU_PlayQKBtn");
            Assert.Contains(Path.GetFileName(Get<PlayerForm>("PU_Player").VideoURL), new[] { "AD001.avi", "AD004.avi" });
        }

        [Fact]
        public void Delete_RemovesADownloadedRoutine_ButNotTheBuiltInOnesOrAScheduledOne()
        {
            // AD002 downloaded before: its package unpacked into Sport/
            RunJob("Delete", install => ZipFile.ExtractToDirectory(Path.Combine(DownloadTests.RepoRoot(), "stubs", "www", "sport", "AD002.zip"), Path.Combine(install, "Sport")));
        }

        static IEnumerable<Func<bool>> Delete()
        {
            var local = Get<SolutionItemList>("solutionItemList1");
            string title = Item(local, "AD002").Title;
            // the built-in routines are refused
            Select(Item(local, "AD001"));
            Click("pU_DelSportLab");
            Assert.NotNull(Item(local, "AD001"));
            // so is one in the custom schedule
            Get<PU_Control>("controlCC").SportCode = new[] { "AD002" };
            Select(Item(local, "AD002"));
            Click("pU_DelSportLab");
            Assert.NotNull(Item(local, "AD002"));
            // any other is removed once confirmed: entry, tile, file and its place in the schedule rows
            Get<PU_Control>("controlCC").SportCode = null;
            Later(() => Click("pU_DelSportLab"));
            string text = null;
            yield return () => MessageBoxShown(out text) != null;
            Assert.Equal("确定要删除运动操？", text);
            MessageBoxShown(out text).DialogResult = DialogResult.Yes;
            yield return () => Item(local, "AD002") == null;
            Assert.False(File.Exists(Paths.DownLoadSport + "AD002.kavi"));
            Assert.DoesNotContain("<AD002", File.ReadAllText(Paths.SportPath));
            Assert.All(Combos(), c => Assert.Equal(new[] { "选择运动操", Item(local, "AD001").Title, Item(local, "AD004").Title }, c.Items.Cast<string>()));
            Assert.DoesNotContain(title, Combos()[0].Items.Cast<string>());
        }

        [Fact]
        public void Password_IsSet_Checked_Logged_Found_Changed_AndCleared()
        {
            RunJob("Password");
        }

        static IEnumerable<Func<bool>> Password()
        {
            Click("pU_ControlBtn");
            Assert.Equal(2, Get<int>("BtnSelect"));
            // no password yet: 重置管理密码 sets one (with the mail address to find it) and unlocks the settings
            Assert.True(Get<Control>("pU_ReSetLab").Visible);
            Later(() => Click("pU_ReSetLab"));
            yield return () => Dialog<MelteLix.SetPWD>() != null;
            MelteLix.SetPWD set = Dialog<MelteLix.SetPWD>();
            Find(set, "textBox1").Text = "abc123";
            Find(set, "textBox2").Text = "abc123";
            Find(set, "textBox3").Text = "parent@mail.example";
            Click(Find(set, "pU_Label4"));
            yield return () => Get<Control>("pU_ChangePWDLab").Visible;
            Assert.Equal("abc123", PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "PWD", ""));
            Assert.True(Main.Enabled);
            Assert.True(Get<Control>("pU_StopOutBox").Enabled);
            // back on the page it is locked; 找回密码 mails the password to that address
            Click("pU_SportBtn");
            Click("pU_ControlBtn");
            Assert.False(Get<Control>("pU_StopOutBox").Enabled);
            int mails = Mails().Length;
            Later(() => Click("pU_FindPWDLab"));
            yield return () => Dialog<MelteLix.SendSU>() != null;
            Click(Find(Dialog<MelteLix.SendSU>(), "pU_Label4"));
            yield return () => Mails().Length > mails;
            Assert.Contains("parent@mail.example", File.ReadAllText(Mails().OrderBy(File.GetLastWriteTimeUtc).Last()));
            Assert.EndsWith("使用找回密码功能", LastLog());
            // a wrong password is refused and logged; the right one, with Enter, unlocks
            TextBox box = Get<TextBox>("PWDtextBox1");
            box.Text = "wrong";
            Click("pU_SureLab");
            Assert.False(Get<Control>("pU_StopOutBox").Enabled);
            Assert.EndsWith("登录家长控制失败", LastLog());
            box.Text = "abc123";
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.True(Get<Control>("pU_StopOutBox").Enabled);
            Assert.EndsWith("登录家长控制成功", LastLog());
            // 修改密码 and 修改邮箱 save the new ones
            Later(() => Click("pU_ChangePWDLab"));
            yield return () => Dialog<MelteLix.ChangePWD>() != null;
            MelteLix.ChangePWD change = Dialog<MelteLix.ChangePWD>();
            Find(change, "textBox1").Text = "abc123";
            Find(change, "textBox2").Text = "xyz789";
            Find(change, "textBox3").Text = "xyz789";
            Click(Find(change, "pU_Label4"));
            yield return () => Dialog<MelteLix.ChangePWD>() == null;
            Assert.Equal("xyz789", PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "PWD", ""));
            Later(() => Click("pU_ChangeEmailLab"));
            yield return () => Dialog<MelteLix.ChangeEmail>() != null;
            Find(Dialog<MelteLix.ChangeEmail>(), "textBox1").Text = "other@mail.example";
            Click(Find(Dialog<MelteLix.ChangeEmail>(), "pU_Label4"));
            yield return () => Dialog<MelteLix.ChangeEmail>() == null;
            Assert.Equal("other@mail.example", PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "Email", ""));
            // 清除密码 removes it: the page offers 重置管理密码 again
            Click("pU_ClearPWDLab");
            Assert.False(File.Exists(Paths.PwdPath));
            Assert.Equal("123456", StaticImpot.PU_PWD);
            Assert.True(Get<Control>("pU_ReSetLab").Visible);
            Assert.EndsWith("清空密码操作", LastLog());
        }

        [Fact]
        public void ParentSettings_SaveTheModes_TheCustomSchedule_AndTheChecks()
        {
            RunJob("ParentSettings", install => PU_XML.Insert(Path.Combine(install, "pwd.xml"), "DataSet", "PWD", "abc123"));
        }

        static IEnumerable<Func<bool>> ParentSettings()
        {
            Click("pU_ControlBtn");
            Get<TextBox>("PWDtextBox1").Text = "abc123";
            Click("pU_SureLab");
            // each mode button saves the control file
            Get<RadioButton>("pU_fourteenBox").PerformClick();
            Assert.Equal("e", Saved().Mode);
            Get<RadioButton>("pU_TimeJianGEBox").PerformClick();
            Assert.Equal("j", Saved().Mode);
            Assert.Equal(new[] { "90" }, Saved().Starttime);
            // the custom schedule saves its six rows
            Get<RadioButton>("pU_ZiDingYiBox").PerformClick();
            PU_Control custom = Saved();
            Assert.Equal("z", custom.Mode);
            Assert.Equal(new[] { "10:00", "12:00", "14:00", "16:00", "17:00", "20:00" }, custom.Starttime);
            Assert.All(custom.SportCode, code => Assert.Equal("AD001", code));
            // two times less than 10 minutes apart are refused, and nothing is saved; 11 minutes are kept
            DateTimePicker second = Get<DateTimePicker>("dateTimePicker2");
            Later(() => second.Value = new DateTime(2011, 1, 28, 10, 10, 0));
            string text = null;
            yield return () => MessageBoxShown(out text) != null;
            Assert.Equal("间隔时间不能低于10分钟未保存", text);
            MessageBoxShown(out text).DialogResult = DialogResult.OK;
            yield return () => MessageBoxShown(out text) == null;
            Assert.Equal(custom.Starttime, Saved().Starttime);
            second.Value = new DateTime(2011, 1, 28, 10, 11, 0);
            Assert.Equal("10:11", Saved().Starttime[1]);
            // each check box saves, a second later
            Raise(Get<Control>("pU_RecordTXTBox"), "OnClick", EventArgs.Empty);
            Raise(Get<Control>("pU_StopDelSportBox"), "OnClick", EventArgs.Empty);
            yield return () => Saved().Record && Saved().StopDelCase;
            Assert.False(Get<Control>("pU_DelSportLab").Enabled);
            // 查看日志 shows the log
            Click("pU_ViewRecordLab");
            Assert.Contains("登录家长控制成功", Text(Dialog<MelteLix.ViewRecord>()));
            // 故意忘记管理密码, once confirmed, puts a random password in place of the parent's
            Later(() => Click("pU_LetForgetBox"));
            yield return () => Dialog<MelteLix.PICMES>() != null;
            Click(Find(Dialog<MelteLix.PICMES>(), "pU_Label4"));
            yield return () => Saved().ForgetPWD && StaticImpot.PU_PWD != "abc123";
            Assert.Matches("^[a-z2-9]{8}$", StaticImpot.PU_PWD);
            Assert.Equal(StaticImpot.PU_PWD, PU_XML.ReadChild(Paths.PwdPath, "//DataSet", "PWD", ""));
        }

        [Fact]
        public void Schedule_RemindsThenPlaysFullScreen_WarnsThenShutsDown()
        {
            RunJob("Schedule");
        }

        static IEnumerable<Func<bool>> Schedule()
        {
            Func<int, string> at = minutes => DateTime.Now.AddMinutes(minutes).ToShortTimeString();
            // the run times as the schedule computes them; set again on each poll, in case the minute turns
            Func<int, Func<bool>> runAt = minutes => () => { Set("RunVideo", new[] { at(minutes) }); return false; };
            Func<Func<bool>, Func<bool>, Func<bool>> or = (a, b) => () => b() || a();
            // 3 and 1 minutes before: the reminders
            yield return or(runAt(3), () => Reminder("3分钟后开始") != null);
            Click(Find(Reminder("3分钟后开始"), "pU_Label4"));
            yield return or(runAt(1), () => Reminder("1分钟后开始") != null);
            Click(Find(Reminder("1分钟后开始"), "pU_Label4"));
            // at the time the routine of the mode (office: AD001) plays full screen
            yield return or(runAt(0), () => Get<PlayerForm>("PU_Player") != null);
            PlayerForm player = Get<PlayerForm>("PU_Player");
            Assert.Equal(Paths.PU_PlayFile + "AD001.avi", player.VideoURL);
            Assert.Equal(Screen.FromControl(player).Bounds, player.Bounds);
            Set("RunVideo", new string[0]);
            // 定时关机 set to 3 minutes from now: the warning; 取消 turns the shutdown off
            Raise(Get<Control>("pU_TimeToShutDBox"), "OnClick", EventArgs.Empty);
            DateTimePicker shut = Get<DateTimePicker>("PU_DingShiTimePicker");
            Func<int, Func<bool>> shutAt = minutes => () => { if (shut.Value.ToShortTimeString() != at(minutes)) shut.Value = DateTime.Now.AddMinutes(minutes); return false; };
            yield return or(shutAt(3), () => Reminder("关机") != null);
            Click(Find(Reminder("关机"), "pU_Label5"));
            yield return () => !Saved().TimeShutDown;
            // set to now: the shutdown is called and the schedule stops
            Raise(Get<Control>("pU_TimeToShutDBox"), "OnClick", EventArgs.Empty);
            yield return or(shutAt(0), () => !Get<Timer>("PU_Alive").Enabled);
        }

        [Fact]
        public void Feedback_OfMoreThanTwoCharacters_IsMailed()
        {
            RunJob("Feedback");
        }

        static IEnumerable<Func<bool>> Feedback()
        {
            Click("melteLixBtn");
            Assert.Equal(5, Get<int>("BtnSelect"));
            TextBox text = Get<TextBox>("PU_SendText");
            int mails = Mails().Length;
            // the hint is not sent, nor two characters
            Click("PU_Sendmes");
            Assert.Equal("请认真输入意见", Get<ToolTip>("toolTip1").GetToolTip(Get<Control>("PU_Sendmes")));
            Click(text);
            Assert.Equal("", text.Text);
            text.Text = "很好";
            Click("PU_Sendmes");
            yield return Seconds(1);
            Assert.Equal(mails, Mails().Length);
            // more is mailed to the feedback address, and the box shows the hint again
            text.Text = "很好用的软件";
            Click("PU_Sendmes");
            Assert.True(text.ReadOnly);
            yield return () => Mails().Length > mails;
            Assert.Contains("feedback@mail.example", File.ReadAllText(Mails().OrderBy(File.GetLastWriteTimeUtc).Last()));
        }

        [Fact]
        public void Video_OpensTheHealthVideoWindow_AndTheExitClosesIt()
        {
            RunJob("Video", check: install => Assert.Empty(MainTests.Running(install, "PU_Video.exe")), programEnds: true);
        }

        static IEnumerable<Func<bool>> Video()
        {
            Click("pU_VideoBtn");
            // a 64-bit system runs it as its own program, a 32-bit one opens the window in this one
            if (StaticImpot.Detect3264() == "64")
                yield return () => MainTests.Running(Application.StartupPath, "PU_Video.exe").Any();
            else
                Assert.True(Get<PU_Video.Video>("PU_video").Visible);
            // the program's real exit (past the password, as the Tray job goes) ends it too
            Set("isTrueClosed", true);
            Main.Close();
            yield return () => false;
        }
    }
}
