/*
 * A control that draws an image stretched over its client area, a title strip along the top, and
 * optional lines of text at the bottom, both on a translucent background, plus a border when
 * selected. Every property setter calls Invalidate, and ResizeRedraw repaints on resize, so any
 * change redraws the control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI
{
    /// <summary>
    /// 带标题和内容的图片
    /// </summary>
    public class EPicture : Control
    {
        public EPicture()
        {
            // Double buffering avoids flicker, and ResizeRedraw is needed because the layout
            // depends on the control's size.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        private Image _image;
        /// <summary>
        /// 获取/设置图片
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        private int _titleHeight = 20;
        /// <summary>
        /// 标题高度
        /// </summary>
        [DefaultValue(20)]
        public int TitleHeight
        {
            get { return _titleHeight; }
            set { _titleHeight = value; Invalidate(); }
        }

        /// <summary>
        /// Defaults to an empty array; null is also accepted and draws no lines.
        /// </summary>
        private string[] _strings = new string[0];
        /// <summary>
        /// 获取/设置内容
        /// </summary>
        public string[] Strings
        {
            get { return _strings; }
            set { _strings = value; Invalidate(); }
        }

        private bool _hidedStrings;
        /// <summary>
        /// 是否隐藏内容
        /// </summary>
        public bool HidedStrings
        {
            get { return _hidedStrings; }
            set { _hidedStrings = value; Invalidate(); }
        }

        private bool _isSelected;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; Invalidate(); }
        }

        private Color _wordBKColor = Color.Black;
        /// <summary>
        /// 文字背景颜色
        /// </summary>
        public Color WordBKColor
        {
            get { return _wordBKColor; }
            set { _wordBKColor = value; Invalidate(); }
        }

        /// <summary>
        /// A percentage turned into 0 to 255 in OnPaint, so 60 becomes 153. Values outside 0 to 100
        /// make Color.FromArgb throw.
        /// </summary>
        private int _wordBKOpacity = 60;
        /// <summary>
        /// 文字背景不透明度 (0-100)
        /// </summary>
        public int WordBKOpacity
        {
            get { return _wordBKOpacity; }
            set { _wordBKOpacity = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Text is drawn in the title strip, so changing it repaints.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The image is stretched to the client area, and its aspect ratio is not kept.
            if (_image != null) g.DrawImage(_image, ClientRectangle);
            using (SolidBrush back = new SolidBrush(Color.FromArgb(_wordBKOpacity * 255 / 100, _wordBKColor)))
            using (SolidBrush fore = new SolidBrush(ForeColor))
            {
                // The title strip is drawn even when Text is empty.
                g.FillRectangle(back, 0, 0, Width, _titleHeight);
                g.DrawString(Text, Font, fore, new RectangleF(2, 2, Width - 4, _titleHeight - 2));
                if (!_hidedStrings && _strings != null && _strings.Length > 0)
                {
                    int lineHeight = Font.Height + 2;
                    // Lines stack upward from the bottom: with Font.Height 12, lineHeight is 14,
                    // and 3 lines with Height 100 give top 58 and rows at 59, 73 and 87.
                    int top = Height - lineHeight * _strings.Length;
                    g.FillRectangle(back, 0, top, Width, Height - top);
                    for (int i = 0; i < _strings.Length; i++)
                    {
                        g.DrawString(_strings[i], Font, fore, 2, top + i * lineHeight + 1);
                    }
                }
            }
            if (_isSelected)
            {
                using (Pen pen = new Pen(Color.OrangeRed, 3))
                {
                    // The inset keeps the 3-pixel pen inside the control: the left edge covers x 0
                    // to 2 and the right edge reaches Width - 1.
                    g.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
                }
            }
        }
    }
}
