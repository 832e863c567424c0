/*
 * Browses health videos by category and plays the one the user picks. Loading the form starts
 * backgroundWorker1, which reads every category; on completion, only the top-level rows go into
 * tvLeiBie. Selecting a node starts a new worker that fetches that category's videos, plus its
 * sub-categories the first time a top-level node is selected, then fills solutionItemList1 if the
 * node is still selected. Double-clicking a video closes any open player, downloads the file on
 * backgroundWorker2, and opens a PlayerForm over the list. PU_Player is the shared state that
 * moving and closing this form act on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PUBLIC;
using PXPlayer;
using Utilities.UI;

namespace PU_Video
{
    /// <summary>
    /// 健康视频: 左边类别 (大类/中类), 右边所选类别的视频, 双击下载并播放
    /// </summary>
    public partial class Video : Form
    {
        /// <summary>
        /// One Down instance serves both the per-category picture fetch and the video download.
        /// </summary>
        private Down down = new Down();
        /// <summary>
        /// The player that is open, or null; ClosePlayer disposes it before a new one is made.
        /// </summary>
        private PlayerForm PU_Player;

        public Video()
        {
            InitializeComponent();
        }

        private void Video_Load(object sender, EventArgs e)
        {
            // Categories load off the UI thread, and the tree is filled in the completed handler.
            backgroundWorker1.RunWorkerAsync();
        }

        #region 类别
        /// <summary>
        /// 读取全部类别
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = Sql.LeiBieMessageByDS();
        }

        /// <summary>
        /// 列出大类 (ParentID 为 0)
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is checked before e.Result because reading Result after a failed DoWork
            // throws; a failed query leaves the tree empty without a message.
            DataSet ds = e.Error == null ? e.Result as DataSet : null;
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // A DBNull ParentID gives "" from ToString, so both a missing parent and 0 mark a
                // top-level category.
                string parent = row["ParentID"].ToString();
                if (parent == "" || parent == "0")
                {
                    tvLeiBie.Nodes.Add(NewNode(row));
                }
            }
        }

        private TreeNode NewNode(DataRow row)
        {
            TreeNode node = new TreeNode(row["Name"].ToString());
            // The ID is boxed as an int, because tvLeiBie_AfterSelect unboxes it with an (int)
            // cast.
            node.Tag = Convert.ToInt32(row["ID"]);
            return node;
        }

        /// <summary>
        /// 选中类别: 大类第一次选中时读取中类, 并读取该类别的视频
        /// </summary>
        private void tvLeiBie_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each selection gets its own worker, so several can run at once; each worker disposes
            // itself when it completes, and late results for a node that is no longer selected are
            // dropped.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += TypeWorker_DoWork;
            bw.RunWorkerCompleted += TypeWorker_RunWorkerCompleted;
            // The argument array holds the node, its ID, and whether to fetch children; the flag
            // is true only for a level-0 node with no children yet, so sub-categories load once
            // per top-level node.
            bw.RunWorkerAsync(new object[] { e.Node, (int)e.Node.Tag, e.Node.Level == 0 && e.Node.Nodes.Count == 0 });
        }

        private void TypeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arg = (object[])e.Argument;
            int typeID = (int)arg[1];
            DataSet second = (bool)arg[2] ? Sql.SecondByLab(typeID) : null;
            // No controls are touched here; the node is passed through so the completed handler,
            // which runs on the UI thread, can use it.
            e.Result = new object[] { arg[0], second, down.DownPicByTypeID(typeID) };
        }

        private void TypeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ((BackgroundWorker)sender).Dispose();
            if (e.Error != null)
            {
                return;
            }
            object[] r = (object[])e.Result;
            TreeNode node = (TreeNode)r[0];
            DataSet second = r[1] as DataSet;
            // Sub-categories are added even if the user has moved on. The second Nodes.Count check
            // stops two overlapping requests for the same node from adding the children twice.
            if (second != null && second.Tables.Count > 0 && node.Nodes.Count == 0)
            {
                foreach (DataRow row in second.Tables[0].Rows)
                {
                    node.Nodes.Add(NewNode(row));
                }
                node.Expand();
            }
            // 结果回来之前已选了别的类别
            if (node != tvLeiBie.SelectedNode)
            {
                return;
            }
            // The list is cleared only after the selection check, so a stale result never wipes
            // the current list.
            solutionItemList1.ItemCollections.Clear();
            DataSet ds = r[2] as DataSet;
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // A thumbnail is drawn only when MSmessage holds a MemoryStream; any other value
                // gives a null image.
                MemoryStream ms = row["MSmessage"] as MemoryStream;
                Image image = ms != null ? Image.FromStream(ms) : null;
                // The order matters: backgroundWorker2_RunWorkerCompleted reads Strings[0] as the
                // time length to set the player's Duration.
                string[] strs = new string[3];
                strs[0] = row["TimeLength"].ToString();
                strs[1] = row["People"].ToString();
                strs[2] = row["Body"].ToString();
                SolutionItem item = new SolutionItem(row["Bianhao"].ToString(), image, row["Title"].ToString(),
                    row["DownLoadUrl"].ToString(), strs, "");
                solutionItemList1.Add(item);
            }
        }
        #endregion

        #region 下载, 播放
        /// <summary>
        /// 双击视频: 下载到播放目录后播放
        /// </summary>
        private void solutionItemList1_DoubleClickItem(object sender, ItemEventArgs e)
        {
            // Only one download runs at a time; double-clicks made while it is busy are ignored,
            // not queued.
            if (backgroundWorker2.IsBusy)
            {
                return;
            }
            ClosePlayer();
            backgroundWorker2.RunWorkerAsync(e.Item);
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            SolutionItem item = (SolutionItem)e.Argument;
            // Down.DownLoad 的保存名: 地址的文件名, mp4 存为 .avi
            string name = item.Url.Substring(item.Url.LastIndexOf("/") + 1);
            // Contains matches "mp4" anywhere in the address. Split keeps the text before the
            // first dot, so ".../clip.mp4" gives "clip.avi".
            if (item.Url.Contains("mp4"))
            {
                name = name.Split('.')[0] + ".avi";
            }
            down.DownLoad(item.Url, Paths.PU_PlayFile);
            string file = Paths.PU_PlayFile + name;
            // The count is raised only when the expected file exists; if it is missing, playback
            // is skipped as well.
            if (File.Exists(file))
            {
                Sql.UpdateVideoDownloadCount(item.Code);
            }
            e.Result = new object[] { item, file };
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                return;
            }
            object[] r = (object[])e.Result;
            SolutionItem item = (SolutionItem)r[0];
            string file = (string)r[1];
            // The form may have been closed while the download ran.
            if (!File.Exists(file) || IsDisposed)
            {
                return;
            }
            PU_Player = new PlayerForm();
            // The player is a separate window sized and placed exactly over the video list.
            PU_Player.Size = solutionItemList1.Size;
            PU_Player.VideoURL = file;
            PU_Player.Duration = StaticImpot.TimeStringToNumber(item.Strings[0]);
            // false opens the player in its normal, not full-screen, bounds.
            PU_Player.ShowForm(this, PointToScreen(solutionItemList1.Location), false);
            Sql.UpdateVideoPlayCount(item.Code);
        }

        private void ClosePlayer()
        {
            // Null and already-disposed players are skipped, and the field is cleared in every
            // case so later calls never reach the old form.
            if (PU_Player != null && !PU_Player.IsDisposed)
            {
                PU_Player.Close();
                PU_Player.Dispose();
            }
            PU_Player = null;
        }

        /// <summary>
        /// 播放器跟随窗口移动
        /// </summary>
        private void Video_Move(object sender, EventArgs e)
        {
            if (PU_Player != null && !PU_Player.IsDisposed)
            {
                // The player is a top-level window, so its position is recomputed in screen
                // coordinates.
                PU_Player.Location = PointToScreen(solutionItemList1.Location);
            }
        }

        private void Video_FormClosing(object sender, FormClosingEventArgs e)
        {
            ClosePlayer();
        }
        #endregion
    }
}
