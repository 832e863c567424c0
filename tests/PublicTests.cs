/*
 * Calls the PUBLIC helpers directly: the XML store for routines, the packed .kavi format read by
 * StaticImpot.PU_DrawImage, the last-line check of Log, zip extraction and Down.DownPicByTypeID.
 * The file tests get a fresh folder under the temp path from TempDir and delete it in finally, so
 * no test sees another's files. The Down test expects exactly three routines with pictures for
 * type 1.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using PUBLIC;
using Xunit;

namespace Tests
{
    public class PublicTests
    {
        /// <summary>
        /// The child element names of each routine entry; the values passed in and the reads by
        /// index below follow this order.
        /// </summary>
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
                // Each call writes an element named after the code under the DataSet root, with a
                // Name attribute and one child for each NameSP entry.
                PU_XML.Insert(file, "DataSet", "AD002", "Name", "运动操", NameSP, new[] { "/s/AD002.kavi", "颈肩放松操", "普通话", "AD002" });
                PU_XML.Insert(file, "DataSet", "AD003", "Name", "运动操", NameSP, new[] { "/s/AD003.kavi", "腰背伸展操", "普通话", "AD003" });
                // downloaded again: the entry is replaced, not doubled
                PU_XML.Insert(file, "DataSet", "AD002", "Name", "运动操", NameSP, new[] { "/s/AD002.kavi", "颈肩放松操2", "普通话", "AD002" });
                // One comment is added at root level and one inside the first entry, so relaxM has
                // nodes to remove. The count of 2 and the child indexes below hold only once the
                // comments are gone.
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

                // Deletes by XPath: only the AD002 element goes, and its sibling stays.
                PU_XML.Delete(file, "//AD002", "");
                doc.Load(file);
                Assert.Null(doc.SelectSingleNode("//AD002"));
                Assert.NotNull(doc.SelectSingleNode("//AD003"));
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
                // A 320x200 picture, so the 144x90 thumbnail asked for below has to be scaled.
                using (Bitmap b = new Bitmap(320, 200)) { b.SetPixel(0, 0, Color.Red); b.Save(png, ImageFormat.Png); }
                string txt = Path.Combine(dir, "AD009.txt");
                // Five lines, written as UTF-8 without a byte order mark, come back in PU_InfoBuf
                // in the same order.
                File.WriteAllText(txt, "AD009\r\n测试操\r\n01分26秒\r\n办公室人员\r\n普通话\r\n", new UTF8Encoding(false));
                string mp4 = Path.Combine(dir, "AD009.mp4");
                File.WriteAllBytes(mp4, new byte[100]);
                string lrc = Path.Combine(dir, "AD009.lrc");
                File.WriteAllText(lrc, "[00:00.00]");
                string kavi = Path.Combine(dir, "AD009.kavi");
                // Pack bundles the picture, text, video and lyric into one .kavi file, which
                // PU_DrawImage then reads back.
                Packer.Pack(kavi, png, txt, mp4, lrc);

                StaticImpot.PU_InfoStruct info = StaticImpot.PU_DrawImage(144, 90, kavi, false);
                Assert.Equal(new[] { "AD009", "测试操", "01分26秒", "办公室人员", "普通话" }, info.PU_InfoBuf);
                Assert.Equal(new Size(144, 90), info.imaged.Size);
                // Lists the files with the given extension, and gives null rather than an empty
                // array for a folder that does not exist.
                Assert.Equal(new[] { kavi }, StaticImpot.PU_StrFileRead(dir, "kavi"));
                Assert.Null(StaticImpot.PU_StrFileRead(Path.Combine(dir, "none"), "kavi"));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Log_ReadLastLineAfterWriteLog()
        {
            string dir = TempDir();
            string file = Path.Combine(dir, "record.log");
            try
            {
                // False for a missing file, and true only while the last written line holds the
                // text, as the three checks that follow show.
                Assert.False(Log.readLastLine(file, "退出正常"));
                Log.WriteLog(file, "2020/1/1 8:00:00运行软件");
                Log.WriteLog(file, "2020/1/1 9:00:00退出正常");
                Assert.True(Log.readLastLine(file, "退出正常"));
                Log.WriteLog(file, "2020/1/2 8:00:00运行软件");
                Assert.False(Log.readLastLine(file, "退出正常"));
                // Writing into a folder that does not exist must not throw.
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
                    // One entry sits in a subfolder and one at the top; both are expected directly
                    // in dest, so the folder part of an entry name is dropped.
                    using (StreamWriter w = new StreamWriter(z.CreateEntry("AD009/AD009.kavi").Open())) w.Write("k");
                    using (StreamWriter w = new StreamWriter(z.CreateEntry("AD009-CN.mp3").Open())) w.Write("m");
                }
                // dest ends in a separator because the asserts build file paths by plain
                // concatenation.
                string dest = Path.Combine(dir, "Sport") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dest);
                Assert.NotEqual("error", StaticImpot.unzipfile(zip, dest));
                Assert.Equal("k", File.ReadAllText(dest + "AD009.kavi"));
                Assert.True(File.Exists(dest + "AD009-CN.mp3"));

                string bad = Path.Combine(dir, "bad.zip");
                File.WriteAllText(bad, "not a zip");
                // Neither a file that is not a zip nor a missing file throws; both give the text
                // error.
                Assert.Equal("error", StaticImpot.unzipfile(bad, dest));
                Assert.Equal("error", StaticImpot.unzipfile(Path.Combine(dir, "missing.zip"), dest));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void Down_DownPicByTypeIDGivesTheRoutinesWithPictures()
        {
            // Type 1 must give exactly AD002, AD003 and AD005, in this order.
            DataSet ds = new Down().DownPicByTypeID(1);
            Assert.NotNull(ds);
            DataTable t = ds.Tables[0];
            Assert.Equal(new[] { "AD002", "AD003", "AD005" }, t.Rows.Cast<DataRow>().Select(r => r["Bianhao"].ToString()).ToArray());
            foreach (DataRow r in t.Rows)
            {
                Assert.Contains("分", r["TimeLength"].ToString());
                Assert.EndsWith(".zip", r["DownLoadUrl"].ToString());
                // MSmessage holds a MemoryStream that has to decode as an image.
                using (Image image = Image.FromStream((MemoryStream)r["MSmessage"]))
                {
                    Assert.True(image.Width > 0);
                }
            }
        }
    }
}
