/*
 * Drives the download manager against the local web server on port 8080, each test in its own
 * temporary folder from NewDir that is deleted afterwards. NewTask builds a four-segment task,
 * which the tests add to a Download before calling Start. Each test then waits on a
 * ManualResetEvent set from a downloader event. Timeouts make a missing event fail the test
 * instead of hanging it.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DownloadMag;
using DownloadMag.Core;
using Xunit;

namespace Tests
{
    // Downloads from the web stand-in (nginx on localhost:8080 serving stubs/www). One class, so the
    // tests that change DTaskMag's static limits never run at the same time.
    public class DownloadTests
    {
        const string Url = "http://localhost:8080/";

        /// <summary>
        /// Walks up from the test assembly's folder to the first folder holding the solution file.
        /// GetDirectoryName yields null past the root, so outside the repository Path.Combine
        /// throws instead of looping forever.
        /// </summary>
        internal static string RepoRoot()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(DownloadTests).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(dir, "GalnoFen.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dltest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // as Pu_Main.SportAndControl.cs DownloadSolution builds it
        static DTaskData NewTask(string code, string url, string dir)
        {
            DTaskData dtd = new DTaskData();
            dtd.Name = code;
            ResourceLocation res = new ResourceLocation();
            res.URL = url;
            res.Referer = "http://www.healthsite.example";
            dtd.Location = res;
            dtd.FileName = Path.Combine(dir, code + ".zip");
            // Four segments, matching the four TaskConfigs the main-window download test expects.
            dtd.Num = 4;
            return dtd;
        }

        [Fact]
        public void SaveModeFalse_KeepsAnExistingFileAndSavesBesideIt()
        {
            string dir = NewDir();
            Download downloader = new Download();
            try
            {
                ManualResetEvent completed = new ManualResetEvent(false);
                downloader.Completed += (s, e) => completed.Set();
                DTaskData dtd = NewTask("AD003", Url + "sport/AD003.zip", dir);
                // With SaveMode false an existing file is kept: the download lands under a "(1)"
                // suffix and dtd.FileName is updated to that path.
                dtd.SaveMode = false;
                File.WriteAllText(dtd.FileName, "old");
                downloader.AddDownloadTask(dtd);
                downloader.Start();
                Assert.True(completed.WaitOne(30000), "Completed not raised");
                Assert.Equal(Path.Combine(dir, "AD003(1).zip"), dtd.FileName);
                Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "AD003.zip")));
                // Equal lengths with the served file show that the whole file arrived.
                Assert.Equal(new FileInfo(Path.Combine(RepoRoot(), "stubs", "www", "sport", "AD003.zip")).Length, new FileInfo(dtd.FileName).Length);

                // the task list, saved as the main program saves it, loads back once however often it is loaded
                string list = Path.Combine(dir, "dlist.config");
                downloader.TaskMag.SaveTaskList(list);
                DTaskMag loaded = new DTaskMag(list);
                loaded.LoadTaskList();
                // Loading twice still leaves one task, so LoadTaskList does not append to an
                // already loaded list.
                loaded.LoadTaskList();
                Assert.Equal("AD003", Assert.Single(loaded.TaskList).Name);
            }
            finally
            {
                downloader.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Remove_RunningTask_StopsItAndLeavesNoFiles()
        {
            string dir = NewDir();
            Download downloader = new Download();
            try
            {
                bool completed = false;
                downloader.Completed += (s, e) => completed = true;
                // the first progress event holds the event queue, so the task is mid-download when cancelled
                ManualResetEvent progressed = new ManualResetEvent(false);
                ManualResetEvent removed = new ManualResetEvent(false);
                // The handler blocks the event thread until Remove has run, so the task is still
                // mid-download when cancelled. The 10-second bound keeps it from blocking forever.
                downloader.TaskMag.TaskProgressValueChanged += (s, e) => { progressed.Set(); removed.WaitOne(10000); };
                downloader.AddDownloadTask(NewTask("AD002", Url + "sport/AD002.zip", dir));
                downloader.Start();
                Assert.True(progressed.WaitOne(30000), "no progress");
                DTask task = downloader.TaskMag.TaskList[0];
                Assert.Equal(DTaskState.Started, task.TaskState);

                downloader.Remove("AD002", 1);
                removed.Set();
                Assert.Equal(DTaskState.Aborted, task.TaskState);
                Assert.Empty(downloader.TaskMag.TaskList);
                // Waits until every segment thread has ended before Dispose and the folder check.
                Assert.True(SpinWait.SpinUntil(() => task.TaskConfigs.TrueForAll(c => !c.IsThreadAlive), 10000));
                downloader.Dispose();
                // An aborted task must not raise Completed or leave any partial file.
                Assert.False(completed);
                Assert.Empty(Directory.GetFiles(dir));
            }
            finally
            {
                downloader.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void BadUrl_EndsFailedAfterTheRetries()
        {
            string dir = NewDir();
            int maxErrors = DTaskMag.MaxErrorCount;
            // MaxErrorCount is static, so the old value is restored in finally for the tests that
            // follow.
            DTaskMag.MaxErrorCount = 3;
            Download downloader = new Download();
            try
            {
                bool completed = false;
                downloader.Completed += (s, e) => completed = true;
                ManualResetEvent failed = new ManualResetEvent(false);
                downloader.TaskMag.TaskFailed += (s, e) => failed.Set();
                downloader.AddDownloadTask(NewTask("AD999", Url + "sport/AD999.zip", dir));
                downloader.Start();
                Assert.True(failed.WaitOne(30000), "TaskFailed not raised");

                DTask task = downloader.TaskMag.TaskList[0];
                Assert.Equal(DTaskState.Failed, task.TaskState);
                // The segment's ErrorCount equals the lowered limit of 3 once the task has failed.
                Assert.Equal(3, task.TaskConfigs[0].ErrorCount);
                Assert.False(completed);
                Assert.Empty(Directory.GetFiles(dir));
            }
            finally
            {
                DTaskMag.MaxErrorCount = maxErrors;
                downloader.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MsgBox_CountdownClosesWithTheDefaultResult()
        {
            DialogResult result = DialogResult.None;
            // Runs on an STA thread with a 20-second bound. The box must close itself through its
            // countdown with OK, the default of OKCANCEL.
            Sta.Run(() =>
            {
                using (MsgBox box = new MsgBox())
                    result = box.ShowMsgBox("下载完成", "提示", MsgBoxButtons.OKCANCEL, true, 1);
            }, 20000);
            Assert.Equal(DialogResult.OK, result);
        }
    }
}
