/*
 * Appends lines to a text log and checks the last non-blank line. Both methods use UTF-8 and both
 * catch file errors, so a logging failure never reaches the caller.
 */
using System;
using System.IO;
using System.Text;

namespace PUBLIC
{
    #region 运行记录

    public class Log
    {
        /// <summary>
        /// 在记录文件末尾追加一行，文件不存在时建立，出错不抛出
        /// </summary>
        public static void WriteLog(string file, string line)
        {
            try
            {
                File.AppendAllText(file, line + Environment.NewLine, Encoding.UTF8);
            }
            catch { }
        }

        /// <summary>
        /// 最后一行是否包含text，文件不存在或为空时返回false
        /// </summary>
        public static bool readLastLine(string file, string text)
        {
            try
            {
                if (!File.Exists(file))
                {
                    return false;
                }
                string[] lines = File.ReadAllLines(file, Encoding.UTF8);
                // Scans backward past blank or whitespace-only lines: for lines a, b, "" it tests
                // b. A file of only blank lines falls through to false.
                for (int i = lines.Length - 1; i >= 0; i--)
                {
                    if (lines[i].Trim() != "")
                    {
                        return lines[i].Contains(text);
                    }
                }
            }
            catch { }
            return false;
        }
    }

    #endregion
}
