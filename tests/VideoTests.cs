using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DBMgr;
using PUBLIC;
using PXPlayer;
using PU_Video;
using Utilities.UI;
using Xunit;


namespace Tests
{
    /// <summary>The health-video window as PU_Video.exe starts it, against the database and web stand-ins.</summary>
    public class VideoTests
    {
        // Mono posts every WindowsFormsSynchronizationContext callback to the first thread that made one,
        // which in the test host may be another test's finished thread; and each new Control puts that
        // context back on its thread. So the window's thread keeps this context, set again while pumping,
        // and the BackgroundWorkers' completions run on it.
        class ThreadContext : SynchronizationContext
        {
            public readonly ConcurrentQueue<Action> Posted = new ConcurrentQueue<Action>();
            public override void Post(SendOrPostCallback d, object state) { Posted.Enqueue(() => d(state)); }
        }

        [ThreadStatic] static ThreadContext context;

        // Runs the body on an STA thread of its own, with the window shown and its messages pumped.
        static void WithVideo(Action<Video> body)
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                Video video = null;
                try
                {
                    video = new Video();
                    context = new ThreadContext();
                    SynchronizationContext.SetSynchronizationContext(context);
                    video.Show();
                    body(video);
                }
                catch (Exception e) { error = e; }
                finally { if (video != null) { video.Close(); video.Dispose(); } }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(180000), "the window did not finish");
            if (error != null) throw new Exception("Video failed", error);
        }

        static void PumpUntil(Func<bool> done, string what)
        {
            var sw = Stopwatch.StartNew();
            Action posted;
            while (!done() && sw.ElapsedMilliseconds < 60000)
            {
                Application.DoEvents();
                while (context.Posted.TryDequeue(out posted)) posted();
                SynchronizationContext.SetSynchronizationContext(context);
                Thread.Sleep(20);
            }
            Assert.True(done(), "timed out waiting until " + what);
        }

        static T Find<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true).Single(); }

        // Chooses 颈椎保健, then its subcategory 颈部拉伸, and waits for that type's items.
        static SolutionItemList ChooseNeckStretch(Video video)
        {
            var tree = Find<TreeView>(video, "tvLeiBie");
            PumpUntil(() => tree.Nodes.Count > 0, "the categories are listed");
            Assert.Equal(new[] { "办公室运动操", "颈椎保健", "眼睛保健" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            TreeNode neck = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "颈椎保健");
            tree.SelectedNode = neck;
            PumpUntil(() => neck.Nodes.Count > 0, "the subcategories are listed");
            Assert.Equal(new[] { "颈部拉伸", "肩颈按摩" }, neck.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            tree.SelectedNode = neck.Nodes[0];
            var list = Find<SolutionItemList>(video, "solutionItemList1");
            PumpUntil(() => list.ItemCollections.Count > 0, "the items are listed");
            return list;
        }

        static int[] Counts(string code)
        {
            DataRow r = DBHelper.GetDataSets("select DownloadCnt, PlayCnt from Tab_Program where Bianhao=@Code",
                new[] { new SqlParameter("@Code", code) }, CommandType.Text).Rows[0];
            return new[] { Convert.ToInt32(r["DownloadCnt"]), Convert.ToInt32(r["PlayCnt"]) };
        }

        [Fact]
        public void Video_DoubleClickDownloadsTheItemAndPlaysIt()
        {
            string file = Paths.PU_PlayFile + "VD001.avi";
            File.Delete(file);
            int[] before = Counts("VD001");
            PlayerForm player = null;
            try
            {
                WithVideo(video =>
                {
                    var list = ChooseNeckStretch(video);
                    Assert.Equal(1, list.ItemCollections.Count);
                    SolutionItem item = list.ItemCollections[0];
                    Assert.Equal("VD001", item.Code);
                    Assert.Equal("颈部拉伸练习", item.Title);
                    Assert.Equal("00分20秒", item.Strings[0]);
                    Assert.NotNull(item.Image);
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(item.ePicture, new object[] { EventArgs.Empty });
                    PumpUntil(() => video.OwnedForms.OfType<PlayerForm>().Any(), "the player opens");
                    player = video.OwnedForms.OfType<PlayerForm>().Single();
                    Assert.True(new FileInfo(file).Length > 0);
                    Assert.Equal(file, player.VideoURL);
                    Assert.Equal(20, player.Duration);
                    // the download and the play are counted (each on a thread of its own)
                    // DBHelper shares one connection among threads: ask seldom, so as not to race the counters
                    PumpUntil(() => { Thread.Sleep(500); return Counts("VD001").SequenceEqual(new[] { before[0] + 1, before[1] + 1 }); }, "both are counted");
                });
                // closing the window closes its player
                Assert.True(player.IsDisposed);
            }
            finally
            {
                File.Delete(file);
                DBHelper.ExecuteNonQuerys("update Tab_Program set DownloadCnt=@D, PlayCnt=@P where Bianhao='VD001'",
                    new[] { new SqlParameter("@D", before[0]), new SqlParameter("@P", before[1]) }, CommandType.Text);
            }
        }
    }
}
