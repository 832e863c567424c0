/*
 * Downloads the resource at a URL to a local file in 80 KB chunks, reading until the response
 * stream ends rather than trusting the declared length. It returns true on success, and false if
 * any step throws, such as a malformed or relative URI, an HTTP error status or a file write
 * error.
 */
using System;
using System.IO;
using System.Net;

namespace DBMgr
{
    /// <summary>
    /// 指定下载地址下载文件并保存到指定目录
    /// </summary>
    public class DownloadFile
    {
        /// <summary>
        /// 下载文件到指定的目的文件夹
        /// </summary>
        /// <param name="srcFile">源文件地址，文件地址</param>
        /// <param name="destFile">目的文件地址</param>
        /// <returns>true:成功 false:失败</returns>
        public static bool DownLoad(string srcFile, string destFile)
        {
            WebResponse response = null;
            try
            {

                long FileSize = 0;//将要下载文件的大小

                //连接远程服务器
                WebRequest req = WebRequest.Create(new Uri(srcFile));
                response = req.GetResponse();

                //获取服务器上文件的大小
                FileSize = response.ContentLength;

                //获得请求文件的数据流
                System.IO.Stream stream = response.GetResponseStream();

                //创建读取流
                StreamReader read = new StreamReader(stream);

                //写文件到指定目录（分块读取，不依赖服务器声明的大小）
                FileStream destFileStream = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                try
                {
                    Byte[] downFileBuffer = new Byte[81920];
                    int n;
                    // Read returns 0 only at the end of the stream; a short read just writes fewer
                    // bytes.
                    while ((n = stream.Read(downFileBuffer, 0, downFileBuffer.Length)) > 0)
                    {
                        destFileStream.Write(downFileBuffer, 0, n);
                    }
                }
                finally
                {
                    // The file is closed even when reading fails; the exception still reaches the
                    // outer catch and leaves whatever bytes were written at destFile.
                    destFileStream.Close();
                }

                //关闭资源
                response.Close();
                req.Abort();

                //释放资源
                stream.Close();
                read.Close();

                return true;
            }

            catch (Exception)
            {
                // On failure only the response is closed; the remaining streams are not.
                if (response != null) response.Close();
                return false;
            }
        }
    }
}
