/*
 * Loads the template SQLite databases embedded in this assembly and returns them as byte arrays.
 */
using System.IO;

namespace DataProCommon
{
    /// <summary>
    /// 内嵌的模板数据库（Resources/*.db）。空文件即空的 SQLite 库，表由 FreeSql 自动同步结构建立
    /// </summary>
    public static class Resource
    {
        /// <summary>
        /// Each read of a property reopens the resource and returns a new array.
        /// </summary>
        public static byte[] StationIsm_def => Read("StationIsm_def.db");

        public static byte[] EVRIVOClient_def => Read("EVRIVOClient_def.db");

        internal static byte[] Read(string name)
        {
            // For example, StationIsm_def.db is looked up as
            // DataProCommon.Resources.StationIsm_def.db.
            using (var stream = typeof(Resource).Assembly.GetManifestResourceStream("DataProCommon.Resources." + name))
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
