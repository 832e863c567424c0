/*
 * Keeps three user-scoped flags, logonError, logoutError and affairError, in .NET application
 * settings, each defaulting to false. Default is one shared instance wrapped by
 * ApplicationSettingsBase.Synchronized, so access from different threads is serialized. The
 * setters only change the in-memory value; the user config file is written by Save.
 */
namespace GALNOFEN.Properties
{
    /// <summary>
    /// 用户设置：登录、注销和事务的出错状态，跨次运行保存
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool logonError
        {
            // The stored object is unboxed straight to bool.
            get { return ((bool)(this["logonError"])); }
            set { this["logonError"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool logoutError
        {
            get { return ((bool)(this["logoutError"])); }
            set { this["logoutError"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool affairError
        {
            get { return ((bool)(this["affairError"])); }
            set { this["affairError"] = value; }
        }
    }
}
