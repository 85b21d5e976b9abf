/*
 * Reports whether a byte array decodes as strict UTF-8.
 */
using System.Text;

namespace BrabeLia
{
    public class EncodeCheck
    {
        /// <summary>
        /// 字节是否为合法的 UTF-8 文本
        /// </summary>
        public static bool IsTextUTF8(ref byte[] bytes)
        {
            try
            {
                // The second argument makes invalid bytes throw rather than decode as U+FFFD, and
                // an empty array passes.
                new UTF8Encoding(false, true).GetString(bytes);
                return true;
            }
            catch (DecoderFallbackException)
            {
                return false;
            }
        }
    }
}
