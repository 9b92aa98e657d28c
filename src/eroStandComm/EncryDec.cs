/*
 * Encrypts a string with DES and returns the ciphertext as hex.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace eroStandComm
{
    /// <summary>
    /// DES 加密
    /// </summary>
    public static class EncryDec
    {
        /// <summary>
        /// 用DES(CBC，密钥兼作向量)加密UTF-8文本，结果为大写十六进制串
        /// </summary>
        public static string encDESEncryptStrToHex(string plain, string key)
        {
            // The key is right-padded with spaces or cut to exactly 8 characters, then taken as
            // ASCII bytes: key abc becomes abc followed by five spaces.
            byte[] keyBytes = Encoding.ASCII.GetBytes(key.PadRight(8).Substring(0, 8));
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(keyBytes, keyBytes), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plain ?? string.Empty);
                    cs.Write(data, 0, data.Length);
                }
                // The CryptoStream is closed before ms.ToArray so the final padded block is
                // flushed; each byte then becomes two uppercase hex digits.
                StringBuilder hex = new StringBuilder();
                foreach (byte b in ms.ToArray())
                {
                    hex.Append(b.ToString("X2"));
                }
                return hex.ToString();
            }
        }
    }
}
