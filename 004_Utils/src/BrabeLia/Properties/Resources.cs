/*
 * Chinese prompt and caption texts for the re-login and login-failure dialogs.
 */
namespace BrabeLia.Properties
{
    /// <summary>
    /// WebApiClient 的提示文字
    /// </summary>
    internal static class Resources
    {
        internal static string gy_tokenfail => "登录已失效，是否重新登录？";
        internal static string gy_tip => "提示";
        internal static string asys_loginPWDfail => "用户名或密码错误，是否重新登录？";
    }
}
