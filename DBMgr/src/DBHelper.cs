/*
 * Runs SQL Server commands through one static connection whose connection string is read from an
 * encrypted file beside the executable and prefixed with a server address resolved by DNS. Every
 * query helper gets that shared connection from the Connection property, binds the caller's
 * parameters and turns any exception into a sentinel result (-1, null or false) instead of
 * throwing. ExcuteTransaction is the exception to this path: it runs on a connection and
 * transaction supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;


namespace DBMgr
{
    public class DBHelper
    {
        /// <summary>
        /// Its UTF-8 form is 16 bytes, which selects AES-128 in AES.Decrypt; it has to match the
        /// key used when sct.dbs was written.
        /// </summary>
        static private string key = "ABCDEFGHIJKLMNOP";      //AES-128强度加密Key

        /// <summary>
        /// 连接对象
        /// </summary>
         static SqlConnection connection;
         public static SqlConnection Connection
         {
             // Every read repeats the file read, decryption and DNS lookup, even when the cached
             // connection is returned unchanged. If sct.dbs is missing, Deserialize returns null
             // and AES.Decrypt throws, so the getter throws.
             get {
                 //---构造连接字符串---begin
                 string filePath = System.IO.Path.Combine(Application.StartupPath, "sct.dbs");
                 string encrypted = (string)Serializer.Deserialize(filePath);
                 string connectionString = AES.Decrypt(encrypted,key);
                 string ip="";
                 // Only the first address the resolver returns is used.
                 ip = Dns.GetHostAddresses("dbserver.example")[0].ToString();

                 connectionString = "server=" + ip + connectionString;
                 //---构造连接字符串---end

                 //连接数据库
                 if (connection == null)
                 {
                     //第一次时，连接不存在，则先实例化，然后打开.
                     connection = new SqlConnection(connectionString);
                     // The connection is built only on the first call; later calls rebuild the
                     // string but keep using this instance.
                     connection.Open();
                 }
                 else
                 {
                     //判断连接状态，如果状态为关闭，则打开.
                     if (connection.State == System.Data.ConnectionState.Closed)
                     {
                         connection.Open();
                     }
                     else if (connection.State == System.Data.ConnectionState.Broken)
                     {
                         // A Broken connection has to be closed before it can be opened again.
                         connection.Close();
                         connection.Open();
                     }
                    
                     //默认，将不进行操作.
                 }
                 // States such as Open, Connecting or Fetching are returned as they are, so all
                 // callers share one live connection.
                 return connection;
             }
         }
       /// <summary>
        /// 增加/删除/更新
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static int ExecuteNonQuerys(String sql, SqlParameter[] values, System.Data.CommandType type)
        {
            // Any exception, including one thrown by the Connection getter, gives -1.
            // ExecuteNonQuery itself also returns -1 for statements that report no row count.
            try
            {
                SqlCommand command = new SqlCommand(sql, Connection);
                command.CommandType = type;
                if (values != null && values.Length > 0)
                {
                    // AddRange attaches the caller's SqlParameter objects to this command; a
                    // parameter that already belongs to another command's collection throws
                    // ArgumentException, which ends in the failure result.
                    command.Parameters.AddRange(values);
                }
                return command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return -1;
            }
        }
        
        /// <summary>
        /// 统计
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static int ExecuteScalars(String sql, SqlParameter[] values, System.Data.CommandType type) 
        {
            try
            {
                SqlCommand command = new SqlCommand(sql, Connection);
                command.CommandType = type;
                if (values != null && values.Length > 0)
                {
                    command.Parameters.AddRange(values);
                }
                // Convert.ToInt32 turns a null result (no rows) into 0, while a SQL NULL (DBNull)
                // throws and yields -1. Example: COUNT(*) of 7 gives 7.
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 检索结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static SqlDataReader ExecuteReaders(String sql, SqlParameter[] values, System.Data.CommandType type)
        {
            try
            {
                SqlCommand command = new SqlCommand(sql, Connection);

                command.CommandType = type;
                if (values != null && values.Length > 0)
                {
                    command.Parameters.AddRange(values);
                }
                // The reader keeps the shared connection busy; until it is closed, other commands
                // on that connection fail unless the connection string enables multiple active
                // result sets. Closing the reader leaves the connection open.
                return command.ExecuteReader();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 返回结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static System.Data.DataSet GetDataSet(String sql, SqlParameter[] values, System.Data.CommandType type)
        {
            try
            {
                SqlCommand command = new SqlCommand(sql, Connection);
                command.CommandType = type;
                if (values != null && values.Length > 0)
                {
                    command.Parameters.AddRange(values);
                }
                SqlDataAdapter adap = new SqlDataAdapter(command);
                System.Data.DataSet ds = new System.Data.DataSet();
                // Fill on an already open connection leaves it open.
                adap.Fill(ds);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 返回结果集中的第一个表
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetDataSets(String sql, SqlParameter[] values, System.Data.CommandType type)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                SqlCommand command = new SqlCommand(sql, Connection);
                command.CommandType = type;
                if (values!=null&&values.Length > 0)
                {
                    command.Parameters.AddRange(values);
                }
                SqlDataAdapter adap = new SqlDataAdapter(command);
                adap.Fill(ds);
                // A command that returns no result set leaves Tables empty; indexing it then
                // throws and the method returns null.
                return ds.Tables[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 执行事务
        /// </summary>
        /// <param name="newconn"></param>
        /// <param name="tran"></param>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool ExcuteTransaction(SqlConnection newconn, SqlTransaction tran, string sql, SqlParameter[] paras, System.Data.CommandType type)
        {
            // The caller owns newconn and tran: opening, commit and rollback happen outside this
            // method, and tran must belong to newconn or execution throws.
            try
            {
               
                SqlCommand cmd = new SqlCommand(sql, newconn);
                cmd.Transaction = tran;
                cmd.CommandType = type;
                if (paras!=null&&paras.Length>0)
                {
                    cmd.Parameters.AddRange(paras);
                } 
                int result = cmd.ExecuteNonQuery();
                // Zero affected rows, a -1 row count and any exception all give false, so only a
                // statement that changed at least one row counts as success.
                if (result > 0)
                {
                    return true;
                }
                return false;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 返回第一行第一列
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public static string Scalar(string sql, SqlParameter[] paras, System.Data.CommandType type)
        {
            try
            {
                SqlCommand cm = new SqlCommand(sql, Connection);
                cm.CommandType = type;
                if (paras!=null && paras.Length > 0)
                {
                    cm.Parameters.AddRange(paras);
                }
                object result = cm.ExecuteScalar();
                if (result != null)
                {
                    // DBNull.Value.ToString() is also "", so a SQL NULL and a missing row give the
                    // same result.
                    return result.ToString();
                }
                return "";
            }
            catch { }
            // a failed query gives null, a query without a value ""
            return null;
        }
    }
}
