/*
 * Issues the program's catalogue queries and usage statistics through DBHelper. The query methods
 * run synchronously and return a DataSet. Each statistics method starts a new thread that calls
 * one stored procedure and returns at once, without waiting for or reporting the result. Each
 * statistics pair is a public method taking the code string and a private overload of the same
 * name taking object, and the thread runs the private one.
 */
using System.Data;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Threading;
using DBMgr;

namespace PUBLIC
{
    public class Sql
    {
        #region 大类中类查询

        /// <summary>
        /// 大类、中类
        /// </summary>
        /// <returns>大类、中类列表</returns>
        public static DataSet LeiBieMessageByDS()
        {
            // Returns every row of Tab_VideoType unfiltered.
            string sql = @"select * from Tab_VideoType";
            return DBHelper.GetDataSet(sql, null, CommandType.Text);
        }

        public static DataSet SecondByLab(int parentID)
        {
            // Returns rows whose ParentID equals the argument, with the number formatted into the
            // SQL text rather than bound as a parameter.
            string sql = @"select * from Tab_VideoType where ParentID=" + parentID;
            return DBHelper.GetDataSet(sql, null, CommandType.Text);
        }
        #endregion

        #region 广告查询，更新
        public static DataSet QueryGg(string s)
        {
            string sql = "";
            // Selects the statement by code: "0" gives sqlEnableTitleAD, "1" gives
            // sqlEnableTrailerAD, "2" gives sqlEnablePictureAD, and any other string, null
            // included, gives sqlEnableAD.
            if (s == "0")
            {
                sql = SqlStrings.sqlEnableTitleAD;
            }

            else if (s == "1")
            {
                sql = SqlStrings.sqlEnableTrailerAD;
            }
            else if (s == "2")
            {
                sql = SqlStrings.sqlEnablePictureAD;
            }
            else
            {
                sql = SqlStrings.sqlEnableAD;
            }
            // Returns null when not connected, so callers must test for null before using the
            // result.
            if (StaticImpot.IsConnected())
            {
                return DBHelper.GetDataSet(sql, null, CommandType.Text);
            }
            return null;
        }
        #endregion

        #region 方案语言查询

        /// <summary>
        /// 方案语言查询
        /// </summary>
        /// <param name="strNumber">编号</param>
        /// <returns>返回语言列表</returns>
        public static DataSet QuerySolutionLanguage(string strNumber)
        {
            string sql = SqlStrings.fSqlSolutionLanguage(strNumber);
            // The statement text comes from SqlStrings, and strNumber is also bound as @Bianhao.
            return DBHelper.GetDataSet(sql, new SqlParameter[] { new SqlParameter("@Bianhao", strNumber) }, CommandType.Text);
        }
        #endregion

        #region 更新系统点击量、曝光量、下载量、播放量等

        /// <summary>
        /// 更新广告点击量
        /// </summary>
        /// <param name="code">广告编码</param>
        public static void UpdateADClickCount(string code)
        {
            // ParameterizedThreadStart needs a method taking object, so this binds the private
            // overload rather than this method, and the code reaches it as the thread argument.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateADClickCount));
            // The thread is a foreground thread, so the process does not exit until the call
            // finishes. An exception from the database call is not handled on that thread.
            x.Start(code);
        }
        /// <summary>
        /// Runs on the worker thread: builds the two parameters and runs the click procedure,
        /// ignoring its return value.
        /// </summary>
        private static void UpdateADClickCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[2];
            // as string yields null for a non-string argument; the public overload only passes a
            // string.
            param[0] = new SqlParameter("@Code", (obj as string));
            // The address lookup includes a web request and runs on the worker thread, so the
            // caller is not delayed by it.
            param[1] = new SqlParameter("@IP", IPHelper.GetIndistinctiveIP());
            // Unlike QueryGg, no connection check precedes the call.
            DBHelper.ExecuteNonQuerys("dbo.sp_AD_AddClickCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新广告曝光量
        /// </summary>
        /// <param name="code">广告编码</param>
        public static void UpdateADExposalCount(string code)
        {
            // Same pattern as the click counter, sending the code and the combined address to the
            // exposal procedure.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateADExposalCount));
            x.Start(code);
        }
        private static void UpdateADExposalCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter("@Code", (obj as string));
            param[1] = new SqlParameter("@IP", IPHelper.GetIndistinctiveIP());
            DBHelper.ExecuteNonQuerys("dbo.sp_AD_AddExposalCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新方案下载量
        /// </summary>
        /// <param name="code">方案编码</param>
        public static void UpdateSolutionDownloadCount(string code)
        {
            Thread x = new Thread(new ParameterizedThreadStart(UpdateSolutionDownloadCount));
            x.Start(code);
        }
        private static void UpdateSolutionDownloadCount(object obj)
        {
            // Solution counters send only the code, with no address.
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Program_AddDownloadCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新方案全片下载量
        /// </summary>
        /// <param name="code">方案编码</param>
        public static void UpdateSolutionFullDownloadCount(string code)
        {
            // Full-download variant of the same shape, calling the FDownload procedure.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateSolutionFullDownloadCount));
            x.Start(code);
        }
        private static void UpdateSolutionFullDownloadCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Program_AddFDownloadCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新方案使用量
        /// </summary>
        /// <param name="code">方案编码</param>
        public static void UpdateSolutionUsedCount(string code)
        {
            // Runs on its own thread like the others, so two rapid calls may run their procedures
            // in either order.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateSolutionUsedCount));
            x.Start(code);
        }
        private static void UpdateSolutionUsedCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Program_AddUserCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新方案播放量
        /// </summary>
        /// <param name="code">方案编码</param>
        public static void UpdateSolutionPlayCount(string code)
        {
            // Play counter with one @Code parameter; the caller does not wait.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateSolutionPlayCount));
            x.Start(code);
        }
        private static void UpdateSolutionPlayCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Program_AddPlayCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新方案全片播放量
        /// </summary>
        /// <param name="code">方案编码</param>
        public static void UpdateSolutionFullPlayCount(string code)
        {
            // Full-play counter of the same one-parameter shape.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateSolutionFullPlayCount));
            x.Start(code);
        }
        private static void UpdateSolutionFullPlayCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Program_AddFPlayCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新视频下载量
        /// </summary>
        /// <param name="code">视频编码</param>
        public static void UpdateVideoDownloadCount(string code)
        {
            // Video counters mirror the solution ones but call the sp_Video procedures.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateVideoDownloadCount));
            x.Start(code);
        }
        private static void UpdateVideoDownloadCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Video_AddDownloadCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新视频全片下载量
        /// </summary>
        /// <param name="code">视频编码</param>
        public static void UpdateVideoFullDownloadCount(string code)
        {
            // Full-download counter for videos, one @Code parameter.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateVideoFullDownloadCount));
            x.Start(code);
        }
        private static void UpdateVideoFullDownloadCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Video_AddFDownloadCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新视频播放量
        /// </summary>
        /// <param name="code">视频编码</param>
        public static void UpdateVideoPlayCount(string code)
        {
            // Play counter for videos, started on a new thread.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateVideoPlayCount));
            x.Start(code);
        }
        private static void UpdateVideoPlayCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Video_AddPlayCnt", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 更新视频全片播放量
        /// </summary>
        /// <param name="code">视频编码</param>
        public static void UpdateVideoFullPlayCount(string code)
        {
            // Full-play counter for videos, the last of the per-code counters.
            Thread x = new Thread(new ParameterizedThreadStart(UpdateVideoFullPlayCount));
            x.Start(code);
        }
        private static void UpdateVideoFullPlayCount(object obj)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@Code", (obj as string));
            DBHelper.ExecuteNonQuerys("sp_Video_AddFPlayCnt", param, CommandType.StoredProcedure);
        }
        #endregion

        #region 时段统计

        /// <summary>
        /// 时段统计（系统唤醒）
        /// </summary>
        public static void UpdateTimeStartupCount()
        {
            // The time-slot counters take no argument, so a plain ThreadStart bound to the
            // parameterless worker is used.
            Thread x = new Thread(DoUpdateTimeStartupCount);
            x.Start();
        }
        private static void DoUpdateTimeStartupCount()
        {
            DBHelper.ExecuteNonQuerys("sp_TimeStartup_AddTimeStartupCnt", null, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 时段统计（活动提醒）
        /// </summary>
        public static void UpdateMonkeyPromptCount()
        {
            // Same no-argument pattern for the activity-prompt counter.
            Thread x = new Thread(DoUpdateMonkeyPromptCount);
            x.Start();
        }
        private static void DoUpdateMonkeyPromptCount()
        {
            DBHelper.ExecuteNonQuerys("sp_TimeStartup_AddMonkeyPromptCnt", null, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 时段统计（系统启动）
        /// </summary>
        public static void UpdateAppStartupCount()
        {
            // Runs the same procedure that OnLogon calls directly on each connected logon.
            Thread x = new Thread(DoUpdateAppStartupCount);
            x.Start();
        }
        private static void DoUpdateAppStartupCount()
        {
            DBHelper.ExecuteNonQuerys("sp_TimeStartup_AddAppStartupCnt", null, CommandType.StoredProcedure);
        }

        #endregion
    }
}
