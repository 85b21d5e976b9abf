/*
 * Reads version data of the assembly that holds this class, for an About window: the full version
 * and its Build part, the file's last-write time (not a build stamp) and a short commit id. Logo
 * is a blank 240×90 bitmap.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace AboutData
{
    /// <summary>
    /// 关于窗体的资源：本插件程序集的版本、生成号（版本的 Build 部分）、生成日期、提交号（InformationalVersion 中 '+' 之后的前 7 位），标志为空白占位图
    /// </summary>
    public static class AboutResources
    {
        private static readonly Assembly asm = typeof(AboutResources).Assembly;

        public static string Version() => asm.GetName().Version.ToString();

        public static string Build() => asm.GetName().Version.Build.ToString();

        public static string BuildDate() => File.GetLastWriteTime(asm.Location).ToString("yyyy-MM-dd HH:mm");

        public static string Commit()
        {
            string info = asm.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
            // Keeps the text after the first '+', or all of it when there is none; "1.0+abcdef123"
            // gives "abcdef123", which the next line cuts to "abcdef1".
            string commit = info.Contains("+") ? info.Substring(info.IndexOf('+') + 1) : info;
            return commit.Length > 7 ? commit.Substring(0, 7) : commit;
        }

        public static Image Logo() => new Bitmap(240, 90);
    }
}
