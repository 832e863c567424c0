/*
 * Records application logons and logouts in the database and tracks, in the local machine
 * registry, whether this machine counts as a new user. The caller keeps the error flags and passes
 * the same variables by reference to OnLogon and later to OnLogout. The flags decide whether a
 * logon record is written and whether the matching logout is written or skipped. The registry
 * value is cleared only after a recorded logout, so the logon and logout of one session report the
 * same new-user state. Each public method returns false only when an exception escapes its body.
 */
using System;
using Microsoft.Win32;
using DBMgr;
using System.Data.SqlClient;
using System.Data;

namespace PUBLIC
{
    public class OnLineUserStat
    {
        /// <summary>
        /// Opens a subkey of HKEY_LOCAL_MACHINE, creating it if absent, and reads IsNewUser. A
        /// missing or non-integer value makes the cast throw, as does failing to open the key, so
        /// the machine then counts as new; only a stored integer other than 1 reports false.
        /// </summary>
        private static bool IsNewUser()
        {
            try
            {
                using (RegistryKey hklmKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\GalnoFen"))
                {
                    int reg = (int)hklmKey.GetValue("IsNewUser");
                    return reg == 1;
                }
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Changes a stored 1 to 0 and leaves other values alone; when the value is absent the cast
        /// throws and nothing is written, so such a machine keeps reporting new.
        /// </summary>
        private static void SetUserStatus()
        {
            try
            {
                using (RegistryKey hklmKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\GalnoFen"))
                {
                    int reg = (int)hklmKey.GetValue("IsNewUser");
                    if (1 == reg)
                    {
                        hklmKey.SetValue("IsNewUser", 0);
                    }
                }
            }
            catch
            {
                
            }
        }
        public static bool OnLogon(ref bool logonError, ref bool logoutError)
        {
            try
            {
                // Not being connected marks the logon as failed, which makes the next OnLogout
                // skip its database call.
                if (StaticImpot.IsConnected())
                {
                    // The startup counter is bumped on every connected call, whether or not a
                    // logon record follows.
                    DBHelper.ExecuteNonQuerys("sp_TimeStartup_AddAppStartupCnt", null, CommandType.StoredProcedure);

                    // A pending logout error suppresses this logon record and is cleared instead,
                    // so the following call writes one.
                    if (false == logoutError)
                    {
                        int errno = -2;
                        SqlParameter[] param = new SqlParameter[3];
                        param[0] = new SqlParameter("@IP", IPHelper.GetIndistinctiveIP());
                        param[1] = new SqlParameter("@IsNewUser", IsNewUser() ? 1 : 0);
                        param[2] = new SqlParameter("@IsLogon", "1");
                        errno = DBHelper.ExecuteNonQuerys("sp_Logoner", param, CommandType.StoredProcedure);
                        // -2, the preset value, marks failure; any other return from
                        // ExecuteNonQuerys counts as written.
                        if (-2 == errno)
                        {
                            logonError = true;
                        }
                    }
                    else
                    {
                        logoutError = false;
                    }
                }
                else
                {
                    logonError = true;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static bool OnLogon(ref bool logonError, ref bool logoutError, ref bool affairError)
        {
            try
            {
                if (StaticImpot.IsConnected())
                {
                    DBHelper.ExecuteNonQuerys("sp_TimeStartup_AddAppStartupCnt", null, CommandType.StoredProcedure);

                    if (false == logoutError && false == affairError)
                    {
                        int errno = -2;
                        SqlParameter[] param = new SqlParameter[3];
                        param[0] = new SqlParameter("@IP", IPHelper.GetIndistinctiveIP());
                        param[1] = new SqlParameter("@IsNewUser", IsNewUser() ? 1 : 0);
                        param[2] = new SqlParameter("@IsLogon", "1");
                        errno = DBHelper.ExecuteNonQuerys("sp_Logoner", param, CommandType.StoredProcedure);
                        if (-2 == errno)
                        {
                            logonError = true;
                        }
                        else
                        {
                            // Set after a written logon; it stays set until the four-argument
                            // OnLogout records the logout.
                            affairError = true;
                        }
                    }
                    else
                    {
                        logoutError = false;
                    }
                }
                else
                {
                    logonError = true;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static bool OnLogout(ref bool logonError, ref bool logoutError)
        {
            try
            {
                // A failed logon has no record to close, so both flags are reset and no logout is
                // written.
                if (logonError)
                {
                    logonError = false;
                    logoutError = false;
                    return true;
                }

                if (StaticImpot.IsConnected())
                {
                    int errno = -2;
                    SqlParameter[] param = new SqlParameter[3];
                    param[0] = new SqlParameter("@IP", IPHelper.GetIndistinctiveIP());
                    param[1] = new SqlParameter("@IsNewUser", IsNewUser() ? 1 : 0);
                    param[2] = new SqlParameter("@IsLogon", "0");
                    errno = DBHelper.ExecuteNonQuerys("sp_Logoner", param, CommandType.StoredProcedure);
                    if (-2 == errno)
                    {
                        logoutError = true;
                    }
                    else
                    {
                        // Because the registry flag is cleared only here, a machine stays new
                        // until its first recorded logout.
                        SetUserStatus();
                    }
                }
                else
                {
                    logoutError = true;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static bool OnLogout(ref bool logonError, ref bool logoutError, ref bool affairError)
        {
            try
            {
                if (logonError)
                {
                    logonError = false;
                    logoutError = false;
                    return true;
                }

                if (StaticImpot.IsConnected())
                {
                    int errno = -2;
                    SqlParameter[] param = new SqlParameter[3];
                    param[0] = new SqlParameter("@IP", IPHelper.GetIndistinctiveIP());
                    param[1] = new SqlParameter("@IsNewUser", IsNewUser() ? 1 : 0);
                    param[2] = new SqlParameter("@IsLogon", "0");
                    errno = DBHelper.ExecuteNonQuerys("sp_Logoner", param, CommandType.StoredProcedure);
                    if (-2 == errno)
                    {
                        logoutError = true;
                    }
                    else
                    {
                        // Clearing affairError lets the next three-argument OnLogon write a record
                        // again; on failure it stays set and blocks further logon records.
                        affairError = false;
                        SetUserStatus();
                    }
                }
                else
                {
                    logoutError = true;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
