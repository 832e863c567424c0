/*
 * Implements a tile control that shows an image, a title and content lines through the
 * designer-created ePicture, plus a bottom row whose contents depend on ItemStyle: a progress bar
 * with a cancel button in the Button style, or a single text label otherwise. The ItemStyle setter
 * swaps those controls in and out of the second row of the table. Clicks on the bar and the
 * button, left mouse presses on the picture and double clicks are turned into the control's own
 * events, each carrying an ItemEventArgs built from this item. The progress value controls when
 * the cancel button is visible and when the finished event is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI
{
    public partial class SolutionItem : UserControl
    {
        #region 属性
        /// <summary>
        /// 初始化<see cref="SolutionItem"/>类的新实例.
        /// </summary>
        public SolutionItem()
        {
            // The field initializers for eButton, eProgressBar and labMessage have already run at
            // this point, so the ItemStyle setter below finds those controls created and only has
            // to place them in the table.
            InitializeComponent();
            ItemStyle = ItemStyles.Button;
        }
        /// <summary>
        /// 初始化<see cref="SolutionItem"/>类的新实例.
        /// </summary>
        /// <param name="code">编号.</param>
        /// <param name="image">图片.</param>
        /// <param name="title">标题.</param>
        /// <param name="strings">内容.</param>
        /// <param name="style">按钮样式.</param>
        public SolutionItem(string code, Image image, string title, string[] strings, ItemStyles style)
        {
            // Code has no setter, so these constructors are the only place _code is assigned; with
            // the parameterless constructor it stays null.
            InitializeComponent();
            _code = code;
            Image = image;
            Title = title;
            ePicture.Strings = strings;
            // Set after Strings: in the label style the text is built from them.
            ItemStyle = style;
            // Zero is not strictly above the progress bar's Minimum of 0, so this hides the cancel
            // button until a download actually starts.
            this.ProgressBarValue = 0;
        }
        /// <summary>
        /// 初始化<see cref="SolutionItem"/>类的新实例.
        /// </summary>
        /// <param name="code">编号.</param>
        /// <param name="image">图片.</param>
        /// <param name="title">标题.</param>
        /// <param name="strings">内容.</param>
        /// <param name="dupType">配音方式</param>
        public SolutionItem(string code, Image image, string title, string[] strings, string dupType)
        {
            // ItemStyle is not assigned in this constructor, so its setter never runs: row 1 of
            // the table gets neither the progress bar nor the label, and only the picture placed
            // by InitializeComponent is shown.
            InitializeComponent(); 
            _code = code;
            Image = image;
            Title = title;
            ePicture.Strings = strings;
            this.ProgressBarValue = 0;
            // The DupType setter also writes the label text from Strings[0], so it has to come
            // after Strings has been assigned.
            this.DupType = dupType;
        }
        /// <summary>
        /// 初始化<see cref="SolutionItem"/>类的新实例.
        /// </summary>
        /// <param name="code">编号.</param>
        /// <param name="image">图片.</param>
        /// <param name="title">标题.</param>
        /// <param name="url">下载地址.</param>
        /// <param name="strings">内容.</param>
        /// <param name="dupType">配音方式</param>
        public SolutionItem(string code, Image image, string title, string url, string[] strings, string dupType)
        {
            // Same as the previous constructor, but also stores the download address, which this
            // class only keeps and returns through Url.
            InitializeComponent();
            _code = code;
            _url = url;
            Image = image;
            Title = title;
            ePicture.Strings = strings;
            this.ProgressBarValue = 0;
            this.DupType = dupType;
        }
        /// <summary>
        /// 初始化<see cref="SolutionItem"/>类的新实例.
        /// </summary>
        /// <param name="code">编号.</param>
        /// <param name="image">图片.</param>
        /// <param name="title">标题.</param>
        /// <param name="strings">内容.</param>
        /// <param name="dupType">配音方式</param>
        /// <param name="style">按钮样式.</param>
        public SolutionItem(string code, Image image, string title, string[] strings, string dupType, ItemStyles style)
        {
            InitializeComponent(); 
            _code = code;
            // Here the style is applied before Strings is set, so in the label style the text is
            // first built from the designer's placeholder strings and a null _dupType; the DupType
            // assignment at the end rebuilds it from the real Strings[0].
            ItemStyle = style;
            Image = image;
            Title = title;
            ePicture.Strings = strings;
            this.ProgressBarValue = 0;
            this.DupType = dupType;
        }
        /// <summary>
        /// 获取/设置按钮样式
        /// </summary>
        public ItemStyles ItemStyle
        {
            // The field starts as Button, but the row-1 layout exists only after this setter has
            // run at least once.
            get { return _itemStyle; }
            set
            {
                _itemStyle = value;
                // Any value other than Button is treated as the label style.
                if (_itemStyle == ItemStyles.Button)
                {
                    // Reads the "cancel" image from the assembly's Utilities.Properties.Resources,
                    // using the current thread's culture.
                    System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Utilities.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());
                    System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    // Layout is suspended on the table and on the control so that all the property
                    // changes and control moves below are laid out in one pass.
                    this.tableLayoutPanel.SuspendLayout();
                    this.SuspendLayout();
                    // 
                    // eButton
                    // 
                    this.eButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                                | AnchorStyles.Left)));
                    this.eButton.BackColor = System.Drawing.Color.Transparent;
                    // The "cancel" resource is loaded again each time the Button style is applied.
                    this.eButton.Image = ((System.Drawing.Image)(resources.GetObject("cancel", culture)));
                    this.eButton.Location = new System.Drawing.Point(135, 109);
                    this.eButton.Name = "eButton";
                    this.eButton.Size = new System.Drawing.Size(20, 21);
                    this.eButton.TabIndex = 1;
                    // The handler is removed before it is added again, so setting the style more
                    // than once leaves a single subscription; removing a handler that was never
                    // added does nothing.
                    this.eButton.Click -= new System.EventHandler(this.eButton_Click);
                    this.eButton.Click += new System.EventHandler(this.eButton_Click);
                    // 
                    // eProgressBar
                    // 
                    this.eProgressBar.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
                    // Dock Fill lets the table cell (middle column, 60% wide) decide the bar's
                    // size, so the Location and Size values below are only starting values.
                    this.eProgressBar.BorderColor = System.Drawing.SystemColors.ActiveBorder;
                    this.eProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.eProgressBar.ForeColor = System.Drawing.Color.Black;
                    this.eProgressBar.Location = new System.Drawing.Point(36, 109);
                    // With the range set to 0..100, ProgressBarValue works as a percentage: 0
                    // means not started and 100 counts as finished.
                    this.eProgressBar.Maximum = 100;
                    this.eProgressBar.Minimum = 0;
                    this.eProgressBar.Name = "eProgressBar";
                    this.eProgressBar.Size = new System.Drawing.Size(93, 21);
                    this.eProgressBar.TabIndex = 2;
                    this.eProgressBar.Text = "下载";
                    this.eProgressBar.Value = 0;
                    this.eProgressBar.ValueColor = System.Drawing.Color.OrangeRed;
                    // Same remove-then-add pattern, so each change of the value reaches
                    // eProgressBar_ValueChanged once.
                    this.eProgressBar.ValueChanged -= new System.EventHandler<EventArgs>(this.eProgressBar_ValueChanged);
                    this.eProgressBar.ValueChanged += new System.EventHandler<EventArgs>(this.eProgressBar_ValueChanged);
                    this.eProgressBar.Click -= new System.EventHandler(this.eProgressBar_Click);
                    this.eProgressBar.Click += new System.EventHandler(this.eProgressBar_Click);
                    // 
                    // tableLayoutPanel
                    // 
                    this.tableLayoutPanel.Controls.Remove(this.labMessage);
                    // Row 1 is the lower 20% of the table; the bar goes in the middle column and
                    // the cancel button in the right column, leaving the left column empty.
                    this.tableLayoutPanel.Controls.Add(this.eProgressBar, 1, 1);
                    this.tableLayoutPanel.Controls.Add(this.eButton, 2, 1);
                    this.tableLayoutPanel.ResumeLayout(false);
                    // Layout was suspended with ResumeLayout(false), so PerformLayout is what
                    // actually positions the newly added controls.
                    this.tableLayoutPanel.PerformLayout();
                    this.ResumeLayout(false);
                }
                else
                {
                    // Same batching as in the Button branch, here for the label layout.
                    this.tableLayoutPanel.SuspendLayout();
                    this.SuspendLayout();
                    // 
                    // labMessage
                    // 
                    this.labMessage.AutoSize = true;
                    // AutoSize together with Dock Fill makes the cell decide the label's width
                    // once the table lays it out.
                    this.labMessage.Dock = DockStyle.Fill;
                    this.labMessage.Location = new System.Drawing.Point(3, 106);
                    this.labMessage.Name = "labMessage";
                    this.labMessage.Size = new System.Drawing.Size(27, 27);
                    this.labMessage.TabIndex = 1;
                    // With an empty Strings array the label keeps whatever text it had before
                    // instead of failing on Strings[0].
                    if (this.Strings.Length > 0)
                    { this.labMessage.Text = "时长:" + this.Strings[0] + "   " + _dupType; }
                    // 
                    // tableLayoutPanel
                    // 
                    this.tableLayoutPanel.Controls.Remove(this.eProgressBar);
                    // Controls.Remove does nothing for controls that are not in the table, so this
                    // branch also works the first time it runs, when nothing has been placed yet.
                    this.tableLayoutPanel.Controls.Remove(this.eButton);
                    // Column 0 plus a span of 3 makes the label cover the whole bottom row.
                    this.tableLayoutPanel.Controls.Add(this.labMessage, 0, 1);
                    this.tableLayoutPanel.SetColumnSpan(this.labMessage, 3);
                    this.tableLayoutPanel.ResumeLayout(false);
                    this.tableLayoutPanel.PerformLayout();
                    this.ResumeLayout(false);
                }
            }
        }
        /// <summary>
        /// 取消下载按钮
        /// </summary>
        private EButton eButton = new EButton();

        /// <summary>
        /// These are created by field initializers, not by InitializeComponent, and are only added
        /// to the table by the ItemStyle setter.
        /// </summary>
        private Utilities.UI.EPanels.EProgressBar eProgressBar = new EPanels.EProgressBar();
        private Label labMessage = new Label();

        /// <summary>
        /// 按钮样式
        /// </summary>
        private ItemStyles _itemStyle = ItemStyles.Button;

        /// <summary>
        /// 编号
        /// </summary>
        private string _code;
        /// <summary>
        /// 获取编号
        /// </summary>
        [Browsable(true)]
        [Description("获取编号")]
        public string Code
        {
            // Read-only; the value is assigned only by the constructors.
            get { return _code; }
        }

        /// <summary>
        /// 下载地址
        /// </summary>
        private string _url;
        /// <summary>
        /// 获取/设置下载地址
        /// </summary>
        [Browsable(true)]
        [Description("获取/设置下载地址")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// 获取/设置图片
        /// </summary>
        [Browsable(true)]
        [Description("获取/设置图片")]
        public Image Image
        {
            get { return this.ePicture.Image; }
            set { this.ePicture.Image = value; }
        }
        /// <summary>
        /// 获取/设置标题
        /// </summary>
        [Browsable(true)]
        [Description("获取/设置标题")]
        public string Title
        {
            get { return this.ePicture.Text; }
            set
            {
                this.ePicture.Text = value;
                // Refresh repaints the picture right away, so the new title shows without waiting
                // for the next paint.
                this.ePicture.Refresh();
            }
        }
        /// <summary>
        /// 标题高度
        /// </summary>
        [DefaultValue(20)]
        [Browsable(true)]
        [Description("标题高度")]
        public int TitleHeight
        {
            // DefaultValue only tells the designer when to serialize this property; the actual
            // starting value comes from ePicture.
            get { return ePicture.TitleHeight; }
            set { ePicture.TitleHeight = value; }
        }
        /// <summary>
        /// 获取/设置内容
        /// </summary>
        [Browsable(true)]
        [Description("获取/设置内容")]
        public string[] Strings 
        { 
            get { return this.ePicture.Strings; }
            set { this.ePicture.Strings = value; }
        }
        /// <summary>
        /// 配音方式
        /// </summary>
        private string _dupType;
        /// <summary>
        /// 获取/设置配音类型
        /// </summary>
        [Browsable(true)]
        [Description("获取/设置配音类型")]
        public string DupType
        {
            get { return _dupType; }
            set
            {
                _dupType = value;
                // The label text is kept current even in the Button style, where the label is not
                // in the table, so switching to the label style shows the current value.
                if (this.labMessage != null && this.Strings.Length > 0)
                {
                    this.labMessage.Text = "时长:" + this.Strings[0] + "   " + _dupType;
                }
            }
        }

        #region 进度条所用属性
        /// <summary>
        /// 获取/设置按钮背景颜色
        /// </summary>
        [Browsable(true)]
        [Description("按钮背景颜色.")]
        public Color ProgressBarBackgroundColor
        {
            get { return eProgressBar.BackgroundColor; }
            set { eProgressBar.BackgroundColor = value; }
        }
        /// <summary>
        /// 获取/设置进度颜色
        /// </summary>
        [Browsable(true)]
        [Description("进度颜色.")]
        public Color ProgressBarValueColor
        {
            get { return eProgressBar.ValueColor; }
            set { eProgressBar.ValueColor = value; }
        }
        /// <summary>
        /// 获取/设置按钮阴影颜色
        /// </summary>
        [Browsable(true)]
        [Description("按钮阴影颜色.")]
        public Color ProgressBarBorderColor
        {
            get { return eProgressBar.BorderColor; }
            set { eProgressBar.BorderColor = value; }
        }
        /// <summary>
        /// Hidden from the property grid and never written to designer code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ProgressBarBackColor
        {
            get { return eProgressBar.BackColor; }
            set { eProgressBar.BackColor = value; }
        }
        /// <summary>
        /// 获取/设置进度值
        /// </summary>
        [Browsable(true)]
        [Description("进度值.")]
        public int ProgressBarValue
        {
            get { return eProgressBar.Value; }
            set
            {
                eProgressBar.Value = value;
                // Only values strictly inside the range show the cancel button: 0 hides it, 50
                // shows it, 100 hides it again.
                eButton.Visible = (value > eProgressBar.Minimum && value < eProgressBar.Maximum);
            }
        }
        /// <summary>
        /// 是否禁止下载完成事件
        /// </summary>
        [Browsable(true)]
        [Description("是否禁止下载完成事件")]
        public bool DisableDownloadEvent { get; set; }
        #endregion

        /// <summary>
        /// 获取/设置是否显示内容.
        /// </summary>
        [Browsable(true)]
        [Description("是否显示内容")]
        public bool HidedStrings
        {
            get { return ePicture.HidedStrings; }
            set { ePicture.HidedStrings = value; }
        }
        /// <summary>
        /// 获取/设置是否选中.
        /// </summary>
        [Browsable(true)]
        [Description("是否选中")]
        public bool IsSelected
        {
            get { return ePicture.IsSelected; }
            set { ePicture.IsSelected = value; }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 取消下载按钮事件
        /// </summary>
        /// <param name="e">传入参数</param>
        private void eButton_Click(object sender, EventArgs e)
        {
            // Resetting to 0 hides the cancel button and makes a click on the bar able to start a
            // download again; subscribers of ClickCancelDownload already see the value as 0.
            this.ProgressBarValue = 0;
            OnClickCancelDownload(new ItemEventArgs(this));
        }

        /// <summary>
        /// 进度条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void eProgressBar_Click(object sender, EventArgs e)
        {
            // Clicks start a download only from the idle value 0; at 40 (downloading) or 100
            // (finished) the click is ignored.
            if (this.ProgressBarValue == 0)
            {
                OnClickDownload(new ItemEventArgs(this));
            }
        }
        /// <summary>
        /// 进度值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void eProgressBar_ValueChanged(object sender, EventArgs e)
        {
            // Raised each time the value changes to Maximum or more, e.g. when the value reaches
            // 100; setting DisableDownloadEvent suppresses it, for example when the value is set
            // straight to 100 for an item that is already downloaded.
            if (this.ProgressBarValue >= eProgressBar.Maximum && !this.DisableDownloadEvent)
            {
                OnDownloadFinished(new ItemEventArgs(this));
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ePicture_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ePicture_MouseDown(object sender, MouseEventArgs e)
        {
            // 鼠标左击事件
            if (e.Button == MouseButtons.Left)
            {
                // Only a left-button press selects the item; this control sets IsSelected to true
                // here and does not clear it on other items.
                this.IsSelected = true;
                OnSelected(new ItemEventArgs(this));
            }
        }
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ePicture_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClickItem(new ItemEventArgs(this));
        }
        #region 声明
        /// <summary>
        /// 点击下载按钮事件
        /// </summary>
        [Description("点击下载事件.")]
        public event EventHandler<ItemEventArgs> ClickDownload;
        /// <summary>
        /// 进行下载事件
        /// </summary>
        /// <param name="e">传入参数</param>
        private void OnClickDownload(ItemEventArgs e)
        {
            // With no subscribers the event is skipped instead of throwing; the same check guards
            // each of the raise methods below.
            if (ClickDownload != null)
            {
                ClickDownload(this, e);
            }
        }

        /// <summary>
        /// 点击取消下载按钮事件
        /// </summary>
        [Description("点击取消下载事件.")]
        public event EventHandler<ItemEventArgs> ClickCancelDownload;
        /// <summary>
        /// 进行取消下载事件
        /// </summary>
        /// <param name="e">传入参数</param>
        private void OnClickCancelDownload(ItemEventArgs e)
        {
            if (ClickCancelDownload != null)
            {
                ClickCancelDownload(this, e);
            }
        }

        /// <summary>
        /// 下载完成事件
        /// </summary>
        [Description("点击下载完成事件.")]
        public event EventHandler<ItemEventArgs> DownloadFinished;
        /// <summary>
        /// 进行下载完成事件
        /// </summary>
        /// <param name="e">传入参数</param>
        private void OnDownloadFinished(ItemEventArgs e)
        {
            if (DownloadFinished != null)
            {
                DownloadFinished(this, e);
            }
        }


        /// <summary>
        /// 点击事件
        /// </summary>
        [Description("点选事件.")]
        public event EventHandler<ItemEventArgs> Selected;
        /// <summary>
        /// OnSelected
        /// </summary>
        /// <param name="e">传入参数</param>
        private void OnSelected(ItemEventArgs e)
        {
            // Raised after IsSelected has been set, so subscribers see the item already marked as
            // selected.
            if (Selected != null)
            {
                Selected(this, e);
            }
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        [Description("双击事件.")]
        public event EventHandler<ItemEventArgs> DoubleClickItem;
        /// <summary>
        /// OnDoubleClickItem
        /// </summary>
        /// <param name="e">传入参数.</param>
        private void OnDoubleClickItem(ItemEventArgs e)
        {
            if (DoubleClickItem != null)
            {
                DoubleClickItem(this, e);
            }
        }
        #endregion
        #endregion
    }
}
