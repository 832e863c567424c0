/*
 * Exposes the player's two bitmaps, each loaded by name from the embedded resource set through one
 * shared ResourceManager.
 */
using System.Drawing;
using System.Resources;

namespace PXPlayer.Properties
{
    /// <summary>The player's bitmaps (Properties/Resources.resx).</summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resources' name. Each property get fetches the
        /// bitmap again, and a missing name returns null.
        /// </summary>
        private static readonly ResourceManager resourceMan =
            new ResourceManager("PXPlayer.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>音量</summary>
        internal static Bitmap H_26_yinliang { get { return (Bitmap)resourceMan.GetObject("H_26_yinliang"); } }

        /// <summary>暂停</summary>
        internal static Bitmap H_50_zhanting { get { return (Bitmap)resourceMan.GetObject("H_50_zhanting"); } }
    }
}
