using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using GalmeDor.Properties;

namespace GalmeDor
{
    /// <summary>
    /// 语言配置类
    /// </summary>
    public class LangMan
    {
        /// <summary>
        /// 以缺省语言（简体中文）加载资源语言
        /// </summary>
        public LangMan()
        {
            _lang = LangString.zh_CN;
        }

        /// <summary>
        /// 加载资源语言
        /// </summary>
        /// <param name="lang">语言环境，为空时使用简体中文</param>
        public LangMan(LangString? lang)
        {
            if (lang != null)
            {
                _lang = lang.Value;
                return;
            }

            _lang = LangString.zh_CN;
        }

        /// <summary>
        /// <para>依照插件内置及外部语言文件转换字符串</para>
        /// <para>【插件内字符串0层本地化】: 通过外部语言文件依照语言环境对字符串做转换</para>
        /// </summary>
        /// <param name="oriText">插件内原始字符串</param>
        /// <returns>替代后的字符串</returns>
        public string TransText(string oriText)
        {
            if (string.IsNullOrEmpty(oriText))
            {
                return oriText;
            }

            if (_langDic == null)
            {
                _langDic = GetInner();
            }

            var tranText = oriText;
            if (_langDic.ContainsKey(oriText))
            {
                tranText = _langDic[oriText];
            }
            else
            {
                if (_lang == LangString.zh_CN) //缺省语言时直接返回
                {
                    return tranText;
                }

                var exDic = GetExter();
                if (exDic != null && exDic.ContainsKey(oriText))
                {
                    tranText = exDic[oriText];
                }
                else
                {
                    LogUtil.WriteLog(Strings23.Untranslatable, oriText);
                }
            }

            return tranText;
        }

        /// <summary>
        /// 获取当前语言环境
        /// </summary>
        public LangString GetLang()
        {
            return _lang;
        }

        /// <summary>
        /// 获取当前语言环境名称（英语/中文）
        /// </summary>
        public string GetLangName()
        {
            switch (_lang)
            {
                case LangString.en_US:
                    return Strings23.English;
                default:
                    return Strings23.Chinese;
            }
        }

        /// <summary>
        /// 获取当前语言环境编号 （0:zh_CN;1:en_US）
        /// </summary>
        public int GetLangInt()
        {
            switch (_lang)
            {
                case LangString.en_US:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 获取插件内置语言配置
        /// </summary>
        private Dictionary<string, string> GetInner()
        {
            //如果当前是英文环境
            if (_lang == LangString.en_US)
            {
                return new Dictionary<string, string>
                {
                    //插件名称 & 类名
                    { Strings23.EvrivoAddins, Resources.EvrivoAddins_en },
                    { Strings23.EvrivoAddin, Resources.EvrivoAddin_en },
                    //通用
                    { Strings23.Ok, Resources.Ok_en },
                    { Strings23.Cancel, Resources.Cancel_en },
                    { Strings23.All, Resources.All_en },
                    { Strings23.Delete, Resources.Delete_en },
                    { Strings23.Setting, Resources.Setting_en },
                    { Strings23.Copy, Resources.Copy_en },
                    { Strings23.Cut, Resources.Cut_en },
                    { Strings23.Paste, Resources.Paste_en },
                    { Strings23.Add, Resources.Add_en },
                    { Strings23.Select, Resources.Select_en },
                    { Strings23.ErrorLevel, Resources.ErrorLevel_en },
                    { Strings23.Warning, Resources.Warning_en },
                    { Strings23.Error, Resources.Error_en },
                    { Strings23.CopyRight, Resources.CopyRight_en },
                    //系统错误日志
                    { Strings23.AddinMethods, Resources.AddinMethods_en },
                    { Strings23.Delegation, Resources.Delegation_en },
                    { Strings23.MethodArgument, Resources.MethodArgument_en },
                    { Strings23.ClassCounts, Resources.ClassCounts_en },
                    { Strings23.FormView, Resources.FormView_en },
                    { Strings23.AddinCanUse, Resources.AddinCanUse_en },
                    { Strings23.AddinDisabled, Resources.AddinDisabled_en },
                    { Strings23.AddinCounts, Resources.AddinCounts_en },
                    { Strings23.NetAddinCounts, Resources.NetAddinCounts_en },
                    { Strings23.NetAddins, Resources.NetAddins_en },
                    { Strings23.MainFlowChartUrlIntercepted, Resources.MainFlowChartUrlIntercepted_en },
                    { Strings23.LogCounts, Resources.LogCounts_en },
                    { Strings23.Log, Resources.Log_en },
                    { Strings23.DeletedPath, Resources.DeletedPath_en },
                    { Strings23.Cleared, Resources.Cleared_en },
                    { Strings23.DownloadAddinFailed, Resources.DownloadAddinFailed_en },
                    { Strings23.UpdateAddinFailed, Resources.UpdateAddinFailed_en },
                    { Strings23.IncCounts, Resources.IncCounts_en },
                    { Strings23.FullCounts, Resources.FullCounts_en },
                    { Strings23.LogLocation, Resources.LogLocation_en },
                    { Strings23.StartProcFailed, Resources.StartProcFailed_en },
                    { Strings23.Details, Resources.Details_en },
                    { Strings23.ExportAddinFailed, Resources.ExportAddinFailed_en },
                    { Strings23.DeleteAddinSuccess, Resources.DeleteAddinSuccess_en },
                    { Strings23.DeleteAddinFailed, Resources.DeleteAddinFailed_en },
                    { Strings23.DirServerAddress, Resources.DirServerAddress_en },
                    { Strings23.AddinConfUrl, Resources.AddinConfUrl_en },
                    { Strings23.EvrivoAddinVersion, Resources.EvrivoAddinVersion_en },
                    { Strings23.AddinTargetVersion, Resources.AddinTargetVersion_en },
                    { Strings23.AddinConfigFileParseError, Resources.AddinConfigFileParseError_en },
                    { Strings23.EvrivoLangPack, Resources.EvrivoLangPack_en },
                    { Strings23.UserConfigProbablyNotValid, Resources.UserConfigProbablyNotValid_en },
                    { Strings23.VersionCompareNotCorrect, Resources.VersionCompareNotCorrect_en },
                    { Strings23.InvalidAssemblyFilePath, Resources.InvalidAssemblyFilePath_en },
                    { Strings23.CallAssemblyMethodFailed, Resources.CallAssemblyMethodFailed_en },
                    { Strings23.LoadAddinAssemblyFailed, Resources.LoadAddinAssemblyFailed_en },
                    { Strings23.CreateAddinInstanceFailed, Resources.CreateAddinInstanceFailed_en },
                    { Strings23.LoadAddinMethodFailed, Resources.LoadAddinMethodFailed_en },
                    { Strings23.TreeNodeOrTempNodeNull, Resources.TreeNodeOrTempNodeNull_en },
                    { Strings23.AddinDelExclude, Resources.AddinDelExclude_en },
                    { Strings23.CreateAddinDelegateFailed, Resources.CreateAddinDelegateFailed_en },
                    { Strings23.CreatePluginDelegateFailed, Resources.CreatePluginDelegateFailed_en },
                    //程序共用
                    { Strings23.WellcomeToUseEvrivoAddins, Resources.WellcomeToUseEvrivoAddins_en },
                    { Strings23.WantToContinue, Resources.WantToContinue_en },
                    { Strings23.EditorLanguage, Resources.EditorLanguage_en },
                    { Strings23.WantToExport, Resources.WantToExport_en },
                    { Strings23.TargetPath, Resources.TargetPath_en },
                    { Strings23.TargetAuthor, Resources.TargetAuthor_en },
                    { Strings23.InvalidSetting, Resources.InvalidSetting_en },
                    {
                        Strings23.InvalidEditPluginClass
                        , Resources.InvalidEditClass_en
                    },
                    {
                        Strings23.PressAnyKey,
                        Resources.PressAnyKey_en
                    },
                    {
                        Strings23.PressCtrlC,
                        Resources.PressCtrlC_en
                    },
                    {
                        Strings23.PressEsc,
                        Resources.PressEsc_en
                    }
                      //📝 互动主题大纲
                      //[📝 Interactive Subject Outline] 
                    ,
                    { Strings23.HandleMyComment, Resources.HandleMyComment_en },
                    { Strings23.AfterHandle, Resources.AfterHandle_en },
                    { Strings23.HandleWithoutModify, Resources.HandleWithoutModify_en },
                    { Strings23.ModifyHandleResult, Resources.ModifyHandleResult_en },
                    { Strings23.ModifyMyComment, Resources.ModifyMyComment_en },

                    //🔒 访问控制
                    //[🔒 Access Control] 
                    { Strings23.EvrivoCompatible, Resources.EvrivoCompatible_en },
                    { Strings23.EvrivoVersionNotCompatible, Resources.EvrivoVersionNotCompatible_en },
                    { Strings23.EvrivoVersionCompatible, Resources.EvrivoVersionCompatible_en },

                    //️ 工具设计
                    //[🛠 ️ Tool Design] 

                    {  Strings23.CommandDesignFailed,Resources.CommandDesignFailed_en},

                    //🔎 设计对策
                    //[🔎 Design Strategy] 
                    { Strings23.UpdateAddins,Resources.UpdateAddins_en},
                    { Strings23.DownloadingAddin,Resources.DownloadingAddin_en},
                    { Strings23.RestartToTryToEffect,Resources.RestartToTryToEffect_en},
                    { Strings23.AddinUpdateError,Resources.AddinUpdateError_en},
                    { Strings23.UpToDate,Resources.UpToDate_en},
                    { Strings23.ServerError,Resources.ServerError_en},
                    { Strings23.ActionInterrupted,Resources.ActionInterrupted_en},
                    { Strings23.AddinsUpdated,Resources.AddinsUpdated_en},
                    { Strings23.Tips,Resources.Tips_en },
                        { Strings23.AddinNotInstalledOrDisabled, Resources.AddinNotInstalledOrDisabled_en},
                        { Strings23.AddinSettingNotFound, Resources.AddinSettingNotFound_en},
                        { Strings23.SettingFileNameNotCorrect, Resources.SettingFileNameNotCorrect_en},
                        { Strings23.SchedulingTypeNotSetCorrectly,Resources.SchedulingTypeNotSetCorrectly_en},
                        { Strings23.CallToRunTaskFailed, Resources.CallToRunTaskFailed_en},
                        { Strings23.DataSyncError, Resources.DataSyncError_en},
                        { Strings23.CreateScheduledJobFailed, Resources.CreateScheduledJobFailed_en},

                };
            } //▼以下: 简体中文扩充语言
            else
            {
                return new Dictionary<string, string>
                {
                    { Strings23.EvrivoAddins, Strings23.EvrivoAddins },
                    { Strings23.EvrivoAddin, Strings23.EvrivoAddin },
                    { Strings23.Ok, Strings23.Ok },
                    { Strings23.Cancel, Strings23.Cancel },
                    { Strings23.All, Strings23.All },
                    { Strings23.Delete, Strings23.Delete },
                    { Strings23.Setting, Strings23.Setting },
                    { Strings23.Copy, Strings23.Copy },
                    { Strings23.Cut, Strings23.Cut },
                    { Strings23.Paste, Strings23.Paste },
                    { Strings23.Add, Strings23.Add },
                    { Strings23.Select, Strings23.Select },
                    { Strings23.ErrorLevel, Strings23.ErrorLevel },
                    { Strings23.Warning, Strings23.Warning },
                    { Strings23.Error, Strings23.Error },
                    { Strings23.CopyRight, Strings23.CopyRight },
                    { Strings23.AddinMethods, Strings23.AddinMethods },
                    { Strings23.Delegation, Strings23.Delegation },
                    { Strings23.MethodArgument, Strings23.MethodArgument },
                    { Strings23.ClassCounts, Strings23.ClassCounts },
                    { Strings23.FormView, Strings23.FormView },
                    { Strings23.AddinCanUse, Strings23.AddinCanUse },
                    { Strings23.AddinDisabled, Strings23.AddinDisabled },
                    { Strings23.AddinCounts, Strings23.AddinCounts },
                    { Strings23.NetAddins, Strings23.NetAddins },
                    { Strings23.NetAddinCounts, Strings23.NetAddinCounts },
                    { Strings23.MainFlowChartUrlIntercepted, Strings23.MainFlowChartUrlIntercepted },
                    { Strings23.LogCounts, Strings23.LogCounts },
                    { Strings23.Log, Strings23.Log },
                    { Strings23.DeletedPath, Strings23.DeletedPath },
                    { Strings23.Cleared, Strings23.Cleared },
                    { Strings23.DownloadAddinFailed, Strings23.DownloadAddinFailed },
                    { Strings23.UpdateAddinFailed, Strings23.UpdateAddinFailed },
                    { Strings23.IncCounts, Strings23.IncCounts },
                    { Strings23.FullCounts, Strings23.FullCounts },
                    { Strings23.LogLocation, Strings23.LogLocation },
                    { Strings23.StartProcFailed, Strings23.StartProcFailed },
                    { Strings23.Details, Strings23.Details },
                    { Strings23.ExportAddinFailed, Strings23.ExportAddinFailed },
                    { Strings23.DeleteAddinSuccess, Strings23.DeleteAddinSuccess },
                    { Strings23.DeleteAddinFailed, Strings23.DeleteAddinFailed },
                    { Strings23.DirServerAddress, Strings23.DirServerAddress },
                    { Strings23.AddinConfUrl, Strings23.AddinConfUrl },
                    { Strings23.EvrivoAddinVersion, Strings23.EvrivoAddinVersion },
                    { Strings23.AddinTargetVersion, Strings23.AddinTargetVersion },
                    { Strings23.AddinConfigFileParseError, Strings23.AddinConfigFileParseError },
                    { Strings23.EvrivoLangPack, Strings23.EvrivoLangPack },
                    { Strings23.UserConfigProbablyNotValid, Strings23.UserConfigProbablyNotValid },
                    { Strings23.VersionCompareNotCorrect, Strings23.VersionCompareNotCorrect },
                    { Strings23.InvalidAssemblyFilePath, Strings23.InvalidAssemblyFilePath },
                    { Strings23.CallAssemblyMethodFailed, Strings23.CallAssemblyMethodFailed },
                    { Strings23.LoadAddinAssemblyFailed, Strings23.LoadAddinAssemblyFailed },
                    { Strings23.CreateAddinInstanceFailed, Strings23.CreateAddinInstanceFailed },
                    { Strings23.LoadAddinMethodFailed, Strings23.LoadAddinMethodFailed },
                    { Strings23.TreeNodeOrTempNodeNull, Strings23.TreeNodeOrTempNodeNull },
                    { Strings23.AddinDelExclude, Strings23.AddinDelExclude },
                    { Strings23.CreateAddinDelegateFailed, Strings23.CreateAddinDelegateFailed },
                    { Strings23.CreatePluginDelegateFailed, Strings23.CreatePluginDelegateFailed },
                    //程序共用
                    { Strings23.WellcomeToUseEvrivoAddins, Strings23.WellcomeToUseEvrivoAddins },
                    { Strings23.WantToContinue, Strings23.WantToContinue },
                    { Strings23.EditorLanguage, Strings23.EditorLanguage },
                    { Strings23.WantToExport, Strings23.WantToExport },
                    { Strings23.TargetPath, Strings23.TargetPath },
                    { Strings23.TargetAuthor, Strings23.TargetAuthor },
                    { Strings23.InvalidSetting, Strings23.InvalidSetting },
                    { Strings23.InvalidEditPluginClass, Strings23.InvalidEditPluginClass },
                    { Strings23.PressAnyKey, Strings23.PressAnyKey },
                    { Strings23.PressCtrlC, Strings23.PressCtrlC }
                    , { Strings23.PressEsc, Strings23.PressEsc }

                    //📝 互动主题大纲
                    //[📝 Interactive Subject Outline] 
                    , { Strings23.HandleMyComment, Strings23.HandleMyComment }
                    , { Strings23.AfterHandle, Strings23.AfterHandle}
                    , { Strings23.HandleWithoutModify, Strings23.HandleWithoutModify}
                    , { Strings23.ModifyHandleResult, Strings23.ModifyHandleResult}
                    , { Strings23.ModifyMyComment, Strings23.ModifyMyComment}

                    //🔒 访问控制
                    //[🔒 Access Control] 
                    ,{Strings23.EvrivoCompatible,Strings23.EvrivoCompatible }
                    ,{Strings23.EvrivoVersionNotCompatible,Strings23.EvrivoVersionNotCompatible }
                    ,{Strings23.EvrivoVersionCompatible,Strings23.EvrivoVersionCompatible }

                    //️ 工具设计
                    //[🛠 ️ Tool Design] 
                    , { Strings23.CommandDesignFailed, Strings23.CommandDesignFailed }

                    //🔎 设计对策
                    //[🔎 Design Strategy] 
                    , { Strings23.UpdateAddins, Strings23.UpdateAddins }
                    , { Strings23.DownloadingAddin, Strings23.DownloadingAddin }
                    , { Strings23.RestartToTryToEffect, Strings23.RestartToTryToEffect }
                    , { Strings23.AddinUpdateError, Strings23.AddinUpdateError }
                    , { Strings23.UpToDate, Strings23.UpToDate }
                    , { Strings23.ServerError, Strings23.ServerError }
                    , { Strings23.ActionInterrupted, Strings23.ActionInterrupted }
                    , { Strings23.AddinsUpdated, Strings23.AddinsUpdated }
                    , { Strings23.Tips, Strings23.Tips }
                    , { Strings23.AddinNotInstalledOrDisabled, Strings23.AddinNotInstalledOrDisabled }
                    , { Strings23.AddinSettingNotFound, Strings23.AddinSettingNotFound}
                    , { Strings23.SettingFileNameNotCorrect, Strings23.SettingFileNameNotCorrect}
                    , { Strings23.SchedulingTypeNotSetCorrectly, Strings23.SchedulingTypeNotSetCorrectly}
                    , { Strings23.CallToRunTaskFailed, Strings23.CallToRunTaskFailed}
                    , { Strings23.DataSyncError, Strings23.DataSyncError}
                    , { Strings23.CreateScheduledJobFailed, Strings23.CreateScheduledJobFailed}
                };
            }


        }

        /// <summary>
        /// 获取插件外部语言配置
        /// </summary>
        private Dictionary<string, string> GetExter()
        {
            try
            {
                //读取plugin的语言文件
                var langMapString = Basis.AddInDir + Strings23.Plugin_Language_Configure_Templates_Dir
                                                   + GetLangName()
                                                   + Strings23.Json_extension;

                if (File.Exists(langMapString))
                {
                    //以文本方式读取文件
                    var langText = File.ReadAllText(langMapString, Encoding.UTF8);

                    if (!string.IsNullOrEmpty(langText))
                    {
                        //转换为插件翻译语言字典
                        return JsonConvert.DeserializeObject<Dictionary<string, string>>(langText);
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(Strings23.Loading_Language_Failed, Strings23.Error_Message + e.Message);
            }

            return null;
        }

        private Dictionary<string, string> _langDic;
        private LangString _lang;
    }
}
