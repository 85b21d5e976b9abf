/*
 * Translates the plugin's built-in strings into the language chosen when a LangMan is constructed.
 * On the first non-empty TransText call it builds a built-in dictionary once and caches it: keys
 * are LangTexts constants, values are the English resources when the language is en_US, and for
 * any other language each key maps to itself. A string not found there is returned unchanged for
 * zh_CN. For other languages it is looked up in an external JSON file chosen through GetLangName.
 * The file is read again on every such miss, and anything still untranslated is logged and
 * returned as is.
 */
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
            // The parameterless constructor sets the language only; _langDic stays null until the
            // first TransText call with non-empty text.
            _lang = LangString.zh_CN;
        }

        /// <summary>
        /// 加载资源语言
        /// </summary>
        /// <param name="lang">语言环境，为空时使用简体中文</param>
        public LangMan(LangString? lang)
        {
            // A null argument falls back to zh_CN, the same result as the parameterless
            // constructor.
            if (lang != null)
            {
                _lang = lang.Value;
                // Returning here skips the zh_CN fallback below, so the caller's language is kept.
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
            // Null or empty input comes straight back, so TransText(null) returns null. This
            // happens before the dictionary is built, and nothing is logged.
            if (string.IsNullOrEmpty(oriText))
            {
                return oriText;
            }

            // The built-in dictionary depends only on _lang, which is set only in the
            // constructors, so building it once per instance and reusing it keeps it consistent
            // with the language.
            if (_langDic == null)
            {
                _langDic = GetInner();
            }

            // The original text is the default result, so any path that finds no translation
            // returns the input unchanged.
            var tranText = oriText;
            if (_langDic.ContainsKey(oriText))
            {
                // Under en_US a hit gives the English resource, e.g. the key LangTexts.Ok gives
                // Resources.Ok_en. Under any other language the built-in map returns the key
                // itself.
                tranText = _langDic[oriText];
            }
            else
            {
                // With zh_CN, a string missing from the built-in map is returned at once. No
                // external file is read and nothing is logged, because the plugin's source strings
                // are already in that language.
                if (_lang == LangString.zh_CN) //缺省语言时直接返回
                {
                    return tranText;
                }

                // GetExter is not cached, so every miss outside zh_CN re-reads and re-parses the
                // language file. It returns null when the file is absent, empty or fails to load.
                var exDic = GetExter();
                // The null check covers every case where GetExter returned null. The key must then
                // also appear in the external file for its value to be used.
                if (exDic != null && exDic.ContainsKey(oriText))
                {
                    tranText = exDic[oriText];
                }
                else
                {
                    // Each untranslated lookup writes a log entry with the original text, so the
                    // same missing string is logged again on every call.
                    LogUtil.WriteLog(LangTexts.Untranslatable, oriText);
                }
            }

            // Here the result is either the built-in value, the external file's value, or the
            // unchanged input.
            return tranText;
        }

        /// <summary>
        /// 获取当前语言环境
        /// </summary>
        public LangString GetLang()
        {
            // Returns the language fixed at construction; nothing in this class changes it
            // afterwards.
            return _lang;
        }

        /// <summary>
        /// 获取当前语言环境名称（英语/中文）
        /// </summary>
        public string GetLangName()
        {
            // Only en_US yields the English name; zh_CN and any other value yield the Chinese
            // name. GetExter uses this name to build the language file path, so every non-English
            // language reads the same file name.
            switch (_lang)
            {
                case LangString.en_US:
                    return LangTexts.English;
                default:
                    return LangTexts.Chinese;
            }
        }

        /// <summary>
        /// 获取当前语言环境编号 （0:zh_CN;1:en_US）
        /// </summary>
        public int GetLangInt()
        {
            // The numbering is 0 for zh_CN and 1 for en_US, and any other value also yields 0,
            // matching GetLangName's grouping.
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
                // The English map pairs each LangTexts constant with its resource counterpart. A
                // collection initializer calls Add for each entry, so two keys with equal string
                // values would throw ArgumentException the first time TransText builds the map. A
                // new LangTexts string that should be translated needs an entry here and in the
                // identity map below.
                return new Dictionary<string, string>
                {
                    //插件名称 & 类名
                    { LangTexts.EvrivoAddins, Resources.EvrivoAddins_en },
                    { LangTexts.EvrivoAddin, Resources.EvrivoAddin_en },
                    //通用
                    { LangTexts.Ok, Resources.Ok_en },
                    { LangTexts.Cancel, Resources.Cancel_en },
                    { LangTexts.All, Resources.All_en },
                    { LangTexts.Delete, Resources.Delete_en },
                    { LangTexts.Setting, Resources.Setting_en },
                    { LangTexts.Copy, Resources.Copy_en },
                    { LangTexts.Cut, Resources.Cut_en },
                    { LangTexts.Paste, Resources.Paste_en },
                    { LangTexts.Add, Resources.Add_en },
                    { LangTexts.Select, Resources.Select_en },
                    { LangTexts.ErrorLevel, Resources.ErrorLevel_en },
                    { LangTexts.Warning, Resources.Warning_en },
                    { LangTexts.Error, Resources.Error_en },
                    { LangTexts.CopyRight, Resources.CopyRight_en },
                    //系统错误日志
                    { LangTexts.AddinMethods, Resources.AddinMethods_en },
                    { LangTexts.Delegation, Resources.Delegation_en },
                    { LangTexts.MethodArgument, Resources.MethodArgument_en },
                    { LangTexts.ClassCounts, Resources.ClassCounts_en },
                    { LangTexts.FormView, Resources.FormView_en },
                    { LangTexts.AddinCanUse, Resources.AddinCanUse_en },
                    { LangTexts.AddinDisabled, Resources.AddinDisabled_en },
                    { LangTexts.AddinCounts, Resources.AddinCounts_en },
                    { LangTexts.NetAddinCounts, Resources.NetAddinCounts_en },
                    { LangTexts.NetAddins, Resources.NetAddins_en },
                    { LangTexts.MainFlowChartUrlIntercepted, Resources.MainFlowChartUrlIntercepted_en },
                    { LangTexts.LogCounts, Resources.LogCounts_en },
                    { LangTexts.Log, Resources.Log_en },
                    { LangTexts.DeletedPath, Resources.DeletedPath_en },
                    { LangTexts.Cleared, Resources.Cleared_en },
                    { LangTexts.DownloadAddinFailed, Resources.DownloadAddinFailed_en },
                    { LangTexts.UpdateAddinFailed, Resources.UpdateAddinFailed_en },
                    { LangTexts.IncCounts, Resources.IncCounts_en },
                    { LangTexts.FullCounts, Resources.FullCounts_en },
                    { LangTexts.LogLocation, Resources.LogLocation_en },
                    { LangTexts.StartProcFailed, Resources.StartProcFailed_en },
                    { LangTexts.Details, Resources.Details_en },
                    { LangTexts.ExportAddinFailed, Resources.ExportAddinFailed_en },
                    { LangTexts.DeleteAddinSuccess, Resources.DeleteAddinSuccess_en },
                    { LangTexts.DeleteAddinFailed, Resources.DeleteAddinFailed_en },
                    { LangTexts.DirServerAddress, Resources.DirServerAddress_en },
                    { LangTexts.AddinConfUrl, Resources.AddinConfUrl_en },
                    { LangTexts.EvrivoAddinVersion, Resources.EvrivoAddinVersion_en },
                    { LangTexts.AddinTargetVersion, Resources.AddinTargetVersion_en },
                    { LangTexts.AddinConfigFileParseError, Resources.AddinConfigFileParseError_en },
                    { LangTexts.EvrivoLangPack, Resources.EvrivoLangPack_en },
                    { LangTexts.UserConfigProbablyNotValid, Resources.UserConfigProbablyNotValid_en },
                    { LangTexts.VersionCompareNotCorrect, Resources.VersionCompareNotCorrect_en },
                    { LangTexts.InvalidAssemblyFilePath, Resources.InvalidAssemblyFilePath_en },
                    { LangTexts.CallAssemblyMethodFailed, Resources.CallAssemblyMethodFailed_en },
                    { LangTexts.LoadAddinAssemblyFailed, Resources.LoadAddinAssemblyFailed_en },
                    { LangTexts.CreateAddinInstanceFailed, Resources.CreateAddinInstanceFailed_en },
                    { LangTexts.LoadAddinMethodFailed, Resources.LoadAddinMethodFailed_en },
                    { LangTexts.TreeNodeOrTempNodeNull, Resources.TreeNodeOrTempNodeNull_en },
                    { LangTexts.AddinDelExclude, Resources.AddinDelExclude_en },
                    { LangTexts.CreateAddinDelegateFailed, Resources.CreateAddinDelegateFailed_en },
                    { LangTexts.CreatePluginDelegateFailed, Resources.CreatePluginDelegateFailed_en },
                    //程序共用
                    { LangTexts.WellcomeToUseEvrivoAddins, Resources.WellcomeToUseEvrivoAddins_en },
                    { LangTexts.WantToContinue, Resources.WantToContinue_en },
                    { LangTexts.EditorLanguage, Resources.EditorLanguage_en },
                    { LangTexts.WantToExport, Resources.WantToExport_en },
                    { LangTexts.TargetPath, Resources.TargetPath_en },
                    { LangTexts.TargetAuthor, Resources.TargetAuthor_en },
                    { LangTexts.InvalidSetting, Resources.InvalidSetting_en },
                    {
                        LangTexts.InvalidEditPluginClass
                        , Resources.InvalidEditClass_en
                    },
                    {
                        LangTexts.PressAnyKey,
                        Resources.PressAnyKey_en
                    },
                    {
                        LangTexts.PressCtrlC,
                        Resources.PressCtrlC_en
                    },
                    {
                        LangTexts.PressEsc,
                        Resources.PressEsc_en
                    }
                    ,
                    { LangTexts.HandleMyComment, Resources.HandleMyComment_en },
                    { LangTexts.AfterHandle, Resources.AfterHandle_en },
                    { LangTexts.HandleWithoutModify, Resources.HandleWithoutModify_en },
                    { LangTexts.ModifyHandleResult, Resources.ModifyHandleResult_en },
                    { LangTexts.ModifyMyComment, Resources.ModifyMyComment_en },

                    { LangTexts.EvrivoCompatible, Resources.EvrivoCompatible_en },
                    { LangTexts.EvrivoVersionNotCompatible, Resources.EvrivoVersionNotCompatible_en },
                    { LangTexts.EvrivoVersionCompatible, Resources.EvrivoVersionCompatible_en },


                    {  LangTexts.CommandDesignFailed,Resources.CommandDesignFailed_en},

                    { LangTexts.UpdateAddins,Resources.UpdateAddins_en},
                    { LangTexts.DownloadingAddin,Resources.DownloadingAddin_en},
                    { LangTexts.RestartToTryToEffect,Resources.RestartToTryToEffect_en},
                    { LangTexts.AddinUpdateError,Resources.AddinUpdateError_en},
                    { LangTexts.UpToDate,Resources.UpToDate_en},
                    { LangTexts.ServerError,Resources.ServerError_en},
                    { LangTexts.ActionInterrupted,Resources.ActionInterrupted_en},
                    { LangTexts.AddinsUpdated,Resources.AddinsUpdated_en},
                    { LangTexts.Tips,Resources.Tips_en },
                        { LangTexts.AddinNotInstalledOrDisabled, Resources.AddinNotInstalledOrDisabled_en},
                        { LangTexts.AddinSettingNotFound, Resources.AddinSettingNotFound_en},
                        { LangTexts.SettingFileNameNotCorrect, Resources.SettingFileNameNotCorrect_en},
                        { LangTexts.SchedulingTypeNotSetCorrectly,Resources.SchedulingTypeNotSetCorrectly_en},
                        { LangTexts.CallToRunTaskFailed, Resources.CallToRunTaskFailed_en},
                        { LangTexts.DataSyncError, Resources.DataSyncError_en},
                        { LangTexts.CreateScheduledJobFailed, Resources.CreateScheduledJobFailed_en},

                };
            } //▼以下: 简体中文扩充语言
            else
            {
                // For every language except en_US each key maps to itself, so a hit returns the
                // text unchanged. Being found here keeps these strings from reaching the external
                // file or the untranslatable log. The keys mirror the English map, and the same
                // duplicate-key rule applies.
                return new Dictionary<string, string>
                {
                    { LangTexts.EvrivoAddins, LangTexts.EvrivoAddins },
                    { LangTexts.EvrivoAddin, LangTexts.EvrivoAddin },
                    { LangTexts.Ok, LangTexts.Ok },
                    { LangTexts.Cancel, LangTexts.Cancel },
                    { LangTexts.All, LangTexts.All },
                    { LangTexts.Delete, LangTexts.Delete },
                    { LangTexts.Setting, LangTexts.Setting },
                    { LangTexts.Copy, LangTexts.Copy },
                    { LangTexts.Cut, LangTexts.Cut },
                    { LangTexts.Paste, LangTexts.Paste },
                    { LangTexts.Add, LangTexts.Add },
                    { LangTexts.Select, LangTexts.Select },
                    { LangTexts.ErrorLevel, LangTexts.ErrorLevel },
                    { LangTexts.Warning, LangTexts.Warning },
                    { LangTexts.Error, LangTexts.Error },
                    { LangTexts.CopyRight, LangTexts.CopyRight },
                    { LangTexts.AddinMethods, LangTexts.AddinMethods },
                    { LangTexts.Delegation, LangTexts.Delegation },
                    { LangTexts.MethodArgument, LangTexts.MethodArgument },
                    { LangTexts.ClassCounts, LangTexts.ClassCounts },
                    { LangTexts.FormView, LangTexts.FormView },
                    { LangTexts.AddinCanUse, LangTexts.AddinCanUse },
                    { LangTexts.AddinDisabled, LangTexts.AddinDisabled },
                    { LangTexts.AddinCounts, LangTexts.AddinCounts },
                    { LangTexts.NetAddins, LangTexts.NetAddins },
                    { LangTexts.NetAddinCounts, LangTexts.NetAddinCounts },
                    { LangTexts.MainFlowChartUrlIntercepted, LangTexts.MainFlowChartUrlIntercepted },
                    { LangTexts.LogCounts, LangTexts.LogCounts },
                    { LangTexts.Log, LangTexts.Log },
                    { LangTexts.DeletedPath, LangTexts.DeletedPath },
                    { LangTexts.Cleared, LangTexts.Cleared },
                    { LangTexts.DownloadAddinFailed, LangTexts.DownloadAddinFailed },
                    { LangTexts.UpdateAddinFailed, LangTexts.UpdateAddinFailed },
                    { LangTexts.IncCounts, LangTexts.IncCounts },
                    { LangTexts.FullCounts, LangTexts.FullCounts },
                    { LangTexts.LogLocation, LangTexts.LogLocation },
                    { LangTexts.StartProcFailed, LangTexts.StartProcFailed },
                    { LangTexts.Details, LangTexts.Details },
                    { LangTexts.ExportAddinFailed, LangTexts.ExportAddinFailed },
                    { LangTexts.DeleteAddinSuccess, LangTexts.DeleteAddinSuccess },
                    { LangTexts.DeleteAddinFailed, LangTexts.DeleteAddinFailed },
                    { LangTexts.DirServerAddress, LangTexts.DirServerAddress },
                    { LangTexts.AddinConfUrl, LangTexts.AddinConfUrl },
                    { LangTexts.EvrivoAddinVersion, LangTexts.EvrivoAddinVersion },
                    { LangTexts.AddinTargetVersion, LangTexts.AddinTargetVersion },
                    { LangTexts.AddinConfigFileParseError, LangTexts.AddinConfigFileParseError },
                    { LangTexts.EvrivoLangPack, LangTexts.EvrivoLangPack },
                    { LangTexts.UserConfigProbablyNotValid, LangTexts.UserConfigProbablyNotValid },
                    { LangTexts.VersionCompareNotCorrect, LangTexts.VersionCompareNotCorrect },
                    { LangTexts.InvalidAssemblyFilePath, LangTexts.InvalidAssemblyFilePath },
                    { LangTexts.CallAssemblyMethodFailed, LangTexts.CallAssemblyMethodFailed },
                    { LangTexts.LoadAddinAssemblyFailed, LangTexts.LoadAddinAssemblyFailed },
                    { LangTexts.CreateAddinInstanceFailed, LangTexts.CreateAddinInstanceFailed },
                    { LangTexts.LoadAddinMethodFailed, LangTexts.LoadAddinMethodFailed },
                    { LangTexts.TreeNodeOrTempNodeNull, LangTexts.TreeNodeOrTempNodeNull },
                    { LangTexts.AddinDelExclude, LangTexts.AddinDelExclude },
                    { LangTexts.CreateAddinDelegateFailed, LangTexts.CreateAddinDelegateFailed },
                    { LangTexts.CreatePluginDelegateFailed, LangTexts.CreatePluginDelegateFailed },
                    //程序共用
                    { LangTexts.WellcomeToUseEvrivoAddins, LangTexts.WellcomeToUseEvrivoAddins },
                    { LangTexts.WantToContinue, LangTexts.WantToContinue },
                    { LangTexts.EditorLanguage, LangTexts.EditorLanguage },
                    { LangTexts.WantToExport, LangTexts.WantToExport },
                    { LangTexts.TargetPath, LangTexts.TargetPath },
                    { LangTexts.TargetAuthor, LangTexts.TargetAuthor },
                    { LangTexts.InvalidSetting, LangTexts.InvalidSetting },
                    { LangTexts.InvalidEditPluginClass, LangTexts.InvalidEditPluginClass },
                    { LangTexts.PressAnyKey, LangTexts.PressAnyKey },
                    { LangTexts.PressCtrlC, LangTexts.PressCtrlC }
                    , { LangTexts.PressEsc, LangTexts.PressEsc }

                    , { LangTexts.HandleMyComment, LangTexts.HandleMyComment }
                    , { LangTexts.AfterHandle, LangTexts.AfterHandle}
                    , { LangTexts.HandleWithoutModify, LangTexts.HandleWithoutModify}
                    , { LangTexts.ModifyHandleResult, LangTexts.ModifyHandleResult}
                    , { LangTexts.ModifyMyComment, LangTexts.ModifyMyComment}

                    ,{LangTexts.EvrivoCompatible,LangTexts.EvrivoCompatible }
                    ,{LangTexts.EvrivoVersionNotCompatible,LangTexts.EvrivoVersionNotCompatible }
                    ,{LangTexts.EvrivoVersionCompatible,LangTexts.EvrivoVersionCompatible }

                    , { LangTexts.CommandDesignFailed, LangTexts.CommandDesignFailed }

                    , { LangTexts.UpdateAddins, LangTexts.UpdateAddins }
                    , { LangTexts.DownloadingAddin, LangTexts.DownloadingAddin }
                    , { LangTexts.RestartToTryToEffect, LangTexts.RestartToTryToEffect }
                    , { LangTexts.AddinUpdateError, LangTexts.AddinUpdateError }
                    , { LangTexts.UpToDate, LangTexts.UpToDate }
                    , { LangTexts.ServerError, LangTexts.ServerError }
                    , { LangTexts.ActionInterrupted, LangTexts.ActionInterrupted }
                    , { LangTexts.AddinsUpdated, LangTexts.AddinsUpdated }
                    , { LangTexts.Tips, LangTexts.Tips }
                    , { LangTexts.AddinNotInstalledOrDisabled, LangTexts.AddinNotInstalledOrDisabled }
                    , { LangTexts.AddinSettingNotFound, LangTexts.AddinSettingNotFound}
                    , { LangTexts.SettingFileNameNotCorrect, LangTexts.SettingFileNameNotCorrect}
                    , { LangTexts.SchedulingTypeNotSetCorrectly, LangTexts.SchedulingTypeNotSetCorrectly}
                    , { LangTexts.CallToRunTaskFailed, LangTexts.CallToRunTaskFailed}
                    , { LangTexts.DataSyncError, LangTexts.DataSyncError}
                    , { LangTexts.CreateScheduledJobFailed, LangTexts.CreateScheduledJobFailed}
                };
            }


        }

        /// <summary>
        /// 获取插件外部语言配置
        /// </summary>
        private Dictionary<string, string> GetExter()
        {
            // The try covers building the path, checking the file, reading it and deserializing
            // it. Any failure along the way ends in the catch, and the method then returns null.
            try
            {
                //读取plugin的语言文件
                var langMapString = Basis.AddInDir + LangTexts.Plugin_Language_Configure_Templates_Dir
                                                   + GetLangName()
                                                   + LangTexts.Json_extension;

                // The path is built by plain string concatenation: add-in directory, template
                // directory constant, language name and extension constant. Any directory
                // separators must therefore already be part of those values, and a missing file is
                // not an error, only a null result.
                if (File.Exists(langMapString))
                {
                    //以文本方式读取文件
                    var langText = File.ReadAllText(langMapString, Encoding.UTF8);

                    // An empty file is treated like a missing one: the method falls through to
                    // return null instead of deserializing nothing.
                    if (!string.IsNullOrEmpty(langText))
                    {
                        //转换为插件翻译语言字典
                        return JsonConvert.DeserializeObject<Dictionary<string, string>>(langText);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and null is returned. TransText then
                // treats the string as untranslatable and logs it as well, so one failed load
                // produces two log entries.
                LogUtil.WriteLog(LangTexts.Loading_Language_Failed, LangTexts.Error_Message + e.Message);
            }

            // Reached when the file does not exist, when it is empty, or after a caught exception.
            return null;
        }

        /// <summary>
        /// Cache for the built-in map: null until the first TransText call with non-empty text,
        /// then kept for the life of the instance.
        /// </summary>
        private Dictionary<string, string> _langDic;
        /// <summary>
        /// The language used for every lookup, set only by the constructors.
        /// </summary>
        private LangString _lang;
    }
}
