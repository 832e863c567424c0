/*
 * Shared static helpers for the main program and its tools. They hold the default management
 * password, read packed exercise files into a thumbnail and text fields, and check the network
 * with a short cache. They also unpack zip downloads, send mail, parse durations, and write
 * registry values for settings and autostart. Most helpers catch every exception and report
 * failure only through a return value or not at all. Callers therefore cannot tell a failed
 * registry write or mail send from a successful one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PUBLIC
{
    #region 公用静态方法

    public class StaticImpot
    {
        /// <summary>
        /// 管理密码，没有密码文件时为初始密码123456
        /// </summary>
        public static string PU_PWD = "123456";

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        #region 运动操信息

        /// <summary>
        /// 运动操的信息：PU_InfoBuf为txt的各行(编号、名称、时长、人群、配音)，imaged为缩略图
        /// </summary>
        public class PU_InfoStruct
        {
            /// <summary>
            /// Five slots are fixed in advance; PU_DrawImage fills at most five lines and leaves
            /// the slots for any missing lines null.
            /// </summary>
            public string[] PU_InfoBuf = new string[5];
            public Image imaged;
        }

        /// <summary>
        /// 文件夹(不含子文件夹)中扩展名为ext的文件的完整路径，没有时返回null
        /// </summary>
        public static string[] PU_StrFileRead(string dir, string ext)
        {
            if (!Directory.Exists(dir))
            {
                return null;
            }
            // GetFullPath makes the returned paths absolute even when dir is relative. Under
            // Windows matching rules, a three-letter extension pattern also matches longer
            // extensions that start with it.
            string[] files = Directory.GetFiles(Path.GetFullPath(dir), "*." + ext, SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
            {
                return null;
            }
            return files;
        }

        /// <summary>
        /// 读取.kavi：缩略图缩放为width×height，txt按行拆为PU_InfoBuf。extract为真时同时解包到PU_PlayFile
        /// </summary>
        public static PU_InfoStruct PU_DrawImage(int width, int height, string path, bool extract)
        {
            PU_InfoStruct info = new PU_InfoStruct();
            Packer.Unpack(path, extract);
            // The decoded image is disposed once a resized Bitmap copy exists, so info.imaged does
            // not depend on the stream. Invalid image data throws to the caller.
            using (Image image = Image.FromStream(Packer.picture))
            {
                info.imaged = new Bitmap(image, width, height);
            }
            // Carriage returns are dropped so CRLF and LF text split the same way: "A01\r\nTitle"
            // gives A01 and Title.
            string[] lines = Packer.text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length && i < info.PU_InfoBuf.Length; i++)
            {
                info.PU_InfoBuf[i] = lines[i].Trim();
            }
            return info;
        }

        #endregion

        #region 网络

        private static object connLock = new object();
        private static int connTick;
        private static bool connState;
        private static bool connRead;

        /// <summary>
        /// 网络是否可用。结果保留1秒，供下载时逐块调用
        /// </summary>
        public static bool IsConnected()
        {
            // The lock keeps the three cache fields consistent when several download threads call
            // this at once.
            lock (connLock)
            {
                // Refreshes when nothing has been read yet, when more than 1000 ms have passed, or
                // when the tick difference is negative; otherwise the cached state is returned.
                if (!connRead || Environment.TickCount - connTick > 1000 || Environment.TickCount - connTick < 0)
                {
                    try
                    {
                        connState = NetworkInterface.GetIsNetworkAvailable();
                    }
                    catch
                    {
                        connState = false;
                    }
                    connTick = Environment.TickCount;
                    connRead = true;
                }
                return connState;
            }
        }

        /// <summary>
        /// 把zip中的文件(不含目录)解压到destDir，返回解出的文件名(逗号分隔)，失败时返回"error"
        /// </summary>
        public static string unzipfile(string zipPath, string destDir)
        {
            try
            {
                List<string> names = new List<string>();
                using (ZipArchive zip = ZipFile.OpenRead(zipPath))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        // An empty Name marks a directory entry and is skipped. Other entries are
                        // written flat into destDir by file name alone, so same-named files from
                        // different folders overwrite each other. destDir must already exist, or
                        // the result is "error".
                        if (entry.Name == "")
                        {
                            continue;
                        }
                        entry.ExtractToFile(Path.Combine(destDir, entry.Name), true);
                        names.Add(entry.Name);
                    }
                }
                // An archive holding only folders returns "", which is different from "error".
                return string.Join(",", names.ToArray());
            }
            catch
            {
                return "error";
            }
        }

        /// <summary>
        /// 发送邮件。主机和端口取自配置文件appSettings的MailHost、MailPort(缺省localhost:2525)；
        /// attachment为附件路径(文件不存在时不附)，priority为"Y"时以高优先级发送。发送失败不抛出。
        /// </summary>
        public static void SendMail(string subject, string attachment, string body, string priority, string to)
        {
            try
            {
                string host = ConfigurationManager.AppSettings["MailHost"];
                string port = ConfigurationManager.AppSettings["MailPort"];
                if (string.IsNullOrEmpty(host))
                {
                    host = "localhost";
                }
                if (string.IsNullOrEmpty(port))
                {
                    port = "2525";
                }
                // The recipient is also the sender, so the message goes from and to the same
                // address.
                using (MailMessage mail = new MailMessage(to, to))
                {
                    mail.Subject = subject;
                    mail.Body = body;
                    mail.SubjectEncoding = Encoding.UTF8;
                    mail.BodyEncoding = Encoding.UTF8;
                    if (priority == "Y")
                    {
                        mail.Priority = MailPriority.High;
                    }
                    // A path of " " trims to "", and File.Exists returns false for it, so no
                    // attachment is added.
                    if (attachment != null && File.Exists(attachment.Trim()))
                    {
                        mail.Attachments.Add(new Attachment(attachment.Trim()));
                    }
                    // A MailPort value that is not a number makes int.Parse throw; the catch turns
                    // that into a silent no-op like any other send failure.
                    SmtpClient client = new SmtpClient(host, int.Parse(port));
                    client.Send(mail);
                }
            }
            catch { }
        }

        #endregion

        #region 时间

        /// <summary>
        /// "MM分SS秒"转为秒数，如"01分26秒"为86
        /// </summary>
        public static long TimeStringToNumber(string s)
        {
            long minutes = 0;
            // Without 分 the index is -1, so Substring(0) keeps the whole string as seconds: 45秒
            // gives 45.
            int i = s.IndexOf('分');
            if (i >= 0)
            {
                minutes = long.Parse(s.Substring(0, i));
            }
            string sec = s.Substring(i + 1).Replace("秒", "").Trim();
            long seconds = (sec == "" ? 0 : long.Parse(sec));
            // Trace: 02分05秒 gives minutes 2 and seconds 05, so 2*60+5 = 125. 03分 gives 180 because
            // an empty seconds part counts as 0.
            return minutes * 60 + seconds;
        }

        #endregion

        #region Windows系统

        /// <summary>
        /// 在HKLM\SOFTWARE\GalnoFen写入(delete为假)或删除(delete为真)名为name的值
        /// </summary>
        public static void PU_RegistryKey(string name, bool delete, string value)
        {
            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise. Writing under
                // HKLM needs administrator rights; a denial is caught and ignored.
                RegistryKey hklmKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\GalnoFen");
                if (delete)
                {
                    // The false argument makes deleting a value that is not there a no-op instead
                    // of an error.
                    hklmKey.DeleteValue(name, false);
                }
                else
                {
                    hklmKey.SetValue(name, value);
                }
                hklmKey.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 开机启动：在当前用户的Run键下加入或删除本程序
        /// </summary>
        public static void AutoStart(bool enable)
        {
            try
            {
                RegistryKey runKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                if (enable)
                {
                    // The executable path is quoted so a startup folder with spaces still runs as
                    // one command.
                    runKey.SetValue("GalnoFen", "\"" + Application.ExecutablePath + "\"");
                }
                else
                {
                    runKey.DeleteValue("GalnoFen", false);
                }
                runKey.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 64位系统返回"64"，否则返回"32"
        /// </summary>
        public static string Detect3264()
        {
            return Environment.Is64BitOperatingSystem ? "64" : "32";
        }

        /// <summary>
        /// 关闭Windows(shutdown.exe -s)
        /// </summary>
        public static void Shutdown()
        {
            try
            {
                // -s shuts down and -t 0 sets no delay; the call returns as soon as the process
                // has started.
                ProcessStartInfo psi = new ProcessStartInfo("shutdown.exe", "-s -t 0");
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                Process.Start(psi);
            }
            catch
            {

            }
        }

        #endregion
    }

    #endregion
}
