/*
 * Declares P/Invoke bindings to the Win32 kernel32 functions that write and read key values in INI
 * files; IniOper calls them.
 */
using System.Runtime.InteropServices;

namespace BrabeLia
{
    public class IniExternal
    {
        [DllImport("kernel32")]
        public static extern int WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
    }
}
