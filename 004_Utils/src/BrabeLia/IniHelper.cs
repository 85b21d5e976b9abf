/*
 * Static shortcuts that build a fresh IniOper for each call, so no state is kept between calls.
 * Reads and writes target EvrivoSetup.ini in a SimuMMISPro folder under the user's roaming
 * application data. The add-in version is read from addinver.ini instead.
 */
using System;
using System.IO;

namespace BrabeLia
{
    public class IniHelper
    {
        public static string AppData
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SimuMMISPro");
            }
        }

        /// <summary>
        /// Section 하위 key 읽기
        /// </summary>
        public static string ReadIniData(string Section, string Key)
        {            
            return ReadIniData(Section, Key, "");
        }
        /// <summary>
        /// Section 하위 key 읽기
        /// </summary>
        public static string ReadIniData(string Section, string Key, string noText)
        {
            return new IniOper(AppData).ReadIniData(Section, Key, noText);
        }
        /// <summary>
        /// addin current version
        /// </summary>
        public static string ReadAddInVer(string Key)
        {
            // An empty path makes IniOper fall back to Basis.AddInDir, so addinver.ini is looked
            // up there, under the Version section.
            return new IniOper("", "addinver.ini").ReadIniData("Version", Key);
        }
        /// <summary>
        /// set section value
        /// </summary>
        public static bool WriteIniData(string Section, string Key, string Value)
        {
            return new IniOper(AppData).WriteIniData(Section, Key, Value);
        }
    }
}
