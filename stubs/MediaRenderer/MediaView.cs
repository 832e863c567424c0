// Stand-in for the media renderer (video, dubbing and music decoding and drawing), which this machine lacks:
// it decodes nothing, shows the names of the files that would play and keeps their play time with a clock.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MediaRenderer
{
    public class MediaView : Control
    {
        /// <summary>The stand-in reads no media, so every file counts as this long (milliseconds).</summary>
        public const long FixedLength = 5000;

        private readonly Stopwatch clock = new Stopwatch();
        private string[] files = new string[0];

        public MediaView()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            DoubleBuffered = true;
        }

        /// <summary>Milliseconds played since Play, pauses left out.</summary>
        public long Position { get { return clock.ElapsedMilliseconds; } }

        public bool Paused { get { return files.Length > 0 && !clock.IsRunning; } }

        /// <summary>0 (mute) to 100.</summary>
        public int Volume = 100;

        /// <summary>Length of a media file in milliseconds.</summary>
        public long MediaLength(string file)
        {
            return FixedLength;
        }

        public void Play(params string[] newFiles)
        {
            files = Array.FindAll(newFiles, f => !string.IsNullOrEmpty(f));
            clock.Reset();
            clock.Start();
            Invalidate();
        }

        public void Pause() { clock.Stop(); Invalidate(); }

        public void Resume() { if (files.Length > 0) clock.Start(); Invalidate(); }

        public void Stop() { clock.Reset(); files = new string[0]; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string text = "";
            foreach (string f in files)
            {
                text += Path.GetFileName(f) + "\n";
            }
            TimeSpan t = TimeSpan.FromMilliseconds(Position);
            text += string.Format("{0:00}:{1:00}{2}  音量 {3}", (int)t.TotalMinutes, t.Seconds, Paused ? "  暂停" : "", Volume);
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
