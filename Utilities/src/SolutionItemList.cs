/*
 * Hosts SolutionItem controls in a panel, keeping them in a list shared with
 * SolutionItemCollection in order of addition, and places them on a row grid or an ellipse. Add
 * applies the current size, hide and style settings to an item, subscribes to its five events and
 * lays everything out again. RemoveSelected and the collection's Clear unsubscribe the item and
 * remove its control. Item events are re-raised with the list as sender, and selecting one item
 * deselects all the others. Changing the layout properties moves nothing by itself; they apply to
 * items added later and at the next layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI
{
    /// <summary>
    /// 可滚动的条目列表
    /// </summary>
    public class SolutionItemList : Panel
    {
        public SolutionItemList()
        {
            // The collection holds a back-reference so that its Clear can detach items through
            // this list.
            _items = new SolutionItemCollection(this);
        }

        #region 属性
        /// <summary>是否隐藏条目内容</summary>
        public bool HidedStrings { get; set; }
        /// <summary>条目宽度</summary>
        public int ItemWidth { get; set; } = 166;
        /// <summary>条目高度</summary>
        public int ItemHeight { get; set; } = 133;
        /// <summary>列间距</summary>
        public int ItemHorInterval { get; set; }
        /// <summary>行间距</summary>
        public int ItemVerInterval { get; set; }
        /// <summary>每行(VerFirst 时每列)条目数</summary>
        public int LineCounts { get; set; } = 1;
        /// <summary>排列样式</summary>
        public MatrixStyles MatrixStyle { get; set; }
        /// <summary>插入样式</summary>
        public InsertStyles InsertStyle { get; set; }
        /// <summary>条目样式, Matching 表示保留条目自身的样式</summary>
        public ItemStyles ItemStyle { get; set; } = ItemStyles.Matching;

        private SolutionItemCollection _items;
        /// <summary>
        /// 按添加顺序排列的条目
        /// </summary>
        public SolutionItemCollection ItemCollections
        {
            get { return _items; }
        }

        private SolutionItem _selectedItem;
        /// <summary>
        /// 选中的条目, 没有时为 null
        /// </summary>
        public SolutionItem SelectedItem
        {
            get { return _selectedItem; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 添加条目: 设置大小、内容显示和样式(只设置一次), 挂接事件并重新排列.
        /// </summary>
        public void Add(SolutionItem item)
        {
            item.Size = new Size(ItemWidth, ItemHeight);
            item.HidedStrings = HidedStrings;
            // Matching keeps whatever style the item already has; any other value overrides it.
            item.ItemStyle = ItemStyle == ItemStyles.Matching ? item.ItemStyle : ItemStyle;
            item.Selected += item_Selected;
            item.DoubleClickItem += item_DoubleClickItem;
            item.ClickDownload += item_ClickDownload;
            item.ClickCancelDownload += item_ClickCancelDownload;
            item.DownloadFinished += item_DownloadFinished;
            // The item enters the list before layout so that LayoutItems counts it, and its index
            // is its place in the layout.
            _items.List.Add(item);
            Controls.Add(item);
            LayoutItems();
        }

        /// <summary>
        /// 删除选中的条目
        /// </summary>
        public void RemoveSelected()
        {
            if (_selectedItem == null) return;
            // Detaches the handlers and the control before dropping the list entry. Does nothing
            // when no item is selected.
            Detach(_selectedItem);
            _items.List.Remove(_selectedItem);
            _selectedItem = null;
            LayoutItems();
        }

        /// <summary>
        /// 设置编号为 code 的条目的下载进度
        /// </summary>
        public void SetDownloadValue(string code, int value)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                // Ordinal comparison. Every item with a matching Code is updated, not just the
                // first, and no match changes nothing.
                if (string.Equals(_items[i].Code, code, StringComparison.Ordinal))
                {
                    _items[i].ProgressBarValue = value;
                }
            }
        }

        internal void ClearItems()
        {
            // Does not call LayoutItems, since no items are left to place.
            foreach (SolutionItem item in _items.List) Detach(item);
            _items.List.Clear();
            _selectedItem = null;
        }

        private void Detach(SolutionItem item)
        {
            item.Selected -= item_Selected;
            item.DoubleClickItem -= item_DoubleClickItem;
            item.ClickDownload -= item_ClickDownload;
            item.ClickCancelDownload -= item_ClickCancelDownload;
            item.DownloadFinished -= item_DownloadFinished;
            Controls.Remove(item);
        }

        /// <summary>
        /// Horizontal: LineCounts 条目一行, 从左上角起只在条目之间留间距 (VerFirst 时按列填充).
        /// Ellipse: 条目中心均匀分布在去掉 Padding 的客户区内切椭圆上, 顺时针排列,
        /// Append 从左端开始, VerFirst 从顶端开始.
        /// </summary>
        private void LayoutItems()
        {
            int n = _items.Count;
            // DisplayRectangle.Location is the top-left inside Padding, moved by the scroll offset
            Rectangle area = new Rectangle(DisplayRectangle.Location,
                new Size(ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical));
            for (int i = 0; i < n; i++)
            {
                int x, y;
                if (MatrixStyle == MatrixStyles.Ellipse)
                {
                    // Items are 2π/n apart. Append starts at π, the left end; VerFirst starts at
                    // -π/2, the top end. Screen y grows downward, so a rising angle turns
                    // clockwise: four items with Append sit at left, top, right and bottom.
                    double a = (InsertStyle == InsertStyles.VerFirst ? -Math.PI / 2 : Math.PI) + 2 * Math.PI * i / n;
                    // Subtracting half the item size centres the item on its ellipse point, so
                    // items at the ends overhang the area by half their size.
                    x = area.X + area.Width / 2 + (int)(area.Width / 2.0 * Math.Cos(a)) - ItemWidth / 2;
                    y = area.Y + area.Height / 2 + (int)(area.Height / 2.0 * Math.Sin(a)) - ItemHeight / 2;
                }
                else
                {
                    int line = i / LineCounts, pos = i % LineCounts;
                    int col = InsertStyle == InsertStyles.VerFirst ? line : pos;
                    int row = InsertStyle == InsertStyles.VerFirst ? pos : line;
                    // Spacing lies only between items: column 2, with ItemWidth 166 and
                    // ItemHorInterval 10, starts 2*176 = 352 pixels from the area's left edge.
                    x = area.X + col * (ItemWidth + ItemHorInterval);
                    y = area.Y + row * (ItemHeight + ItemVerInterval);
                }
                _items[i].Location = new Point(x, y);
            }
        }
        #endregion

        #region 事件
        private void item_Selected(object sender, ItemEventArgs e)
        {
            // Only the other items are cleared; the selected item's own IsSelected is left as it
            // is.
            _selectedItem = e.Item;
            foreach (SolutionItem item in _items.List)
            {
                if (item != e.Item) item.IsSelected = false;
            }
        }

        private void item_DoubleClickItem(object sender, ItemEventArgs e)
        {
            if (DoubleClickItem != null) DoubleClickItem(this, e);
        }

        private void item_ClickDownload(object sender, ItemEventArgs e)
        {
            if (ClickDownload != null) ClickDownload(this, e);
        }

        private void item_ClickCancelDownload(object sender, ItemEventArgs e)
        {
            if (ClickCancelDownload != null) ClickCancelDownload(this, e);
        }

        private void item_DownloadFinished(object sender, ItemEventArgs e)
        {
            if (DownloadFinished != null) DownloadFinished(this, e);
        }

        /// <summary>双击条目事件</summary>
        public event EventHandler<ItemEventArgs> DoubleClickItem;
        /// <summary>点击下载事件</summary>
        public event EventHandler<ItemEventArgs> ClickDownload;
        /// <summary>点击取消下载事件</summary>
        public event EventHandler<ItemEventArgs> ClickCancelDownload;
        /// <summary>下载完成事件</summary>
        public event EventHandler<ItemEventArgs> DownloadFinished;
        #endregion
    }

    /// <summary>
    /// 条目集合; Clear 同时把条目从列表中移除.
    /// </summary>
    public class SolutionItemCollection
    {
        private SolutionItemList _owner;
        /// <summary>
        /// The owner adds and removes entries directly; outside the assembly, the list is reachable
        /// only through Count and the indexer.
        /// </summary>
        internal List<SolutionItem> List = new List<SolutionItem>();

        internal SolutionItemCollection(SolutionItemList owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return List.Count; }
        }

        public SolutionItem this[int index]
        {
            get { return List[index]; }
        }

        public void Clear()
        {
            _owner.ClearItems();
        }
    }
}
