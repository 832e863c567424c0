/*
 * Encrypts a string to Base64 cipher text and back with AES in ECB mode with PKCS7 padding. Each
 * call builds and clears its own RijndaelManaged instance, so the class keeps no state. The key is
 * given as text and its UTF-8 bytes are used directly; DBHelper.Connection uses Decrypt to recover
 * its connection string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace DBMgr
{
        public sealed class AES
        {
            public AES()
            {
            }
            public static string Encrypt(string toEncrypt, string key)
            {
                // The key's UTF-8 length must be 16, 24 or 32 bytes (AES-128, -192 or -256); any
                // other length makes the Key setter throw.
                byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(key);
                RijndaelManaged rDel = new RijndaelManaged();
                rDel.Key = keyArray;
                rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
                rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                // ECB chains no blocks, so the IV passed here has no effect on the output.
                ICryptoTransform cTransform = rDel.CreateEncryptor(rDel.Key, rDel.IV);
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(mStream, cTransform, CryptoStreamMode.Write);
                System.IO.StreamWriter sWriter = new System.IO.StreamWriter(cryptoStream);

                sWriter.Write(toEncrypt);
                // Closing the writer also closes the CryptoStream, which writes the final padded
                // block; only after that does mStream hold the whole cipher text, and ToArray
                // still works on a closed MemoryStream.
                if (sWriter != null) sWriter.Close(); if (cryptoStream != null) cryptoStream.Close(); if (mStream != null) mStream.Close(); if (rDel != null) rDel.Clear();



                // Example: a 5-character ASCII string is 5 UTF-8 bytes, padded to one 16-byte
                // block, which gives 24 Base64 characters.
                return Convert.ToBase64String(mStream.ToArray());
            }

            public static string Decrypt(string toDecrypt, string key)
            {
                byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(key);
                // Text that isn't valid Base64 throws FormatException here; a wrong key usually
                // fails later, when the padding is removed during ReadToEnd.
                byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
                RijndaelManaged rDel = new RijndaelManaged();
                rDel.Key = keyArray;
                rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
                rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                ICryptoTransform cTransform = rDel.CreateDecryptor(rDel.Key, rDel.IV);
                System.IO.MemoryStream mStream = new System.IO.MemoryStream(toEncryptArray);
                CryptoStream cStream = new CryptoStream(mStream, cTransform, System.Security.Cryptography.CryptoStreamMode.Read);
                System.IO.StreamReader sReader = new System.IO.StreamReader(cStream);
                toDecrypt = sReader.ReadToEnd();
                if (sReader != null) sReader.Close(); if (cStream != null) cStream.Close(); if (mStream != null) mStream.Close(); if (rDel != null) rDel.Clear();

                return toDecrypt;
            }

        }
    
}
