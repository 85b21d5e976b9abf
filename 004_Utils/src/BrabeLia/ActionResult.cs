namespace BrabeLia
{
    /// <summary>
    /// 接口返回结果（含 Success 的应答）
    /// </summary>
    public class ActionResult
    {
        /// <summary>
        /// Success defaults to false until the response sets it.
        /// </summary>
        public bool Success { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// 下载等操作的回调结果
    /// </summary>
    public class ActionResult<T>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
