/*
 * Wraps one INI file, named by a folder and a file name, for reading and writing keys through the
 * kernel32 profile functions. Every read or write first resolves the path through GetIniPath. That
 * method fills a blank folder or file name with a default and creates the folder and an empty file
 * when they are missing, so the existence checks in GetIniData and SetIniData normally pass. Reads
 * return the stored value or the caller's default; writes report success as a bool.
 */
using System;
using System.IO;
using GalmeDor;

namespace BrabeLia
{
    public class IniOper
    {
        /// <summary>
        /// Blank values are not rejected here; GetIniPath replaces them on first use.
        /// </summary>
        string myPath = String.Empty;
        string myFile = String.Empty;
     
        public IniOper()
        {
            myPath = AppDomain.CurrentDomain.BaseDirectory;
            myFile = "EvrivoSetup.ini";
        }
       
        public IniOper(string path)
        {
            myPath = path;
            myFile = "EvrivoSetup.ini";
        }

        public IniOper(string path, string file)
        {
            myPath = path;
            myFile = file;
        }

        // Section 또는 Key가 없으면 기본값을 리턴한다.
        string GetIniData(string Section, string Key, string NoText, string iniPath)
        {
            if (File.Exists(iniPath))
            {
                // The buffer holds 1024 characters including the terminator, so longer values come
                // back cut off.
                System.Text.StringBuilder temp = new System.Text.StringBuilder(1024);
                IniExternal.GetPrivateProfileString(Section, Key, NoText, temp, 1024, iniPath);
                return temp.ToString();
            }
            else
            {
                // A missing file yields an empty string, not NoText.
                return String.Empty;
            }
        }

        /// <summary>
        /// INI 파일의 Section의 특정 Key값 읽기
        /// </summary>
        public string ReadIniData(string Section, string Key, string NoText)
        {
            return GetIniData(Section, Key, NoText, GetIniPath());
        }
        /// <summary>
        /// INI 파일의 Section의 특정 Key값 읽기
        /// </summary>
        public string ReadIniData(string Section, string Key)
        {
            return GetIniData(Section, Key, "", GetIniPath());
        }
        
        private string GetIniPath()
        {
            if (String.IsNullOrWhiteSpace(myPath))
            {
                // Stores the fallback in myPath, so later calls on this instance reuse
                // Basis.AddInDir.
                myPath = Basis.AddInDir;
            }
            if (String.IsNullOrWhiteSpace(myFile))
            {
                myFile = "EvrivoSetup.ini";
            }

            // Joined with a single backslash, e.g. C:\Data and EvrivoSetup.ini give
            // C:\Data\EvrivoSetup.ini.
            string iniPath = myPath + "\\" + myFile;
            if (!Directory.Exists(myPath))
            {
                Directory.CreateDirectory(myPath);
            }
            if (!File.Exists(iniPath))
            {
                // Close releases the handle that File.Create opens, so the Win32 profile calls can
                // open the file afterwards.
                File.Create(iniPath).Close();
                createNeededInfo(iniPath);
            }
            return iniPath;
        }

        private void createNeededInfo(string iniPath)
        {
        }


        // INI 파일에 Section에 key값 저장 
        public bool WriteIniData(string Section, string Key, string Value)
        {
            return SetIniData(Section, Key, Value, GetIniPath());
        }

        bool SetIniData(string Section, string Key, string Value, string iniPath)
        {
            if (File.Exists(iniPath))
            {
                // WritePrivateProfileString returns zero when the write fails.
                if (IniExternal.WritePrivateProfileString(Section, Key, Value, iniPath) == 0)
                    return false;
                return true;
            }
            else
            {
                return false;
            }
        }


        


    }
}
