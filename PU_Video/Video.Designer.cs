namespace PU_Video
{
    partial class Video
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.tvLeiBie = new System.Windows.Forms.TreeView();
            this.solutionItemList1 = new Utilities.UI.SolutionItemList();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // tvLeiBie
            // 
            this.tvLeiBie.HideSelection = false;
            this.tvLeiBie.Location = new System.Drawing.Point(20, 60);
            this.tvLeiBie.Name = "tvLeiBie";
            this.tvLeiBie.Size = new System.Drawing.Size(180, 520);
            this.tvLeiBie.TabIndex = 0;
            this.tvLeiBie.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLeiBie_AfterSelect);
            // 
            // solutionItemList1
            // 
            this.solutionItemList1.AutoScroll = true;
            this.solutionItemList1.BackColor = System.Drawing.Color.Transparent;
            this.solutionItemList1.InsertStyle = Utilities.UI.InsertStyles.Append;
            this.solutionItemList1.ItemHeight = 133;
            this.solutionItemList1.ItemHorInterval = 20;
            this.solutionItemList1.ItemStyle = Utilities.UI.ItemStyles.ImageAndText;
            this.solutionItemList1.ItemVerInterval = 20;
            this.solutionItemList1.ItemWidth = 166;
            this.solutionItemList1.LineCounts = 4;
            this.solutionItemList1.Location = new System.Drawing.Point(215, 60);
            this.solutionItemList1.MatrixStyle = Utilities.UI.MatrixStyles.Horizontal;
            this.solutionItemList1.Name = "solutionItemList1";
            this.solutionItemList1.Size = new System.Drawing.Size(765, 520);
            this.solutionItemList1.TabIndex = 1;
            this.solutionItemList1.DoubleClickItem += new System.EventHandler<Utilities.UI.ItemEventArgs>(this.solutionItemList1_DoubleClickItem);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // Video
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::PU_Video.Properties.Resources.JK_1000_600_shiping;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.solutionItemList1);
            this.Controls.Add(this.tvLeiBie);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Video";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "健康视频";
            this.Load += new System.EventHandler(this.Video_Load);
            this.Move += new System.EventHandler(this.Video_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Video_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView tvLeiBie;
        private Utilities.UI.SolutionItemList solutionItemList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
    }
}
