/*
 * Static registry helpers for checking an Excel add-in. They read and edit Excel's Addins and
 * Resiliency\DisabledItems keys under HKCU and HKLM, both native and WOW6432Node. They also report
 * the OS, Office, VSTO runtime and .NET Framework state, and look for running processes. The
 * string-path helpers split a path at its first separator: GetRootKey turns the hive name into a
 * root key and GetSubkey gives the rest. The methods that find and delete disabled items all
 * funnel into FindExcelDisabledItems and differ only in write access and the deleteIt flag. Most
 * methods catch every exception and fall back to false, null or an empty result.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;

namespace AddinCheckUt
{

    public class Common
    {
        #region 数据库定义
        public static string AddInName = "EVRIVO.Pro.Addin";

        /// <summary>
        /// Fragments used when FindExcelDisabledItems gets a null or empty add-in name. A disabled
        /// entry is reported when its decoded text contains any one of them, compared
        /// case-sensitively.
        /// </summary>
        public static List<string> DisableLike = new List<string> { "smmdatapro", "data-pro excel" };

        /// <summary>
        /// Fixed once at type load: on a 64-bit OS the VSTO runtime setup key is read under
        /// Wow6432Node, otherwise from the plain SOFTWARE path. CheckVstoEnvironmentIsNormal reads
        /// its Version value.
        /// </summary>
        private static string _mainkey = Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\Microsoft\VSTO Runtime Setup\v4R" : @"SOFTWARE\Microsoft\VSTO Runtime Setup\v4R";

        /// <summary>
        /// The same 64-bit switch for the .NET Framework v4 Full setup key.
        /// CheckNetEnvironmentIsNormal reads its Release value and GetNetVersion reads its Version
        /// value.
        /// </summary>
        private static string _netframework = Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\Microsoft\NET Framework Setup\NDP\v4\Full" : @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
        #endregion

        #region 注册表操作封装类
        /// <summary>
        /// 根据注册表key获取根目录的方法
        /// </summary>
        /// <param name="keyPath"></param>
        /// <returns>RegistryKey or null</returns>
        public static RegistryKey GetRootKey(string keyPath)
        {
            // Only the text before the first separator is matched, upper-cased, so
            // "hkey_local_machine\Software" resolves to LocalMachine. Short forms such as HKLM,
            // and any unknown prefix, fall back to CurrentUser instead of failing.
            string keyname = keyPath.Split(Path.DirectorySeparatorChar)[0].ToUpper();
            switch (keyname)
            {
                case "HKEY_CLASSES_ROOT":
                    return Registry.ClassesRoot;

                case "HKEY_CURRENT_USER":
                    return Registry.CurrentUser;

                case "HKEY_LOCAL_MACHINE":
                    return Registry.LocalMachine;

                case "HKEY_USERS":
                    return Registry.Users;

                case "HKEY_CURRENT_CONFIG":
                    return Registry.CurrentConfig;

                case "HKEY_PERFORMANCE":
                    return Registry.PerformanceData;

                default:
                    return Registry.CurrentUser;
            }
        }

        public static string GetSubkey(string keyPath)
        {
            string[] keys = keyPath.Split(Path.DirectorySeparatorChar);
            // Drops the first segment and rejoins the rest. For example,
            // "HKEY_CURRENT_USER\Software\A" gives "Software\A"; a path with no separator gives an
            // empty string.
            return string.Join(Path.DirectorySeparatorChar.ToString(), keys.Skip(1).ToArray());
        }

        public static bool RegKeyExists(RegistryKey parentKey,string subkey)
        {
            // Opens the key read-only and reports whether it came back non-null, disposing it at
            // once. Any exception, such as a security error, is reported as the key not existing.
            bool val = true;
            try
            {
                using (RegistryKey k = parentKey.OpenSubKey(subkey))
                {
                    val = k != null;
                }
            }
            catch (Exception ex)
            {
                val = false;
            }
            return val;
        }
        /// <summary>
        /// String-path overload: resolves the hive and subkey with GetRootKey and GetSubkey, then
        /// applies the same open-and-dispose test.
        /// </summary>
        public static bool RegKeyExists(string keyPath)
        {
            RegistryKey rootKey = GetRootKey(keyPath);
            string subkey = GetSubkey(keyPath);
            bool val = true;
            try
            {
                using (RegistryKey k = rootKey.OpenSubKey(subkey))
                {
                    val = k != null;
                }
            }
            catch (Exception ex)
            {
                val = false;
            }
            return val;
        }

        public static bool SetKeyValue(string keyPath, string keyName, object keyValue)
        {
            RegistryKey rootKey = GetRootKey(keyPath);
            string subkey = GetSubkey(keyPath);
            try
            {
                // CreateSubKey runs only when the key is absent. The writable reopen below is what
                // SetValue relies on. SetValue infers the registry kind from keyValue's type, for
                // example an int becomes a DWORD. Any exception, such as missing write rights,
                // gives false.
                if (!RegKeyExists(keyPath))
                {
                    rootKey.CreateSubKey(subkey);
                }
                using (RegistryKey k = rootKey.OpenSubKey(subkey, true))
                {
                    k.SetValue(keyName, keyValue);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 加载项是否已安装，根据注册信息判断
        /// </summary>
        /// <param name="comItemName"></param>
        /// <returns></returns>
        public static bool AddinInstallState(string comItemName)
        {
            try
            {
                // The add-in counts as installed when an Addins\<name> key exists in any of three
                // places, checked in order: HKCU, HKLM, then HKLM WOW6432Node. The first hit
                // returns true.
                string regPath = @"Software\Microsoft\Office\Excel\Addins\" + comItemName;
                if (Registry.CurrentUser.OpenSubKey(regPath,true) != null)
                    return true;
                if (Registry.LocalMachine.OpenSubKey(regPath, false) != null)
                    return true;
                regPath = @"Software\WOW6432Node\Microsoft\Office\Excel\Addins\" + comItemName;
                if (Registry.LocalMachine.OpenSubKey(regPath, false) != null)
                    return true;

            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// 删除Excel下的禁用项
        /// </summary>
        /// <param name="comItemName"></param>
        /// <returns></returns>
        public static bool DeleteCurrentDisableItems(string comItemName)
        {
            try
            {
                // The Office key is opened writable because FindExcelDisabledItems deletes values
                // through subkeys opened from it. The method returns true whenever this key
                // exists, even when nothing matched. Errors are logged and give false.
                string regPath = @"Software\Microsoft\Office";
                using RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
                if (key != null)
                {
                    FindExcelDisabledItems(key, comItemName, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogUtil.writeLog("delete disable item", ex);
            }
            return false;
        }

        public static List<regDisable> FindCurrentDisableItems(string comItemName)
        {
            try
            {
                // Read-only form of the same HKCU scan. It returns the matches, an empty list when
                // there are none, or null when the Office key is missing or an error was logged.
                string regPath = @"Software\Microsoft\Office";
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, false);
                if (key != null)
                {
                    return FindExcelDisabledItems(key, comItemName);
                }
            }
            catch (Exception ex)
            {
                LogUtil.writeLog("find disable item", ex);
            }
            return null;
        }

        public static List<regDisable> FindLocalMachineDisableItems(bool is64, string comItemName)
        {
            try
            {
                // is64 selects the WOW6432Node copy of the HKLM Office key. Matches are only
                // reported, because the key is opened read-only. A missing key or any exception
                // gives null, and the exception is not logged.
                string regPath = @"Software\Microsoft\Office";
                if (is64)
                {
                    regPath = @"Software\WOW6432Node\Microsoft\Office";
                }
                RegistryKey key = Registry.LocalMachine.OpenSubKey(regPath, false);
                if (key != null)
                {
                    return FindExcelDisabledItems(key, comItemName);
                }
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Treats every direct subkey of officekey as a version folder and looks under it for
        /// Excel\Resiliency\DisabledItems. Each value there is read as binary, decoded as UTF-16
        /// and stripped of NULs. A non-empty comItemName then decides the match with a
        /// case-sensitive Contains; a null or empty one falls back to DisableLike. Each match is
        /// recorded as the key's full name plus the value name. It is also deleted when deleteIt is
        /// set, which needs officekey itself to have been opened writable.
        /// </summary>
        public static List<regDisable> FindExcelDisabledItems(RegistryKey officekey, string comItemName, bool deleteIt = false)
        {
            string[] keyNames = officekey.GetSubKeyNames();
            string findkey = @"Excel\Resiliency\DisabledItems";

            List<regDisable> foundItems = new List<regDisable>();
            foreach (string officever in keyNames)
            {
                string excelkey = @officever + @"\" + findkey;
                // Subkeys that are not versions fail this existence test and are skipped. The key
                // below is opened writable only when deleteIt is true, since DeleteValue on a
                // read-only key throws.
                if (Common.RegKeyExists(officekey, excelkey))
                {
                    // 查找excel禁用
                    using RegistryKey excelKey = officekey.OpenSubKey(excelkey, deleteIt);
                    var disablevalnames = excelKey.GetValueNames();
                    for (int i = 0; i < disablevalnames.Count(); i++)
                    {
                        // A value that is not binary makes this cast throw. The exception reaches
                        // the calling method's catch and stops the scan for every remaining
                        // version.
                        byte[] valueBytes = (byte[])excelKey.GetValue(disablevalnames[i]);
                        string val = Encoding.Unicode.GetString(valueBytes);
                        // With the NULs removed, a plain Contains can match text that the stored
                        // record splits with embedded terminators.
                        val = val.Replace("\0", string.Empty);
                        // 根据提供值判断
                        if (!string.IsNullOrEmpty(comItemName))
                        {
                            if (val.Contains(comItemName))
                            {
                                foundItems.Add(new regDisable
                                {
                                    regKey = excelKey.Name,
                                    valueName = disablevalnames[i]
                                });
                                if (deleteIt)
                                    excelKey.DeleteValue(disablevalnames[i]);
                            }
                        }
                        else
                        {
                            // 根据esp中设定值判断
                            foreach (var item in DisableLike)
                            {
                                if (val.Contains(item))
                                {
                                    foundItems.Add(new regDisable
                                    {
                                        regKey = excelKey.Name,
                                        valueName = disablevalnames[i]
                                    });
                                    // Both branches break after the first matching pattern, so a
                                    // value that contains several patterns is added, and deleted,
                                    // only once.
                                    if (!deleteIt)
                                        break;
                                    excelKey.DeleteValue(disablevalnames[i]);
                                    break;
                                }
                            }
                        }
                    }


                }
            }
            return foundItems;
        }

        /// <summary>
        /// 检查加载项是否处于加载中
        /// </summary>
        /// <param name="comItemName"></param>
        public static List<regLoad> FindLoadState(string comItemName)
        {
            try
            {
                // 判断加载情况
                List<regLoad> foundLoads = new List<regLoad>();
                // Collects each Addins\<name> key in HKCU, HKLM and HKLM WOW6432Node whose
                // LoadBehavior exists and is not 3, together with its full key name. For example,
                // a value of 2 is reported and 3 is not. An empty list means every key that exists
                // holds 3 or lacks the value.
                string regPath = @"Software\Microsoft\Office\Excel\Addins\" + comItemName;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
                if (key != null)
                {
                    object objLoad = key.GetValue("LoadBehavior");
                    // The (int) cast expects a DWORD. A string value makes it throw, which lands
                    // in the catch and makes the whole method return null.
                    if (objLoad != null && ((int)objLoad) != 3)
                    {
                        foundLoads.Add(new regLoad
                        {
                            regKey = key.Name,
                            loadState = (int)objLoad
                        });
                    }
                    key.Close();
                }
                key = Registry.LocalMachine.OpenSubKey(regPath, false);
                if (key != null)
                {
                    object objLoad = key.GetValue("LoadBehavior");
                    if (objLoad != null && ((int)objLoad) != 3)
                    {
                        foundLoads.Add(new regLoad
                        {
                            regKey = key.Name,
                            loadState = (int)objLoad
                        });
                    }
                    key.Close();
                }
                regPath = @"Software\WOW6432Node\Microsoft\Office\Excel\Addins\" + comItemName;
                key = Registry.LocalMachine.OpenSubKey(regPath, false);
                if (key != null)
                {
                    object objLoad = key.GetValue("LoadBehavior");
                    if (objLoad != null && ((int)objLoad) != 3)
                    {
                        foundLoads.Add(new regLoad
                        {
                            regKey = key.Name,
                            loadState = (int)objLoad
                        });
                    }
                    key.Close();
                }


                return foundLoads;

            }
            catch (Exception ex)
            {

            }
            return null;
        }

        /// <summary>
        /// 重载加载项
        /// </summary>
        /// <param name="comItemName"></param>
        public static bool reLoadAddin(string comItemName)
        {
            try
            {
                // 判断加载情况
                string regPath = @"Software\Microsoft\Office\Excel\Addins\" + comItemName;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
                if (key != null)
                {
                    object objLoad = key.GetValue("LoadBehavior");
                    if (objLoad != null && ((int)objLoad) != 3)
                    {
                        key.SetValue("LoadBehavior", 3);
                    }
                }
                key = Registry.LocalMachine.OpenSubKey(regPath, true);
                if (key != null)
                {
                    object objLoad = key.GetValue("LoadBehavior");
                    if (objLoad != null &&( (int)objLoad) != 3)
                    {
                        key.SetValue("LoadBehavior", 3);
                    }
                }
                regPath = @"Software\WOW6432Node\Microsoft\Office\Excel\Addins\" + comItemName;
                key = Registry.LocalMachine.OpenSubKey(regPath, true);
                if (key != null)
                {
                    object objLoad = key.GetValue("LoadBehavior");
                    if (objLoad != null && ((int)objLoad) != 3)
                    {
                        key.SetValue("LoadBehavior", 3);
                    }
                }
                return true;

            }
            catch (Exception ex)
            {
                LogUtil.writeLog("setting loadbehavior", ex);
            }
            return false;
        }

        /// <summary>
        /// 获取操作系统名
        /// </summary>
        /// <returns></returns>
        public static string GetOSName()
        {
            // Maps substrings of Environment.OSVersion to names, so "Microsoft Windows NT 6.1.7601
            // Service Pack 1" becomes Windows 7. Order matters: "NT 5.1" is tested before the
            // looser "NT 5", or XP would be reported as Windows 2000. Text that matches nothing
            // keeps the 未知 label.
            var osVersion = Environment.OSVersion.ToString();
            string systemOS = "未知";
            if (osVersion.Contains("NT 10.0")) systemOS = "Windows 10";
            else if (osVersion.Contains("NT 6.3")) systemOS = "Windows 8.1";
            else if (osVersion.Contains("NT 6.2")) systemOS = "Windows 8";
            else if (osVersion.Contains("NT 6.1")) systemOS = "Windows 7";
            else if (osVersion.Contains("NT 6.0")) systemOS = "Windows Vista/Server 2008";
            else if (osVersion.Contains("NT 5.2"))
            {
                if (osVersion.Contains("64")) systemOS = "Windows XP";
                else systemOS = "Windows Server 2003";
            }
            else if (osVersion.Contains("NT 5.1")) systemOS = "Windows XP";
            else if (osVersion.Contains("NT 5")) systemOS = "Windows 2000";
            else if (osVersion.Contains("NT 4")) systemOS = "Windows NT4";
            else if (osVersion.Contains("Me")) systemOS = "Windows Me";
            else if (osVersion.Contains("98")) systemOS = "Windows 98";
            else if (osVersion.Contains("95")) systemOS = "Windows 95";
            else if (osVersion.Contains("Mac")) systemOS = "Mac";
            else if (osVersion.Contains("Unix")) systemOS = "UNIX";
            else if (osVersion.Contains("Linux")) systemOS = "Linux";
            else if (osVersion.Contains("SunOS")) systemOS = "SunOS";

            systemOS = systemOS + " " + Environment.OSVersion.ServicePack;

            // For example, Windows 7 with "Service Pack 1" on a 64-bit OS gives "Windows 7 Service
            // Pack 1 64位操作系统". Any result containing XP gets the compatibility note appended.
            string osbit = systemOS + (Environment.Is64BitOperatingSystem ? " 64" : " 32") + "位操作系统";
            if (osbit.Contains("XP"))
                osbit += "(您的系统可能存在兼容性问题。)";
            return osbit;
        }

        /// <summary>
        /// 获取操作系统信息
        /// </summary>
        /// <returns></returns>
        public static string GetWinVersion()
        {
            string OSWinVersion = "";
            // Queries WMI's Win32_OperatingSystem and keeps Caption plus OSArchitecture from the
            // last row returned, such as "Microsoft Windows 10 Pro - 64-bit". No rows leaves an
            // empty string.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                ManagementObjectCollection resultCollection = searcher.Get();
                if (resultCollection != null)
                {
                    foreach (ManagementObject envVar in resultCollection)
                    {
                        OSWinVersion = envVar["Caption"].ToString() + " - " + envVar["OSArchitecture"].ToString();

                    }
                }
                // These two replacements turn captions that carry build numbers into short names.
                OSWinVersion = OSWinVersion.Replace("NT 5.1.2600", "XP");
                OSWinVersion = OSWinVersion.Replace("NT 5.2.3790", "Server 2003");
            }

            return OSWinVersion;
        }

        /// <summary>
        /// 获取Office版本信息
        /// 指定从路径中获取版本可能会不客观，主要目的是标记当前系统中office安装路径
        /// </summary>
        /// <returns></returns>
        public static string GetOfficeVer()
        {
            // The default value of the App Paths entry is the full path to Excel.exe. The file's
            // product name and version are returned from it. If the path is empty or the file has
            // no FileVersion, GetOfficeVersion reads the folder name instead. If the path names a
            // missing file, GetVersionInfo throws, and nothing here catches it.
            RegistryKey excelkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Excel.exe");
            if (excelkey == null) return "未检测到Excel";
            object objPath = excelkey.GetValue("");
            if (objPath != null)
            {
                //获取Excel.exe文件版本
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(objPath.ToString());
                string str_fileVersion = fileVersionInfo.FileVersion;
                if (!string.IsNullOrEmpty(str_fileVersion))
                {
                    return fileVersionInfo.ProductName + " " + str_fileVersion;
                }
            }
            return GetOfficeVersion();
        }

        /// <summary>
        /// 根据office版本不对应安装包
        /// 指定从内容获取，目的为了用来选择安装包的版本
        /// </summary>
        /// <returns></returns>
        public static string GetOfficeVersion()
        {
            RegistryKey excelkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Excel.exe");
            if (excelkey == null) return "未检测到Excel";
            object objPath = excelkey.GetValue("Path");
            if (objPath != null)
            {
                // The Path value is the install folder, and only its last segment is mapped. Empty
                // entries are removed so that a trailing backslash does not produce an empty last
                // segment. For example, "C:\Program Files\Microsoft Office\Office15\" yields
                // "Office15", which becomes "Offce 2013". Unlisted names such as Office16 are
                // returned unchanged.
                string[] pathlist = objPath.ToString().Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                string str_path = pathlist[(pathlist.Length - 1)];
                switch (str_path.ToLower())
                {
                    case "office15"://office2013---保证office2016也适用
                        str_path = "Offce 2013";
                        break;
                    case "office14":
                        str_path = "Offce 2010";
                        break;
                    case "office12":
                        str_path = "Offce 2007";
                        break;
                    case "office11":
                        str_path = "Offce 2003 (此版本不支持插件使用)";
                        break;
                    default:
                        break;
                }

                return str_path;
            }

            return "未检测到Excel";
        }

        /// <summary>
        /// 检查VSTORuntime安装环境是否正常
        /// </summary>
        /// <returns></returns>
        public static bool CheckVstoEnvironmentIsNormal()
        {
            // Normal means the VSTO runtime setup key exists and has a Version value that
            // VersionIsInRange accepts. A missing key or value gives false.
            RegistryKey mainKey = Registry.LocalMachine.OpenSubKey(_mainkey, false);
            if (mainKey != null)
            {
                object value = mainKey.GetValue("Version");
                if (value != null) return VersionIsInRange(value.ToString());
            }
            return false;
        }

        /// <summary>
        /// version值是否处于可接受范围
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private static bool VersionIsInRange(string version)
        {
            double dbVersion = Convert.ToDouble(version.Replace(".", ""));
            return dbVersion >= 10000000 && dbVersion <= 10060724;
        }

        /// <summary>
        /// 检查.NETFramework安装环境是否正常
        /// </summary>
        /// <returns></returns>
        public static bool CheckNetEnvironmentIsNormal()
        {

            RegistryKey mainKey = Registry.LocalMachine.OpenSubKey(_netframework, false);
            if (mainKey != null)
            {
                object value = mainKey.GetValue("Release");
                if (value != null)
                {
                    int release = 0;
                    // A Release value that does not parse leaves release at 0 and fails the check.
                    // Any release of 393295 or higher counts as normal.
                    int.TryParse(value.ToString(), out release);
                    if (release >= 393295) return true;
                }
            }
            return false;
        }

        public static string GetNetVersion()
        {
            // Returns the v4 Full Version string as stored, or an empty string when the key or the
            // value is missing.
            RegistryKey mainKey = Registry.LocalMachine.OpenSubKey(_netframework, false);
            if (mainKey != null)
            {
                object value = mainKey.GetValue("Version");
                if (value != null)
                {
                    return value.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// 判断指定进程名是否已经运行
        /// </summary>
        /// <param name="procName"></param>
        /// <returns></returns>
        public static bool processFound(string procName)
        {
            // Process names are compared case-insensitively through ToLower. The current process
            // is skipped by Id, so a second running copy of this checker is still found.
            // ProcessName has no ".exe" suffix, so procName must not include one either.
            Process[] myProcesses = Process.GetProcesses();
            Process cur = Process.GetCurrentProcess();
            foreach (Process myProcess in myProcesses)
            {
                if (myProcess.ProcessName.ToLower() == procName.ToLower() && cur.Id != myProcess.Id)
                    return true;
            }
            return false;
        }

        public static bool fixVSTORuntime()
        {
            return true;
        }

        public static bool fixNetframwork()
        {
            return true;
        }

        /// <summary>
        /// 强行将所有加载项查询键值，添加到WPS键值中
        /// </summary>
        private static void AddAllRegistertToWPS()
        {
            try
            {
                // Copies every add-in subkey name under the HKCU Excel, PowerPoint and Word Addins
                // keys into the matching AddinsWL key. Each becomes a string value whose name and
                // data are both the add-in name. Target keys are created when missing, absent
                // sources are skipped, and errors are swallowed.
                RegistryKey curUser = Registry.CurrentUser;
                Dictionary<string, string> compares = new Dictionary<string, string>();
                compares.Add("Software\\Microsoft\\Office\\Excel\\Addins", "Software\\Kingsoft\\Office\\ET\\AddinsWL");
                compares.Add("Software\\Microsoft\\Office\\PowerPoint\\Addins", "Software\\Kingsoft\\Office\\WPP\\AddinsWL");
                compares.Add("Software\\Microsoft\\Office\\Word\\Addins", "Software\\Kingsoft\\Office\\WPS\\AddinsWL");

                foreach (var item in compares)
                {
                    RegistryKey source = curUser.OpenSubKey(item.Key, true);
                    if (source == null) continue;
                    RegistryKey target = curUser.CreateSubKey(item.Value);
                    foreach (var adname in source.GetSubKeyNames())
                    {
                        target.SetValue(adname, adname, RegistryValueKind.String);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        public static bool AddRegistertToWPS(string comAddin)
        {
            try
            {
                // Creates or opens the ET\AddinsWL key under HKCU and adds comAddin as a value
                // with empty string data. CheckWPS looks only at value names. Any exception gives
                // false.
                RegistryKey target = Registry.CurrentUser.CreateSubKey("Software\\Kingsoft\\Office\\ET\\AddinsWL");
                target.SetValue(comAddin, "", RegistryValueKind.String);

                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        public static bool CheckWPS(string comAddin)
        {
            try
            {   //只读权限
                using RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Kingsoft\\Office\\ET\\AddinsWL", false);
                // Exact, case-sensitive match of comAddin against the value names. When the key is
                // missing, this loop throws and the catch turns that into false.
                foreach (var name in key.GetValueNames())
                {
                    if (name == comAddin)
                        return true;
                }
            }
            catch (Exception ex)
            {

            }
            return false;
        }


    }
}
