using System;

namespace Utilities.UI
{
    /// <summary>
    /// 条目样式
    /// </summary>
    public enum ItemStyles
    {
        /// <summary>下载进度条和取消按钮</summary>
        Button,
        /// <summary>图片</summary>
        Picture,
        /// <summary>图片和时长文字</summary>
        ImageAndText,
        /// <summary>按条目自身的样式</summary>
        Matching
    }

    /// <summary>
    /// 排列样式
    /// </summary>
    public enum MatrixStyles
    {
        /// <summary>按行排列</summary>
        Horizontal,
        /// <summary>沿椭圆排列</summary>
        Ellipse
    }

    /// <summary>
    /// 插入样式
    /// </summary>
    public enum InsertStyles
    {
        /// <summary>先横向</summary>
        Append,
        /// <summary>先纵向</summary>
        VerFirst
    }

    /// <summary>
    /// 条目事件参数
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        private SolutionItem _item;

        public ItemEventArgs(SolutionItem item)
        {
            _item = item;
        }

        /// <summary>
        /// 获取条目
        /// </summary>
        public SolutionItem Item
        {
            get { return _item; }
        }
    }
}
