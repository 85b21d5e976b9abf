using System;
using System.IO;
using System.Linq;
using DataProCommon.Entities;
using FreeSql;
using Xunit;

namespace DataPro.Tests
{
    public class FreeSqlTests
    {
        [Fact]
        public void Where_with_Contains_selects_only_the_rows_named()
        {
            var db = Path.Combine(Path.GetTempPath(), "freesql-" + Guid.NewGuid().ToString("N") + ".db");
            IFreeSql fsql = new FreeSqlBuilder().UseConnectionString(DataType.Sqlite, "Data Source=" + db).UseAutoSyncStructure(true).Build();
            foreach (var id in new[] { "A1", "A2", "A3", "A4" })
                fsql.Insert(new quota_full_info { quota_id = id, quota_lang = "zh_CN" }).ExecuteAffrows();

            var tagArrs = new[] { "A2", "A4", "B9" };
            var rows = fsql.Select<quota_full_info>().Where(item => item.quota_lang == "zh_CN" && tagArrs.Contains(item.quota_id)).ToList();

            Assert.Equal(new[] { "A2", "A4" }, rows.Select(r => r.quota_id).OrderBy(x => x));
            Assert.All(rows, r => Assert.Equal("", r.mark)); // NOT NULL columns left unset are stored empty
        }
    }
}
