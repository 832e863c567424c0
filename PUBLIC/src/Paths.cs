/*
 * Builds the program's file and folder paths under the executable's startup folder. File
 * properties only combine a name and do not touch the disk. Folder properties create the folder on
 * each read if it is missing, and return it with a trailing separator so callers can append a file
 * name by concatenation. GetfileAdd finds the first file in a folder that matches a pattern.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PUBLIC
{
    #region 程序文件和文件夹路径

    /// <summary>
    /// 主程序的文件和文件夹，都在安装目录(Application.StartupPath)下。
    /// 文件夹以分隔符结尾，读取时不存在就建立。
    /// </summary>
    public class Paths
    {
        /// <summary>
        /// 控制面板设置(PU_Control)
        /// </summary>
        public static string ControlPath
        {
            get { return Path.Combine(Application.StartupPath, "control.dat"); }
        }

        /// <summary>
        /// 密码文件
        /// </summary>
        public static string PwdPath
        {
            get { return Path.Combine(Application.StartupPath, "pwd.xml"); }
        }

        /// <summary>
        /// 运行记录
        /// </summary>
        public static string RecordPath
        {
            get { return Path.Combine(Application.StartupPath, "record.log"); }
        }

        /// <summary>
        /// 运动操列表
        /// </summary>
        public static string SportPath
        {
            get { return Path.Combine(Application.StartupPath, "sport.xml"); }
        }

        /// <summary>
        /// 已安装的运动操(.kavi)
        /// </summary>
        public static string DownLoadSport
        {
            get { return Folder("Sport"); }
        }

        /// <summary>
        /// 下载中的临时文件
        /// </summary>
        public static string DownLoadtemp
        {
            get { return Folder("temp"); }
        }

        /// <summary>
        /// 播放时解包的文件
        /// </summary>
        public static string PU_PlayFile
        {
            get { return Folder("PlayFile"); }
        }

        /// <summary>
        /// 广告文件
        /// </summary>
        public static string PU_Gd
        {
            get { return Folder("Gd"); }
        }

        /// <summary>
        /// 文件夹中第一个符合pattern的文件的完整路径，没有时返回""
        /// </summary>
        public static string GetfileAdd(string dir, string pattern)
        {
            if (!Directory.Exists(dir))
            {
                return "";
            }
            // Directory.GetFiles does not promise an order, so with several matches the first is
            // whichever the file system lists first.
            string[] files = Directory.GetFiles(dir, pattern);
            if (files.Length > 0)
            {
                return files[0];
            }
            return "";
        }

        private static string Folder(string name)
        {
            // For startup folder App and name temp, this gives App plus separator, temp,
            // separator: the trailing separator is always added.
            string dir = Path.Combine(Application.StartupPath, name) + Path.DirectorySeparatorChar;
            if (!Directory.Exists(dir))
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(dir);
            }
            return dir;
        }
    }

    #endregion
}
