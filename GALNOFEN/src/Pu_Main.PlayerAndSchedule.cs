/*
 * Drives exercise video playback and the daily schedule for the main window. Exercise packages on
 * disk are listed in solutionItemList1. Playing one clears the play folder, unpacks the package,
 * collects the video, lyric and two audio paths into a fixed four-slot array, and hands them to a
 * PlayerForm held in PU_Player and placed over PU_MainRongQi. Two background workers log on and
 * fetch the online exercise list into PU_BanGongDS, then sync an ad folder with a server file
 * list. The PU_Alive tick compares minute-resolution time strings with the schedule to raise
 * reminders, auto-start videos, shut down, and log out or in.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NewControl;
using Utilities.UI;
using PUBLIC;
using System.IO;
using System.Text.RegularExpressions;
using GALNOFEN.Properties;
using DownloadMag;
using System.Net.NetworkInformation;
using MelteLix;
using PXPlayer;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;

namespace GALNOFEN
{
	/// <summary>
	/// 主窗体类
	/// </summary>
	public partial class Pu_Main : Form
	{
		#region 私有方法
		/// <summary>
		/// 删除缓存
		/// </summary>
		private void DelTemp()
		{
			// Removes the download temp folder recursively and the dlist.config file next to the
			// executable. Any exception is ignored, and a failure in the first delete skips the
			// second.
			try
			{
				if (Directory.Exists(Paths.DownLoadtemp))
				{
					Directory.Delete(Paths.DownLoadtemp, true);
				}
				if (File.Exists(Application.StartupPath + "\\dlist.config"))
				{
					File.Delete(Application.StartupPath + "\\dlist.config");
				}
			}
			catch (Exception f)
			{
			}
		}

		/// <summary>
		/// 加载本地类容
		/// </summary>
		private  void LoadLocalSport()
		{
			// Starts empty, so a null read adds no items; PU_StrFileRead is called twice, once for
			// the test and once for the copy.
			ArrayList PU_Search = new ArrayList();
			StaticImpot.PU_InfoStruct PU_DrawSPort = new StaticImpot.PU_InfoStruct();
			if (StaticImpot.PU_StrFileRead(Paths.DownLoadSport, "kavi") != null)
			{
				PU_Search = new ArrayList(StaticImpot.PU_StrFileRead(Paths.DownLoadSport, "kavi"));
			}

			for (int i = 0; i < PU_Search.Count; i++)
			{
				// Each entry becomes a 144 by 90 image plus an info array. PU_InfoBuf[0] serves as
				// both the item code and its title, and the array needs at least five entries
				// because slot 4 is read.
				PU_DrawSPort = StaticImpot.PU_DrawImage(144, 90, PU_Search[i].ToString(), false);
				SolutionItem solutionItem = new SolutionItem(PU_DrawSPort.PU_InfoBuf[0],
												PU_DrawSPort.imaged,
												PU_DrawSPort.PU_InfoBuf[0],
												"",
												PU_DrawSPort.PU_InfoBuf,
												PU_DrawSPort.PU_InfoBuf[4]);
				solutionItemList1.Add(solutionItem);
			}

		}

		/// <summary>
		/// PU_Combotext1_SelectedIndexChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_Combotext1_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Turns TimeMes off, so the tooltip is refreshed once for each time
			// pU_DelSportLab_Click sets ControlMes and turns TimeMes on.
			TimeMes.Enabled = false;
			// The tooltip keeps the Tag text only when that text ends in at least one character
			// from the range U+4E00 to U+9FA5; any other Tag, or a null one, clears it.
			if (ControlMes.Tag != null &&
					Regex.IsMatch(ControlMes.Tag.ToString(), @"[\u4e00-\u9fa5]+$"))
			{
				toolTip1.SetToolTip(ControlMes, ControlMes.Tag.ToString());
			}
			else
			{
				toolTip1.SetToolTip(ControlMes, "");
			}
		}

		/// <summary>
		/// FromCodeGetInfo
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		private string[] FromCodeGetInfo(string code)
		{
			// Empties the play folder first so that files from a previous unpack don't mix with
			// this one. Deletion stops at the first failure, which is ignored.
			DirectoryInfo di = new DirectoryInfo(PUBLIC.Paths.PU_PlayFile);
			FileInfo[] fiArr = di.GetFiles();
			if (fiArr.Length > 0)
			{

				try
				{
					for (int i = 0; i < fiArr.Length; i++)
					{
						File.Delete(fiArr[i].FullName);
					}
				}
				catch (Exception f)
				{
				}
			}
			// Unpacks DownLoadSport + code + ".kavi"; each returned name is appended to
			// PU_PlayFile, so the names are treated as relative to that folder.
			string[] unpackFile = Packer.Unpack(Paths.DownLoadSport + code + ".kavi", true);
			// The slot layout is fixed and read by VideoInit: 0 is the video (name contains
			// "avi"), 1 the lyric ("lrc"), 2 the "-CN.mp3" track and 3 the "-B.mp3" track. A slot
			// with no match stays null, and when several names match, the last one wins.
			string[] playFiles = new string[4];
			for (int i = 0; i < unpackFile.Length; i++)
			{
				if (unpackFile[i].Contains("avi"))
				{
					playFiles[0] = PUBLIC.Paths.PU_PlayFile + unpackFile[i];
				}
				else if (unpackFile[i].Contains("lrc"))
				{
					playFiles[1] = PUBLIC.Paths.PU_PlayFile + unpackFile[i];
				}
			}

			DirectoryInfo dii = new DirectoryInfo(Paths.DownLoadSport);
			FileInfo[] fiiArr = dii.GetFiles();
			try
			{
				for (int j = 0; j < fiiArr.Length; j++)
				{
					// Matching is by substring on the full path, so code may appear anywhere in
					// it, including in a folder name.
					if ((fiiArr[j].FullName.Contains(code)) && (fiiArr[j].FullName.Contains("-CN.mp3")))
					{
						playFiles[2] = fiiArr[j].FullName;
					}
					else if ((fiiArr[j].FullName.Contains(code)) && (fiiArr[j].FullName.Contains("-B.mp3")))
					{
						playFiles[3] = fiiArr[j].FullName;
					}
				}
			}
			catch
			{
				// Only a failure inside this loop lands here; GetFiles above runs outside the try.
				playFiles[2] = "";
				playFiles[3] = "";
			}

			return playFiles;
		}

		/// <summary>
		/// 播放器占用位置
		/// </summary>
		private void VideoUI()
		{
			#region 一系列控件
			// Builds three labels on Panel1 at y 5: the title at x 0, full screen at x 550 and
			// close at x 620. Their "video" tag is the value the play handlers pass to
			// IsViewControl.
			PU_FullScreen = new PU_Label();
			this.PU_FullScreen.AutoSize = true;
			this.PU_FullScreen.BackColor = System.Drawing.Color.Transparent;
			this.PU_FullScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.PU_FullScreen.Font = new System.Drawing.Font("宋体",
															 9F,
															 System.Drawing.FontStyle.Underline,
															 System.Drawing.GraphicsUnit.Point,
															 ((byte)(134)));
			this.PU_FullScreen.ForeColor = System.Drawing.Color.Black;
			this.PU_FullScreen.LeaveColor = System.Drawing.Color.Black;
			this.PU_FullScreen.Location = new System.Drawing.Point(550, 5);
			this.PU_FullScreen.MouseColor = System.Drawing.Color.Black;
			this.PU_FullScreen.Name = "PU_FullScreen";
			this.PU_FullScreen.Size = new System.Drawing.Size(76, 16);
			this.PU_FullScreen.TabIndex = 0;
			this.PU_FullScreen.Text = "全屏播放";
			this.PU_FullScreen.URL = null;
			this.PU_FullScreen.Tag = "video";
			this.PU_FullScreen.Click += new System.EventHandler(this.PU_FullScreen_Click);

			PU_Close = new PU_Label();
			this.PU_Close.AutoSize = true;
			this.PU_Close.BackColor = System.Drawing.Color.Transparent;
			this.PU_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.PU_Close.Font = new System.Drawing.Font("宋体",
														9F,
														System.Drawing.FontStyle.Underline,
														System.Drawing.GraphicsUnit.Point,
														((byte)(134)));
			this.PU_Close.ForeColor = System.Drawing.Color.Black;
			this.PU_Close.LeaveColor = System.Drawing.Color.Black;
			this.PU_Close.Location = new System.Drawing.Point(620, 5);
			this.PU_Close.MouseColor = System.Drawing.Color.Black;
			this.PU_Close.Name = "PU_Close";
			this.PU_Close.Size = new System.Drawing.Size(76, 16);
			this.PU_Close.TabIndex = 0;
			this.PU_Close.Text = "关闭";
			this.PU_Close.URL = null;
			this.PU_Close.Tag = "video";
			this.PU_Close.Click += new System.EventHandler(this.PU_Close_Click);

			PU_VideoTitle = new PU_Label();
			this.PU_VideoTitle.AutoSize = true;
			this.PU_VideoTitle.BackColor = System.Drawing.Color.Transparent;
			this.PU_VideoTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.PU_VideoTitle.Font = new System.Drawing.Font("宋体",
														9F,
														System.Drawing.FontStyle.Regular,
														System.Drawing.GraphicsUnit.Point,
														((byte)(134)));
			this.PU_VideoTitle.ForeColor = System.Drawing.Color.Black;
			this.PU_VideoTitle.LeaveColor = System.Drawing.Color.Black;
			this.PU_VideoTitle.Location = new System.Drawing.Point(0, 5);
			this.PU_VideoTitle.MouseColor = System.Drawing.Color.Black;
			this.PU_VideoTitle.Name = "PU_VideoTitle";
			this.PU_VideoTitle.Size = new System.Drawing.Size(76, 16);
			this.PU_VideoTitle.TabIndex = 0;
			this.PU_VideoTitle.Text = "";
			this.PU_VideoTitle.URL = null;
			this.PU_VideoTitle.Tag = "video";

			PU_MainRongQi.Panel1.Controls.Add(PU_VideoTitle);
			PU_MainRongQi.Panel1.Controls.Add(PU_FullScreen);
			PU_MainRongQi.Panel1.Controls.Add(PU_Close);
			#endregion
		}
		private void ClosePlayer()
		{
			// Can be called when no player exists or when it is already disposed. Afterwards
			// PU_Player is null, which the other handlers test before using the player.
			if (PU_Player != null && !PU_Player.IsDisposed)
			{
				PU_Player.Close();
				PU_Player.Dispose();
				PU_Player = null;
			}
		}

		/// <summary>
		/// PU_FullScreen_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PU_FullScreen_Click(object sender, EventArgs e)
		{
			// Does nothing when no player is open.
			if (PU_Player != null)
			{
				PU_Player.MaxForm();
			}
		}

		/// <summary>
		/// PU_Close_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PU_Close_Click(object sender, EventArgs e)
		{
			// The same reset runs for minimize, hide and a scheduled start: close the player, pass
			// "12321" to IsViewControl, call clickLab(null, true), clear BtnSelect and show
			// pictureBox1.
			ClosePlayer();

			IsViewControl("12321", false, false, PU_MainRongQi.Panel1);
			clickLab(null, true);
			BtnSelect = 0;
			this.pictureBox1.Visible = true;
		}


		/// <summary>
		/// 播放器初始化
		/// </summary>
		/// <param name="titleAdFolder"></param>
		/// <param name="needPassword"></param>
		/// <param name="files"></param>
		/// <param name="time"></param>
		/// <param name="code"></param>
		/// <param name="disableDropOut"></param>
		/// <param name="full"></param>
		private void VideoInit(string titleAdFolder, string trailerAdFolder, bool needPassword, string pwd, string[] files, long time, string code, bool disableDropOut, bool full)
		{
			#region 播放器初始化位置
			PU_Player = new PlayerForm();
			// The player fills the container width minus 3 pixels and its height minus 22.
			PU_Player.Size = new Size(PU_MainRongQi.Panel1.Width - 3, PU_MainRongQi.Height - 22);
			// Title and trailer ads are matched by the patterns F0* and E0*. Both callers here
			// pass Paths.PU_Gd for both folders, the folder that downGG keeps in step with the
			// server list.
			PU_Player.ADTitleFile =
				 PUBLIC.Paths.GetfileAdd(titleAdFolder, "F0*");
			PU_Player.ADTrailerFile =
				 PUBLIC.Paths.GetfileAdd(trailerAdFolder, "E0*");
			// files must hold the four slots built by FromCodeGetInfo: slot 3 becomes background
			// music and slot 2 the dub track.
			PU_Player.BackMusicURL = files[3];
			PU_Player.VideoURL = files[0];
			PU_Player.LyricPath = files[1];
			PU_Player.DupURL = files[2];
			PU_Player.Duration = time;
			PU_Player.NeedPassword = needPassword;
			PU_Player.Password = pwd;
			PU_Player.DisableDropOut = disableDropOut;
			// The position is the form origin plus the container offset, shifted 5 pixels right,
			// and placed vertically so the player's bottom sits 23 pixels below the container's
			// bottom. Example: form at (100,50), container at (10,40) with height 400, player
			// height 378 gives (115,135). Pu_Main_LocationChanged uses the same formula.
			PU_Player.ShowForm(this, new Point(Location.X + PU_MainRongQi.Location.X + 5, Location.Y + PU_MainRongQi.Location.Y + PU_MainRongQi.Height - PU_Player.Height + 22 + 1), full);
			#endregion
		}

		/// <summary>
		/// pU_DelSportLab_MouseMove
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_DelSportLab_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Picks the hover image by control name; any other name keeps its current image.
			if ((sender as NewControl.PU_Label).Name == "pU_PlayLab")
			{
				(sender as Label).Image = Resources.C_28_bofang_0;
			}
			else if ((sender as NewControl.PU_Label).Name == "pU_ChangeSportLab")
			{
				(sender as Label).Image = Resources.C_28_xiugai_0;
			}
			else if ((sender as NewControl.PU_Label).Name == "pU_DelSportLab")
			{
				(sender as Label).Image = Resources.C_28_sanchu_0;
			}
		}

		private void pU_PlayLab_MouseLeave(object sender, EventArgs e)
		{
			// Restores the _1 images that pU_DelSportLab_MouseMove swapped for the _0 ones.
			if ((sender as NewControl.PU_Label).Name == "pU_PlayLab")
			{
				(sender as Label).Image = Resources.C_28_bofang_1;
			}
			else if ((sender as NewControl.PU_Label).Name == "pU_ChangeSportLab")
			{
				(sender as Label).Image = Resources.C_28_xiugai_1;
			}
			else if ((sender as NewControl.PU_Label).Name == "pU_DelSportLab")
			{
				(sender as Label).Image = Resources.C_28_sanchu_1;
			}
		}

		private void pU_PlayLab_Click(object sender, EventArgs e)
		{
			#region 启动播放时间
			// With nothing selected, only the timer below is started.
			if (solutionItemList1.SelectedItem != null)
			{
				// Resets the page state and drops any open player before a new one is created.
				clickLab(null, true);
				BtnSelect = 0;
				ClosePlayer();

				//控件状态变换
				this.pU_PlayLab.Enabled = false;
				// Both play buttons stay disabled until TimerToPlay ticks once, which prevents a
				// second player from starting in quick succession.
				this.pU_PlayQKBtn.Enabled = false;
				// Hides and then shows the "video" labels created by VideoUI.
				IsViewControl("video", false, false, PU_MainRongQi.Panel1);
				IsViewControl("video", true, true, PU_MainRongQi.Panel1);

				string[] str = FromCodeGetInfo(solutionItemList1.SelectedItem.Code);
				PU_VideoTitle.Text = solutionItemList1.SelectedItem.Title;
				// The duration is parsed from the first display string of the selected item.
				long time = StaticImpot.TimeStringToNumber(solutionItemList1.SelectedItem.ePicture.Strings[0]);
				// Manual play uses no password, allows drop-out and does not open full screen.
				VideoInit(Paths.PU_Gd, Paths.PU_Gd, false, StaticImpot.PU_PWD, str, time, solutionItemList1.SelectedItem.Code, false, false);
			}

			// TimerToPlay is enabled here even when nothing was selected.
			if (!TimerToPlay.Enabled)
			{
				TimerToPlay.Enabled = true;
			}
			#endregion
		}

		/// <summary>
		/// 播放器自动移动
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Pu_Main_LocationChanged(object sender, EventArgs e)
		{
			if (PU_Player != null)
			{
				// Keeps the player attached to the container as the window moves, using the
				// formula from VideoInit.
				PU_Player.Location = new Point(Location.X + PU_MainRongQi.Location.X + 5, Location.Y + PU_MainRongQi.Location.Y + PU_MainRongQi.Height - PU_Player.Height + 22 + 1);
			}
		}

		/// <summary>
		/// 最小化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_Label1_Click(object sender, EventArgs e)
		{
			ClosePlayer();

			IsViewControl("12321", false, false, PU_MainRongQi.Panel1);
			clickLab(null, true);
			BtnSelect = 0;
			this.pictureBox1.Visible = true;

			// Minimizing follows the same reset as PU_Close_Click.
			WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// 鼠标进入一级界面按钮样式改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_Why_MouseMove(object sender, MouseEventArgs e)
		{
			// These buttons work the other way round from the list buttons: hover shows the _1
			// image and pU_Shut_MouseLeave restores _0.
			if ((sender as PU_Label).Name == "pU_Why")
			{
				(sender as Label).Image = Resources.A_27_17_wenhao_1;
			}
			else if ((sender as PU_Label).Name == "pU_Mini")
			{
				(sender as Label).Image = Resources.A_27_17_zuixiao_1;
			}

			else if ((sender as PU_Label).Name == "pU_Shut")
			{
				(sender as Label).Image = Resources.A_27_17_guanbi_1;
			}

		}

		/// <summary>
		/// 按钮恢复样式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_Shut_MouseLeave(object sender, EventArgs e)
		{
			if ((sender as PU_Label).Name == "pU_Why")
			{
				(sender as Label).Image = Resources.A_27_17_wenhao_0;
			}
			else if ((sender as PU_Label).Name == "pU_Mini")
			{
				(sender as Label).Image = Resources.A_27_17_zuixiao_0;
			}

			else if ((sender as PU_Label).Name == "pU_Shut")
			{
				(sender as Label).Image = Resources.A_27_17_guanbi_0;
			}
		}



		/// <summary>
		/// 关闭播放器，界面样式回归，隐藏窗体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_Shut_Click(object sender, EventArgs e)
		{
			ClosePlayer();

			IsViewControl("12321", false, false, PU_MainRongQi.Panel1);
			clickLab(null, true);
			BtnSelect = 0;
			this.pictureBox1.Visible = true;

			// Only hides the window; the process and its timers keep running.
			this.Visible = false;
		}
		private string fileToString(FileInfo i)
		{
			// Converter that downGG uses to turn the directory listing into text for
			// Array.IndexOf.
			return i.ToString();
		}

		/// <summary>
		/// 全品类文件下载
		/// </summary>
		/// <param name="path"></param>
		/// <param name="s"></param>
		private void downGG(string path, string s)
		{
			// Mirrors the folder to the rows returned by Sql.QueryGg(s): files that are missing
			// are downloaded, and files not named by any row are deleted. A null result or zero
			// rows leaves the folder untouched.
			DataSet ds = Sql.QueryGg(s);
			if (ds != null)
			{
				if (ds.Tables[0].Rows.Count > 0)
				{
					ArrayList ggArr = new ArrayList();
					DirectoryInfo di = new DirectoryInfo(path);
					// The listing is taken once, before any download, so files downloaded in this
					// run are neither seen as present nor deleted below.
					FileInfo[] fi = di.GetFiles();

					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						string durl = ds.Tables[0].Rows[i]["url"].ToString();
						// The name is the text after the last slash. A name containing "mp4" is
						// replaced by the part before its first dot plus ".avi"; for example,
						// "clip.mp4" becomes "clip.avi".
						string fileName = durl.Substring(durl.LastIndexOf("/") + 1);
						if (fileName.Contains("mp4"))
						{
							fileName = fileName.Split('.')[0] + ".avi";
						}
						ggArr.Add(fileName);
						// Rebuilt for each row and compared with each FileInfo's ToString text.
						string[] strArr = Array.ConvertAll<FileInfo, string>(fi, new Converter<FileInfo, string>(fileToString));
						if (Array.IndexOf(strArr, fileName) < 0)
						{
							down.DownLoad(durl, path);
						}
					}
					for (int i = 0; i < fi.Length; i++)
					{
						// The deletion test uses fi[i].Name, while the presence test above uses
						// ToString.
						if (Array.IndexOf((string[])ggArr.ToArray(typeof(string)), fi[i].Name) < 0)
						{
							File.Delete(fi[i].FullName);
						}
					}
				}
			}
		}

		/// <summary>
		/// 恢复播放按钮可用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TimerToPlay_Tick(object sender, EventArgs e)
		{
			// Acts once: turns itself off and re-enables the two play buttons that were disabled
			// when playback started.
			TimerToPlay.Enabled = false;
			this.pU_PlayQKBtn.Enabled = true;
			this.pU_PlayLab.Enabled = true;
		}

		/// <summary>
		/// 删除自定义运动操
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pU_DelSportLab_Click(object sender, EventArgs e)
		{
			if (solutionItemList1.SelectedItem != null)
			{
				// AD001 and AD004 are refused with a tooltip lasting 500 ms; TimeMes then
				// refreshes the hover tooltip for ControlMes.
				if (solutionItemList1.SelectedItem.Code == "AD001" || solutionItemList1.SelectedItem.Code == "AD004")
				{
					ControlMes = pU_DelSportLab;
					toolTip1.Show("默认运动操不能删除",
								  ControlMes,
								  500);
					TimeMes.Enabled = true;
				}
				else if (controlCC.SportCode != null &&
						 Array.IndexOf(controlCC.SportCode, solutionItemList1.SelectedItem.Code) >= 0)
				{
				}
				else
				{
					// Reached only for codes outside controlCC.SportCode; codes inside it go to
					// the empty branch above and are kept without any message.
					if (MessageBox.Show(this, "确定要删除运动操？", "皮休提示您", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// The code is read before RemoveSelected, because the selection changes
						// after the removal.
						string code = solutionItemList1.SelectedItem.Code;
						//删除本地XML中的信息
						PU_XML.Delete(Paths.SportPath,
						"//" + solutionItemList1.SelectedItem.Code, "");
						//删除条目
						solutionItemList1.RemoveSelected();
						// The XML node "//" + code, the list entry and the package file are
						// removed in that order, so an exception here leaves the first two already
						// gone.
						File.Delete(Paths.DownLoadSport + code + ".kavi");
						refreshSport(false);
						if (solutionItemList2 != null)
						{
							// Sets this code's progress in the online list back to 0, the same
							// value checkLocalSportCase gives codes that are absent from
							// RecordCode.
							solutionItemList2.SetDownloadValue(code, 0);
						}
					}
				}
			}
		}

		/// <summary>
		/// 关闭软件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Pu_Main_FormClosing(object sender, FormClosingEventArgs e)
		{
			// isTrueClosed selects a real exit; otherwise the close is cancelled below.
			if (isTrueClosed)
			{

				Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "退出软件");

				Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "退出正常");
				ClosePlayer();

				// A process is killed when its ProcessName is PU_Video or when the /proc test
				// below matches. Where /proc is absent, File.Exists is false and only the name
				// test applies.
				Process[] CurrProcess = Process.GetProcesses();

				foreach (Process Process_temp in CurrProcess)
				{
					// under Mono another process is named after the runtime (mono-sgen): its command line names the exe it runs
					bool runsVideo = false;
					try
					{
						string cmdline = "/proc/" + Process_temp.Id + "/cmdline";
						runsVideo = File.Exists(cmdline) && File.ReadAllText(cmdline).Split('\0').Any(arg => Path.GetFileName(arg) == "PU_Video.exe");
					}
					catch (Exception)
					{
					}
					if (Process_temp.ProcessName == "PU_Video" || runsVideo)
					{
						Process_temp.Kill();
					}
				}

				
				 // After Dispose, Logout still runs, and Environment.Exit(0) then ends the
				 // process.
				 notifyIcon1.Dispose();
				
				 this.Dispose();
				 Logout();
				 System.Environment.Exit(0);
			}
			else
			{
				// isClickExit absorbs one close request without hiding the window; the flag is
				// cleared and the close is still cancelled.
				if (this.isClickExit)
				{
					this.isClickExit = false;
				}
				else
				{
					//最小化
					ClosePlayer();

					// While hidden and minimized, the window keeps PU_Alive running, so scheduled
					// events still fire.
					WindowState = FormWindowState.Minimized;
					this.Hide();

				}
				// Every close that is not a real exit is cancelled here.
				e.Cancel = true;
			}

		}

		/// <summary>
		/// 注销事件
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{

			try
			{
				// On WM_QUERYENDSESSION the handler logs, calls Logout, then calls Close, Dispose
				// and Application.Exit. Close raises FormClosing, where isTrueClosed decides
				// between exiting and hiding.
				if (m.Msg == WM_QUERYENDSESSION)
				{
					Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "直接关闭电脑");
					
					Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "退出正常");
					Logout();
					Close();

					this.Dispose();
					Application.Exit();
					m.Result = IntPtr.Zero;

				}
				// Every message, including the end-session one, still goes to base.WndProc; any
				// exception in this method is swallowed.
				base.WndProc(ref m);
			}
			catch
			{
			}
		}

		/// <summary>
		/// 功能描述:下载广告语音头部信息
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Runs on the worker thread and leaves its results in bUpdate and PU_BanGongDS,
				// which backgroundWorker1_RunWorkerCompleted reads.
				if (StaticImpot.IsConnected())
				{
					Logon();

					bUpdate = ValidateUpdate();
					// The list is downloaded only while PU_BanGongDS is still null and no update
					// is pending.
					if (PU_BanGongDS == null && !bUpdate)
					{
						PU_BanGongDS = down.DownPicByTypeID(1);
					}
				}

			}
			catch
			{
			}
		}


		/// <summary>
		/// 功能描述:本地缓存图片初始化
		/// </summary>
		private void checkLocalSportCase()
		{
			// Removes the buffering label if present, then rebuilds solutionItemList2 from
			// PU_BanGongDS.
			if (labelBuffering != null)
			{
				labelBuffering.Visible = false;
				labelBuffering.Dispose();
				labelBuffering = null;
			}
			if (this.solutionItemList2.ItemCollections.Count > 0)
			{
				this.solutionItemList2.ItemCollections.Clear();
			}
			if (PU_BanGongDS != null && PU_BanGongDS.Tables.Count > 0)
			{

				for (int n = 0; n < PU_BanGongDS.Tables[0].Rows.Count; n++)
				{
					string[] strs = new string[3];
					string code = PU_BanGongDS.Tables[0].Rows[n]["Bianhao"].ToString();
					// MSmessage must already hold a MemoryStream, otherwise the cast throws.
					System.IO.MemoryStream ms = (System.IO.MemoryStream)PU_BanGongDS.Tables[0].Rows[n]["MSmessage"];
					Image image = Image.FromStream(ms);
					string title = PU_BanGongDS.Tables[0].Rows[n]["Title"].ToString();
					// The item strings are, in order, TimeLength, People and Body.
					strs[0] = PU_BanGongDS.Tables[0].Rows[n]["TimeLength"].ToString();
					strs[1] = PU_BanGongDS.Tables[0].Rows[n]["People"].ToString();
					strs[2] = PU_BanGongDS.Tables[0].Rows[n]["Body"].ToString();
					string downURL = PU_BanGongDS.Tables[0].Rows[n]["DownLoadUrl"].ToString();
					string defaultDup = PU_BanGongDS.Tables[0].Rows[n]["DefaultDup"].ToString();
					SolutionItem item = new SolutionItem(code, image, title, downURL, strs, defaultDup);
					//动态库中包含文件
					int index = Array.IndexOf(RecordCode, code);
					// The item is added first; its progress is then set to 100 when the code is in
					// RecordCode and 0 otherwise, with DisableDownloadEvent set around that
					// assignment.
					solutionItemList2.Add(item);
					item.DisableDownloadEvent = true;
					item.ProgressBarValue = index >= 0 ? 100 : 0;
					item.DisableDownloadEvent = false;
				}
			}
		}

		/// <summary>
		/// 功能描述:广告语音头下载完成
		/// 加载本地已保存的图片（并没有进行本地存储）
		/// 另一线程进行本地图片的删除和下载
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				// When an update is pending, neither the list nor the second worker runs.
				if (!bUpdate)
				{
					checkLocalSportCase();
					// backgroundWorker2 starts only after the list is built, so file syncing
					// follows the list load.
					this.backgroundWorker2.RunWorkerAsync();
				}
			}
			catch (Exception ex)
			{

			}

		}

		private SolutionItem[] PicBoxImageByTypeID(DataSet dsind, int c)
		{
			// Returns an array of c null slots.
			SolutionItem[] sol = new SolutionItem[c];
			return sol;
		}

		private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				if (StaticImpot.IsConnected())
				{
					// Syncs Paths.PU_Gd with the rows for "4"; VideoInit draws its ads from this
					// folder.
					downGG(Paths.PU_Gd, "4");
				}

			}
			catch
			{
			}
		}

		private void overTime()
		{
			// Nothing happens strictly between today's 06:00 and 21:00. Outside that span, each of
			// the first ten overTi entries is checked.
			if (DateTime.Compare(DateTime.Parse("21:00"), DateTime.Now) > 0 &&
					  DateTime.Compare(DateTime.Parse("06:00"), DateTime.Now) < 0)
			{
			}
			else
			{
				for (int i = 0; i < 10; i++)
				{
					DateTime dt = DateTime.Parse(overTi[i]);

					// The match is to the second, so a reminder shows only if a tick falls in that
					// exact second; overTi must hold at least ten entries that parse.
					if (dt.ToLongTimeString() == DateTime.Now.ToLongTimeString())
					{
						PICMES pic = new PICMES(3);
						pic.ShowDialog();
					}
				}
			}
		}

		private void PU_Alive_Tick(object sender, EventArgs e)
		{
			try
			{
				// Three minute-resolution strings in the current culture's short time format: now,
				// now plus 3 minutes and now plus 1 minute.
				string time = DateTime.Now.ToShortTimeString();
				string inThreeMinutes = DateTime.Now.AddMinutes(3).ToShortTimeString();
				string inOneMinute = DateTime.Now.AddMinutes(1).ToShortTimeString();
				

				#region 关机
				// At ShutTime the timer is stopped before StaticImpot.Shutdown runs, and the tick
				// ends there.
				if (controlCC.TimeShutDown)
				{

					if (time == controlCC.ShutTime)
					{
						PU_Alive.Enabled = false;
						StaticImpot.Shutdown();
						return;
					}
					else if (inOneMinute == controlCC.ShutTime)
					{
						// ShutFlag is set in the minute before ShutTime; the three-minute branch
						// below runs only while the flag is true, and it clears the flag.
						ShutFlag = true;
					}
					else if (inThreeMinutes == controlCC.ShutTime && ShutFlag)
					{
						ShutFlag = false;
						PICMES pmse = new PICMES(4);

						// When showDlg on the PICMES(4) dialog returns true, pU_TimeToShutDBox is
						// unchecked.
						if (pmse.showDlg())
						{
							this.pU_TimeToShutDBox.Checked = false;
						}
					}
				}
				#endregion

				// RunVideo entries are compared as text with ToShortTimeString output. They must
				// use the same short-time format as the current culture, or no reminder and no
				// auto-start ever matches.
				int threeMinuteIndex = Array.IndexOf(RunVideo, inThreeMinutes);
				int oneMinuteIndex = Array.IndexOf(RunVideo, inOneMinute);
				int startIndex = Array.IndexOf(RunVideo, time);

				#region 播放提醒
				// ThreeFlag, OneFlag and StartFlag let each stage fire once even if the timer
				// ticks more than once in the same minute: each stage clears its own flag and
				// rearms the others. The start check below belongs to the same else-if chain, so
				// only one stage runs per tick.
				if (threeMinuteIndex >= 0 && ThreeFlag)
				{
					Log.WriteLog(Paths.RecordPath, DateTime.Now.ToLocalTime().ToString() + "定时启动正常");
					// Logging and the prompt count happen only at the three-minute stage.
					Sql.UpdateMonkeyPromptCount();
					ThreeFlag = false;
					OneFlag = true;
					StartFlag = true;
					PICMES pmse = new PICMES(2);
					pmse.ShowDialog();
				}
				else if (oneMinuteIndex >= 0 && OneFlag)
				{
					ThreeFlag = true;
					OneFlag = false;
					StartFlag = true;
					PICMES pmse = new PICMES(1);
					pmse.ShowDialog();
				}
				#endregion

				#region 自启动
				else if (startIndex >= 0 && StartFlag)
				{
					// A visible player gets the full page reset; otherwise the player is only
					// closed.
					if (PU_Player != null && PU_Player.Visible)
					{
						ClosePlayer();

						IsViewControl("12321", false, false, PU_MainRongQi.Panel1);
						clickLab(null, true);
						BtnSelect = 0;
						this.pictureBox1.Visible = true;
					}
					else
					{
						ClosePlayer();


					}

					// After a start, both reminders are rearmed, and StartFlag stays false until
					// one of them runs again.
					ThreeFlag = true;
					OneFlag = true;
					StartFlag = false;
					//播放
					string Code = "";


					Sql.UpdateTimeStartupCount();

					string[] unpackFile;
					long duration;
					// The mode picks the video: "e" plays AD004, "j" rotates through the local
					// list, "z" uses the scheduled code, and any other mode, "y" included, plays
					// AD001 with a fixed duration string.
					if (controlCC.Mode != "j" && controlCC.Mode != "z" && controlCC.Mode != "e")
					{
						Code = "AD001";
						unpackFile = FromCodeGetInfo("AD001");
						duration = StaticImpot.TimeStringToNumber("01分26秒");
					}
					else if (controlCC.Mode == "j")
					{
						
						if (solutionItemList1 != null)
						{
							// The rotation runs from the end of the list: the index is
							// Count-1-PlayIndex, then PlayIndex becomes (PlayIndex+1) % Count.
							// With Count 3 and PlayIndex 0, items 2, 1 and 0 play on successive
							// starts.
							Code = solutionItemList1.ItemCollections[solutionItemList1.ItemCollections.Count - 1 - PlayIndex].Code;
							unpackFile = FromCodeGetInfo(Code);
							duration = StaticImpot.TimeStringToNumber(solutionItemList1.ItemCollections[solutionItemList1.ItemCollections.Count - 1 - PlayIndex].Strings[0]);
						
							PlayIndex = ++PlayIndex % (solutionItemList1.ItemCollections.Count);
						}
						else
						{
							Code = "AD001";
							unpackFile = FromCodeGetInfo("AD001");
							duration = StaticImpot.TimeStringToNumber("01分26秒");
						}

					}
					else if (controlCC.Mode == "e")
					{
						Code = "AD004";
						unpackFile = FromCodeGetInfo("AD004");
						duration = StaticImpot.TimeStringToNumber("02分23秒");
					}
					else
					{
						// In mode "z", sportCodes and sportTimes are read at the same startIndex that
						// matched RunVideo, so the three arrays must stay aligned entry for entry.
						Code = sportCodes[startIndex].ToString();
						unpackFile = FromCodeGetInfo(sportCodes[startIndex].ToString());
						duration = StaticImpot.TimeStringToNumber(sportTimes[startIndex].ToString());
					}
					// Scheduled play takes the password and drop-out settings from controlCC and
					// always opens full screen.
					VideoInit(Paths.PU_Gd, Paths.PU_Gd, controlCC.OutNeedPWD, StaticImpot.PU_PWD, unpackFile, duration, Code, controlCC.StopOut, true);

					// When DingShiOrGuDing is false and the mode is not "y", RunVideo is
					// recomputed from the mode and controlCC.Starttime after each start.
					if (!controlCC.DingShiOrGuDing)
					{
						if (controlCC.Mode != "y")
						{
							RunVideo = GetSportTime(controlCC.Mode, controlCC.Starttime, controlCC.DingShiOrGuDing);
						}
					}

				}
				#endregion
				// overTime runs on every tick while this option is on.
				if (controlCC.OverTime)
				{
					overTime();
				}

				// Logout runs once at 23:30 and Logon once at 00:30. Each resets the other's
				// guard, so each runs once per day however often the timer ticks within that
				// minute. Both times are read as ToShortTimeString writes them ("0:30" in zh-CN,
				// "12:30 AM" in en-US), as time is.
				if (time == DateTime.Parse("23:30").ToShortTimeString() && !disableLogout)
				{
					disableLogout = true;
					Logout();
					disableLogon = false;
				}
				else if (time == DateTime.Parse("00:30").ToShortTimeString() && !disableLogon)
				{
					disableLogon = true;
					Logon();
					disableLogout = false;
				}
			}
			catch (Exception f)
			{
			}
		}
		#endregion

		private void notifyIcon1_Click(object sender, EventArgs e)
		{

		}

		private void pU_Why_Click(object sender, EventArgs e)
		{
			// Starts IEXPLORE.EXE with a fixed help page address.
			Process.Start("IEXPLORE.EXE", "http://www.healthhelp.example/help/help_01.html");
		}

		private void solutionItemList1_DoubleClickItem(object sender, Utilities.UI.ItemEventArgs e)
		{
			// Same start sequence as pU_PlayLab_Click, except that BtnSelect is left unchanged.
			if (solutionItemList1.SelectedItem != null)
			{
				clickLab(null, true);
				ClosePlayer();

				//控件状态变换
				this.pU_PlayLab.Enabled = false;
				this.pU_PlayQKBtn.Enabled = false;
				IsViewControl("video", false, false, PU_MainRongQi.Panel1);
				IsViewControl("video", true, true, PU_MainRongQi.Panel1);

				string[] str = FromCodeGetInfo(solutionItemList1.SelectedItem.Code);
				PU_VideoTitle.Text = solutionItemList1.SelectedItem.Title;
				long time = StaticImpot.TimeStringToNumber(solutionItemList1.SelectedItem.ePicture.Strings[0]);
				VideoInit(Paths.PU_Gd, Paths.PU_Gd, false, StaticImpot.PU_PWD, str, time, solutionItemList1.SelectedItem.Code, false, false);
			}

			if (!TimerToPlay.Enabled)
			{
				TimerToPlay.Enabled = true;
			}
		}

		private void pU_ChangeSportLab_Click(object sender, EventArgs e)
		{
		}

	}
}
