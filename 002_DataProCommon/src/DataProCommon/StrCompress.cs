/*
 * Converts text to UTF-8, compresses it with GZip and encodes it as Base64, and DecompressString
 * reverses those steps.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace DataProCommon
{
    /// <summary>
    /// 缓存文本压缩：GZip 后转 Base64
    /// </summary>
    public static class StrCompress
    {
        public static string CompressString(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    gz.Write(bytes, 0, bytes.Length);
                }
                // Read after the GZipStream is disposed, because the compressed data is complete
                // only once that stream closes. ToArray still works on the closed MemoryStream.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string DecompressString(string text)
        {
            using (var gz = new GZipStream(new MemoryStream(Convert.FromBase64String(text)), CompressionMode.Decompress))
            using (var reader = new StreamReader(gz, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
