/*
 * Runs ProDataOperation against the server with a real login token. The quota type tree is fetched
 * remotely and then read from the local cache. Quota details come with their licence text.
 * Standard data is fetched for a date range, including a derived expression column. An unknown
 * token raises Basis.AuthChanged and empties the token source. The constructor sets up TestBaseDir
 * and ServerFixture, so every test has a cache folder and a running server.
 */
using System.Collections.Generic;
using System.Linq;
using DataProCommon;
using GalmeDor;
using Xunit;

namespace DataPro.Tests
{
    /// <summary>ProDataOperation and the login against stubs/DataProServer (data file: stubs/DataProServer/data.json).</summary>
    public class DataOperationTests
    {
        public DataOperationTests()
        {
            TestBaseDir.Ensure();
            _ = ServerFixture.Host;
        }

        /// <summary>
        /// Logs in for a fresh token unless one is given, and reads in Chinese.
        /// </summary>
        static ProDataOperation Op(string token = null) => new ProDataOperation(token ?? ServerFixture.Login(), new LangMan(LangString.zh_CN));

        [Fact]
        public void Standard_quota_tree_comes_from_the_server_and_then_from_the_cache()
        {
            var op = Op();
            // The remote fetch also fills the local cache that the local reads below are answered
            // from.
            var (tree, _, _) = op.GetRemoteTypeTreeList();

            Assert.Equal(new[] { "C01", "C02" }, tree.QuotaTypes.Select(t => t.TypeCode));
            Assert.Equal(new[] { "M0001", "M0002", "M0003", "F0001", "F0002" }, tree.QuotaInfos.Select(t => t.TypeCode));
            Assert.Equal(new[] { "C01", "C01", "C01", "C02", "C02" }, tree.QuotaInfos.Select(t => t.ParentCode));
            var (local, _, code) = op.GetLocalTypeTreeList();
            Assert.Equal(-1, code); // 缓存命中
            Assert.Equal(2, local.QuotaTypes.Count);
            Assert.Equal(5, op.GetLocalDetailTreeList().Count);
        }

        [Fact]
        public void Quota_info_for_two_ids_with_their_licence_and_cached_locally()
        {
            var op = Op();
            // Two ids in one comma-separated string; 200 is the success code the checks expect.
            var (infos, _, code) = op.GetQuotaInfo("M0001,F0002");

            Assert.Equal(200, code);
            Assert.Equal(new[] { "GDP:不变价:当季同比", "中债国债到期收益率:10年" }, infos.Select(i => i.QuotaName));
            Assert.Equal("免费", infos[0].AuthDesc);
            Assert.Equal("已授权:2030-12-31", infos[1].AuthDesc);
            Assert.Equal(2, op.GetLocalQuotaInfo("M0001,F0002").Count);
        }

        [Fact]
        public void RefreshStdData_answers_the_values_between_the_dates_of_the_definition()
        {
            // Sets a non-empty TokenSource before the call; the unknown-token test shows a refusal
            // clears it to empty.
            Basis.TokenSource = "signed-in";
            var def = new ProDefine
            {
                startDate = "2023-02-01",
                endDate = "2023-04-30",
                quotaInfo = new List<proDefineDetail>
                {
                    new proDefineDetail { quotaId = "M0002", ReferType = DataCalcType.normal },
                    new proDefineDetail { quotaId = "X1", quotaName = "CPI-PPI", referInfo = "M0002-M0003", precision = 1, ReferType = DataCalcType.express }
                }
            };

            var (data, _, code) = Op().RefreshStdData(def);

            Assert.Equal(200, code);
            Assert.Equal(new[] { "M0002", "X1" }, data.Heads.Skip(1).Select(h => h.QuotaId));
            // Rows come newest first at month ends. With a start date of 2023-02-01, February's
            // end is the last row.
            Assert.Equal(new[] { "2023-04-30", "2023-03-31", "2023-02-28" }, data.Content.Select(r => r[0]));
            Assert.Equal(new[] { "0.1", "3.7" }, data.Content[0].Skip(1)); // 0.1 and 0.1-(-3.6)
        }

        [Fact]
        public void An_unknown_token_raises_AuthChanged()
        {
            string raised = null;
            // The handler is kept in a variable so the finally block can unsubscribe it, and later
            // raises no longer reach this test.
            AuthChangedEventHandler onAuth = msg => raised = msg;
            Basis.AuthChanged += onAuth;
            try
            {
                Basis.TokenSource = "signed-in";
                var def = new ProDefine { startDate = "", endDate = "", quotaInfo = new List<proDefineDetail> { new proDefineDetail { quotaId = "M0001" } } };

                var (_, _, code) = Op("no-such-token").RefreshStdData(def);

                Assert.Equal(10003, code);
                // AuthChanged passes on the server's message, and the token source is then
                // emptied.
                Assert.Contains("TOKEN无效", raised);
                Assert.Equal("", Basis.TokenSource);
            }
            finally
            {
                Basis.AuthChanged -= onAuth;
            }
        }
    }
}
