/*
 * Fetches remote content over HTTP into memory: one method saves a single downloaded resource as a
 * file in a given folder, and the other attaches a downloaded picture stream to each row of a
 * queried table. Both size a buffer from the response's Content-Length, read into it in chunks,
 * and call Application.DoEvents between chunks so the UI thread keeps handling messages. Both
 * swallow every exception and close the response if one was obtained. The picture download also
 * checks StaticImpot.IsConnected before each row and before each chunk.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Data;
using System.Data.SqlClient;
using DBMgr;

namespace PUBLIC
{
    public class Down
    {
        #region 从服务器下载xml方案保存到本地

        /// <summary>
        /// 下载zip包或者单独文件,保存到本地文件
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="local">保存地址</param>
        public void DownLoad(string url, string local)
        {
            // Locking on the instance makes concurrent calls on one Down object run one at a time;
            // separate instances do not block each other.
            lock (this)//添加作业锁
            {
                WebResponse response = null;
                try
                {
                    string filename = "";
                    // The name is the text after the last '/'. If the URL contains "mp4" anywhere,
                    // the name is cut at its first dot and given .avi, so .../intro.mp4 becomes
                    // intro.avi and .../a.b.mp4 becomes a.avi.
                    filename = url.Substring(url.LastIndexOf(@"/") + 1);
                    if (url.Contains("mp4"))
                    {
                        filename = filename.Split('.')[0] + @".avi";
                    }
                    // GetFileName drops any directory part left in the name, and an empty, "." or
                    // ".." name ends the call before any request, so the file lands directly
                    // inside local.
                    filename = Path.GetFileName(filename);
                    if (string.IsNullOrEmpty(filename) || filename == "." || filename == "..")
                    {
                        return;
                    }
                    string down_file = Path.Combine(local, filename);

                    long allFileLen = 0;
                    WebRequest request = HttpWebRequest.Create(new Uri(url));
                    response = request.GetResponse();
                    // A response without Content-Length reports -1, so the array allocation throws
                    // and the catch ends the call with no file written.
                    allFileLen = response.ContentLength;
                    Stream responseStream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(responseStream);
                    byte[] file = new byte[allFileLen];
                    int leftLen = file.Length;
                    int eachLen = 0;
                    // allFileLen never changes inside the loop, so the loop ends only when Read
                    // returns 0, which also happens once leftLen reaches 0.
                    while (allFileLen > 0)
                    {
                        Application.DoEvents();
                        int len = responseStream.Read(file, eachLen, leftLen);
                        if (len == 0) break;
                        eachLen += len;
                        leftLen -= len;
                    }

                    response.Close();
                    request.Abort();
                    using (FileStream fs = new FileStream(down_file, FileMode.Create, FileAccess.Write))
                        fs.Write(file, 0, file.Length);

                    //关闭所有的资源
                    responseStream.Close();
                    sr.Close();
                }
                catch
                {
                    if (response != null) response.Close();
                }
            }
        }

        #endregion

        #region 添加图片字段，并从服务器下载图片存储到本地

        public DataSet DownPicByTypeID(int typeid)
        {
            MemoryStream msPicture = null;
            string sql = null;
            sql = SqlStrings.fSqlSolution(typeid);
            DataSet dsSol = DBHelper.GetDataSet(sql, new SqlParameter[] { new SqlParameter("@TypeID", typeid) }, CommandType.Text);
            if (dsSol != null)
            {
                dsSol.Tables[0].Columns.Add(new DataColumn("MSmessage", typeof(MemoryStream)));
                
                    for (int i = 0; i < dsSol.Tables[0].Rows.Count; i++)
                    {
                        long allFileLen = 0;
                        // each row starts without a picture: a row with no bytes keeps none
                        msPicture = null;
                        WebResponse response = null;
                        try
                        {
                            // When not connected the row is skipped, and its MSmessage cell keeps
                            // its default.
                            if (StaticImpot.IsConnected())
                            {
                                string url = dsSol.Tables[0].Rows[i]["ImageUrl"].ToString();
                                WebRequest request = HttpWebRequest.Create(url);
                                response = request.GetResponse();
                                allFileLen = response.ContentLength;
                                Stream responseStream = response.GetResponseStream();
                                StreamReader sr = new StreamReader(responseStream);
                                byte[] file = new byte[allFileLen];
                                int leftLen = file.Length;
                                int eachLen = 0;
                                while (allFileLen > 0)
                                {
                                    // A dropped connection stops reading mid-image; the stream
                                    // built after the last chunk read is still stored.
                                    if (!StaticImpot.IsConnected())
                                    {
                                        break;
                                    }
                                    Application.DoEvents();
                                    int len = responseStream.Read(file, eachLen, leftLen);
                                    if (len == 0) break;
                                    eachLen += len;
                                    leftLen -= len;
                                    // A fresh stream over the whole buffer is built after every
                                    // chunk, so the stored one comes from the final read; Write
                                    // leaves its Position at the end, so a reader must rewind it.
                                    msPicture = new MemoryStream();
                                    msPicture.Write(file, 0, file.Length);
                                }
                                response.Close();
                                dsSol.Tables[0].Rows[i]["MSmessage"] = msPicture;
                            }

                        }
                        catch
                        {
                            if (response != null) response.Close();
                        }
                    }
                
            }

            return dsSol;
        }



        #endregion
    }
}
