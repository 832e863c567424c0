using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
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

        // A copy of the install folder: the updater with what it loads and the connection file (sct.dbs),
        // beside a stand-in for the main program, which is not built here: a small exe with its name and
        // version 1.0.0.0 that, when started, records the registry flag and version it finds.
        static string MakeInstallCopy(string dir)
        {
            string install = Path.Combine(dir, "install");
            Directory.CreateDirectory(install);
            foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                string name = Path.GetFileName(f);
                if (name.StartsWith("PXUpdater.exe") || name.EndsWith(".dll") || name == "sct.dbs")
                    File.Copy(f, Path.Combine(install, name));
            }
            Emit(install, MainExe, "using System; using System.IO; using Microsoft.Win32;\n" +
                "[assembly: System.Reflection.AssemblyFileVersion(\"1.0.0.0\")]\n" +
                "class P { static void Main() { RegistryKey k = Registry.LocalMachine.OpenSubKey(@\"SOFTWARE\\GalnoFen\");\n" +
                "File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, \"started.txt\"), k.GetValue(\"IsUpdate\") + \" \" + k.GetValue(\"Version\")); } }",
                "System.dll");
            return install;
        }

        // Runs mono on an exe of the install folder copy; the updater and its forms find their files
        // through Application.StartupPath, which is that folder only in a process started from it.
        static void Run(string dir, string install, string exe, string args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(install, exe) + "\" " + args);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = install;
            // registry and temp folder kept apart for the test
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            psi.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(dir, "temp")).FullName;
            using (Process p = Process.Start(psi))
            {
                if (!p.WaitForExit(120000)) { p.Kill(); Assert.True(false, exe + " did not finish"); }
            }
        }

        // 检查更新 on a new UserMainForm, made as Main makes it without arguments, in a process started in
        // the install folder copy; returns "message|upgrade button shown|check button text". With a version
        // given, it first sets the newest (setup) row to it through DBHelper and returns the rows changed.
        const string CheckSrc = @"using System; using System.IO; using System.Windows.Forms; using System.Data.SqlClient;
class D { [STAThread] static void Main(string[] args) {
  string result;
  if (args.Length > 0) {
    result = DBMgr.DBHelper.ExecuteNonQuerys(""UPDATE Tab_Version SET Version=@Version WHERE FileUrl='setup'"",
      new[] { new SqlParameter(""@Version"", args[0]) }, System.Data.CommandType.Text).ToString();
  } else {
    var form = new SuperUpdater.UserMainForm();
    form.Show();
    Application.DoEvents();
    var check = (Button)form.Controls.Find(""btnCheck"", true)[0];
    check.PerformClick();
    result = form.Controls.Find(""labelMessage"", true)[0].Text + ""|"" + form.Controls.Find(""btnUpdate"", true)[0].Visible + ""|"" + check.Text;
  }
  File.WriteAllText(Path.Combine(Application.StartupPath, ""check.txt""), result);
  Environment.Exit(0);
} }";

        static string Check(string dir, string install, string setNewest = "")
        {
            string file = Path.Combine(install, "check.txt");
            File.Delete(file);
            Run(dir, install, "check.exe", setNewest);
            return File.ReadAllText(file);
        }

        [Fact]
        public void Check_OffersTheNewerVersion_OrSaysUpToDate()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pxu" + Guid.NewGuid().ToString("N"));
            try
            {
                string install = MakeInstallCopy(dir);
                Emit(install, "check.exe", CheckSrc, "System.dll", "System.Data.dll", "System.Windows.Forms.dll",
                    Path.Combine(install, "PXUpdater.exe"), Path.Combine(install, "DBMgr.dll"));

                Assert.Equal("皮休健康助理软件已有新版本,您可以升级更新到版本:1.0.0.1|True|检查更新", Check(dir, install));

                Assert.Equal("1", Check(dir, install, "0.9.0.0"));
                try
                {
                    Assert.Equal("您安装的皮休健康助理软件已是最新版本!|False|退出", Check(dir, install));
                }
                finally { Check(dir, install, "1.0.0.1"); }
            }
            finally { Directory.Delete(dir, true); }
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
        public void SilentUpdate_InstallsThePackage_SetsTheFlag_AndRestartsTheMainProgram()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pxu" + Guid.NewGuid().ToString("N"));
            try
            {
                string install = MakeInstallCopy(dir);
                File.WriteAllText(Path.Combine(install, "version.txt"), "1.0.0.0\n");

                Run(dir, install, "PXUpdater.exe", "-skip");    // as the main program starts it

                Assert.Equal("1.0.0.1\n", File.ReadAllText(Path.Combine(install, "version.txt")));
                Assert.True(File.Exists(Path.Combine(install, "pxupdate", "version.txt")));
                string started = Path.Combine(install, "started.txt");
                for (int i = 0; i < 100 && !File.Exists(started); i++) Thread.Sleep(200);
                Thread.Sleep(200);
                Assert.Equal("1 1.0.0.1", File.ReadAllText(started));

                // without the connection file the check fails: the silent updater must still end (the main
                // program waits for it), leaving the folder as it was and the main program not restarted
                string failed = MakeInstallCopy(Path.Combine(dir, "failed"));
                File.Delete(Path.Combine(failed, "sct.dbs"));
                Run(Path.Combine(dir, "failed"), failed, "PXUpdater.exe", "-skip");
                Assert.False(File.Exists(Path.Combine(failed, "version.txt")));
                Assert.False(File.Exists(Path.Combine(failed, "started.txt")));
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
