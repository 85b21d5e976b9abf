namespace DataProCommon
{
    /// <summary>
    /// 服务器应答的外层 {code, msg, data}
    /// </summary>
    public class ActionResultEVRIVOPro<T>
    {
        public int Code { get; set; }
        public string Msg { get; set; }
        public T Data { get; set; }
    }
}
