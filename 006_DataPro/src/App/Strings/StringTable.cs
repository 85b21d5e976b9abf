/*
 * A single static catalogue of the add-in's fixed strings, each exposed as a method so callers
 * read every value through a call. The groups serve separate consumers: registry paths and value
 * names for COM and Excel add-in registration, ribbon control ids that pair with
 * XlQuotaRes.CustomUI, ribbon and dialog texts, ini and option names with their defaults, log
 * tags, and the flags that mark definition comments in cells. Several entries forward to constants
 * defined elsewhere, so their values follow those definitions.
 */
using System.IO;

namespace App.Strings
{
    /// <summary>
    /// DataPro 加载项使用的字符串常量（注册表、功能区ID、界面文字、ini 键、选项名、日志、批注标志）
    /// </summary>
    public static class StringTable
    {
        // 注册表 / 宿主
        public static string ConstOfficeAddinsKey() => @"Software\Microsoft\Office\Excel\Addins\";
        public static string ConstAddInTitle() => "EVRIVO.Pro.Addin";
        public static string ConstAddInDescription() => "EVRIVO Data-pro Excel add-in";
        public static string ConstAddInFriendlyName() => "EVRIVO Data-pro";
        /// <summary>
        /// The process name is held without the .exe extension.
        /// </summary>
        public static string ConstWpsExeName() => "et";
        /// <summary>
        /// Both placeholders sit side by side with nothing between them, so the second argument
        /// runs straight on from the first.
        /// </summary>
        public static string ExceptionLoadModuleContent() => "加载模块出错{0}{1}";
        /// <summary>
        /// ConstSubKeyClsid ends with an opening brace, and ConstInprocServer32 and
        /// ConstProgrammable start with the closing one, so a bare GUID goes between them:
        /// ConstSubKeyClsid + g + ConstInprocServer32 gives CLSID\{g}\InprocServer32.
        /// </summary>
        public static string ConstSubKeyClsid() => @"CLSID\{";
        public static string ConstInprocServer32() => @"}\InprocServer32";
        public static string ConstCodeBase() => "CodeBase";
        public static string ConstProgrammable() => @"}\Programmable";
        /// <summary>
        /// A complete path whose GUID is already in braces, so it needs no assembly.
        /// </summary>
        public static string ConstCLSIDinprocServer32() => @"CLSID\{CEC602F7-4D92-48FC-BFA4-E3EC0CD0DD6C}\InprocServer32";
        /// <summary>
        /// mscoree.dll is the .NET runtime loader that COM starts for a managed in-process server.
        /// </summary>
        public static string ConstHostingDLL() => "mscoree.dll";
        /// <summary>
        /// These are the three standard value names under an Office add-in registry key.
        /// </summary>
        public static string ExceladdinsKeyLoadBehavior() => "LoadBehavior";
        public static string ExceladdinsKeyDescription() => "Description";
        public static string ExceladdinsKeyFriendlyName() => "FriendlyName";
        /// <summary>
        /// Two adjacent placeholders again, and RegAddInFailTitle ends with a full-width colon.
        /// </summary>
        public static string RegAddInFailContent() => "{0}{1}";
        public static string RegAddInFailTitle() => "注册失败：";
        /// <summary>
        /// RegAddIn and UnregAddIn end with a space, which separates the name that follows.
        /// </summary>
        public static string RegAddIn() => "注册 ";
        public static string UnregAddIn() => "反注册 ";

        // 功能区控件ID（与 XlQuotaRes.CustomUI 的 id 一致）
        public static string ConstGroupQuota() => "EVRIVOGroupQuota";
        public static string ConstButtonRegList() => "EVRIVOBtnList";
        public static string ConstButtonRegEdit() => "EVRIVOBtnEdit";
        public static string ConstButtonRegSingle() => "EVRIVOBtnSingle";
        public static string ConstGroupRefresh() => "EVRIVOGroupRefresh";
        public static string ConstButtonRegSheet() => "EVRIVOBtnSheet";
        public static string ConstButtonRegAll() => "EVRIVOBtnAll";
        public static string ConstButtonRegSheets() => "EVRIVOBtnSheets";
        public static string ConstGroupLanguage() => "EVRIVOGroupLanguage";
        /// <summary>
        /// ConstButtonRegLg, ConstButtonRegHelpMenu and ConstButtonRegAccountMenu name menus rather
        /// than buttons, and their ids carry the Menu prefix.
        /// </summary>
        public static string ConstButtonRegLg() => "EVRIVOMenuLanguage";
        public static string ConstButtonRegChs() => "EVRIVOBtnChs";
        public static string ConstButtonRegEng() => "EVRIVOBtnEng";
        public static string ConstButtonRegHelpMenu() => "EVRIVOMenuHelp";
        public static string ConstButtonRegHelp() => "EVRIVOBtnHelp";
        public static string ConstButtonRegInfo() => "EVRIVOBtnInfo";
        public static string ConstGroupHelp() => "EVRIVOGroupHelp";
        public static string ConstGroupSetting() => "EVRIVOGroupSetting";
        /// <summary>
        /// The value is EVRIVOBtnMannal, the same spelling CustomUI uses, so changing one requires
        /// changing the other.
        /// </summary>
        public static string ConstButtonRegManual() => "EVRIVOBtnMannal";
        public static string ConstButtonRegClearFormula() => "EVRIVOBtnClearFormula";
        public static string ConstButtonRegClearData() => "EVRIVOBtnClearData";
        public static string ConstButtonRegOption() => "EVRIVOBtnOption";
        public static string ConstButtonRegReminder() => "EVRIVOBtnReminder";
        public static string ConstGroupAbout() => "EVRIVOGroupAbout";
        public static string ConstButtonRegVersion() => "EVRIVOBtnVersion";
        public static string ConstButtonRegCopyToken() => "EVRIVOBtnCopyToken";
        public static string ConstButtonRegLocalCheck() => "EVRIVOBtnLocalCheck";
        public static string ConstButtonRegError() => "EVRIVOBtnError";
        public static string ConstButtonRegLogin() => "EVRIVOBtnLogin";
        public static string ConstButtonRegAccountMenu() => "EVRIVOMenuAccount";
        public static string ConstButtonRegLogout() => "EVRIVOBtnLogout";
        public static string ConstButtonRegUserNm() => "EVRIVOBtnUserNm";
        public static string ConstButtonRegAccount() => "EVRIVOBtnAccount";
        public static string ConstButtonRegGroupMember() => "EVRIVOBtnGroupMember";
        public static string ConstButtonRegUpgradePrompt() => "EVRIVOBtnUpgradePrompt";
        public static string ConstButtonRegRefresh() => "EVRIVOBtnRefresh";
        public static string ConstFileFunction() => "CustomUI";

        // 功能区文字（中文原文，经 LangMan 翻译）
        public static string ConstGroupQuotaLabel() => "数据";
        public static string ButtonQuotaList() => "指标管理";
        public static string ButtonQuotaEdit() => "编辑定义";
        public static string ButtonQuerySingleCap() => "单元格查询";
        public static string ButtonRefreshSheet() => "刷新";
        public static string ButtonQuerySheetCap() => "刷新当前表";
        public static string ButtonQueryWorkbookCap() => "刷新工作簿";
        public static string ButtonQuerySheetsCap() => "刷新选定表";
        public static string ConstLanguageGroup() => "语言";
        /// <summary>
        /// Holds both the English and the Chinese word in a single label.
        /// </summary>
        public static string ConstHelpLang() => "Language/语言";
        public static string ConstHelpInfo() => "帮助";
        public static string ButtonReminderOnCapital() => "提醒";
        public static string InstructCapital() => "使用手册";
        public static string IfGroupSets() => "设置";
        public static string ButtonClearFormula() => "清除公式";
        public static string ButtonClearData() => "修正文本";
        public static string ButtonOption() => "选项";
        public static string ConstSetInfo() => "关于";
        public static string ConstMenuHelpLocalCheck() => "本地检查";
        public static string EVRIVOLoginState() => "账户";
        public static string EVRIVOLoginStateLogin() => "已登录";
        public static string Account() => "账号";
        public static string ConstTokenLabel() => "令牌";
        public static string EVRIVOLogin() => "登录";
        public static string EVRIVOLogOut() => "退出登录";
        public static string LabelGroupMember() => "团队成员";
        public static string StrUpgradePrompt() => "有新版本";
        public static string ConstVersionLabel() => "版本";
        public static string ConstLanguageChs() => "中文";
        /// <summary>
        /// Each Active variant is the plain label followed by a space and a check mark.
        /// </summary>
        public static string ConstLanguageChsActive() => "中文 ✓";
        public static string ConstLanguageEng() => "English";
        public static string ConstLanguageEngActive() => "English ✓";
        /// <summary>
        /// ConstColonChr has a trailing space, while EVRIVO_ChrColon does not.
        /// </summary>
        public static string ConstColonChr() => ": ";
        public static string EVRIVO_ChrColon() => ":";
        public static string ConstBlankSpace() => " ";
        public static string ConstBlank() => "";

        // 消息框
        public static string ConstTitleWarning() => "警告";
        public static string ConstTitleError() => "错误";
        public static string MsgLogin() => "请先登录";
        public static string MsgAppBusy() => "Excel 正忙，请稍后再试";
        public static string MsgNoQuotaDefine() => "当前工作簿没有数据定义";
        public static string MsgNotQuotaCell() => "所选单元格不是数据定义单元格";
        public static string MsgSingleCellOnly() => "请只选择一个单元格";
        public static string MsgClearDataConfirm() => "将修正工作簿中所有数据定义的文本，是否继续？";
        public static string ConstDialogChanged() => "语言已切换";
        public static string ConstDialogChangedTitle() => "提示";
        public static string ConstLanguageWriteFail() => "语言设置保存失败";
        public static string ConstKeyCopyMessage() => "已复制到剪贴板";

        // ini 节、键与值（语言值与 ProUtils.GetNowIniLangValue 一致："0" 中文，"1" 英文；也用作自动登录开关）
        public static string ConstLanguage() => "Language";
        public static string ConstLangChs() => "0";
        public static string ConstLangEng() => "1";
        public static string KeyLoginInfo() => "LoginInfo";
        public static string ConstKeyAccessmode() => "Accessmode";
        public static string ConstKeyUser() => "User";
        public static string ConstKeyPassword() => "Password";
        public static string KeyUserToken() => "Token";

        // 选项表 tb_evrivo_set 的 item_name 与缺省值
        public static string ConstOptionNullText() => "OptionNullText";
        public static string ConstOptionNullType() => "OptionNullType";
        public static string ConstOptionNullAs() => "OptionNullAs";
        public static string ConstOptionTitleRefresh() => "OptionTitleRefresh";
        /// <summary>
        /// Defaults are stored as text in the form bool.ToString produces, so False and True parse
        /// back with bool.Parse.
        /// </summary>
        public static string ConstOptionTitleRefresh_Default() => "False";
        public static string ConstReminderOnlydata() => "ReminderOnlydata";
        public static string ConstReminderOnlydata_Default() => "True";
        /// <summary>
        /// An empty string, not null.
        /// </summary>
        public static string NumberTextValueDefault() => "";

        // 日志
        public static string LogWps() => "WPS";
        public static string LogWpsHost() => "运行于 WPS 表格";
        public static string LogStartup() => "Startup";
        public static string LogStarted() => "加载项已启动";
        /// <summary>
        /// Takes five placeholders filled in order, and string.Format with fewer than five
        /// arguments throws FormatException.
        /// </summary>
        public static string LogEnvironmentFormat() => "ProductCode={0}; Is64BitProcess={1}; Is64BitOperatingSystem={2}; OSVersion={3}; Version={4}";
        public static string LogEnvironment() => "Environment";
        public static string LogLoadOptions() => "LoadOptions";
        public static string LogLoadOptionsFailed() => "LoadOptionsFailed";
        /// <summary>
        /// Has a space on both sides of the label.
        /// </summary>
        public static string LogBaseDir() => " BaseDir: ";
        /// <summary>
        /// Holds the same text as ConstLanguage.
        /// </summary>
        public static string KeyLanguage() => "Language";
        public static string LogInitKey() => "InitConfig";
        public static string InitLoginInfo() => "InitLoginInfo";
        public static string ConstAuthority() => "Authority";
        public static string ConstAuthorityAutoLogin() => "auto login";
        public static string ConstAuthorityLogoutInfo() => "logout";
        public static string ConstAuthorityErrorInfo() => "authorization error";
        public static string ConstAuthorityLoginInfo() => "login";
        public static string LogSelectRangeQuery() => "SelectRangeQuery";
        public static string ConstOpenUpgradeServer() => "OpenUpgrade";
        public static string ConstAdminStart() => "start upgrade program";

        // 路径、进程参数、缓存名
        public static string ConstLangNameDefault() => GalmeDor.LangTexts.Chinese;
        /// <summary>
        /// Puts Path.DirectorySeparatorChar on both sides, which on Windows gives \Help\, ready to
        /// sit between a base directory and a file name.
        /// </summary>
        public static string ConstHelpFolder() => Path.DirectorySeparatorChar + "Help" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Takes one placeholder, so formatting with 1 gives DataPro_Manual_1.pdf.
        /// </summary>
        public static string ConstStrHelpManual() => "DataPro_Manual_{0}.pdf";
        /// <summary>
        /// The two upgrade arguments differ only in the lang value, 0 or 1, which are the same
        /// codes as ConstLangChs and ConstLangEng.
        /// </summary>
        public static string ConstOpenUpgradeAdmin() => "/upgrade /lang=0";
        public static string ConstOpenUpgradeAdminEng() => "/upgrade /lang=1";
        /// <summary>
        /// Both cache names forward to DataProCommon.ConstCommon, so renaming there changes them
        /// here.
        /// </summary>
        public static string ConstQuotaCacheName() => DataProCommon.ConstCommon.LocalQuotaCacheJsName;
        public static string ConstMtdQuotaCacheName() => DataProCommon.ConstCommon.LocalQuotaMtdCacheJsName;
        public static string ConstDictionaryCacheName() => "dictionary";

        // 单元格批注标志（13 位键）
        public static string CommentKeyRowCol() => "ROWCOL_SIGN";
        public static string CommentKeyProBase() => "PROBASE_";
        public static string CommentWpsPrefix() => "WPS ";
        public static string ErrDefDateKey() => "D";
        public static string ErrGenDateKey() => "G";
        /// <summary>
        /// Both error markers begin with #, like Excel error values such as #N/A.
        /// </summary>
        public static string ErrMainErrorKey() => "#ERROR";
        public static string ErrMainUndefinedKey() => "#UNDEFINED";
    }
}
