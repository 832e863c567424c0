/*
 * Unpacks an update package, in the record format the GZip summary describes, into a folder.
 * Decompress reads every record into memory before writing any file, so a truncated package fails
 * before anything is written. ReadFully and Check turn short reads into InvalidDataException, and
 * every exception ends as GZipResult.Errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Compress
{
    /// <summary>
    /// 升级包(.udf)解压的结果
    /// </summary>
    public class GZipResult
    {
        /// <summary>
        /// 解压是否出错
        /// </summary>
        public bool Errors { get; set; }
    }

    /// <summary>
    /// 升级包(.udf): 一个GZip流, 依次存放每个文件的记录:
    /// 相对路径的字节数(Int32), 相对路径(UTF-8, 以/分隔), 文件长度(Int64), 文件内容; 数值均为小端序
    /// </summary>
    public class GZip
    {
        /// <summary>
        /// 把升级包中的文件写到目录下(覆盖同名文件, 创建子目录); 出错时Errors为true, 不抛出异常
        /// </summary>
        public static GZipResult Decompress(string udfFile, string folder)
        {
            GZipResult result = new GZipResult();
            try
            {
                //先读出全部记录, 包损坏时一个文件也不写
                List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
                using (FileStream fs = File.OpenRead(udfFile))
                using (GZipStream gz = new GZipStream(fs, CompressionMode.Decompress))
                using (BinaryReader reader = new BinaryReader(gz))
                {
                    byte[] head;
                    // ReadBytes returns an empty array only at the end of the stream, which is the
                    // only normal exit; a partial 1 to 3 byte head fails Check.
                    while ((head = reader.ReadBytes(4)).Length > 0)
                    {
                        byte[] name = ReadFully(reader, BitConverter.ToInt32(Check(head, 4), 0));
                        // Each record's content is read whole into one array. A negative length
                        // makes ReadBytes throw, which ends as Errors.
                        byte[] data = ReadFully(reader, (int)BitConverter.ToInt64(ReadFully(reader, 8), 0));
                        files.Add(new KeyValuePair<string, byte[]>(Encoding.UTF8.GetString(name), data));
                    }
                }
                foreach (KeyValuePair<string, byte[]> file in files)
                {
                    string path = Path.Combine(folder, file.Key);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // A write failure also sets Errors, but any files written before it stay on
                    // disk.
                    File.WriteAllBytes(path, file.Value);
                }
            }
            catch (Exception)
            {
                result.Errors = true;
            }
            return result;
        }

        private static byte[] ReadFully(BinaryReader reader, int count)
        {
            return Check(reader.ReadBytes(count), count);
        }

        //记录被截断时抛出异常
        private static byte[] Check(byte[] bytes, int count)
        {
            // A short read means the stream ended inside a record.
            if (bytes.Length != count)
            {
                throw new InvalidDataException("升级包已损坏");
            }
            return bytes;
        }
    }
}
