/*
 * Handles the main form's window, side-button and tray events. Whenever the form becomes visible
 * or is restored, the separate PU_Player window is repositioned in screen coordinates against the
 * bottom of PU_MainRongQi. Five side buttons swap images for hover and selection, with the chosen
 * button kept in BtnSelect (1 to 5), which clickLab both reads and writes. Tray menu items restore
 * the window and call the matching section handler. Exit shows a TTips dialog modally and copies
 * its IsPassed into isTrueClosed before closing. The first left-click on the tray icon fades the
 * form in with timer t1.
 */
#region
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DBMgr;
using NewControl;
using MelteLix;
using PUBLIC;
using PU_Video;
using PXPlayer;
using Utilities;
using Utilities.UI;
using GALNOFEN;
using System.CodeDom.Compiler;
using System.Resources;
using System.Security.Cryptography;
#endregion

namespace GALNOFEN
{
    public partial class Pu_Main : Form
    {

        private void Pu_Main_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && PU_Player != null)
            {
                // Example: form at (100,50), container at (10,30) with height 400, player height
                // 80 gives X = 100+10+5 = 115 and Y = 50+30+400-80+22+1 = 423.
                PU_Player.Location = new Point(this.Location.X + PU_MainRongQi.Location.X + 5, this.Location.Y + PU_MainRongQi.Location.Y + PU_MainRongQi.Height - PU_Player.Height + 22 + 1);
            }
        }

        private void Pu_Main_Resize(object sender, EventArgs e)
        {
            // Only a return to Normal shows and refreshes the form; minimizing leaves visibility
            // unchanged.
            if (WindowState == FormWindowState.Normal)
            {
                this.Visible = true;
                this.Refresh();
                if (PU_Player != null)
                {
                    PU_Player.Location = new Point(this.Location.X + PU_MainRongQi.Location.X + 5, this.Location.Y + PU_MainRongQi.Location.Y + PU_MainRongQi.Height - PU_Player.Height + 22 + 1);
                }
            }
            // Scrolling is re-enabled after every resize; the lists are null-checked because they
            // may not exist yet.
            if (solutionItemList1 != null)
                solutionItemList1.AutoScroll = true;
            if (solutionItemList2 != null)
                solutionItemList2.AutoScroll = true;
        }

        /// <summary>
        /// lab is the button to highlight, or null for none, and click tells a selection from a
        /// hover. Each of the five buttons gets its highlighted image when it is lab, and a click
        /// stores its number in BtnSelect. Every other button falls back to its normal image,
        /// except that during a hover the selected button keeps its current image. On a click,
        /// every other button is reset, including the one selected before.
        /// </summary>
        private void clickLab(PU_Label lab, bool click)
        {
            #region 运动保健
            if (lab == pU_SportBtn)
            {
                pU_SportBtn.Image = Properties.Resources.B_73_77_1cao;
                if (click)
                    BtnSelect = 1;
            }
            else if (click || BtnSelect != 1)
            {
                // Example: with BtnSelect 3, hovering the sport button highlights it and resets
                // buttons 2, 4 and 5, while the video button keeps its image.
                pU_SportBtn.Image = Properties.Resources.B_48_chao;
            }
            #endregion
            #region 家长管理
            if (lab == pU_ControlBtn)
            {
                pU_ControlBtn.Image = Properties.Resources.B_73_77_2guanli;
                if (click)
                    BtnSelect = 2;
            }
            else if (click || BtnSelect != 2)
            {
                pU_ControlBtn.Image = Properties.Resources.B_48_jiazhang;
            }
            #endregion
            #region 优质视频
            if (lab == pU_VideoBtn)
            {
                pU_VideoBtn.Image = Properties.Resources.B_73_77_4shipin;
                if (click)
                    BtnSelect = 3;
            }
            else if (click || BtnSelect != 3)
            {
                pU_VideoBtn.Image = Properties.Resources.B_48_shiping;
            }
            #endregion
            #region 运动情况
            if (lab == pU_PlayQKBtn)
            {
                pU_PlayQKBtn.Image = Properties.Resources.B_73_77_3yundong;
                if (click)
                    BtnSelect = 4;
            }
            else if (click || BtnSelect != 4)
            {
                pU_PlayQKBtn.Image = Properties.Resources.B_48_yundong;
            }
            #endregion
            #region 意见箱
            if (lab == melteLixBtn)
            {
                melteLixBtn.Image = Properties.Resources.B_73_77_5yijian;
                if (click)
                    BtnSelect = 5;
            }
            else if (click || BtnSelect != 5)
            {
                melteLixBtn.Image = Properties.Resources.B_48_yijian;
            }
            #endregion
        }

        private void melteLixBtn_MouseMove(object sender, MouseEventArgs e)
        {
            // The cast requires the sender to be a PU_Label, or it throws InvalidCastException.
            clickLab((PU_Label)(sender), false);
        }

        private void melteLixBtn_MouseLeave(object sender, EventArgs e)
        {
            // Null matches no button, so each button except the selected one returns to its normal
            // image.
            clickLab(null, false);
        }

        private void notifyIcon1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 最小化为正常
        /// </summary>
        void ShowNormalForm()
        {
            // Acts only when minimized; the tray items below rely on this to bring the form back.
            if (WindowState == FormWindowState.Minimized)
            {
                Visible = true;
                WindowState = FormWindowState.Normal;
                // Both lists are used here without a null check, so they must already exist.
                solutionItemList1.AutoScroll = true;
                solutionItemList2.AutoScroll = true;
            }
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            AboutForm frm = new AboutForm(Application.ProductVersion);
            frm.ShowDialog();
        }

        private void tsmiHelp_Click(object sender, EventArgs e)
        {
            // Process.Start with an address opens it through the shell's default handler.
            Process.Start("http://www.healthhelp.example/help/help_01.html");
        }

        private void tsmiMinToNotify_Click(object sender, EventArgs e)
        {
            // Closes the player window, then minimizes and hides the form, leaving the tray icon
            // click to bring it back.
            ClosePlayer();
            WindowState = FormWindowState.Minimized;
            this.Visible = false;
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            // A new dialog is built only when none is live; an existing hidden one is shown again
            // instead.
            if (ttips == null || ttips.IsDisposed)
            {
                String gg = Paths.GetfileAdd(Paths.PU_Gd, "P0*");
                if (GGDT != null && GGDT.Rows.Count >= 1)
                {
                    for (var i = 0; i < GGDT.Rows.Count; i++)
                    {
                        // The file-name part of gg (after the last backslash) is searched for in
                        // each row's Url. The loop does not break, so the last matching row
                        // supplies the link. If gg has no backslash, LastIndexOf gives -1 and
                        // Substring(0) uses the whole string.
                        if (GGDT.Rows[i]["Url"].ToString().Contains(gg.Substring(gg.LastIndexOf("\\") + 1)))
                        {
                            ttips = new TTips(StaticImpot.PU_PWD, gg, GGDT.Rows[i]["Linkage"].ToString());
                        }
                    }
                }
                else
                {
                    ttips = new TTips(StaticImpot.PU_PWD, gg, "");
                }
                // Rows exist but none matched, so the dialog falls back to an empty link.
                if (ttips == null || ttips.IsDisposed)
                {
                    ttips = new TTips(StaticImpot.PU_PWD, gg, "");
                }
                // ShowDialog(this) blocks until the dialog closes, so IsPassed is read only after
                // the user has answered. It is stored before Close raises the form's closing
                // events.
                isClickExit = true;
                ttips.ShowDialog(this);
                isTrueClosed = ttips.IsPassed;
                this.Close();
            }
            else
            {
                if (!ttips.IsDisposed && !ttips.Visible)
                {
                    ttips.Visible = true;
                }
            }
        }


        private void tsmiSolution_Click(object sender, EventArgs e)
        {
            ShowNormalForm();
            sportPerclick();
        }

        private void tsmiParentControl_Click(object sender, EventArgs e)
        {
            ShowNormalForm();
            pU_ControlPerClick();
        }

        private void tsmiVideo_Click(object sender, EventArgs e)
        {
            // Unlike the other tray items, this one does not restore a minimized form first.
            pU_VideoPerclik();
        }

        private void tsmiPlayNow_Click(object sender, EventArgs e)
        {
            ShowNormalForm();
            pu_PlayPerclick();
        }

        private void tsmiSuggest_Click(object sender, EventArgs e)
        {
            ShowNormalForm();
            melteLixPerClick();
        }

        private void PU_MainRongQi_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void Pu_Main_Activated(object sender, EventArgs e)
        {

            // Together with Deactivate, this keeps the form above other windows only while it is
            // the active window.
            this.TopMost = true;
        }

        private void Pu_Main_Deactivate(object sender, EventArgs e)
        {
            this.TopMost = false;
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // First click after start: opacity is set to 0 before showing, so the form appears
                // invisible and then fades in. isStartRun is cleared first, so the Tick handler is
                // attached only once.
                if (isStartRun)
                {
                    isStartRun = false;
                    Opacity = 0;
                    this.Visible = true;
                    WindowState = FormWindowState.Normal;
                    this.ShowInTaskbar = true;
                    t1.Tick += new EventHandler(t1_Tick);
                    t1.Interval = 100;
                    t1.Enabled = true;
                }
                else
                {
                    // Later clicks show the form at once at full opacity.
                    this.Visible = true;
                    WindowState = FormWindowState.Normal;
                    this.Opacity = 1;
                }
                if (solutionItemList1 != null)
                    solutionItemList1.AutoScroll = true;
                if (solutionItemList2 != null)
                    solutionItemList2.AutoScroll = true;
            }
        }
        private void t1_Tick(object sender, EventArgs e)
        {
            if (Opacity < 1)
            {
                // At 0.2 per 100 ms tick, opacity reaches 1 after about five ticks (about half a
                // second). The next tick disables and disposes the timer.
                Opacity = Opacity + .2;
            }
            else
            {
                t1.Enabled = false;
                t1.Dispose();
            }
        }
    }
}
