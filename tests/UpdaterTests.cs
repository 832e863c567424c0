using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    public class UpdaterTests
    {
        const string MainExe = "皮休健康助理.exe";

        // Emits a small exe from C# source into dir (references: framework names or full paths).
        internal static void Emit(string dir, string name, string src, params string[] refs)
        {
            string tmp = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".exe");
            var ps = new CompilerParameters(refs, tmp) { GenerateExecutable = true };
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(ps, src);
            Assert.False(r.Errors.HasErrors, r.Errors.Count > 0 ? r.Errors[0].ToString() : "");
            File.Move(tmp, Path.Combine(dir, name));
        }

        // 检查更新 on a new UserMainForm, made as Main makes it without arguments, in a process started in
        // the install folder copy; returns "message|upgrade button shown|check button text".
        const string CheckSrc = @"using System; using System.IO; using System.Windows.Forms;
class D { [STAThread] static void Main() {
  var form = new SuperUpdater.UserMainForm();
  form.Show();
  Application.DoEvents();
  var check = (Button)form.Controls.Find(""btnCheck"", true)[0];
  check.PerformClick();
  File.WriteAllText(Path.Combine(Application.StartupPath, ""check.txt""),
    form.Controls.Find(""labelMessage"", true)[0].Text + ""|"" + form.Controls.Find(""btnUpdate"", true)[0].Visible + ""|"" + check.Text);
  Environment.Exit(0);
} }";

        internal static string Check(string install, Func<string, string, Process> start)
        {
            if (!File.Exists(Path.Combine(install, "check.exe")))
                Emit(install, "check.exe", CheckSrc, "System.dll", "System.Windows.Forms.dll", Path.Combine(install, "PXUpdater.exe"));
            WaitForExit(start("check.exe", ""));
            return File.ReadAllText(Path.Combine(install, "check.txt"));
        }

        static void WaitForExit(Process p)
        {
            if (!p.WaitForExit(120000)) { p.Kill(); Assert.Fail("did not finish"); }
        }

        [Fact]
        public void Check_OffersTheNewerVersion()
        {
            // the built main program (1.0.0.0) while the database offers 1.0.0.1; at 1.0.0.1 it is up to date
            // (MainTests' silent update)
            MainTests.WithInstall((install, start) =>
                Assert.Equal("皮休健康助理软件已有新版本,您可以升级更新到版本:1.0.0.1|True|检查更新", Check(install, start)));
        }

        static byte[] Udf(params object[] pathsAndContents)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(ms, CompressionMode.Compress))
            using (var w = new BinaryWriter(gz))
            {
                for (int i = 0; i < pathsAndContents.Length; i += 2)
                {
                    byte[] name = Encoding.UTF8.GetBytes((string)pathsAndContents[i]);
                    byte[] data = (byte[])pathsAndContents[i + 1];
                    w.Write(name.Length); w.Write(name); w.Write((long)data.Length); w.Write(data);
                }
            }
            return ms.ToArray();
        }

        [Fact]
        public void Decompress_WritesThePackagesFiles_AndReportsADamagedOne()
        {
            string dir = Path.Combine(Path.GetTempPath(), "udf" + Guid.NewGuid().ToString("N"));
            string install = Path.Combine(dir, "install");
            Directory.CreateDirectory(install);
            try
            {
                File.WriteAllText(Path.Combine(install, "version.txt"), "1.0.0.0");
                byte[] bin = { 0, 1, 2, 255 };
                byte[] udf = Udf("version.txt", Encoding.UTF8.GetBytes("1.0.0.1"), "pxupdate/PXUpdater.exe", bin);
                string file = Path.Combine(dir, "PXUpdate.udf");
                File.WriteAllBytes(file, udf);

                Assert.False(Compress.GZip.Decompress(file, install).Errors);
                Assert.Equal("1.0.0.1", File.ReadAllText(Path.Combine(install, "version.txt")));
                Assert.Equal(bin, File.ReadAllBytes(Path.Combine(install, "pxupdate", "PXUpdater.exe")));

                // a truncated package, a file that is no gzip at all and a missing file: Errors, nothing written
                string other = Path.Combine(dir, "other");
                byte[] cut = Udf("a.txt", new byte[100], "b.txt", new byte[100]);
                Array.Resize(ref cut, cut.Length - 12);
                File.WriteAllBytes(file, cut);
                Assert.True(Compress.GZip.Decompress(file, other).Errors);
                File.WriteAllText(file, "not a package");
                Assert.True(Compress.GZip.Decompress(file, other).Errors);
                Assert.True(Compress.GZip.Decompress(file + ".missing", other).Errors);
                Assert.False(Directory.Exists(other));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void SilentUpdate_WithoutTheConnectionFile_EndsAndChangesNothing()
        {
            // the check fails: the silent updater must still end (the main program waits for it), leaving the
            // folder as it was and the main program not restarted
            MainTests.WithInstall((install, start) =>
            {
                File.Delete(Path.Combine(install, "sct.dbs"));
                WaitForExit(start("PXUpdater.exe", "-skip"));
                Assert.False(File.Exists(Path.Combine(install, "version.txt")));
                Assert.Empty(MainTests.Running(install, MainExe));
            });
        }
    }
}
