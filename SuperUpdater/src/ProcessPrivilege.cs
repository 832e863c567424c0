/*
 * Turns on four named privileges on the current process token through advapi32.
 * SetProcessPrivilege opens the token, looks up each name's LUID, enables it with
 * AdjustTokenPrivileges, and closes the handle. Any failure is ignored silently. Enabling only
 * takes effect for privileges the token already holds.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperUpdater
{
    /// <summary>
    /// 进程提权:为当前进程打开备份/恢复/关机/调试权限,避免写安装目录和结束进程时访问拒绝
    /// </summary>
    public class ProcessPrivilege
    {
        private const int SE_PRIVILEGE_ENABLED = 0x00000002;
        private const int TOKEN_QUERY = 0x00000008;
        private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private static readonly string[] privileges = { "SeDebugPrivilege", "SeBackupPrivilege", "SeRestorePrivilege", "SeShutdownPrivilege" };

        /// <summary>
        /// This matches TOKEN_PRIVILEGES with a single entry: a count, an 8-byte LUID and its
        /// attributes, with Pack = 1 so no padding follows Count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LookupPrivilegeValue(string host, string name, ref long pluid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr htok, bool disall, ref TokPriv1Luid newst, int len, IntPtr prev, IntPtr relen);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr h);

        public static void SetProcessPrivilege()
        {
            //只有Windows有进程令牌,其他系统直接返回
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            try
            {
                IntPtr htok = IntPtr.Zero;
                // If the token cannot be opened there is no handle to close, so the method returns
                // at once.
                if (!OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok))
                {
                    return;
                }
                foreach (string name in privileges)
                {
                    TokPriv1Luid tp = new TokPriv1Luid();
                    tp.Count = 1;
                    tp.Attr = SE_PRIVILEGE_ENABLED;
                    // Names that cannot be looked up are skipped.
                    if (LookupPrivilegeValue(null, name, ref tp.Luid))
                    {
                        // The result is not checked, and no previous state is kept (length 0, null
                        // buffers). The call still succeeds when a privilege is not held.
                        AdjustTokenPrivileges(htok, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero);
                    }
                }
                CloseHandle(htok);
            }
            catch
            {
            }
        }
    }
}
