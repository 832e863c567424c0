/*
 * Paints CheckedImage over the standard check box whenever it is checked or indeterminate, scaled
 * to 13 by 13 and centred vertically at the left edge. With no image set, the control paints as a
 * plain CheckBox.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NewControl
{
    /// <summary>
    /// 可用图片表示选中状态的复选框
    /// </summary>
    public class PU_CheckBox : CheckBox
    {
        private Image _checkedImage;
        /// <summary>
        /// 选中时显示在方框上的图片 (null 表示标准样式)
        /// </summary>
        public Image CheckedImage
        {
            get { return _checkedImage; }
            set { _checkedImage = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (_checkedImage != null && CheckState != CheckState.Unchecked)
            {
                pevent.Graphics.DrawImage(_checkedImage, 0, (Height - 13) / 2, 13, 13);
            }
        }
    }
}
