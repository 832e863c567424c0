/*
 * Makes a copy of a bitmap with every pixel's alpha scaled by a factor.
 */
using System.Drawing;

namespace Utilities.UI
{
    /// <summary>
    /// 透明度图片
    /// </summary>
    public static class AlphaBitmap
    {
        /// <summary>
        /// 返回每个像素的透明度乘以 alpha 的副本.
        /// </summary>
        public static Image SetA(Bitmap bmp, float alpha)
        {
            // A null bitmap gives null rather than an exception.
            if (bmp == null) return null;
            Bitmap result = new Bitmap(bmp.Width, bmp.Height);
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    Color c = bmp.GetPixel(x, y);
                    // Only the alpha changes: alpha 0.5 turns 200 into 100. The factor must keep
                    // the product within 0 to 255, or Color.FromArgb throws.
                    result.SetPixel(x, y, Color.FromArgb((int)(c.A * alpha), c.R, c.G, c.B));
                }
            }
            return result;
        }
    }
}
