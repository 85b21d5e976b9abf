/*
 * Adds ToDescriptionOrString to SharpRaven's ErrorLevel.
 */
using System.ComponentModel;
using SharpRaven.Data;

namespace GalmeDor
{
    public static class ErrorLevelExt
    {
        /// <summary>
        /// 有 [Description] 时返回其文本，否则返回枚举名
        /// </summary>
        public static string ToDescriptionOrString(this ErrorLevel level)
        {
            // An undefined value, such as a cast number, has no field here and falls back to the
            // number's text.
            var field = typeof(ErrorLevel).GetField(level.ToString());
            var attrs = field?.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attrs != null && attrs.Length > 0 ? ((DescriptionAttribute)attrs[0]).Description : level.ToString();
        }
    }
}
