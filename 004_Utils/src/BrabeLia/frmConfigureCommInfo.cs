/*
 * Holds a template path with slashes at both ends, plus the download-failure text.
 */
namespace BrabeLia
{
    /// <summary>
    /// 模板文件下载用的接口路径与提示文字
    /// </summary>
    public class frmConfigureCommInfo
    {
        public static string CommUrl = "/template/";
        public static string DownAttachmentFail = "下载附件失败";
    }
}
