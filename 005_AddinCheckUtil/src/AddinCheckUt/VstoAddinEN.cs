/*
 * Runs the same check chain as the Chinese checker but with English result text, then repairs
 * faulty results through Common. runCheck reports OS, Office, .NET and VSTO runtime regardless of
 * outcome, then install, then disabled items only after a normal install, then load state only
 * when nothing is disabled; it has no WPS step. fixIt sends each result with negative resState to
 * a repair chosen by its checkItem key and returns English failure lines, one per failed repair.
 * The class keeps no fields, so each call reads current state from Common.
 */
using System.Collections.Generic;

namespace AddinCheckUt
{
    /// <summary>
    /// Differs from the Chinese class in its text and in runCheck ending at the load check.
    /// </summary>
    public class VstoAddinEN
    {
        /// <summary>
        /// Order of results: os, office, netframework, vsto_runtime, install, then disable and load
        /// when reached. Example: not installed gives five entries, disabled gives six, all normal
        /// gives seven.
        /// </summary>
        public List<checkResult> runCheck()
        {
            List<checkResult> resList = new List<checkResult>();
            // None of these four results stops later checks, even at resState -1.
            var os = osCheck();
            var office = officeCheck();
            var netframework = netframeworkCheck();
            var runtime = runtimeCheck();
            if (os != null)
            {
                resList.Add(os);
            }
            if (office != null)
            {
                resList.Add(office);
            }
            if (netframework != null)
            {
                resList.Add(netframework);
            }
            if (runtime != null)
            {
                resList.Add(runtime);
            }
            var install = addInInstallCheck();
            if (install != null)
            {
                resList.Add(install);
            }
            // resState >= 0 means the install check was normal, the only case that proceeds to the
            // disabled-items check.
            if (install != null && install.resState >= 0)
            {
                var disable = addInDisableItemCheck();
                if (disable != null)
                {
                    resList.Add(disable);
                    // Load state is only looked up when no disabled entries were found, so a
                    // disabled add-in produces no load entry.
                    if (disable.resState >= 0)
                    {
                        var load = addInLoadCheck();
                        if (load != null)
                        {
                            resList.Add(load);
                        }
                    }
                }
            }
            return resList;
        }

        /// <summary>
        /// Returns an empty string when no repair reported failure; otherwise one English line per
        /// failed repair, in list order. Example: with both .NET and runtime faulty from runCheck
        /// and both repairs failing, the .NET line comes first, since that result precedes the
        /// runtime one.
        /// </summary>
        public string fixIt(List<checkResult> check)
        {
            string retStr = "";
            foreach (var res in check)
            {
                // Results with resState 0 are skipped, so a full runCheck list can be passed in
                // unfiltered.
                if (res.resState < 0)
                {
                    if (res.checkItem == ConstVar.vstoRuntimeVar)
                    {
                        if (!Common.fixVSTORuntime())
                        {
                            retStr += "VSTO runtime fix fail\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.netframeworkVar)
                    {
                        if (!Common.fixNetframwork())
                        {
                            retStr += "Netframework fix fail\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.disableVar)
                    {
                        // Clears disabled entries with the same argument used to find them, then
                        // reloads the add-in; either failure adds its own line, the first hinting
                        // at administrator rights.
                        if (!Common.DeleteCurrentDisableItems(""))
                        {
                            retStr += "fix disabled item fail(try to use adminstrator)\n";
                        }
                        if (!Common.reLoadAddin(Common.AddInName))
                        {
                            retStr += "fix load state fail\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.installVar)
                    {
                        // Nothing is appended here whatever the call returns.
                        downAndInstallProAddin();
                    }
                    else if (res.checkItem == ConstVar.loadVar)
                    {
                        // The (2) suffix tells this reload failure apart from the one in the
                        // disable branch.
                        if (!Common.reLoadAddin(Common.AddInName))
                        {
                            retStr += "fix load state fail(2)\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.wpsVar)
                    {
                        // Reached only for results carrying the wps key, which this class's
                        // runCheck does not produce.
                        if (!Common.AddRegistertToWPS(Common.AddInName))
                        {
                            retStr += "WPS fix fail\n";
                        }
                    }
                }
            }
            return retStr;
        }


        /// <summary>
        /// Always Normal; only the OS name varies.
        /// </summary>
        private checkResult osCheck()
        {
            string osName = Common.GetOSName();
            return new checkResult
            {
                resState = 0,
                resDesc = "Normal",
                checkItem = ConstVar.osInfoVar,
                mainDesc = "OS",
                detailDesc = osName,
                oper = ""
            };
        }

        private checkResult officeCheck()
        {
            var officeName = Common.GetOfficeVer();
            // The fault is recognized by exact match with the Chinese not-detected text that
            // GetOfficeVer returns, so the comparison is in Chinese even in this English class,
            // and the detail then shows that Chinese text.
            if (officeName == "未检测到Excel")
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "Error",
                    checkItem = ConstVar.officeVar,
                    mainDesc = "Office",
                    detailDesc = officeName,
                    oper = "-1"
                };
            }
            else
            {
                return new checkResult
                {
                    resState = 0,
                    resDesc = "Normal",
                    checkItem = ConstVar.officeVar,
                    mainDesc = "Office",
                    detailDesc = officeName,
                    oper = ""
                };
            }
        }

        /// <summary>
        /// The version string is fetched only on success and inserted into the detail text.
        /// </summary>
        private checkResult netframeworkCheck()
        {
            var netOk = Common.CheckNetEnvironmentIsNormal();
            if (!netOk)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "Error",
                    checkItem = ConstVar.netframeworkVar,
                    mainDesc = "Net framework",
                    detailDesc = "Net framework not installed，try Net framework 4.6.2 above",
                    oper = ""
                };
            }
            var infoStr = Common.GetNetVersion();
            return new checkResult
            {
                resState = 0,
                resDesc = "Normal",
                checkItem = ConstVar.netframeworkVar,
                mainDesc = "Net framework ",
                detailDesc = string.Format("Net framework {0} installed", infoStr),
                oper = ""
            };
        }

        /// <summary>
        /// Reports the runtime as installed whenever CheckVstoEnvironmentIsNormal returns true.
        /// </summary>
        private checkResult runtimeCheck()
        {
            var vstoOk = Common.CheckVstoEnvironmentIsNormal();
            if (!vstoOk)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "Error",
                    checkItem = ConstVar.vstoRuntimeVar,
                    mainDesc = "VSTO Runtime",
                    detailDesc = "VSTO Runtime not installed",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "Normal",
                checkItem = ConstVar.vstoRuntimeVar,
                mainDesc = "VSTO Runtime",
                detailDesc = "VSTO runtime installed",
                oper = ""
            };
        }

        /// <summary>
        /// A false install state makes runCheck skip the disabled and load checks.
        /// </summary>
        private checkResult addInInstallCheck()
        {
            var install = Common.AddinInstallState(Common.AddInName);
            if (!install)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "Error",
                    checkItem = ConstVar.installVar,
                    mainDesc = "install state",
                    detailDesc = "EVRIVO Data-pro Excel addin not installed",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "Normal",
                checkItem = ConstVar.installVar,
                mainDesc = "install state",
                detailDesc = "EVRIVO Data-pro Excel addin installed",
                oper = ""
            };
        }

        /// <summary>
        /// Any entry in the FindLoadState list marks a load failure; null or an empty list means
        /// loaded.
        /// </summary>
        private checkResult addInLoadCheck()
        {
            var load = Common.FindLoadState(Common.AddInName);
            if (load != null && load.Count > 0)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "Error",
                    checkItem = ConstVar.loadVar,
                    mainDesc = "load state",
                    detailDesc = "EVRIVO Data-pro Excel addin load fail",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "Normal",
                checkItem = ConstVar.loadVar,
                mainDesc = "load state",
                detailDesc = "EVRIVO Data-pro Excel addin loaded",
                oper = ""
            };
        }

        /// <summary>
        /// Any entry returned by FindCurrentDisableItems marks the add-in disabled; null or empty
        /// means enabled, which lets runCheck continue to the load check.
        /// </summary>
        private checkResult addInDisableItemCheck()
        {
            var disable = Common.FindCurrentDisableItems("");
            if (disable != null && disable.Count > 0)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "Error",
                    checkItem = ConstVar.disableVar,
                    mainDesc = "enable/disabled state",
                    detailDesc = "EVRIVO Data-pro Excel addin disabled",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "Normal",
                checkItem = ConstVar.disableVar,
                mainDesc = "enable/disabled state",
                detailDesc = "EVRIVO Data-pro Excel addin enabled",
                oper = ""
            };
        }

        private checkResult addInWPSCheck()
        {
            var wps = Common.CheckWPS(Common.AddInName);
            if (wps)
            {
                return new checkResult
                {
                    resState = 0,
                    resDesc = "正常",
                    checkItem = ConstVar.wpsVar,
                    mainDesc = "WPS插件状态",
                    detailDesc = "EVRIVO Data-pro数据插件WPS版本 已注册",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = -1,
                resDesc = "异常",
                checkItem = ConstVar.wpsVar,
                mainDesc = "WPS插件状态",
                detailDesc = "EVRIVO Data-pro数据插件WPS版本 未注册",
                oper = ""
            };
        }

        private bool downAndInstallProAddin()
        {
            return true;
        }


    }
}
