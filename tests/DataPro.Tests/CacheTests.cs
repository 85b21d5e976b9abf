/*
 * Tests the local caches. ProCache stores quota rows and answers them by id and language.
 * ProCacheJs writes quota trees to files under the add-in folder, refuses to read while a write
 * marker exists, and answers null once cleared. ProRespQuotaTypeComparer is checked to treat types
 * of equal order and name as one. TestBaseDir gives Basis a temporary folder, so the caches in
 * this and other test classes have somewhere to write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataProCommon;
using GalmeDor;
using Xunit;

namespace DataPro.Tests
{
    /// <summary>Basis.BaseDir / AddInDir for the tests: one temporary folder per test run, unless something already set them; removed when the run ends.</summary>
    public static class TestBaseDir
    {
        /// <summary>
        /// Guards the check-then-set of Basis.BaseDir and AddInDir when test classes are
        /// constructed in parallel.
        /// </summary>
        static readonly object _lock = new object();
        /// <summary>
        /// Named by process id, so concurrent test runs use different folders and one run's cleanup
        /// does not remove another's.
        /// </summary>
        static readonly string dir = Path.Combine(Path.GetTempPath(), "DataPro.Tests." + System.Diagnostics.Process.GetCurrentProcess().Id);

        static TestBaseDir()
        {
            // Deletes the folder recursively on domain unload or process exit. The Exists check
            // lets whichever event comes second pass quietly.
            EventHandler remove = (s, e) => { if (Directory.Exists(dir)) Directory.Delete(dir, true); };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
        }

        public static void Ensure()
        {
            lock (_lock)
            {
                // Only empty values are set, so a folder assigned elsewhere first is kept.
                if (string.IsNullOrEmpty(Basis.BaseDir)) Basis.BaseDir = dir;
                if (string.IsNullOrEmpty(Basis.AddInDir)) Basis.AddInDir = dir;
            }
        }
    }

    public class CacheTests
    {
        public CacheTests() => TestBaseDir.Ensure();

        [Fact]
        public void ProCache_returns_the_quotas_asked_for_in_the_language_asked()
        {
            var cache = new ProCache(ConstCommon.LocalQuotaCacheDbName, ProUtils.CacheSqliteFileName);
            // A random prefix on the quota ids keeps this test's rows apart from rows other tests
            // or runs leave in the same cache file.
            var p = "PC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            proQuotaInfo Q(string id, string zh, string en) => new proQuotaInfo { QuotaId = p + id, QuotaName = zh, QuotaNameEn = en, Precision = 2 };
            cache.CacheQuotaInfo(new List<proQuotaInfo> { Q("1", "钢材价格", "Steel price"), Q("2", "铁矿石", "Iron ore"), Q("3", "焦炭", "Coke") });
            cache.CacheQuotaInfo(new List<proQuotaInfo> { Q("3", "焦炭价格", "Coke price") }); // cached again: replaces the old rows

            // Ids go in as one comma-separated string. With en_US, QuotaName answers the English
            // name; with zh_CN, the Chinese one.
            var en = cache.QueryQuotaFullInfo(p + "1," + p + "3", LangString.en_US);
            var zh = cache.QueryQuotaFullInfo(p + "3", LangString.zh_CN);

            // The answer's order is not fixed, so the names are sorted before comparing.
            Assert.Equal(new[] { "Coke price", "Steel price" }, en.Select(x => x.QuotaName).OrderBy(x => x));
            Assert.Equal("焦炭价格", Assert.Single(zh).QuotaName);
            Assert.Equal(2, zh[0].Precision);
        }

        [Fact]
        public void ProCacheJs_writes_reads_and_clears_a_tree_and_answers_nothing_while_busy()
        {
            // A unique id gives this tree its own cache files.
            var id = "tree" + Guid.NewGuid().ToString("N");
            var cache = new ProCacheJs(id);
            var type = new ProRespQuotaType { TypeCode = "C1", TypeName = "钢铁", IsQuota = 0 };
            var quota = new ProRespQuotaType { TypeCode = "Q1", TypeName = "钢材价格", ParentCode = "C1", IsQuota = 1 };
            cache.CacheQuotaInfo(new List<ProRespQuotaType> { type, quota }, new List<ProRespQuotaType> { type },
                new List<ProRespQuotaType> { quota }, new List<ProRespQuotaType> { quota });

            Assert.Equal("钢铁", Assert.Single(cache.QueryTypeTreeInfo<ProRespQuotaType>()).TypeName);
            Assert.Equal("C1", Assert.Single(cache.QueryDetailTreeInfo<ProRespQuotaType>()).ParentCode);
            Assert.Equal(2, cache.QueryQuotaTreeInfo<ProRespQuotaType>().Count);

            // 写入中标记存在时不读
            var marker = Path.Combine(Path.GetFullPath(Path.Combine(Basis.AddInDir, ProUtils.CacheBaseDir)), id + BaseValue.TypeExt() + BaseValue.Tmp());
            File.WriteAllText(marker, "");
            Assert.Null(cache.QueryTypeTreeInfo<ProRespQuotaType>());
            File.Delete(marker);

            // After ClearCache, all three queries answer null.
            cache.ClearCache();
            Assert.Null(cache.QueryTypeTreeInfo<ProRespQuotaType>());
            Assert.Null(cache.QueryDetailTreeInfo<ProRespQuotaType>());
            Assert.Null(cache.QueryDetailTreeInfoUndefined<ProRespQuotaType>());
        }

        [Fact]
        public void Quota_types_of_the_same_order_and_name_are_one_to_the_comparer()
        {
            var a = new ProRespQuotaType { ListOrder = 1, TypeName = "钢铁", TypeCode = "C1" };
            var b = new ProRespQuotaType { ListOrder = 1, TypeName = "钢铁", TypeCode = "C2" };
            // The differing TypeCode does not keep them apart: equal ListOrder and TypeName make
            // Distinct keep one.
            Assert.Single(new[] { a, b }.Distinct(new ProRespQuotaTypeComparer()));
        }
    }
}
