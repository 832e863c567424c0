/*
 * Computes the standard reflected CRC-32 checksum for byte arrays, ASCII strings and whole files.
 * A static constructor fills a 256-entry lookup table once, and each public method passes its
 * bytes to ByteCRC, which walks that table one byte at a time.
 */
using System;
using System.IO;
using System.Text;

namespace DownloadMag
{
    /// <summary>
    /// CRC32校验算法
    /// </summary>
    public sealed class CRC32
    {
        
        #region 定义静态变量
        /// <summary>
        /// Holds the CRC of each possible byte value; the entries fit in 32 bits even though they
        /// are typed ulong.
        /// </summary>
        static ulong[] Crc32Table;
        #endregion

        #region 构造函数
        static CRC32()
        {
            GetCRC32Table();//它的初始化会在静态字段初始化语句执行之后。
        }
        #endregion

        #region 初始化CRC表
        //32位CRC冗余校验
        static void GetCRC32Table()
        {
            Crc32Table = new ulong[256];
            for (int iIndexTable = 0; iIndexTable < 256; iIndexTable++)
            {
                ulong crc = (ulong)iIndexTable;
                // Eight shift-and-xor steps with the reflected polynomial 0xEDB88320 process one
                // byte's bits, lowest bit first.
                for (int j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)//逐次更新CRC
                        crc = (crc >> 1) ^ 0xEDB88320;//将CRC256个数字对应的值计算出来,存到表中,等候取用
                    else crc >>= 1; 
                }
	            Crc32Table[iIndexTable] = crc;
            }
        }
        #endregion

        #region Byte数组CRC32冗余校验
        /// <param name="buffer">字节数组</param>
        public static ulong ByteCRC(ref byte[] buffer)
        {
            // Starts at all ones and inverts at the end, so an empty array returns 0.
            ulong crc = 0xFFFFFFFF;
            ulong len = (ulong)buffer.Length;
			for (ulong i = 0; i < len; i++)
			{

				// The low byte of the running CRC xor the input byte picks the table entry, and
				// the rest of the CRC shifts down eight bits.
				crc = (crc >> 8) ^ Crc32Table[(crc & 0xFF) ^ buffer[i]];
			}
            return crc ^ 0xFFFFFFFF;
        }
        #endregion

        #region 字符串_CRC32冗余校验
        /// <param name="sInputValue">字符串</param>
        public static ulong StringCRC(String sInputValue)
        {
        	// Characters outside ASCII become '?' bytes before hashing.
        	byte[] bytesFrom = Encoding.ASCII.GetBytes(sInputValue);
        	return ByteCRC(ref bytesFrom);
        }
        #endregion

        #region 文件_CRC32冗余校验
        /// <param name="sInputFileName">输入文件名称</param>
        public static ulong FileCRC(String sInputFileName)
        {   
        	FileStream fs = new FileStream(sInputFileName, FileMode.Open, FileAccess.Read); 
            Byte[] bytesFrom = new Byte[fs.Length];
            fs.Read(bytesFrom, 0, bytesFrom.Length);
            fs.Close();//读取之后直接关闭 
            return ByteCRC(ref bytesFrom); 
        }
        #endregion
    }
}
