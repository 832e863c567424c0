/*
 * Plays a routine in PlayerForm from files in a temporary folder. Polling on the form's own STA
 * thread, it checks when lyric lines appear and when the form closes itself. It also checks how
 * Close is handled when leaving early is blocked or needs a password. Each test gets a fresh
 * folder from the constructor, removed in Dispose, and OnSta supplies a shown owner form and
 * disposes it afterwards. The waits call Application.DoEvents, because the form's timers and close
 * handling only run while messages are processed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PXPlayer;
using Xunit;

namespace Tests
{
    public class PlayerTests : IDisposable
    {
        /// <summary>
        /// A separate folder for each test, since xUnit creates a new instance of the class for
        /// every test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pxplayer-" + Guid.NewGuid().ToString("N"));

        public PlayerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Runs the body on an STA thread of its own, with a shown owner form standing for the main window.
        private static void OnSta(Action<Form> body)
        {
            Sta.Run(() =>
            {
                // NewPlayer places the player from this form's location and height, so the owner
                // is shown before the body runs.
                Form owner = new Form();
                try
                {
                    owner.Show();
                    body(owner);
                }
                finally
                {
                    owner.Dispose();
                }
            }, 30000);
        }

        /// <summary>
        /// Keeps the message loop running for ms milliseconds in steps of 10 ms, so timers and
        /// posted messages are handled while the test waits.
        /// </summary>
        private static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Set up the way Pu_Main.VideoInit does for a routine without ads.
        private PlayerForm NewPlayer(Form owner, long duration, bool needPwd, string pwd, bool stopOut)
        {
            string code = Path.Combine(dir, "AD002");
            File.WriteAllText(code + ".mp4", "");
            // Lyric lines at 0.40 s and 1.20 s; the first test expects each text no earlier than
            // its time.
            File.WriteAllText(code + ".lrc", "[ti:AD002]\n[00:00.40]第一节 伸展\n[00:01.20]第二节 扩胸\n");
            PlayerForm p = new PlayerForm();
            p.Size = new Size(600, 360);
            // No title or trailer, as for a routine without ads. The music and dubbing paths name
            // files that are never created.
            p.ADTitleFile = null;
            p.ADTrailerFile = null;
            p.BackMusicURL = code + "-B.mp3";
            p.VideoURL = code + ".mp4";
            p.LyricPath = code + ".lrc";
            p.DupURL = code + "-CN.mp3";
            p.Duration = duration;
            p.NeedPassword = needPwd;
            p.Password = pwd;
            p.DisableDropOut = stopOut;
            // Puts the player 5 px in from the owner's left edge, with its bottom 23 px below the
            // owner's bottom edge.
            p.ShowForm(owner, new Point(owner.Location.X + 5, owner.Location.Y + owner.Height - p.Height + 23), false);
            return p;
        }

        [Fact]
        public void RoutineShowsLyricsAtTheirTimesAndClosesAtTheEnd()
        {
            OnSta(owner =>
            {
                Stopwatch sw = Stopwatch.StartNew();
                // A duration of 2 with no password and no drop-out block: the form is expected to
                // close itself after about two seconds.
                PlayerForm p = NewPlayer(owner, 2, false, null, false);
                Control lyric = p.Controls.Find("lyricLab", true)[0];
                long first = -1, second = -1, closed = -1;
                // Polls every 10 ms for at most 6 s, and each time is recorded only the first time
                // its state is seen.
                while (sw.ElapsedMilliseconds < 6000 && closed < 0)
                {
                    Application.DoEvents();
                    long now = sw.ElapsedMilliseconds;
                    if (p.IsDisposed)
                    {
                        closed = now;
                    }
                    else if (first < 0 && lyric.Text == "第一节 伸展")
                    {
                        first = now;
                    }
                    else if (second < 0 && lyric.Text == "第二节 扩胸")
                    {
                        second = now;
                    }
                    Thread.Sleep(10);
                }
                // The ranges require first < second < closed, with closed between 2 s and 5 s. For
                // example, 420, 1230 and 2100 ms pass.
                Assert.InRange(first, 400, second - 1);
                Assert.InRange(second, 1200, closed - 1);
                Assert.InRange(closed, 2000, 5000);
            });
        }

        [Fact]
        public void DisableDropOutRefusesClosingMidway()
        {
            OnSta(owner =>
            {
                // DisableDropOut is set together with a password: Close must be refused outright,
                // so the form stays shown and undisposed.
                PlayerForm p = NewPlayer(owner, 30, true, "abc", true);
                Pump(200);
                p.Close();
                Pump(100);
                Assert.False(p.IsDisposed);
                Assert.True(p.Visible);
                // Disposed by hand, because the form refused to close.
                p.Dispose();
            });
        }

        [Fact]
        public void NeedPasswordClosesOnlyWithTheRightPassword()
        {
            OnSta(owner =>
            {
                PlayerForm p = NewPlayer(owner, 30, true, "abc", false);
                string typed = "wrong";
                int asked = 0;
                // Close returns only after the prompt is answered, and asked is already 1
                // afterwards. The answer therefore comes from a WinForms timer, which keeps
                // ticking inside the prompt's modal loop on this thread.
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer();
                user.Interval = 50;
                user.Tick += (s, e) =>
                {
                    // The prompt is the visible open form owned by the player; until it exists,
                    // each tick does nothing.
                    Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Owner == p && f.Visible);
                    if (prompt == null)
                    {
                        return;
                    }
                    // Single requires the prompt to hold exactly one TextBox and exactly one
                    // button with that text.
                    prompt.Controls.OfType<TextBox>().Single().Text = typed;
                    prompt.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
                    asked++;
                };
                user.Start();
                Pump(200);
                p.Close();
                Assert.Equal(1, asked);
                Assert.False(p.IsDisposed);
                // typed is read at each tick, so changing it here changes the next answer.
                typed = "abc";
                p.Close();
                user.Dispose();
                Assert.Equal(2, asked);
                Assert.True(p.IsDisposed);
            });
        }
    }
}
