namespace GalmeDor
{
    /// <summary>
    /// 日志级别（LogUtil.WriteLog(LogLevel, string) 用）
    /// </summary>
    public enum LogLevel
    {
        Message,
        Warning,
        Error
    }
}
