namespace Utilities.UI
{
    partial class SolutionItem
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ePicture = new EPicture();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 3;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.Controls.Add(this.ePicture, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(166, 133);
            this.tableLayoutPanel.TabIndex = 0;
            this.tableLayoutPanel.SetColumnSpan(this.ePicture, 3);
            // 
            // ePicture
            // 
            this.ePicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ePicture.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ePicture.ForeColor = System.Drawing.Color.White;
            this.ePicture.HidedStrings = false;
            this.ePicture.Image = null;
            this.ePicture.IsSelected = false;
            this.ePicture.Location = new System.Drawing.Point(3, 3);
            this.ePicture.Name = "ePicture";
            this.ePicture.Size = new System.Drawing.Size(160, 100);
            this.ePicture.Strings = new string[] {
        " ",
        " ",
        " "};
            this.ePicture.TabIndex = 0;
            this.ePicture.Text = "标题";
            this.ePicture.WordBKColor = System.Drawing.Color.Black;
            this.ePicture.WordBKOpacity = 60;
            this.ePicture.DoubleClick += new System.EventHandler(this.ePicture_DoubleClick);
            this.ePicture.Click += new System.EventHandler(this.ePicture_Click);
            this.ePicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ePicture_MouseDown);
            // 
            // SolutionItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "SolutionItem";
            this.Size = new System.Drawing.Size(166, 133);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        public EPicture ePicture;
    }
}
