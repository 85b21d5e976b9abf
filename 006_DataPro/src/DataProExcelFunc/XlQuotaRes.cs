/*
 * Supplies the ribbon definition and the image resources for the add-in. CustomUI is assembled
 * from four shared attribute fragments: B for buttons, M for menus, G for groups, and A for the
 * common click handler. As a result, controls route their label, image, enabled and visible state
 * through the same named callbacks and are told apart by id. Every bitmap property returns an
 * empty 24 by 24 image.
 */
using System.Drawing;

namespace DataProExcelFunc
{
    /// <summary>
    /// 加载项资源：功能区 XML、按钮图片（空白占位图）、版本号
    /// </summary>
    public static class XlQuotaRes
    {
        /// <summary>
        /// Read on each access from AboutData.AboutResources.Version().
        /// </summary>
        public static string AddInVersion => AboutData.AboutResources.Version();

        /// <summary>
        /// Bitmap is IDisposable and nothing here keeps a reference, so whoever receives the new
        /// image owns it.
        /// </summary>
        private static Bitmap Blank() => new Bitmap(24, 24);

        /// <summary>
        /// Every image property calls Blank, so all seventeen return separate but identical blank
        /// bitmaps.
        /// </summary>
        public static Bitmap LanguageCHS => Blank();
        public static Bitmap LanguageENG => Blank();
        public static Bitmap logUser => Blank();
        public static Bitmap logout_24px => Blank();
        public static Bitmap QTACOUNT_24px => Blank();
        public static Bitmap QuotaEdit => Blank();
        public static Bitmap QuotaSingle => Blank();
        public static Bitmap update_24px => Blank();
        public static Bitmap exception_24px => Blank();
        public static Bitmap mannal_24px => Blank();
        public static Bitmap INFO_24px => Blank();
        public static Bitmap QuotaData => Blank();
        public static Bitmap QuotaAll => Blank();
        public static Bitmap QuotaSheets => Blank();
        public static Bitmap upgrade_24px => Blank();
        public static Bitmap setting_24px => Blank();
        public static Bitmap memberv2 => Blank();

        /// <summary>
        /// Office looks up each callback by name on the add-in's ribbon object, so these names must
        /// match public methods there.
        /// </summary>
        private const string B = "getLabel=\"EVRIVOGetLabel\" getImage=\"EVRIVOGetImage\" getEnabled=\"EVRIVOGetEnabled\" getVisible=\"EVRIVOGetVisible\"";
        /// <summary>
        /// Groups get only a label callback and a visibility callback, and they use
        /// EVRIVOGetGroupLabel instead of EVRIVOGetLabel.
        /// </summary>
        private const string G = "getLabel=\"EVRIVOGetGroupLabel\" getVisible=\"EVRIVOGetVisible\"";
        /// <summary>
        /// Menus differ from buttons only in taking their labels from EVRIVOGetSpecialLabel.
        /// </summary>
        private const string M = "getLabel=\"EVRIVOGetSpecialLabel\" getImage=\"EVRIVOGetImage\" getEnabled=\"EVRIVOGetEnabled\" getVisible=\"EVRIVOGetVisible\"";
        /// <summary>
        /// Controls that use A share one click callback and are told apart by id, while
        /// EVRIVOBtnChs, EVRIVOBtnEng, EVRIVOBtnMannal, EVRIVOBtnHelp and EVRIVOBtnInfo carry their
        /// own onAction instead.
        /// </summary>
        private const string A = "onAction=\"EVRIVOClickOnAction\"";

        /// <summary>
        /// The 2009/07 namespace is the Office 2010 ribbon schema, and every id must be unique
        /// within the document. EVRIVOBtnHelp is wired to EVRIVOBtnInfoClick, while EVRIVOBtnInfo
        /// goes to EVRIVOBtnAboutClick.
        /// </summary>
        public static string CustomUI =>
"<customUI xmlns=\"http://schemas.microsoft.com/office/2009/07/customui\" onLoad=\"DataPro_OnLoad\"><ribbon><tabs><tab id=\"EVRIVOTab\" label=\"DataPro\">" +
"<group id=\"EVRIVOGroupQuota\" " + G + ">" +
  "<button id=\"EVRIVOBtnList\" size=\"large\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnEdit\" size=\"large\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnSingle\" size=\"large\" " + B + " " + A + "/>" +
"</group>" +
"<group id=\"EVRIVOGroupRefresh\" " + G + ">" +
  "<button id=\"EVRIVOBtnRefresh\" size=\"large\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnSheet\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnAll\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnSheets\" " + B + " " + A + "/>" +
"</group>" +
"<group id=\"EVRIVOGroupSetting\" " + G + ">" +
  "<button id=\"EVRIVOBtnOption\" size=\"large\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnClearFormula\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnClearData\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnReminder\" " + B + " " + A + "/>" +
"</group>" +
"<group id=\"EVRIVOGroupLanguage\" " + G + ">" +
  "<menu id=\"EVRIVOMenuLanguage\" size=\"large\" " + M + ">" +
    "<button id=\"EVRIVOBtnChs\" " + B + " onAction=\"EVRIVOBtnChineseClick\"/>" +
    "<button id=\"EVRIVOBtnEng\" " + B + " onAction=\"EVRIVOBtnEnglishClick\"/>" +
  "</menu>" +
"</group>" +
"<group id=\"EVRIVOGroupHelp\" " + G + ">" +
  "<menu id=\"EVRIVOMenuHelp\" size=\"large\" " + M + ">" +
    "<button id=\"EVRIVOBtnMannal\" " + B + " onAction=\"EVRIVOBtnMannalClick\"/>" +
    "<button id=\"EVRIVOBtnHelp\" " + B + " onAction=\"EVRIVOBtnInfoClick\"/>" +
  "</menu>" +
  "<button id=\"EVRIVOBtnLocalCheck\" " + B + " " + A + "/>" +
"</group>" +
"<group id=\"EVRIVOGroupAbout\" " + G + ">" +
  "<button id=\"EVRIVOBtnError\" size=\"large\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnLogin\" size=\"large\" " + B + " " + A + "/>" +
  "<menu id=\"EVRIVOMenuAccount\" size=\"large\" " + M + ">" +
    "<button id=\"EVRIVOBtnUserNm\" " + B + " " + A + "/>" +
    "<button id=\"EVRIVOBtnAccount\" " + B + " " + A + "/>" +
    "<button id=\"EVRIVOBtnCopyToken\" " + B + " " + A + "/>" +
    "<button id=\"EVRIVOBtnGroupMember\" " + B + " " + A + "/>" +
    "<button id=\"EVRIVOBtnLogout\" " + B + " " + A + "/>" +
  "</menu>" +
  "<button id=\"EVRIVOBtnUpgradePrompt\" size=\"large\" " + B + " " + A + "/>" +
  "<button id=\"EVRIVOBtnInfo\" " + B + " onAction=\"EVRIVOBtnAboutClick\"/>" +
  "<button id=\"EVRIVOBtnVersion\" " + B + " " + A + "/>" +
"</group>" +
"</tab></tabs></ribbon></customUI>";
    }
}
