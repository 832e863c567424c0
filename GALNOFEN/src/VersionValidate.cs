/*
 * Checks whether the running executable needs an update and, if so, runs PXUpdater.exe from the
 * startup folder. ValidateUpdate passes the program's own path to DBMgr.VersionValidate and turns
 * the reported Result into a flag. UpdateStart() uses that flag to launch the updater with -skip
 * and waits for it to exit. UpdateStart(false) starts the updater without arguments and returns at
 * once.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace GALNOFEN
{
    public class VersionValidate
    {
        /// <summary>
        /// Returns true only when the check on the running program's own file reports Result 1. Any other result means
        /// no update.
        /// </summary>
        public static bool ValidateUpdate()
        {
            string filePath = Application.ExecutablePath;
            DBMgr.VersionData data = DBMgr.VersionValidate.ValidateUpdate(filePath, false);
            if (data.Result != 1)
            {
                return false;
            }
            return true;
        }

        public static void UpdateStart()
        {
            if (ValidateUpdate())
            {
                UpdateStart(true);
            }
        }
        public static void UpdateStart(bool skip)
        {
            try
            {
                string fileName = Path.Combine(Application.StartupPath, "PXUpdater.exe");
                if (skip)
                {
                    Process process = Process.Start(fileName, "-skip");
                    if (process != null)
                    {
                        process.WaitForExit();
                    }
                }
                else
                {
                    Process.Start(fileName);
                }
            }
            catch (Exception exception)
            {
                // Any failure to start the updater, such as a missing file, is shown to the user
                // instead of being thrown.
                MessageBox.Show(exception.Message, "皮休健康助理升级程序出错了", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
