/*
 * Sets ForeColor to MouseColor when the pointer enters and to LeaveColor when it leaves, each only
 * if that color is not Empty. On click, a non-empty URL is passed to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NewControl
{
    /// <summary>
    /// 鼠标经过时变色的标签; URL 不为空时单击打开该地址.
    /// </summary>
    public class PU_Label : Label
    {
        private Color _leaveColor = Color.Empty;
        /// <summary>
        /// 鼠标离开后的文字颜色 (Empty 表示不变)
        /// </summary>
        public Color LeaveColor
        {
            get { return _leaveColor; }
            set { _leaveColor = value; }
        }

        private Color _mouseColor = Color.Empty;
        /// <summary>
        /// 鼠标经过时的文字颜色 (Empty 表示不变)
        /// </summary>
        public Color MouseColor
        {
            get { return _mouseColor; }
            set { _mouseColor = value; }
        }

        private string _url;
        /// <summary>
        /// 链接地址
        /// </summary>
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The original ForeColor is not remembered, so this color stays after the pointer
            // leaves unless LeaveColor is set.
            if (!_mouseColor.IsEmpty) ForeColor = _mouseColor;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!_leaveColor.IsEmpty) ForeColor = _leaveColor;
            base.OnMouseLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // base.OnClick runs first, so Click handlers run before the address is opened.
            if (!string.IsNullOrEmpty(_url)) Process.Start(_url);
        }
    }
}
