/*
 * Enforces a single running instance, then runs the update step and opens the main form. When
 * another process with the same name is already running, it shows and activates the window titled
 * with a fixed name and exits without creating a form. Otherwise it sets up Windows Forms
 * rendering and starts Pu_Main, handing over the first command-line argument in lower case when
 * there is one. Two helpers each run a batch file hidden and wait for it: one flushes the DNS
 * resolver cache, the other registers codec libraries found in the wmpcodec folder.
 */
#region
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
#endregion
namespace GALNOFEN
{
    static class Program
    {
        /// <summary>
        /// FindWindow with a null class name matches a top-level window of any class by its title;
        /// ShowWindow with 1 shows and restores it; SetForegroundWindow activates it.
        /// </summary>
        [DllImport("User32.dll ")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowText(IntPtr hwnd, char[] lpString);

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The count includes this process, so a count above 1 means another instance is already
            // running.
            int instanceCount = 0;
            // Processes are matched by name only, so any other program whose executable has the
            // same name is counted too.
            Process[] processes = Process.GetProcesses();//获取当前正在执行的进程
            //统计同名进程的数量
            foreach (Process process in processes)
            {
                try
                {
                    // Reading ProcessName of a process that has already exited throws
                    // InvalidOperationException, which is caught below.
                    if (process.ProcessName == Process.GetCurrentProcess().ProcessName)
                        instanceCount++;
                }
                catch (InvalidOperationException)
                {
                    // the process ended after the list was taken (the updater exits as it restarts this program)
                }
            }
            //主窗口的句柄
            if (instanceCount > 1)
            {
                IntPtr mainWindow = FindWindow(null, "lansavel");
                ShowWindow(mainWindow, 1);
                SetForegroundWindow(mainWindow);
                return;
            }

            Updater.Update(true);
            // Both settings must be applied before the first window is created, which is why they
            // come before Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0)
            {
                // Only the first argument is passed on, lowered with the current culture; any
                // further arguments are ignored.
                Application.Run(new Pu_Main(args[0].ToLower()));
            }
            else
            {
                Application.Run(new Pu_Main());
            }
        }

        /// <summary>
        /// 刷新本地DNS信息
        /// </summary>
        /// <returns></returns>
        public static bool FlushDns()
        {
            // The script goes into the startup folder, so that folder must be writable;
            // FileMode.Create overwrites a file left from an earlier run.
            string filePath = Path.Combine(Application.StartupPath, "flushdns.bat");
            try
            {
                var fs = new FileStream(filePath, FileMode.Create);
                var sw = new StreamWriter(fs);
                sw.WriteLine("ipconfig /flushdns");
                sw.Flush();
                sw.Close();
                fs.Close();
                var process = new Process { StartInfo = { UseShellExecute = false, CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden, RedirectStandardOutput = true, FileName = filePath, WorkingDirectory = Application.StartupPath } };
                process.Start();
                // Blocks until the command finishes; the exit code is not read, so true means only
                // that the script ran.
                process.WaitForExit();
                process.Close();
                // The script is deleted only on the success path; if an earlier step throws, the
                // method returns false and the file may remain.
                File.Delete(filePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 转换视频的格式支持
        /// </summary>
        public static bool WMPCodec()
        {
            // The wmpcodec folder must already exist, or FileStream throws and the method returns
            // false.
            string filePath = Path.Combine(Application.StartupPath+@"/wmpcodec", "wmpcodec.bat");
            try
            {
                // Unlike FlushDns, this script is written once and kept for later calls.
                if (!File.Exists(filePath))
                {
                    var fs = new FileStream(filePath, FileMode.Create);
                    var sw = new StreamWriter(fs);
                    sw.WriteLine("@echo off ");
                    // %%i is the batch-file form of a loop variable; with the working directory
                    // set to wmpcodec, each matching file there is registered silently by regsvr32
                    // /s.
                    sw.WriteLine("for %%i in (*.dll) do regsvr32 /s %%i ");
                    sw.WriteLine("for %%i in (*.ax) do regsvr32 /s %%i ");
                    sw.Flush();
                    sw.Close();
                    fs.Close(); 
                }
                var process = new Process { StartInfo = { UseShellExecute = false, CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden, RedirectStandardOutput = true, FileName = filePath, WorkingDirectory = Application.StartupPath + @"/wmpcodec" } };
                process.Start();
                process.WaitForExit();
                process.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
