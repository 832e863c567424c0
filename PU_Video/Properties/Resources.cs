/*
 * Loads the video window's images by name from the embedded resource set through one shared
 * ResourceManager; an unknown name makes the property return null.
 */
using System.Drawing;
using System.Resources;

namespace PU_Video.Properties
{
    /// <summary>健康视频窗口的图片 (Properties/Resources.resx).</summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan =
            new ResourceManager("PU_Video.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>健康视频背景 1000×600</summary>
        internal static Bitmap JK_1000_600_shiping { get { return (Bitmap)resourceMan.GetObject("JK_1000_600_shiping"); } }
    }
}
