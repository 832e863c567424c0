/*
 * Reads and writes string values under one registry subkey, under HKEY_CURRENT_USER unless another
 * root is given, and offers a static check for whether a file extension has a key under
 * HKEY_CLASSES_ROOT. Each method opens and closes its own key, so an instance holds only the path
 * and root.
 */
using System;
using Microsoft.Win32;

namespace DBMgr
{
    public class Register
    {
        /// <summary>
        /// 检查系统是否注册了此文件类型
        /// </summary>
        /// <param name="ExtendName">文件类型名称，例如“.scc”</param>
        /// <returns>如果没有注册，则返回false</returns>
        public static bool FileTypeRegistered(string ExtendName)
        {
            // Only the subkey's existence is checked, not what it contains.
            RegistryKey rs = Registry.ClassesRoot.OpenSubKey(ExtendName);
            if (rs != null)
            {
                rs.Close();
                return true;
            }
            else
                return false;
        }

        #region / 构造函数 /

        //读写指定的软件注册路径的值
        /// <summary>
        /// 构造函数
        /// </summary>
        public Register(string softwareKey) : this(softwareKey, Registry.CurrentUser) { }

        /// <summary>
        /// 私有变量 相对路径
        /// </summary>
        private string softwareKey = string.Empty;

        /// <summary>
        /// 私有变量 注册表Key类型
        /// </summary>
        private RegistryKey rootRegistry = Registry.CurrentUser;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="softwareKey">软件路径</param>
        /// <param name="rootRegistry">RigistryKey</param>
        public Register(string softwareKey, RegistryKey rootRegistry)
        {
            this.softwareKey = softwareKey;
            this.rootRegistry = rootRegistry;
        }

        #endregion


        #region / GetValue(string key) /

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="key">关键字</param>
        /// <returns>指定关键字的注册表内容</returns>
        public string GetValue(string key)
        {
            if (key == null)
                throw (new ArgumentNullException("key"));

            string resultString = string.Empty;
            
            try
            {
                // A missing subkey or value makes this throw a NullReferenceException, which is
                // swallowed, so "" comes back for a missing key, a missing value and an empty
                // stored value alike. Non-string values go through ToString, so a DWORD 5 gives
                // "5".
                using (RegistryKey registryKey = rootRegistry.OpenSubKey(softwareKey))
                    resultString = registryKey.GetValue(key).ToString();
            }
            catch { }

            return resultString;
        }

        #endregion


        #region / SaveValue(string key,string value) /

        /// <summary>
        /// 将数据保存到注册表
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="value">数据值</param>
        public bool SaveValue(string key, string value)
        {
            if (key == null)
                throw (new ArgumentNullException("key"));
            if (value == null)
                throw (new ArgumentNullException("value"));


            // The key is opened writable; CreateSubKey builds any missing parts of the path.
            RegistryKey registryKey = rootRegistry.OpenSubKey(softwareKey, true);
            if (registryKey == null)
                registryKey = rootRegistry.CreateSubKey(softwareKey);

            // A string value is stored as REG_SZ.
            registryKey.SetValue(key, value);
            registryKey.Close();

            // Failures such as denied access throw instead of returning false, so the result is
            // always true.
            return true;
        }

        #endregion

        }
}
