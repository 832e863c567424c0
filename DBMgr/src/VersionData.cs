/*
 * Holds the outcome of an update check: the current and newest version strings, a download URL and
 * a Result code of 1 (newer version), 0 (up to date) or -1 (missing data). The constructor sets
 * Result by comparing the two versions field by field as integers.
 */
using System;
using System.Data.SqlClient;

namespace DBMgr
{
    public class VersionData
    {
        public VersionData()
        {
            //1 即有新版本 0没有新版本 -1 无法连接服务器
            Result = 0; 
        }

        public VersionData(string currVersion, string newVersion, string url)
        {
            CurrentVersion = currVersion;
            NewVersion= newVersion;
            FileUrl = url;
            // Any null argument gives -1 before the versions are compared.
            if (currVersion != null && newVersion != null && url != null)
            {
                if (CompareVersion(currVersion, newVersion) >= 0)
                {
                    //没有新版本
                    Result = 0;
                }
                else
                {
                    //有新版本
                    Result = 1;
                }
            }
            else
            {
                Result = -1;
            }
        }

        /// <summary>
        ///比较版本号的大小 v1>v2时 返回1，v1=v2时返回0，v1<v2时返回-1
        /// </summary>
        private static int CompareVersion(String v1, String v2)
        {
            // Both strings need exactly four numeric parts. Fewer parts throw
            // IndexOutOfRangeException; with five, the fourth part keeps "4.5" and int.Parse
            // throws FormatException. These exceptions propagate out of the constructor.
            string[] version1 = v1.Split(new char[] { '.' }, 4);
            string[] version2 = v2.Split(new char[] { '.' }, 4);
            int result = 0;
            for (int i = 0; i < 4; i++)
            {
                if (int.Parse(version1[i]) > int.Parse(version2[i]))
                {
                    result = 1;
                    break;
                }
                else if (int.Parse(version1[i]) < int.Parse(version2[i]))
                {
                    result = -1;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 当前版本
        /// </summary>
        public string CurrentVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 新版本
        /// </summary>
        public string NewVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 文件下载URL
        /// </summary>
        public string FileUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 更新结果
        /// </summary>
        public int Result
        {
            get;
            set;
        }
    }
}
