using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using DBMgr;
using GALNOFEN;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main program started the way a user starts it (mono on a copy of the install folder bin/, with the
    /// stand-ins running), its jobs seen through what it writes; then the rules its schedule rests on.
    /// </summary>
    public class MainTests
    {
        const string Exe = "皮休健康助理";

        // A copy of the built install folder, its registry kept apart; body gets the folder and a start of
        // one of its exes (with arguments). The program and whatever it starts are ended when body is done.
        internal static void WithInstall(Action<string, Func<string, string, Process>> body)
        {
            string dir = Path.Combine(Path.GetTempPath(), "main-" + Guid.NewGuid().ToString("N"));
            string install = Path.Combine(dir, "install");
            string bin = Path.Combine(DownloadTests.RepoRoot(), "bin");
            foreach (string f in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                string rel = f.Substring(bin.Length + 1);
                if (rel.Contains(Path.DirectorySeparatorChar) && !rel.StartsWith("Sport")) continue;
                if (!rel.Contains(Path.DirectorySeparatorChar) && !(f.EndsWith(".exe") || f.EndsWith(".dll") || f.EndsWith(".config") || rel == "sct.dbs")) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(install, rel)));
                File.Copy(f, Path.Combine(install, rel));
            }
            Func<string, string, Process> start = (exe, args) =>
            {
                var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(install, exe) + "\" " + args);
                psi.UseShellExecute = false;
                psi.WorkingDirectory = install;
                psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
                psi.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(dir, "temp")).FullName;
                psi.EnvironmentVariables["LANG"] = "zh_CN.UTF-8";
                return Process.Start(psi);
            };
            try { body(install, start); }
            finally
            {
                foreach (Process p in Running(install))
                    try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The processes running a program of the folder, or the one named exe (under Mono every one is
        /// named mono-sgen to the others, so they are told apart by their command line).</summary>
        internal static Process[] Running(string folder, string exe = "")
        {
            return Process.GetProcesses().Where(p =>
            {
                try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(folder + Path.DirectorySeparatorChar + exe); }
                catch (IOException) { return false; }
                catch (UnauthorizedAccessException) { return false; }
            }).ToArray();
        }

        static void WaitFor(Func<bool> done, string what)
        {
            Assert.True(SpinWait.SpinUntil(() => { try { return done(); } catch (IOException) { return false; } }, 60000), "timed out waiting until " + what);
        }

        internal static int Scalar(string sql) { return Convert.ToInt32(DBHelper.GetDataSets(sql, null, CommandType.Text).Rows[0][0]); }

        internal static void SetNewest(string version)
        {
            DBHelper.ExecuteNonQuerys("update Tab_Version set Version=@V where FileUrl='setup'",
                new[] { new SqlParameter("@V", version) }, CommandType.Text);
        }

        [Fact]
        public void Start_ListsTheBuiltInRoutines_LogsOn_AndFetchesTheAds()
        {
            int logons = Scalar("select count(*) from Tab_Logon where IsLogon='1'");
            SetNewest("1.0.0.0");   // no update on offer: the start goes on to the online list and the ads
            try
            {
                WithInstall((install, start) =>
                {
                    string gd = Directory.CreateDirectory(Path.Combine(install, "Gd")).FullName;
                    File.WriteAllText(Path.Combine(gd, "F0000.avi"), "an ad the database no longer lists");
                    start(Exe + ".exe", "");
                    // both built-in routines are listed in the routine list
                    WaitFor(() => new[] { "AD001", "AD004" }.All(code => File.ReadAllText(Path.Combine(install, "sport.xml")).Contains("<" + code + " Name=\"运动操\">")), "the routine list is written");
                    Assert.True(File.Exists(Path.Combine(install, "control.dat")));
                    Assert.EndsWith("运行软件", File.ReadAllLines(Path.Combine(install, "record.log")).Last());
                    WaitFor(() => Scalar("select count(*) from Tab_Logon where IsLogon='1'") > logons, "the logon is recorded");
                    // the ads listed by the database land in Gd/, the videos saved as .avi; the others are removed
                    WaitFor(() => new[] { "F0001.avi", "E0001.avi", "P0001.png" }.All(f => File.Exists(Path.Combine(gd, f))), "the ads are fetched");
                    WaitFor(() => !File.Exists(Path.Combine(gd, "F0000.avi")), "the stale ad is removed");
                });
            }
            finally { SetNewest("1.0.0.1"); }
        }

        [Fact]
        public void Start_WithANewerVersionOffered_RunsTheSilentUpdate()
        {
            WithInstall((install, start) =>
            {
                File.WriteAllText(Path.Combine(install, "version.txt"), "1.0.0.0\n");
                Process old = start(Exe + ".exe", "");
                // PXUpdater.exe -skip fetches the package, ends the main program and writes its files into the
                // install folder
                WaitFor(() => File.ReadAllText(Path.Combine(install, "version.txt")) == "1.0.0.1\n", "the update package is installed");
                Assert.True(old.HasExited, "the updater left the old main program running");
                // it closes and restarts the main program, which takes over the new version it left in pxupdate/
                // (read from a copy: Mono's reader crashes on a file rewritten while it is mapped)
                string copy = Path.Combine(install, "..", "version-check.exe");
                WaitFor(() =>
                {
                    File.Copy(Path.Combine(install, Exe + ".exe"), copy, true);
                    return FileVersionInfo.GetVersionInfo(copy).FileVersion == "1.0.0.1";
                }, "the restarted program takes over the new version");
                Assert.Single(Running(install, Exe + ".exe"));
                // at the newest version the updater's check says so
                Assert.Equal("您安装的皮休健康助理软件已是最新版本!|False|退出", UpdaterTests.Check(install, start));
            });
        }

        static string[] GetSportTime(string mode, string[] times, bool fixedTimes)
        {
            // the schedule rule reads no control: an uninitialised window is enough to call it
            object main = FormatterServices.GetUninitializedObject(typeof(Pu_Main));
            return (string[])typeof(Pu_Main).GetMethod("GetSportTime", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(main, new object[] { mode, times, fixedTimes });
        }

        // A run time that counts from now: right for the clock read before or after the call, as the minute may turn.
        static void AssertFromNow(int minutes, Func<string> actual)
        {
            string before = DateTime.Now.AddMinutes(minutes).ToShortTimeString();
            Assert.Contains(actual(), new[] { before, DateTime.Now.AddMinutes(minutes).ToShortTimeString() });
        }

        [Fact]
        public void Schedule_PresetsAndRunTimes()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                // the office preset runs at fixed times, written as ToShortTimeString writes them (no leading zero)
                PU_Control office = new PU_Control("o");
                Assert.True(office.DingShiOrGuDing);
                Assert.Equal(new[] { "10:30", "11:50", "14:00", "16:00", "17:50", "20:00" }, GetSportTime(office.Mode, office.Starttime, true));
                Assert.Equal(new[] { "9:05" }, GetSportTime("z", new[] { "09:05" }, true));
                // the interval preset runs once, its minutes from now
                PU_Control interval = new PU_Control("e");
                AssertFromNow(30, () => GetSportTime(interval.Mode, interval.Starttime, false).Single());
                // mode y: start hour, step, end hour: (3-2)*60/30 = 2 runs, each 30 minutes after the last
                string[] y = null;
                AssertFromNow(60, () => (y = GetSportTime("y", new[] { "2", "30", "3" }, false))[1]);
                Assert.Equal(2, y.Length);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
