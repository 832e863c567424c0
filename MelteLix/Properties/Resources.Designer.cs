namespace MelteLix.Properties
{
    using System;
    using System.Drawing;

    /// <summary>
    /// 强类型资源类：关闭按钮、对话框底图和按钮底图。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MelteLix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap close1
        {
            get { return (Bitmap)ResourceManager.GetObject("close1"); }
        }

        internal static Bitmap close2
        {
            get { return (Bitmap)ResourceManager.GetObject("close2"); }
        }

        internal static Bitmap T_426_230_dishe
        {
            get { return (Bitmap)ResourceManager.GetObject("T_426_230_dishe"); }
        }

        internal static Bitmap G_73_22_anniu
        {
            get { return (Bitmap)ResourceManager.GetObject("G_73_22_anniu"); }
        }
    }
}
