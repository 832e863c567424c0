/*
 * A borderless player that runs up to three stages in order: the title ad, the main exercise video
 * with its dub and background music, then the trailer ad, after which it closes itself. ShowForm
 * reads the lyrics, shows the window and starts the first stage. A 50 ms timer compares the
 * MediaView position with stageLength, calls NextStage when a stage ends, shows the current lyric
 * line during the main video, and displays the time left. Early closing goes through
 * PlayerForm_FormClosing, which may refuse or ask for a password unless finished is set.
 * Double-click and Escape switch between full screen and the bounds saved in normalBounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MediaRenderer;
using PXPlayer.Properties;

namespace PXPlayer
{
    /// <summary>
    /// 运动操播放器：片头广告，运动操（视频、配音、背景音乐，按 .lrc 时间显示歌词）播放 Duration 秒，片尾广告，然后自行关闭。
    /// </summary>
    public class PlayerForm : Form
    {
        /// <summary>片头广告 (F0*)，可为空</summary>
        public string ADTitleFile { get; set; }
        /// <summary>片尾广告 (E0*)，可为空</summary>
        public string ADTrailerFile { get; set; }
        /// <summary>运动操视频</summary>
        public string VideoURL { get; set; }
        /// <summary>歌词 .lrc</summary>
        public string LyricPath { get; set; }
        /// <summary>配音 -CN.mp3</summary>
        public string DupURL { get; set; }
        /// <summary>背景音乐 -B.mp3</summary>
        public string BackMusicURL { get; set; }
        /// <summary>运动操时长（秒）</summary>
        public long Duration { get; set; }
        /// <summary>中途退出需要密码</summary>
        public bool NeedPassword { get; set; }
        /// <summary>管理密码</summary>
        public string Password { get; set; }
        /// <summary>禁止中途退出</summary>
        public bool DisableDropOut { get; set; }

        /// <summary>
        /// A single view plays every stage in turn.
        /// </summary>
        private readonly MediaView view = new MediaView();
        private readonly Label lyricLab = new Label();
        private readonly Label pauseLab = new Label();
        private readonly Label volumeLab = new Label();
        private readonly Label timeLab = new Label();
        private readonly Label tipLab = new Label();
        private readonly Label closeLab = new Label();
        private readonly Timer playTimer = new Timer();

        // (毫秒, 歌词) 按时间排序
        private List<KeyValuePair<long, string>> lyrics = new List<KeyValuePair<long, string>>();
        // 0 片头广告, 1 运动操, 2 片尾广告, 3 结束
        private int stage = -1;
        /// <summary>
        /// The current stage's length in milliseconds. The ads use the media length, while the main
        /// stage uses Duration * 1000, so it ends at Duration whatever the video's own length.
        /// </summary>
        private long stageLength;
        /// <summary>
        /// Set only by NextStage's final branch, so the automatic close skips the drop-out checks.
        /// </summary>
        private bool finished;
        private bool isFull;
        /// <summary>
        /// The bounds before full screen, restored by RestoreForm.
        /// </summary>
        private Rectangle normalBounds;

        public PlayerForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            // KeyPreview lets Escape reach the form's KeyDown even when a child control has focus.
            KeyPreview = true;
            Text = "运动操";

            Panel bar = new Panel();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 54;
            bar.BackColor = Color.FromArgb(40, 40, 40);

            pauseLab.Image = Resources.H_50_zhanting;
            pauseLab.SetBounds(4, 2, 50, 50);
            pauseLab.Click += new EventHandler(pauseLab_Click);

            volumeLab.Image = Resources.H_26_yinliang;
            volumeLab.SetBounds(60, 14, 26, 26);
            volumeLab.Click += new EventHandler(volumeLab_Click);

            timeLab.ForeColor = Color.White;
            timeLab.SetBounds(92, 19, 90, 16);

            tipLab.ForeColor = Color.Orange;
            tipLab.SetBounds(186, 19, 160, 16);

            closeLab.Text = "关闭";
            closeLab.ForeColor = Color.White;
            closeLab.Dock = DockStyle.Right;
            closeLab.Width = 50;
            closeLab.TextAlign = ContentAlignment.MiddleCenter;
            closeLab.Click += new EventHandler(closeLab_Click);

            bar.Controls.Add(pauseLab);
            bar.Controls.Add(volumeLab);
            bar.Controls.Add(timeLab);
            bar.Controls.Add(tipLab);
            bar.Controls.Add(closeLab);

            lyricLab.Name = "lyricLab";
            lyricLab.Dock = DockStyle.Bottom;
            lyricLab.Height = 30;
            lyricLab.ForeColor = Color.Yellow;
            lyricLab.TextAlign = ContentAlignment.MiddleCenter;

            view.Dock = DockStyle.Fill;
            view.DoubleClick += new EventHandler(view_DoubleClick);

            // With this add order the bar docks at the very bottom, the lyric strip sits above it,
            // and the view fills the rest.
            Controls.Add(view);
            Controls.Add(lyricLab);
            Controls.Add(bar);

            // A 50 ms interval updates the lyric and time up to 20 times a second.
            playTimer.Interval = 50;
            playTimer.Tick += new EventHandler(playTimer_Tick);
            KeyDown += new KeyEventHandler(PlayerForm_KeyDown);
            FormClosing += new FormClosingEventHandler(PlayerForm_FormClosing);
        }

        /// <summary>
        /// 在屏幕坐标 screenPos 处显示播放器（属于 owner），full 为 true 时全屏，然后开始播放。
        /// </summary>
        public void ShowForm(Form owner, Point screenPos, bool full)
        {
            StartPosition = FormStartPosition.Manual;
            Location = screenPos;
            // Lyrics are read here, so LyricPath must be set before ShowForm is called.
            lyrics = ReadLyrics(LyricPath);
            Show(owner);
            if (full)
            {
                MaxForm();
            }
            NextStage();
            playTimer.Start();
        }

        /// <summary>
        /// 全屏播放
        /// </summary>
        public void MaxForm()
        {
            if (isFull)
            {
                return;
            }
            // Calling this while already full screen returns early, so normalBounds is never
            // overwritten with the screen bounds.
            normalBounds = Bounds;
            isFull = true;
            TopMost = true;
            // Screen.FromControl picks the monitor that holds most of the window.
            Bounds = Screen.FromControl(this).Bounds;
        }

        private void RestoreForm()
        {
            if (!isFull)
            {
                return;
            }
            isFull = false;
            TopMost = false;
            Bounds = normalBounds;
        }

        /// <summary>
        /// 片头广告 → 运动操 → 片尾广告 → 关闭；没有的广告跳过。
        /// </summary>
        private void NextStage()
        {
            // stage starts at -1, so the first call gives 0. File.Exists is false for null, so an
            // unset ad is skipped: with neither ad set, the stages go -1→0→1 and later 1→2→3,
            // which closes the form.
            stage++;
            if (stage == 0 && !File.Exists(ADTitleFile))
            {
                stage++;
            }
            if (stage == 2 && !File.Exists(ADTrailerFile))
            {
                stage++;
            }
            // The lyric is cleared on each stage change so the last line does not linger over the
            // ads.
            lyricLab.Text = "";
            if (stage == 0)
            {
                view.Play(ADTitleFile);
                stageLength = view.MediaLength(ADTitleFile);
            }
            else if (stage == 1)
            {
                view.Play(VideoURL, DupURL, BackMusicURL);
                stageLength = Duration * 1000;
            }
            else if (stage == 2)
            {
                view.Play(ADTrailerFile);
                stageLength = view.MediaLength(ADTrailerFile);
            }
            else
            {
                // finished is set before Close so the closing handler lets it through, and the
                // timer stops first so no further tick calls NextStage.
                finished = true;
                playTimer.Stop();
                view.Stop();
                Close();
            }
        }

        private void playTimer_Tick(object sender, EventArgs e)
        {
            // Position is compared directly with stageLength, so it is treated as milliseconds.
            long pos = view.Position;
            if (pos >= stageLength)
            {
                NextStage();
                return;
            }
            if (stage == 1)
            {
                string line = "";
                // This finds the last lyric whose time is at or before pos. With entries at 0,
                // 5000 and 9000 and pos 6200, the 5000 line shows; before the first timestamp the
                // text stays "".
                foreach (KeyValuePair<long, string> lyric in lyrics)
                {
                    if (lyric.Key > pos)
                    {
                        break;
                    }
                    line = lyric.Value;
                }
                lyricLab.Text = line;
            }
            // Seconds are rounded up: with stageLength 60000, pos 0 gives 60 ("01:00") and pos
            // 59001 gives 1 ("00:01").
            long left = (stageLength - pos + 999) / 1000;
            timeLab.Text = string.Format("{0:00}:{1:00}", left / 60, left % 60);
            view.Invalidate();
        }

        /// <summary>
        /// 读取 .lrc：每行 [mm:ss.xx]歌词，一行可有多个时间标签；[ti:...] 之类的标签忽略。
        /// </summary>
        private static List<KeyValuePair<long, string>> ReadLyrics(string path)
        {
            List<KeyValuePair<long, string>> list = new List<KeyValuePair<long, string>>();
            if (!File.Exists(path))
            {
                return list;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                // Every bracketed tag is stripped, so "[00:12.50][01:03.00]Hi" yields "Hi" at
                // 12500 and 63000 ms. Tags such as [ti:...] do not match the time pattern and add
                // no entry.
                string text = Regex.Replace(line, @"\[[^\]]*\]", "").Trim();
                foreach (Match m in Regex.Matches(line, @"\[(\d+):(\d+(?:\.\d+)?)\]"))
                {
                    // InvariantCulture makes "12.50" parse with a dot whatever the system locale
                    // is.
                    double sec = int.Parse(m.Groups[1].Value) * 60 + double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                    list.Add(new KeyValuePair<long, string>((long)(sec * 1000), text));
                }
            }
            // Sorting is needed because lines with several tags add entries out of time order;
            // playTimer_Tick relies on this order to stop early.
            list.Sort((a, b) => a.Key.CompareTo(b.Key));
            return list;
        }

        /// <summary>
        /// 中途退出：禁止时拒绝；需要密码时询问管理密码，不对则不退出。
        /// </summary>
        private void PlayerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (finished)
            {
                return;
            }
            if (DisableDropOut)
            {
                // e.Cancel keeps the window open, and the reason appears in tipLab.
                e.Cancel = true;
                tipLab.Text = "已禁止中途退出";
                return;
            }
            if (NeedPassword)
            {
                string pwd = PasswordForm.Ask(this);
                if (pwd == null)
                {
                    e.Cancel = true;
                    return;
                }
                // A null Password is compared as "", so with no password set an empty entry is
                // accepted.
                if (pwd != (Password ?? ""))
                {
                    e.Cancel = true;
                    tipLab.Text = "密码错误";
                    return;
                }
            }
            // Playback stops only once the close is allowed.
            playTimer.Stop();
            view.Stop();
        }

        private void closeLab_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void pauseLab_Click(object sender, EventArgs e)
        {
            if (view.Paused)
            {
                view.Resume();
            }
            else
            {
                view.Pause();
            }
        }

        private void volumeLab_Click(object sender, EventArgs e)
        {
            // Mute toggles: any non-zero volume goes to 0, and 0 goes back to 100.
            view.Volume = view.Volume == 0 ? 100 : 0;
            view.Invalidate();
        }

        private void view_DoubleClick(object sender, EventArgs e)
        {
            if (isFull)
            {
                RestoreForm();
            }
            else
            {
                MaxForm();
            }
        }

        private void PlayerForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape only leaves full screen and never closes the player.
            if (e.KeyCode == Keys.Escape)
            {
                RestoreForm();
            }
        }
    }
}
