/*
 * Runs the Video form as the message loop of its own process, with visual styles on and the
 * GDI-based text rendering default.
 */
using System;
using System.Windows.Forms;

namespace PU_Video
{
    static class Program
    {
        /// <summary>
        /// 健康视频独立进程入口 (主程序在64位系统上启动 PU_Video.exe)
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Video());
        }
    }
}
