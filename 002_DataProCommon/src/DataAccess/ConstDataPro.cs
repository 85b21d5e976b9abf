/*
 * Log and error texts for creating or opening the local SQLite database, plus its
 * connection-string prefix and file name.
 */
namespace DataAccess
{
    /// <summary>
    /// 本地 SQLite 数据库常量
    /// </summary>
    public static class ConstDataPro
    {
        public const string DbCreatedLog = "创建本地数据库";
        public const string DbCreatedFromTemplate = "数据库文件不存在，由模板生成";
        public const string DbCreatErr = "创建本地数据库失败";
        public const string DbOpErr = "打开本地数据库失败";
        public const string SqlitePrefix = "Data Source=";
        public const string EVRIVOMngDBName = "EvrivoClient.db";
    }
}
