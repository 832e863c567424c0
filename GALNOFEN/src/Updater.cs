/*
 * Applies files staged in a pxupdate folder beside the executable when the IsUpdate value under
 * the machine-wide GalnoFen registry key allows it, then clears that value. Returns true once the
 * value is reset, and false when disabled or when any step throws.
 */
using System; 
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

namespace GALNOFEN
{
    public class Updater
    {
        public static bool Update(bool enable)
        {
            if (!enable)
            {
                return false;
            }
            RegistryKey key = null;
            try
            {
                // Opens the key or creates it. Writing under LocalMachine can fail without enough
                // rights, which falls to the outer catch and returns false.
                key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalnoFen");
                int IsUpdate = 0;
                try
                {
                    // A missing or non-integer value makes this cast throw. That case is treated
                    // as 1, so the first run on a machine applies any staged files.
                    IsUpdate = (Int32)key.GetValue("IsUpdate");
                }
                catch
                {
                    key.SetValue("IsUpdate", 1);
                    IsUpdate = 1;
                }
                if (IsUpdate == 1)
                {
                    string pxupdate = Path.Combine(Application.StartupPath, "pxupdate");
                    if (Directory.Exists(pxupdate))
                    {
                        DirectoryInfo dir = new DirectoryInfo(pxupdate);
                        FileInfo[] files = dir.GetFiles();
                        foreach (FileInfo file in files)
                        {
                            // Copies only top-level files, overwriting existing ones; subfolders
                            // are not copied but are removed by the recursive delete below.
                            File.Copy(file.FullName, Path.Combine(Application.StartupPath, file.Name), true);
                        }
                        Directory.Delete(pxupdate, true);
                    }
                }
                // Reached only after every copy succeeds; if a copy throws, IsUpdate stays 1 and
                // the next call repeats the whole copy.
                key.SetValue("IsUpdate", 0);
                key.Close();
                return true;

            }
            catch (Exception)
            {
                if (key != null) key.Close();
                return false;
            }
        }
    }
}
