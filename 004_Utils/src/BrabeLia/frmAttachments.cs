/*
 * Holds a download path with a slash at both ends, plus success and failure texts.
 */
namespace BrabeLia
{
    /// <summary>
    /// 附件下载用的接口路径与提示文字
    /// </summary>
    public class frmAttachments
    {
        public static string ApiGetAttactDownload = "/download/";
        public static string ApiError = "接口调用失败";
        public static string ApiSuccess = "操作成功";
    }
}
