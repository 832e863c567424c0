/*
 * Holds the SQL text used to query ads and programs. The ad queries all select Code, Url and
 * Linkage of enabled rows and differ only in the ADType filter: 0, 1, 2 or none. The two methods
 * return parameterized text, so the caller must bind @TypeID or @Bianhao on its command.
 */
namespace PUBLIC
{
    #region SQL语句

    /// <summary>
    /// 查询语句，值都以参数传入
    /// </summary>
    public class SqlStrings
    {
        /// <summary>
        /// 启用的片头广告
        /// </summary>
        public static string sqlEnableTitleAD = "select Code, Url, Linkage from Tab_AD where Enabled=1 and ADType=0";

        /// <summary>
        /// 启用的片尾广告
        /// </summary>
        public static string sqlEnableTrailerAD = "select Code, Url, Linkage from Tab_AD where Enabled=1 and ADType=1";

        /// <summary>
        /// 启用的图片广告
        /// </summary>
        public static string sqlEnablePictureAD = "select Code, Url, Linkage from Tab_AD where Enabled=1 and ADType=2";

        /// <summary>
        /// 所有启用的广告
        /// </summary>
        public static string sqlEnableAD = "select Code, Url, Linkage from Tab_AD where Enabled=1";

        /// <summary>
        /// 某类的方案，类别以参数@TypeID传入
        /// </summary>
        public static string fSqlSolution(int typeId)
        {
            // Rows come back ordered by Bianhao, so the list keeps a stable order between loads.
            return "select Bianhao, Title, TimeLength, People, Body, DownLoadUrl, DefaultDup, ImageUrl from Tab_Program where TypeID=@TypeID order by Bianhao";
        }

        /// <summary>
        /// 方案的配音语言，编号以参数@Bianhao传入
        /// </summary>
        public static string fSqlSolutionLanguage(string number)
        {
            return "select Bianhao, Language, DupUrl from Tab_ProgramLanguage where Bianhao=@Bianhao";
        }
    }

    #endregion
}
