/*
 * Server answer codes: 0 and 200 both mean success, and the others name failures such as timeouts,
 * token expiry and over-limit requests.
 */
namespace DataProRespCommon
{
    /// <summary>
    /// 服务器应答码（ProDataOperation 返回的码）
    /// </summary>
    public enum ResponseCode
    {
        GetDefSuccess = 0,
        Successful = 200,
        HttpRequestTimeOut = 100404,   // ProDataOperation 超时时的码
        HttpResponseFailed = 500,
        RefreshDefTokenTimeOut = 10003,
        RefreshDefTokenTimeOutOrLogonElseWhere = 10066,
        RequestOverLimitation = 100024001
    }
}
