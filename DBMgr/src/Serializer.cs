using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace DBMgr
{
    /// <summary>
    /// Serializes and deserializes an object, or an entire graph of connected objects
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// Only lets primitive values and strings be read back
        /// </summary>
        private sealed class SafeBinder : SerializationBinder
        {
            /// <summary>
            /// Any type other than a primitive or string is rejected, including arrays and
            /// collections, so only such graphs can be loaded.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unresolvable name return null, so it reaches the same
                // SerializationException below instead of a load exception.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && (type.IsPrimitive || type == typeof(string)))
                    return type;
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }

        /// <summary>
        /// Serialize an object into a file
        /// </summary>
        /// <param name="FileName">Fila name of the file to serialize into</param>
        /// <param name="obj">object to serialize</param>
        /// <returns>>True - if successful</returns>
        public static bool Serialize(string FileName, object obj)
        {
            // FileMode.Create truncates an existing file, so a failed write still loses its
            // previous contents.
            FileStream fs = new FileStream(FileName, FileMode.Create);
            
            //序列化目标对象
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(fs, obj);
                fs.Close();
                return true;
            }
                catch(SerializationException sex)
            {
                // Only SerializationException is reported as false. Other exceptions propagate to
                // the caller.
                MessageBox.Show("Failed to serialize. Reason: " + sex.Message);
                fs.Close();
                return false;
            }
        }

        /// <summary>
        /// Deserialize an object frm a file
        /// </summary>
        /// <param name="FileName">File name of the file to deerialize</param>
        /// <returns>Deserialized object</returns>
        public static object Deserialize(string FileName)
        {
            //完成文件是否存在的验证
            if ( ! System.IO.File.Exists(FileName) )
                return null;
            //反序列化对象
            object obj = null;
            // Reached only when the file exists; a missing file returns null rather than throwing.
            FileStream fs = new FileStream(FileName, FileMode.Open);

            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SafeBinder();
                obj = bf.Deserialize(fs);

            }
                catch(SerializationException sex)
            {
                MessageBox.Show("Failed to deserialize. Reason: " + sex.Message);
                // After showing the message, the exception is rethrown so callers still see the
                // failure. The finally block closes the file in both cases.
                throw;
            }
            finally
            {
                //进行流的关闭操作
                fs.Close();
            }

            return obj;            
        }
    }
}
