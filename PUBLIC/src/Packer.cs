/*
 * Packs several files into one archive and reads them back. Each entry is a Header, made of an
 * 8-byte length from BitConverter and a 256-byte zero-padded UTF-16 name, followed by the file's
 * raw bytes. Pack writes entries in argument order, and Unpack and Unpackcheck walk them with
 * Header.ReadFrom until fewer than 264 header bytes remain. Unpack publishes image and text
 * entries through static fields, so callers read picture or text after it returns; each later call
 * that meets such an entry replaces them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using DBMgr;

namespace PUBLIC
{
    #region 打包和解包

    public class Packer
    {
        /// <summary>
        /// Holds the bytes of the last png or jpg entry Unpack read, with Position left at the end.
        /// </summary>
        public static MemoryStream picture;
        public static MemoryStream mavi;
        /// <summary>
        /// Text of the last txt entry, decoded with the system's default ANSI code page.
        /// </summary>
        public static String text;
        // 打包
        public static void Pack(String resultFilename, params string[] filenames)
        {
            // FileMode.Create truncates any existing archive, and every source file must exist,
            // because each one is opened in turn.
            using (FileStream fs = new FileStream(resultFilename, FileMode.Create, FileAccess.Write))
            {
                for (int i = 0; i < filenames.Length; i++)
                {
                    using (FileStream fs1 = new FileStream(filenames[i], FileMode.Open))
                    {
                        Header header = new Header();
                        header.Length = fs1.Length;
                        // Only the file name is stored, so sources from different folders with the
                        // same name produce entries that extract to one path.
                        header.filename = Path.GetFileName(filenames[i]);
                        header.WriteTo(fs);
                        byte[] buffer = new byte[header.Length];
                        fs1.Read(buffer, 0, buffer.Length);
                        fs.Write(buffer, 0, buffer.Length);
                    }
                }
            }
        }

        // 解包
        public static string[] Unpack(string filename, bool extract)
        {
            List<string> names = new List<string>();
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                Header header = new Header();
                // The loop stops at the first incomplete header, so trailing bytes shorter than
                // 264 are ignored.
                while (header.ReadFrom(fs))
                {
                    byte[] picBytes;
                    string storedName = header.filename;
                    string listedName = "";
                    // Names containing "mp4" are listed as the text before the first dot plus
                    // ".avi", so intro.mp4 is listed as intro.avi; storedName keeps the name as
                    // packed.
                    if (header.filename.Contains("mp4"))
                    {
                        string[] s = header.filename.Split('.');
                        s[0] = s[0] + ".avi";
                        listedName = s[0];
                    }
                    else
                    {
                        listedName = header.filename;
                    }
                    names.Add(listedName);
                    // The extension is the text after the last dot, compared ignoring case; a name
                    // with no dot is compared whole. Images and text are always read into memory,
                    // and other entries only when extracting.
                    if (string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "png", true) == 0 || string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "jpg", true) == 0)
                    {
                        picBytes = new byte[header.Length];
                        fs.Read(picBytes, 0, picBytes.Length);
                        picture = new MemoryStream();
                        picture.Write(picBytes, 0, picBytes.Length);
                    }
                    else if (string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "txt", true) == 0)
                    {
                        picBytes = new byte[header.Length];
                        fs.Read(picBytes, 0, picBytes.Length);
                        text = System.Text.Encoding.Default.GetString(picBytes);
                    }
                    else if (extract)
                    {
                        picBytes = new byte[header.Length];
                        fs.Read(picBytes, 0, picBytes.Length);
                    }
                    else
                    {
                        // Without extraction the entry's bytes are skipped by moving Position past
                        // them.
                        picBytes = new byte[8];
                        fs.Position += header.Length;
                    }
                    // With extract set, every entry, images and text included, is written under
                    // Paths.PU_PlayFile. The name is appended directly to that path, so the path
                    // must end with a separator.
                    if (extract)
                    {
                        try
                        {
                            if (!Directory.Exists(Paths.PU_PlayFile))
                            {
                                Directory.CreateDirectory(Paths.PU_PlayFile);   //建保存视频的文件夹
                            }

                            FileStream fs1;
                            string playName = "";
                            if (header.filename.Contains("mp4"))
                            {
                                string[] s = header.filename.Split('.');
                                s[0] = s[0] + ".avi";
                                playName = s[0];
                            }
                            else
                            {
                                playName = header.filename;
                            }
                            playName = Path.GetFileName(playName);
                            if (string.IsNullOrEmpty(playName) || playName == "." || playName == "..")
                            {
                                // An unusable name skips the write, but the entry stays in the
                                // returned list.
                                continue;
                            }
                            using (fs1 = new FileStream(Paths.PU_PlayFile + playName, FileMode.Create, FileAccess.Write))
                            {
                                fs1.Write(picBytes, 0, picBytes.Length);
                            }
                        }
                        catch { }
                    }
                }
            }
            GC.Collect();
            return names.ToArray();
        }

        // 检查解包
        public static bool Unpackcheck(string filename)
        {
            List<string> names = new List<string>();
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                Header header = new Header();
                int count = 0;
                // Accepts only entries whose extension is png, jpg, txt, mp4 or lrc and returns
                // false at the first other one, then requires exactly four entries. Types are not
                // checked for distinctness, so four png entries pass, while png, txt, mp4, lrc and
                // jpg give a count of 5 and fail.
                while (header.ReadFrom(fs))
                {
                    string storedName = header.filename;
                    names.Add(header.filename);
                    if (string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "png", true) == 0 || string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "jpg", true) == 0)
                    {
                        count = count + 1;
                    }
                    else if (string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "txt", true) == 0)
                    {
                        count = count + 1;
                    }
                    else if (string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "mp4", true) == 0)
                    {
                        count = count + 1;
                    }
                    else if (string.Compare(storedName.Substring(storedName.LastIndexOf('.') + 1), "lrc", true) == 0)
                    {
                        count = count + 1;
                    }
                    else
                    {
                        return false;
                    }
                    fs.Position += header.Length;
                }
                if (count != 4)
                {
                    return false;
                }
                return true;
            }
        }

        #region Nested type: Header

        /// <summary>
        /// One entry header, a fixed 264 bytes; the same instance is reused for every entry while
        /// reading.
        /// </summary>
        private class Header
        {
            public long Length;                                 //文件长度
            public string filename;                             //文件名

            // 将本对象所有数据写入输出流
            public void WriteTo(Stream fs)
            {
                byte[] len = BitConverter.GetBytes(Length);
                // Names longer than 128 UTF-16 characters exceed the 256-byte field and make
                // CopyTo throw.
                byte[] bytesFilename = new byte[256];

                byte[] filenamebuffer = System.Text.Encoding.Unicode.GetBytes(filename);
                filenamebuffer.CopyTo(bytesFilename, 0);

                fs.Write(len, 0, len.Length);
                fs.Write(bytesFilename, 0, bytesFilename.Length);
            }

            // 从输入流读取头部
            public bool ReadFrom(Stream fs)
            {
                // GetBytes here only supplies an 8-byte buffer; the read overwrites its contents.
                byte[] len = BitConverter.GetBytes(Length);
                byte[] bytesFilename = new byte[256];

                if (len.Length != fs.Read(len, 0, len.Length))
                {
                    return false;
                }
                if (bytesFilename.Length != fs.Read(bytesFilename, 0, bytesFilename.Length))
                {
                    return false;
                }

                Length = BitConverter.ToInt64(len, 0);
                // Trimming NUL characters removes the padding, so a name that itself ends in NUL
                // would lose it.
                filename = System.Text.Encoding.Unicode.GetString(bytesFilename).Trim(new char[] { '\0' });
                return true;
            }
        }

        #endregion
    }

    #endregion
}
