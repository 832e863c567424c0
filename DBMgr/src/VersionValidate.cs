/*
 * Looks up whether a newer release exists for a file. ValidateUpdate reads the file's version
 * resource, and GetVersionData queries Tab_Version through DBHelper for the 'setup' row (newest
 * version) and the row for the current version (its download URL), then packs both into a
 * VersionData whose constructor sets the result code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DBMgr
{
    public class VersionValidate
    {
        public static VersionData GetVersionData(string currVersion)
        {
            string newVersion=null;
            string url=null;
            string sql = "SELECT Version ,DownLoadUrl ,FileUrl FROM Tab_Version WHERE FileUrl='setup' or Version=@Version";
            // A null Value would leave the parameter unsent and the query would fail, so a null
            // version becomes an empty string.
            SqlParameter[] paras = { new SqlParameter("@Version", currVersion ?? "") };
            DataSet ds = DBHelper.GetDataSet(sql, paras, CommandType.Text);
            if (ds != null)
            {
                // Only an exact two-row result is read; otherwise newVersion and url stay null and
                // the VersionData result is -1.
                if (ds.Tables.Count>=0&&ds.Tables[0].Rows.Count == 2)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["FileUrl"].ToString() == "setup")
                        {
                            newVersion = ds.Tables[0].Rows[i]["Version"].ToString();
                        }
                        else if (ds.Tables[0].Rows[i]["Version"].ToString() == currVersion)
                        {
                            // The URL is taken from the current version's row, not from the setup
                            // row.
                            url = ds.Tables[0].Rows[i]["DownLoadUrl"].ToString();
                        }
                    }
                }
                return new VersionData(currVersion, newVersion, url);
            }
            // null here means the query failed, for example because the connection could not be
            // opened.
            return null;
        }

        public static VersionData ValidateUpdate(String fileName,bool bSkip)
        {
            try
            {
                if (bSkip==false)
                {
                    // A file without a version resource gives a null FileVersion, which leads to a
                    // result of -1.
                    System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileName);
                    string version = versionInfo.FileVersion;

                    //提取最新版本信息
                    return GetVersionData(version); 
                }
                return null;
            }
            catch (Exception)
            {
                // A missing file and the parse errors from VersionData's comparison also end here,
                // so null covers a skipped check and every failure.
                return null;
            }
        }
       }
}
