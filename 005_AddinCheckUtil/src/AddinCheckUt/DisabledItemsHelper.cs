/*
 * Finds and removes entries from Office's Resiliency\DisabledItems lists, which are binary values
 * whose decoded text is searched for an add-in name. One path deletes from fixed version and
 * product folders under HKCU. Another recurses through every subkey of an Office key. A third
 * checks each matching profile under HKEY_USERS. The remaining methods scan each version folder
 * under HKCU or HKLM for Excel entries. The hive-splitting path helpers behave the same as those
 * in Common.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AddinCheckUt
{

    public class DisabledItemsHelper
    {
        /// <summary>
        /// Version folders probed by DeleteDisabledComAddinsRegKey. A version not listed here is
        /// never visited, whereas the FindExcelDisabledItems scan takes whatever subkeys exist.
        /// </summary>
        public static string[] MSOOfficeRegistryVersion = new string[] { "12.0", "14.0", "15.0", "16.0", "17.0", "18.0" };
        /// <summary>
        /// Product folders probed under each version. Each pair forms
        /// Software\Microsoft\Office\&lt;version&gt;\&lt;name&gt;.
        /// </summary>
        public static string[] MSOOfficeNames = new string[] { "Excel" };

        public static RegistryKey GetRootKey(string keyPath)
        {
            // Only the first path segment picks the hive; unknown or abbreviated names resolve to
            // CurrentUser.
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
            return string.Join(Path.DirectorySeparatorChar.ToString(), keys.Skip(1).ToArray());
        }

        public static bool RegKeyExists(RegistryKey parentKey,string subkey)
        {
            bool val = true;
            try
            {
                // Any exception while opening counts as the key not existing.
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
                // Creates the key when it is missing, then stores the value through a writable
                // reopen; failures give false.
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

        public static void DeleteDisabledComAddinsRegKey(string comItemName)
        {

            RegistryKey currentUser = Registry.CurrentUser;
            // Every version and product pair is tried, and a failure on one pair is swallowed so
            // the remaining pairs still run.
            foreach (string officeversion in MSOOfficeRegistryVersion)
            {
                foreach (string officeName in MSOOfficeNames)
                {
                    try
                    {
                        deleteDisabledItem(currentUser, officeversion, officeName, comItemName);
                    }
                    catch (Exception ex)
                    { }
                }

            }
            currentUser.Close();
        }

        private static void deleteDisabledItem(RegistryKey currentUser, string officeVersion, string officeType, string comItemName)
        {
            // Builds a path such as Software\Microsoft\Office\16.0\Excel and returns quietly if it
            // is absent. Resiliency and then DisabledItems are found by exact, case-sensitive
            // comparison of subkey names instead of opening the full path directly.
            string regPath = string.Join(@"\", "Software\\Microsoft\\Office", officeVersion, officeType);
            RegistryKey officeKey = currentUser.OpenSubKey(regPath, true);
            if (officeKey == null) return;
            var officekeynames = officeKey.GetSubKeyNames();
            for (int i = 0; i < officekeynames.Count(); i++)
            {
                if (officekeynames[i] != "Resiliency") continue;
                try
                {
                    RegistryKey ResiliencyKey = officeKey.OpenSubKey("Resiliency");
                    var ResiliencyKeynames = ResiliencyKey.GetSubKeyNames();
                    for (int j = 0; j < ResiliencyKeynames.Count(); j++)
                    {
                        if (ResiliencyKeynames[j] != "DisabledItems") continue;

                        RegistryKey DisabledKey = ResiliencyKey.OpenSubKey("DisabledItems", true);
                        var disablevalnames = DisabledKey.GetValueNames();

                        for (int q = 0; q < disablevalnames.Count(); q++)
                        {
                            byte[] valueBytes = (byte[])DisabledKey.GetValue(disablevalnames[q]);
                            // Each value is decoded as UTF-16, stripped of NULs and deleted when
                            // it contains comItemName anywhere, case-sensitively. An empty
                            // comItemName matches, and therefore deletes, every value.
                            if (Encoding.Unicode.GetString(valueBytes).Replace("\0", string.Empty).Contains(comItemName))
                            {
                                DisabledKey.DeleteValue(disablevalnames[q]);
                            }

                        }
                    }
                    // Only the first Resiliency subkey is processed; the break ends the name scan
                    // once it is done.
                    break;
                }
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// 查找禁用项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="subkeyname"></param>
        /// <param name="deleteStr"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool FindDisabledSubItems(RegistryKey key, string subkeyname, string deleteStr, EnumDisabledType type)
        {
            // Recursive. When this key's full name contains subkeyname, its values are searched;
            // then every subkey is opened writable and searched the same way. A value matches when
            // its bytes, read as ASCII with NULs dropped and upper-cased, contain deleteStr
            // upper-cased, so the match ignores case. Reading UTF-16 as ASCII and dropping NULs
            // leaves the plain characters when they are all ASCII. In Find mode the first match
            // anywhere returns true; in Delete mode matches are removed, the walk continues, and
            // the result is false.
            if (key.Name.Contains(subkeyname))
            {
                Predicate<string> p = null;
                // The loop runs up to ValueCount times. In Delete mode each pass re-reads the
                // names and removes the first remaining match, so repeated matches go one per
                // pass.
                for (int z = 0, count = key.ValueCount; z < count; z++)
                {
                    try
                    {
                        List<string> valuenames = key.GetValueNames().ToList();
                        if (valuenames != null && valuenames.Count > 0)
                        {
                            // The predicate is built once and reused. A value that is not binary
                            // makes its cast throw inside Find; the catch swallows it and that
                            // pass ends without a match.
                            p = p == null ? new Predicate<string>((v) => Encoding.ASCII.GetString((byte[])key.GetValue(v)).Replace("\0", "").ToUpper().Contains(deleteStr.ToUpper())) : p;
                            string ls_value = valuenames.Find(p);
                            if (!string.IsNullOrEmpty(ls_value) && ls_value.Any())
                            {
                                if (type == EnumDisabledType.Delete)
                                    key.DeleteValue(ls_value);
                                else
                                    return true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            // A failure on one subkey, such as denied write access, is swallowed so its siblings
            // are still searched.
            if (key.SubKeyCount > 0)
            {
                foreach (string subkey in key.GetSubKeyNames())
                {
                    try
                    {
                        bool found = FindDisabledSubItems(key.OpenSubKey(subkey, true), subkeyname, deleteStr, type);
                        if (type == EnumDisabledType.Find && found)
                            return true;
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 查找是否有禁用项
        /// </summary>
        /// <param name="addinName"></param>
        /// <returns></returns>
        public static bool IsDisabled(string addinName)
        {
            bool val = true;
            var subkeys = Registry.Users.GetSubKeyNames();
            foreach (var userSid in subkeys)
            {
                // Only profile names containing S-1-5-21- are checked. Each profile's Office key
                // is opened writable, and the method returns true at the first profile where
                // FindDisabledSubItems finds addinName under a DisabledItems key.
                if (userSid.Contains("S-1-5-21-"))
                {
                    string subkeypath = userSid + @"\Software\Microsoft\Office";
                    RegistryKey key = Registry.Users.OpenSubKey(subkeypath, true);
                    if (key != null)
                    {
                        val = FindDisabledSubItems(key, "DisabledItems", addinName, EnumDisabledType.Find);
                        if (val)
                            return val;
                    }
                }
            }

            return val;
        }

        public static void FindAndDeleteDisabledItems(RegistryKey key, string subkeyname)
        {
            // Recurses through subkeys, each opened writable, until it reaches a key whose name
            // ends with Resiliency\<subkeyname>. The recursion stops at that key and does not
            // descend further. Errors on a subkey are swallowed.
            if (key.Name.EndsWith(@"Resiliency\" + subkeyname))
            {
                var valuenames = key.GetValueNames();
                foreach (var vname in valuenames)
                {
                }
                return;
            }
            if (key.SubKeyCount > 0)
            {
                foreach (string subkey in key.GetSubKeyNames())
                {
                    try
                    {
                        FindAndDeleteDisabledItems(key.OpenSubKey(subkey, true), subkeyname);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }
        public static void DeleteRegDisalbledItem()
        {
            try
            {
                // Starts that walk at HKCU Software\Microsoft\Office, opened writable; failures
                // are swallowed.
                string regPath = @"Software\Microsoft\Office";
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
                if (key != null)
                {
                    FindAndDeleteDisabledItems(key, "DisabledItems");

                }
            }
            catch (Exception)
            {
            }
        }

        public static void FindCurrentDisableItems(string comItemName)
        {
            try
            {
                string regPath = @"Software\Microsoft\Office";
                // Scans the HKCU Office key; a missing key or any failure ends quietly with
                // nothing returned.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath, true);
                if (key != null)
                {
                    FindExcelDisabledItems(key, comItemName);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void FindLocalMachineDisableItems(bool is64, string comItemName)
        {
            try
            {
                // is64 switches to the WOW6432Node copy of the HKLM Office key, which is opened
                // read-only.
                string regPath = @"Software\Microsoft\Office";
                if (is64)
                {
                    regPath = @"Software\WOW6432Node\Microsoft\Office";
                }
                RegistryKey key = Registry.LocalMachine.OpenSubKey(regPath, false);
                if (key != null)
                {
                    FindExcelDisabledItems(key, comItemName);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void FindExcelDisabledItems(RegistryKey officekey, string comItemName)
        {
            // Scans each version folder for Excel\Resiliency\DisabledItems and matches values
            // against comItemName after UTF-16 decoding with NULs removed, case-sensitively. The
            // matches are collected into a local regDisable list. A value that is not binary makes
            // the cast throw to the caller's catch.
            string[] keyNames = officekey.GetSubKeyNames();
            string findkey = @"Excel\Resiliency\DisabledItems";

            List<regDisable> foundItems = new List<regDisable>();
            foreach (string officever in keyNames)
            {
                string excelkey = @officever + @"\" + findkey;
                if (RegKeyExists(officekey, excelkey))
                {
                    // 查找excel禁用
                    RegistryKey excelKey = officekey.OpenSubKey(excelkey);
                    var disablevalnames = excelKey.GetValueNames();
                    for (int i = 0; i < disablevalnames.Count(); i++)
                    {
                        byte[] valueBytes = (byte[])excelKey.GetValue(disablevalnames[i]);
                        if (Encoding.Unicode.GetString(valueBytes).Replace("\0", string.Empty).Contains(comItemName))
                        {
                            foundItems.Add(new regDisable
                            {
                                regKey = excelKey.Name,
                                valueName = disablevalnames[i]
                            });
                        }
                    }
                }
            }
        }
    }
}
