/*
 * Draws a bordered bar whose filled width shows where Value lies between Minimum and Maximum, with
 * Text centred on top. Every setter, and any text change, only stores the value and calls
 * Invalidate. All drawing therefore happens in OnPaint from the current fields. Value also clamps
 * its input and raises ValueChanged only when the stored value actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI.EPanels
{
    /// <summary>
    /// 带文字的进度条
    /// </summary>
    public class EProgressBar : Control
    {
        public EProgressBar()
        {
            // ResizeRedraw repaints the whole control on resize, because the fill width is
            // computed from Width.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        private Color _backgroundColor = Color.FromArgb(0, 192, 192);
        /// <summary>
        /// 背景颜色
        /// </summary>
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; Invalidate(); }
        }

        private Color _valueColor = Color.OrangeRed;
        /// <summary>
        /// 进度颜色
        /// </summary>
        public Color ValueColor
        {
            get { return _valueColor; }
            set { _valueColor = value; Invalidate(); }
        }

        private Color _borderColor = SystemColors.ActiveBorder;
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        private int _minimum = 0;
        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Invalidate(); }
        }

        private int _maximum = 100;
        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Invalidate(); }
        }

        private int _value = 0;
        /// <summary>
        /// 进度值, 限制在 Minimum 和 Maximum 之间; 值改变时引发 ValueChanged.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                // Clamps into [Minimum, Maximum]: with 0 and 100, setting 150 stores 100 and -5
                // stores 0. Changing Minimum or Maximum later leaves the stored value as it is.
                int v = Math.Max(_minimum, Math.Min(_maximum, value));
                // Returning here means a set that changes nothing, including one clamped to the
                // current value, neither repaints nor raises ValueChanged.
                if (v == _value) return;
                _value = v;
                Invalidate();
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 进度值改变事件
        /// </summary>
        public event EventHandler<EventArgs> ValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int range = _maximum - _minimum;
            // The fill spans only the interior inside the 1-pixel border: Width 202, range 0..100
            // and Value 25 give 200*25/100 = 50. A zero or negative range draws no fill.
            int filled = range > 0 ? (Width - 2) * (_value - _minimum) / range : 0;
            using (SolidBrush back = new SolidBrush(_backgroundColor))
            using (SolidBrush fill = new SolidBrush(_valueColor))
            using (Pen border = new Pen(_borderColor))
            {
                g.FillRectangle(back, 1, 1, Width - 2, Height - 2);
                g.FillRectangle(fill, 1, 1, filled, Height - 2);
                // The border goes on the outermost pixels, which the fills leave uncovered.
                g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            }
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
