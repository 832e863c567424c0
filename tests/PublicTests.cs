using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using PUBLIC;
using Xunit;

namespace Tests
{
    public class PublicTests
    {
        static readonly string[] NameSP = new string[] { "path", "title", "peiyin", "code" };

        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pub" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void SportXml_InsertReadLikeLoadSportCase_ThenDelete()
        {
            string dir = TempDir();
            string file = Path.Combine(dir, "sport.xml");
            try
            {
                PU_XML.Insert(file, "DataSet", "AD002", "Name", "运动操", NameSP, new[] { "/s/AD002.kavi", "颈肩放松操", "普通话", "AD002" });
                PU_XML.Insert(file, "DataSet", "AD003", "Name", "运动操", NameSP, new[] { "/s/AD003.kavi", "腰背伸展操", "普通话", "AD003" });
                // downloaded again: the entry is replaced, not doubled
                PU_XML.Insert(file, "DataSet", "AD002", "Name", "运动操", NameSP, new[] { "/s/AD002.kavi", "颈肩放松操2", "普通话", "AD002" });
                XmlDocument raw = new XmlDocument();
                raw.Load(file);
                raw.DocumentElement.AppendChild(raw.CreateComment("note"));
                raw.DocumentElement.FirstChild.AppendChild(raw.CreateComment("note"));
                raw.Save(file);

                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                PU_XML.relaxM(ref doc);
                XmlNode main = doc.SelectSingleNode("DataSet");
                Assert.Equal(2, main.ChildNodes.Count);
                XmlNode first = main.ChildNodes[0];
                Assert.Equal("运动操", first.Attributes["Name"].Value);
                Assert.Equal("/s/AD002.kavi", first.ChildNodes.Item(0).InnerText);
                Assert.Equal("颈肩放松操2", first.ChildNodes.Item(1).InnerText);
                Assert.Equal("普通话", first.ChildNodes.Item(2).InnerText);
                Assert.Equal("AD002", first.ChildNodes.Item(3).InnerText);
                Assert.Equal("AD003", main.ChildNodes[1].ChildNodes.Item(3).InnerText);

                PU_XML.Delete(file, "//AD002", "");
                doc.Load(file);
                Assert.Null(doc.SelectSingleNode("//AD002"));
                Assert.NotNull(doc.SelectSingleNode("//AD003"));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void PwdXml_InsertReadUpdate()
        {
            string dir = TempDir();
            string file = Path.Combine(dir, "pwd.xml");
            try
            {
                Assert.Equal("", PU_XML.ReadChild(file, "//DataSet", "PWD", ""));
                PU_XML.Insert(file, "DataSet", "PWD", "111111");
                PU_XML.Insert(file, "DataSet", "Email", "a@mail.example");
                PU_XML.Insert(file, "DataSet", "PWD", "222222");
                Assert.Equal("222222", PU_XML.ReadChild(file, "//DataSet", "PWD", ""));
                PU_XML.Update(file, "//PWD", "", "333333");
                Assert.Equal("333333", PU_XML.ReadChild(file, "//DataSet", "PWD", ""));
                Assert.Equal("a@mail.example", PU_XML.ReadChild(file, "//DataSet", "Email", ""));
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                Assert.Equal(1, doc.SelectNodes("//PWD").Count);
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Kavi_DrawImageGivesFieldsAndThumbnail()
        {
            string dir = TempDir();
            try
            {
                string png = Path.Combine(dir, "AD009.png");
                using (Bitmap b = new Bitmap(320, 200)) { b.SetPixel(0, 0, Color.Red); b.Save(png, ImageFormat.Png); }
                string txt = Path.Combine(dir, "AD009.txt");
                File.WriteAllText(txt, "AD009\r\n测试操\r\n01分26秒\r\n办公室人员\r\n普通话\r\n", new UTF8Encoding(false));
                string mp4 = Path.Combine(dir, "AD009.mp4");
                File.WriteAllBytes(mp4, new byte[100]);
                string lrc = Path.Combine(dir, "AD009.lrc");
                File.WriteAllText(lrc, "[00:00.00]");
                string kavi = Path.Combine(dir, "AD009.kavi");
                Packer.Pack(kavi, png, txt, mp4, lrc);

                StaticImpot.PU_InfoStruct info = StaticImpot.PU_DrawImage(144, 90, kavi, false);
                Assert.Equal(new[] { "AD009", "测试操", "01分26秒", "办公室人员", "普通话" }, info.PU_InfoBuf);
                Assert.Equal(new Size(144, 90), info.imaged.Size);
                Assert.Equal(new[] { kavi }, StaticImpot.PU_StrFileRead(dir, "kavi"));
                Assert.Null(StaticImpot.PU_StrFileRead(Path.Combine(dir, "none"), "kavi"));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void TimeStringToNumber_GivesSeconds()
        {
            Assert.Equal(86L, StaticImpot.TimeStringToNumber("01分26秒"));
            Assert.Equal(143L, StaticImpot.TimeStringToNumber("02分23秒"));
            Assert.Equal(20L, StaticImpot.TimeStringToNumber("00分20秒"));
        }

        [Fact]
        public void Log_ReadLastLineAfterWriteLog()
        {
            string dir = TempDir();
            string file = Path.Combine(dir, "record.log");
            try
            {
                Assert.False(Log.readLastLine(file, "退出正常"));
                Log.WriteLog(file, "2020/1/1 8:00:00运行软件");
                Log.WriteLog(file, "2020/1/1 9:00:00退出正常");
                Assert.True(Log.readLastLine(file, "退出正常"));
                Log.WriteLog(file, "2020/1/2 8:00:00运行软件");
                Assert.False(Log.readLastLine(file, "退出正常"));
                Log.WriteLog(Path.Combine(dir, "no", "such.log"), "x");
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Unzipfile_ExtractsFlatOrSaysError()
        {
            string dir = TempDir();
            try
            {
                string zip = Path.Combine(dir, "AD009.zip");
                using (ZipArchive z = ZipFile.Open(zip, ZipArchiveMode.Create))
                {
                    using (StreamWriter w = new StreamWriter(z.CreateEntry("AD009/AD009.kavi").Open())) w.Write("k");
                    using (StreamWriter w = new StreamWriter(z.CreateEntry("AD009-CN.mp3").Open())) w.Write("m");
                }
                string dest = Path.Combine(dir, "Sport") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dest);
                Assert.NotEqual("error", StaticImpot.unzipfile(zip, dest));
                Assert.Equal("k", File.ReadAllText(dest + "AD009.kavi"));
                Assert.True(File.Exists(dest + "AD009-CN.mp3"));

                string bad = Path.Combine(dir, "bad.zip");
                File.WriteAllText(bad, "not a zip");
                Assert.Equal("error", StaticImpot.unzipfile(bad, dest));
                Assert.Equal("error", StaticImpot.unzipfile(Path.Combine(dir, "missing.zip"), dest));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Paths_FoldersEndWithSeparatorAndComeBackAfterDelete()
        {
            string root = System.Windows.Forms.Application.StartupPath;
            string[] made = new[] { "temp", "PlayFile", "Gd" }.Where(d => !Directory.Exists(Path.Combine(root, d))).ToArray();
            string ad = null;
            try
            {
                // DelTemp removes DownLoadtemp at every start; the next read must give it back
                Directory.Delete(Paths.DownLoadtemp, true);
                Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), Paths.DownLoadtemp);
                Assert.True(Directory.Exists(Paths.DownLoadtemp));
                Assert.True(Directory.Exists(Paths.PU_PlayFile));
                string gd = Paths.PU_Gd;
                ad = Path.Combine(gd, "F0" + Guid.NewGuid().ToString("N") + ".avi");
                File.WriteAllText(ad, "");
                Assert.Equal(ad, Paths.GetfileAdd(gd, "F0*"));
                Assert.Equal("", Paths.GetfileAdd(gd, "Q9*"));
            }
            finally
            {
                if (ad != null) File.Delete(ad);
                foreach (string d in made) Directory.Delete(Path.Combine(root, d), true);
            }
        }

        [Fact]
        public void Sql_QueryGgGivesTheEnabledAds()
        {
            DataSet ds = Sql.QueryGg("4");
            Assert.NotNull(ds);
            string[] urls = ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["url"].ToString()).OrderBy(u => u).ToArray();
            Assert.Equal(new[] { "http://localhost:8080/ad/E0001.mp4", "http://localhost:8080/ad/F0001.mp4", "http://localhost:8080/ad/P0001.png" }, urls);
            Assert.Equal(1, Sql.QueryGg("2").Tables[0].Rows.Count);
        }

        [Fact]
        public void Down_DownPicByTypeIDGivesTheRoutinesWithPictures()
        {
            DataSet ds = new Down().DownPicByTypeID(1);
            Assert.NotNull(ds);
            DataTable t = ds.Tables[0];
            Assert.Equal(new[] { "AD002", "AD003", "AD005" }, t.Rows.Cast<DataRow>().Select(r => r["Bianhao"].ToString()).ToArray());
            foreach (DataRow r in t.Rows)
            {
                Assert.Contains("分", r["TimeLength"].ToString());
                Assert.EndsWith(".zip", r["DownLoadUrl"].ToString());
                using (Image image = Image.FromStream((MemoryStream)r["MSmessage"]))
                {
                    Assert.True(image.Width > 0);
                }
            }
        }

        [Fact]
        public void SendMail_ReachesTheMailSink()
        {
            string mailDir = Environment.GetEnvironmentVariable("STUB_MAIL_DIR");
            if (string.IsNullOrEmpty(mailDir))
            {
                mailDir = Path.Combine(Path.GetTempPath(), "galnofen-mail");
            }
            string to = "t" + Guid.NewGuid().ToString("N") + "@mail.example";
            StaticImpot.SendMail("用户信息反馈", " ", "很好联系方式123", "Y", to);
            string found = null;
            for (int i = 0; i < 50 && found == null; i++)
            {
                if (Directory.Exists(mailDir))
                {
                    found = Directory.GetFiles(mailDir).FirstOrDefault(f => File.ReadAllText(f).Contains(to));
                }
                if (found == null) Thread.Sleep(100);
            }
            Assert.NotNull(found);
            File.Delete(found);
        }
    }
}
