/*
 * Drives AddinCheck.runCheck against the current user's registry. One test creates the add-in key
 * with a LoadBehavior value and checks the install, disable and load rows. The other checks the
 * rows when the key is absent. Both tests require the key to be missing when they start.
 */
using System.Linq;
using AddinCheckUt;
using Microsoft.Win32;
using Xunit;

namespace DataPro.Tests
{
    // Mono keeps its own registry store (~/.mono/registry): the test writes the HKCU keys runCheck reads and removes them.
    public class AddinCheckTests
    {
        private const string AddinKey = @"Software\Microsoft\Office\Excel\Addins\EVRIVO.Pro.Addin";

        /// <summary>
        /// Finds the result row by its checkItem; SingleOrDefault gives null when runCheck produced
        /// no such row, and throws if two rows share the item.
        /// </summary>
        private static checkResult Row(System.Collections.Generic.List<checkResult> rows, string item)
            => rows.SingleOrDefault(r => r.checkItem == item);

        /// <summary>
        /// Each case pairs the LoadBehavior written to the key with the load row's expected
        /// resState: 3 gives 0, and 2 gives -1.
        /// </summary>
        [Theory]
        [InlineData(3, 0)]
        [InlineData(2, -1)]
        public void Installed_addin_reports_its_load_state(int loadBehavior, int loadState)
        {
            var existed = Registry.CurrentUser.OpenSubKey(AddinKey) != null;
            // Requiring the key to be absent first means the finally block deletes only what this
            // test created.
            Assert.False(existed, "the add-in key exists already in this registry store");
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(AddinKey))
                    key.SetValue("LoadBehavior", loadBehavior, RegistryValueKind.DWord);

                var rows = new AddinCheck().runCheck();

                Assert.Equal(0, Row(rows, ConstVar.installVar).resState);
                Assert.Equal(0, Row(rows, ConstVar.disableVar).resState);
                Assert.Equal(loadState, Row(rows, ConstVar.loadVar).resState);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(AddinKey, false);
            }
        }

        [Fact]
        public void Missing_addin_reports_not_installed_and_stops()
        {
            Assert.Null(Registry.CurrentUser.OpenSubKey(AddinKey));

            var rows = new AddinCheck().runCheck();

            Assert.Equal(-1, Row(rows, ConstVar.installVar).resState);
            Assert.Equal("EVRIVO Data-pro 数据插件 未安装", Row(rows, ConstVar.installVar).detailDesc);
            // With no install, no load row is produced at all: the check stops after the failed
            // install row.
            Assert.Null(Row(rows, ConstVar.loadVar));
        }
    }
}
