using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using DBMgr;
using Xunit;

namespace Tests
{
    // Round trips through DBMgr to the stand-ins started by stubs/run.sh (database, web server).
    public class StandInTests
    {
        [Fact]
        public void GetVersionData_OffersTheSeededUpdateOnlyToOlderVersions()
        {
            VersionData data = VersionValidate.GetVersionData("1.0.0.0");
            Assert.Equal(1, data.Result);
            Assert.Equal("1.0.0.1", data.NewVersion);
            Assert.Equal("http://localhost:8080/update/PXUpdate.zip", data.FileUrl);

            // the newest version itself: only the setup row matches, nothing is offered
            Assert.NotEqual(1, VersionValidate.GetVersionData("1.0.0.1").Result);
        }

        [Fact]
        public void CounterProcedure_RaisesTheCountThatASelectReads()
        {
            int before = FPlayCount("VD003");
            Assert.Equal(1, DBHelper.ExecuteNonQuerys("sp_Video_AddFPlayCnt",
                new[] { new SqlParameter("@Code", "VD003") }, CommandType.StoredProcedure));
            try
            {
                Assert.Equal(before + 1, FPlayCount("VD003"));
            }
            finally
            {
                DBHelper.ExecuteNonQuerys("update Tab_Program set FPlayCnt=FPlayCnt-1 where Bianhao=@Code",
                    new[] { new SqlParameter("@Code", "VD003") }, CommandType.Text);
            }
        }

        static int FPlayCount(string code)
        {
            DataTable t = DBHelper.GetDataSets("select FPlayCnt from Tab_Program where Bianhao=@Code",
                new[] { new SqlParameter("@Code", code) }, CommandType.Text);
            return (int)t.Rows[0]["FPlayCnt"];
        }

        [Fact]
        public void DownLoad_SavesAFileFromTheWebServer()
        {
            string dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            try
            {
                Assert.True(DownloadFile.DownLoad("http://localhost:8080/sport/AD003.zip", dest));
                byte[] bytes = File.ReadAllBytes(dest);
                Assert.Equal("PK", Encoding.ASCII.GetString(bytes, 0, 2));
                Assert.Contains("AD003.kavi", Encoding.ASCII.GetString(bytes));

                Assert.False(DownloadFile.DownLoad("http://localhost:8080/sport/NOSUCH.zip", dest + ".2"));
            }
            finally
            {
                File.Delete(dest);
                File.Delete(dest + ".2");
            }
        }
    }
}
