/*
 * Runs a chain of environment and add-in checks, each yielding a checkResult with Chinese text
 * whose resState is 0 when normal and -1 when faulty, and repairs the faulty ones through Common.
 * runCheck always reports OS, Office, .NET and VSTO runtime, then install state. It then gates
 * later checks on earlier ones: disabled items only after a normal install, load and WPS only when
 * nothing is disabled. fixIt takes such a list, picks a repair by each faulty result's checkItem
 * key and gathers failure messages into one string.
 */
using System.Collections.Generic;

namespace AddinCheckUt
{
    /// <summary>
    /// Chinese-text checker with no fields, so each runCheck call queries Common again and an
    /// instance can be reused.
    /// </summary>
    public class VstoAddin
    {
        /// <summary>
        /// Results come in a fixed order: os, office, netframework, vsto_runtime, install, then
        /// disable, load and wps when reached. Example: an uninstalled add-in gives five entries, a
        /// disabled one six, and all normal gives eight.
        /// </summary>
        public List<checkResult> runCheck()
        {
            List<checkResult> resList = new List<checkResult>();
            // These four run unconditionally; a fault among them never blocks the add-in checks
            // below.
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
            // Disabled items are looked up only when the install result exists and is normal,
            // since resState is 0 on success and -1 on failure.
            if (install != null && install.resState >= 0)
            {
                var disable = addInDisableItemCheck();
                if (disable != null)
                {
                    resList.Add(disable);
                    // Load and WPS are checked only when the disabled list is empty; both are
                    // computed before either is added, and load precedes wps in the list.
                    if (disable.resState >= 0)
                    {
                        var load = addInLoadCheck();
                        var wps = addInWPSCheck();
                        if (load != null)
                        {
                            resList.Add(load);
                        }
                        if(wps != null)
                        {
                            resList.Add(wps);
                        }
                    }
                }
            }
            return resList;
        }

        /// <summary>
        /// Walks the results in list order, acts only on negative resState and picks a repair by
        /// checkItem. Returns an empty string when nothing failed or every attempted repair
        /// succeeded; each failed repair appends one Chinese line ending in a newline. Example: a
        /// disable result whose cleanup and reload both fail yields two lines.
        /// </summary>
        public string fixIt(List<checkResult> check)
        {
            string retStr = "";
            foreach (var res in check)
            {
                if(res.resState < 0)
                {
                    // Branches are exclusive per result; a checkItem with no matching branch, such
                    // as os or office, is passed over without a message.
                    if(res.checkItem == ConstVar.vstoRuntimeVar)
                    {
                        if (!Common.fixVSTORuntime())
                        {
                            retStr += "VSTO运行环境修复不成功\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.netframeworkVar)
                    {
                        if (!Common.fixNetframwork())
                        {
                            retStr += "Netframework 运行环境修复不成功\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.disableVar)
                    {
                        // A disabled result gets two repairs in a row, clearing the disabled
                        // entries with the same argument used to find them and then reloading the
                        // add-in; each can fail on its own and add its own line.
                        if (!Common.DeleteCurrentDisableItems(""))
                        {
                            retStr += "插件禁用清除修复不成功(请使用管理员权限进行重试)\n";
                        }
                        if (!Common.reLoadAddin(Common.AddInName))
                        {
                            retStr += "插件加载状态修复不成功\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.installVar)
                    {
                        // The returned value is discarded, so this branch never adds a message.
                        downAndInstallProAddin();
                    }
                    else if (res.checkItem == ConstVar.loadVar)
                    {
                        // Only reached for a load fault, which runCheck reports only when nothing
                        // was disabled.
                        if (!Common.reLoadAddin(Common.AddInName))
                        {
                            retStr += "插件加载状态修复不成功\n";
                        }
                    }
                    else if (res.checkItem == ConstVar.wpsVar)
                    {
                        // Registration is attempted under the same add-in name used when checking
                        // it.
                        if (!Common.AddRegistertToWPS(Common.AddInName))
                        {
                            retStr += "WPS注册修复不成功\n";
                        }
                    }
                }
            }
            return retStr;
        }


        /// <summary>
        /// Always reports normal; the OS name from Common is only shown as detail.
        /// </summary>
        private checkResult osCheck()
        {
            string osName = Common.GetOSName();
            return new checkResult
            {
                resState = 0,
                resDesc = "正常",
                checkItem = ConstVar.osInfoVar,
                mainDesc = "操作系统",
                detailDesc = osName,
                oper = ""
            };
        }

        private checkResult officeCheck()
        {
            var officeName = Common.GetOfficeVer();
            // An Office fault is detected only by exact equality with the Chinese not-detected
            // text from GetOfficeVer; any other string counts as normal and is shown as detail.
            // Only this fault result sets oper to "-1".
            if (officeName == "未检测到Excel")
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "异常",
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
                    resDesc = "正常",
                    checkItem = ConstVar.officeVar,
                    mainDesc = "Office",
                    detailDesc = officeName,
                    oper = ""
                };
            }
        }

        /// <summary>
        /// GetNetVersion is called only after the environment check passes; the fault text states
        /// the 4.6.2 minimum.
        /// </summary>
        private checkResult netframeworkCheck()
        {
            var netOk = Common.CheckNetEnvironmentIsNormal();
            if (!netOk)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "异常",
                    checkItem = ConstVar.netframeworkVar,
                    mainDesc = "Net framework",
                    detailDesc = "Net framework 未正确安装，需要Net framework 4.6.2及以上",
                    oper = ""
                };
            }
            var infoStr = Common.GetNetVersion();
            return new checkResult
            {
                resState = 0,
                resDesc = "正常",
                checkItem = ConstVar.netframeworkVar,
                mainDesc = "Net framework ",
                detailDesc = string.Format("Net framework {0} 已安装", infoStr),
                oper = ""
            };
        }

        /// <summary>
        /// A false from CheckVstoEnvironmentIsNormal is reported as the runtime not installed.
        /// </summary>
        private checkResult runtimeCheck()
        {
            var vstoOk = Common.CheckVstoEnvironmentIsNormal();
            if (!vstoOk)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "异常",
                    checkItem = ConstVar.vstoRuntimeVar,
                    mainDesc = "VSTO Runtime",
                    detailDesc = "VSTO 运行环境 未安装",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "正常",
                checkItem = ConstVar.vstoRuntimeVar,
                mainDesc = "VSTO Runtime",
                detailDesc = "VSTO 运行环境 已安装",
                oper = ""
            };
        }

        /// <summary>
        /// This result gates the disabled and load checks in runCheck.
        /// </summary>
        private checkResult addInInstallCheck()
        {
            var install = Common.AddinInstallState(Common.AddInName);
            if (!install)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "异常",
                    checkItem = ConstVar.installVar,
                    mainDesc = "插件安装情况",
                    detailDesc = "EVRIVO Data-pro 数据插件 未安装",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "正常",
                checkItem = ConstVar.installVar,
                mainDesc = "插件安装情况",
                detailDesc = "EVRIVO Data-pro 数据插件 已安装",
                oper = ""
            };
        }

        /// <summary>
        /// A non-empty list from FindLoadState counts as not loaded; null or empty means loaded.
        /// Example: one returned entry gives resState -1.
        /// </summary>
        private checkResult addInLoadCheck()
        {
            var load = Common.FindLoadState(Common.AddInName);
            if (load != null && load.Count > 0)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "异常",
                    checkItem = ConstVar.loadVar,
                    mainDesc = "插件状态",
                    detailDesc = "EVRIVO Data-pro 数据插件 未正常加载",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "正常",
                checkItem = ConstVar.loadVar,
                mainDesc = "插件状态",
                detailDesc = "EVRIVO Data-pro 数据插件 已正常加载",
                oper = ""
            };
        }

        /// <summary>
        /// Same rule as the load check: any entry among the current disabled items marks the add-in
        /// disabled, while null or an empty list counts as enabled.
        /// </summary>
        private checkResult addInDisableItemCheck()
        {
            var disable = Common.FindCurrentDisableItems("");
            if (disable != null && disable.Count > 0)
            {
                return new checkResult
                {
                    resState = -1,
                    resDesc = "异常",
                    checkItem = ConstVar.disableVar,
                    mainDesc = "插件状态",
                    detailDesc = "EVRIVO Data-pro 数据插件 已被禁用",
                    oper = ""
                };
            }
            return new checkResult
            {
                resState = 0,
                resDesc = "正常",
                checkItem = ConstVar.disableVar,
                mainDesc = "插件状态",
                detailDesc = "EVRIVO Data-pro 数据插件 未被禁用",
                oper = ""
            };
        }

        /// <summary>
        /// Reversed shape from the others: true from CheckWPS is the normal case, false a fault.
        /// </summary>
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
