/*
 * Entry point of the updater: sets up WinForms rendering and runs UserMainForm, passing true when
 * any argument is "-skip".
 */
using System;
using System.Windows.Forms;

namespace SuperUpdater
{
    static class Program
    {
        /// <summary>
        /// 升级程序的主入口点。带 -skip 参数时(由主程序启动)静默升级。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The match ignores case and may be any argument in the list.
            if (Array.Exists(args, a => a.ToLower() == "-skip"))
            {
                Application.Run(new UserMainForm(true));
            }
            else
            {
                Application.Run(new UserMainForm());
            }
        }
    }
}
