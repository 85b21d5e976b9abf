/*
 * Holds the Chinese source strings for the dialogs, which callers translate through LangMan
 * (FormKit.Tr or TransText). It also holds the ini section and key names for saved login data and
 * the option item names. Each entry is a method returning a fixed literal.
 */
namespace Localization
{
    /// <summary>
    /// 帮助窗体用的字符串（中文原文经 LangMan.TransText 翻译）及 ini 键、选项表项名
    /// ini 键、选项项名与 DataPro 的 App.Strings.StringTable 取值相同
    /// </summary>
    public static class StringTable
    {
        // 关于
        public static string AboutTitle() => "关于 EVRIVO Data-pro";
        public static string OkText() => "确定";
        public static string CancelText() => "取消";
        public static string CommittedText() => "提交记录";
        public static string HomepageUrl() => "https://www.datapro.example/";
        public static string LoginRequiredMessage() => "请先登录";
        public static string ErrorCaption() => "错误";
        public static string CommitLogColumns() => "版本,生成,提交,日期,说明";
        // 登录
        public static string LoginTitle() => "登录";
        public static string AccountText() => "账号";
        public static string PasswordText() => "密码";
        public static string AutoLoginText() => "自动登录";
        public static string LoginFailed() => "登录失败";
        // 工作表选择
        public static string SheetsTitle() => "选择工作表";
        // 选项
        public static string OptionTitle() => "选项";
        public static string NullTypeText() => "空值显示";
        public static string NullTypeOriginal() => "空白";
        public static string NullTypeLine() => "横线";
        public static string NullTypeCustom() => "自定义内容";
        public static string NullTextText() => "自定义内容";
        public static string NullAsText() => "空值填充";
        public static string NullAsNil() => "不填充";
        public static string NullAsPrevious() => "以前值填充";
        public static string TitleRefreshText() => "刷新时更新标题";
        // 进度
        public static string ProgressTitle() => "数据更新";
        public static string CloseText() => "关闭";
        // 指标数据
        public static string QuotaDataTitle() => "指标数据";
        public static string ModeQuotaText() => "标准指标";
        public static string ModeGroupText() => "我的分组";
        public static string ModeEntText() => "企业指标";
        public static string GroupAddText() => "新建分组";
        public static string GroupRenameText() => "重命名";
        public static string GroupFillText() => "放入所选";
        public static string GroupDeleteText() => "删除分组";
        /// <summary>
        /// The language names are shown untranslated, so each reads in its own language.
        /// </summary>
        public static string LangChineseText() => "中文";
        public static string LangEnglishText() => "English";
        public static string PosActiveCellText() => "当前工作表的活动单元格";
        public static string PosNewSheetText() => "新工作表";
        public static string QuotaCodeText() => "指标编码";
        public static string UnitText() => "单位";
        public static string FrequencyText() => "频率";
        public static string SourceText() => "来源";
        public static string TimeRangeText() => "时间范围";
        /// <summary>
        /// Used by Write when a failed request returns no message.
        /// </summary>
        public static string FetchFailed() => "取数失败";
        // 时间范围、排序
        public static string TimeAllText() => "全部时间";
        public static string TimeBetweenText() => "起止日期";
        public static string TimeStartText() => "开始日期至今";
        public static string StartText() => "开始";
        public static string EndText() => "结束";
        /// <summary>
        /// Descending is index 0, the default; ascending is index 1.
        /// </summary>
        public static string SortDownText() => "降序";
        public static string SortUpText() => "升序";
        // 编辑数据定义
        public static string QuotaEditTitle() => "编辑数据定义";
        /// <summary>
        /// Split on ',' into the four list columns of the edit dialog, each translated. The count
        /// must match the four values Row builds.
        /// </summary>
        public static string QuotaEditColumns() => "工作表,单元格,指标,时间范围";
        public static string ApplyText() => "应用";
        // ini: [KeyLoginInfo] 自动登录信息
        public static string KeyLoginInfo() => "LoginInfo";
        public static string ConstKeyUser() => "User";
        public static string ConstKeyPassword() => "Password";
        public static string KeyUserToken() => "Token";
        public static string ConstKeyAccessmode() => "Accessmode";
        public static string ConstAccessOn() => "1";
        public static string ConstAccessOff() => "0";
        // 选项表 tb_evrivo_set 的 item_name
        public static string ConstOptionNullText() => "OptionNullText";
        public static string ConstOptionNullType() => "OptionNullType";
        public static string ConstOptionNullAs() => "OptionNullAs";
        public static string ConstOptionTitleRefresh() => "OptionTitleRefresh";
    }
}
