/*
 * Extracts every entry of a zip archive into a folder; args[0] is the archive and args[1] the
 * target folder.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Compress
{
    public class UnZipClass
    {
        /// <summary>
        /// 解压zip文件: args[0]为zip文件, args[1]为解压到的目录(已有的同名文件被覆盖)
        /// </summary>
        public static void UnZip(string[] args)
        {
            using (ZipArchive zip = ZipFile.OpenRead(args[0]))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string file = Path.Combine(args[1], entry.FullName);
                    // The parent folder is created for every entry, so directory entries, whose
                    // Name is empty, create their folders and are then skipped.
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    if (entry.Name.Length > 0)
                    {
                        entry.ExtractToFile(file, true);
                    }
                }
            }
        }
    }
}
