/*
 * Computes MD5 digests as 32-character lowercase hex strings, one for a string's UTF-8 bytes and
 * one for a file's contents.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BrabeLia
{
    public class Md5Helper
    {
        public static string CreateMD5Hash(string input)
        {
            MD5 md5Hash = MD5.Create();
            // 입력 문자열에서 해시 계산
            byte[] data = Encoding.UTF8.GetBytes(input);
            byte[] hashBytes = md5Hash.ComputeHash(data);
            // 바이트 배열을 16진수 문자열로 환산
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                // The x2 format pads each byte to two lowercase hex digits, e.g. 10 becomes 0a, so
                // the 16 digest bytes give 32 characters.
                sBuilder.Append(hashBytes[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                byte[] retVal;
                // Opened read-only with ReadWrite sharing, so a file that another process holds
                // open for writing can still be hashed.
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    retVal = md5.ComputeHash(file);
                    file.Close();
                }

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception e)
            {
                // Only the caught exception's message is kept, behind StringLib.Md5ErrorPrefix;
                // its type and stack trace are dropped.
                throw new Exception(StringLib.Md5ErrorPrefix + e.Message);
            }
        }
    }
}
