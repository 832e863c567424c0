/*
 * Tests the DBMgr helpers one at a time. They cover VersionData's comparison result, an
 * AES-encrypted connection string round-tripped through Serializer, a fresh registry key under
 * CurrentUser, DBHelper.Scalar against the configured database, and DownloadFile against the local
 * web server on port 8080. Each test uses GUID-named files or keys and removes them afterwards.
 */
using System;
using System.IO;
using System.Text;
using DBMgr;
using Xunit;

namespace Tests
{
    public class DBMgrTests
    {
        [Fact]
        public void VersionData_OffersOnlyANewerVersion()
        {
            // Result is 1 when the second version is higher and 0 when it is equal or lower. It is
            // -1 when the update address is null.
            Assert.Equal(1, new VersionData("1.0.0.0", "1.0.0.1", "http://x/u.zip").Result);
            Assert.Equal(1, new VersionData("1.9.9.9", "2.0.0.0", "http://x/u.zip").Result);
            Assert.Equal(0, new VersionData("1.0.0.2", "1.0.0.2", "http://x/u.zip").Result);
            Assert.Equal(0, new VersionData("2.0.0.0", "1.9.0.0", "http://x/u.zip").Result);
            // no update row for the current version: the server could not tell
            Assert.Equal(-1, new VersionData("1.0.0.0", "1.0.0.1", null).Result);
        }

        [Fact]
        public void SctDbs_ReadsBackTheConnectionText()
        {
            const string key = "ABCDEFGHIJKLMNOP";
            string text = ",1433;database=galnofen;uid=sa;pwd=stand-in";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbs");
            try
            {
                Assert.True(Serializer.Serialize(file, AES.Encrypt(text, key)));
                string read = (string)Serializer.Deserialize(file);
                Assert.Equal(text, AES.Decrypt(read, key));
                // A missing file deserializes to null instead of throwing.
                Assert.Null(Serializer.Deserialize(file + ".missing"));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void Register_SavesAndReadsAValue()
        {
            string soft = @"SOFTWARE\GalnoFenTest" + Guid.NewGuid().ToString("N");
            var reg = new Register(soft);
            // A value never saved reads back as an empty string. The second Register instance
            // shows that the saved value persists beyond the first object.
            Assert.Equal(string.Empty, reg.GetValue("IsUpdate"));
            Assert.True(reg.SaveValue("IsUpdate", "1"));
            Assert.Equal("1", new Register(soft).GetValue("IsUpdate"));
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(soft);
        }

        // through the database stand-in
        [Fact]
        public void Scalar_TellsAFailedQueryFromAnEmptyResult()
        {
            // An empty result gives an empty string, while a failed query gives null, so callers
            // can tell the two apart.
            Assert.Equal("", DBHelper.Scalar("select Version from Tab_Version where Version='0'", null, System.Data.CommandType.Text));
            Assert.Null(DBHelper.Scalar("select Version from NoSuchTable", null, System.Data.CommandType.Text));
        }

        // through the web stand-in (nginx on localhost:8080)
        [Fact]
        public void DownLoad_SavesAFileFromTheWebServer()
        {
            string dest = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            try
            {
                Assert.True(DownloadFile.DownLoad("http://localhost:8080/sport/AD003.zip", dest));
                byte[] bytes = File.ReadAllBytes(dest);
                // The file starts with the zip signature and names its entry, so real archive
                // bytes were written.
                Assert.Equal("PK", Encoding.ASCII.GetString(bytes, 0, 2));
                Assert.Contains("AD003.kavi", Encoding.ASCII.GetString(bytes));

                // A missing file on the server makes DownLoad return false.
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
