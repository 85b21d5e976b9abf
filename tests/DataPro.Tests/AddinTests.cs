// Tests of 006_DataPro (the add-in), driven as the stand-in Excel (stubs/ExcelHost) drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using App.Strings;
using BrabeLia;
using DataProCommon;
using DataProCommon.Entities;
using ExcelHost;
using GalmeDor;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;
using Excel = NetOffice.ExcelApi;

namespace DataPro.Tests
{
    [Collection("SignedInSheets")] // Basis, the ini and the options table are shared
    public class AddinTests
    {
        /// <summary>Answers every modal window the add-in opens with the given button (message boxes, progress windows once done).</summary>
        sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// A WinForms timer ticks through the message loop, which a modal window keeps pumping,
            /// so the handler runs while ShowDialog blocks the test's thread.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 100 };
            /// <summary>
            /// The label texts of each window that was answered, joined with "|", so a test can
            /// check what a dialog said.
            /// </summary>
            public readonly List<string> Texts = new List<string>();

            public Dialogs(DialogResult answer = DialogResult.OK)
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the open forms first, because clicking a button closes its
                    // form and changes Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        // Only an enabled button whose DialogResult matches the answer is clicked.
                        // A progress window whose button is not yet enabled is skipped and tried
                        // again on the next tick, 100 ms later.
                        var button = All(f).OfType<Button>().FirstOrDefault(b => b.Enabled && b.DialogResult == answer);
                        if (button == null) continue;
                        Texts.Add(string.Join("|", All(f).OfType<Label>().Select(l => l.Text)));
                        button.PerformClick();
                    }
                };
                timer.Start();
            }

            /// <summary>
            /// Flattens the control tree depth-first, each control followed by all its descendants,
            /// so buttons and labels nested in panels are found.
            /// </summary>
            static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

            /// <summary>
            /// Disposing stops the timer; a window opened after the using block is no longer
            /// answered.
            /// </summary>
            public void Dispose() => timer.Dispose();
        }

        /// <summary>
        /// Writes through the add-in's own ini helper, so the add-in reads the same file the test
        /// writes.
        /// </summary>
        static void Ini(string section, string key, string value) => IniHelper.WriteIniData(section, key, value);

        /// <summary>The stand-in Excel with the sample workbook, the add-in loaded; signed in as demo through the add-in's auto-login when asked.</summary>
        static AddinHost Start(bool signedIn, out Excel.Worksheet sheet)
        {
            // The value is discarded; the property is read only so ServerFixture sets up its host
            // before the add-in loads and signs in.
            _ = ServerFixture.Host;
            Ini(StringTable.ConstLanguage(), StringTable.ConstLanguage(), StringTable.ConstLangChs());
            Ini(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser(), "demo");
            Ini(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword(), "demo123");
            // The access mode decides auto-login: the Eng constant when signedIn, the Chs constant
            // otherwise.
            Ini(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), signedIn ? StringTable.ConstLangEng() : StringTable.ConstLangChs());
            var app = new Excel.Application();
            // Opens the workbook described by sample-book.json in the test output folder. Later
            // tests depend on its definition comment in A3 and its values in B4, B7 and C8.
            WorkbookFile.Open(app, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-book.json"));
            sheet = (Excel.Worksheet)app.ActiveSheet;
            // Constructing AddinHost loads the add-in, which reads the ini at that moment. The
            // access mode is then reset to Chs, so a later AddinHost does not sign in unless Start
            // is asked again.
            var host = new AddinHost(app);
            Ini(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), StringTable.ConstLangChs());
            return host;
        }

        [Fact]
        public void Startup_reads_the_options_table_and_falls_back_to_defaults_on_a_bad_row()
        {
            // Start runs once before the options table is used, so the add-in has set up
            // ProConfig.
            Start(false, out _);
            IFreeSql fsql = ProConfig.EVRIVOCstmConfig;
            string[] names = { StringTable.ConstOptionNullType(), StringTable.ConstOptionNullText(), StringTable.ConstOptionNullAs(), StringTable.ConstOptionTitleRefresh(), StringTable.ConstReminderOnlydata() };
            // Replaces the five option rows with the given values, in the order of names. Called
            // with no values, it only deletes them; this is how the options go back to defaults at
            // the end.
            void Rows(params string[] values)
            {
                fsql.Delete<tb_evrivo_set>().Where(a => names.Contains(a.item_name)).ExecuteAffrows();
                for (int i = 0; i < values.Length; i++) fsql.Insert(new tb_evrivo_set { item_name = names[i], item_value = values[i] }).ExecuteAffrows();
            }
            // Read back as: null type 2 is custom, null text is "n/a", null-as 1 is previous, and
            // the two booleans are as written.
            Rows("2", "n/a", "1", "True", "False");
            Start(false, out _);
            Assert.Equal((NullType.custom, "n/a", NullAs.previous, true, false), (Basis.AddinCfg.OptionNullType, Basis.AddinCfg.OptionNullText,
                Basis.AddinCfg.OptionNullAs, Basis.AddinCfg.OptionTitleRefresh, Basis.AddinCfg.ReminderOnlydata));

            Rows("2", "n/a", "1", "1", "False"); // "1" is no boolean: every option takes its default
            Start(false, out _);
            Assert.Equal((NullType.DefValue, "", NullAs.Identical, false, true), (Basis.AddinCfg.OptionNullType, Basis.AddinCfg.OptionNullText,
                Basis.AddinCfg.OptionNullAs, Basis.AddinCfg.OptionTitleRefresh, Basis.AddinCfg.ReminderOnlydata));
            Rows();
        }

        [Fact]
        public void Ribbon_xml_names_only_registered_ids_and_DataPro_methods()
        {
            var host = Start(false, out _);
            // Reads the private RibbonControlStates dictionary by reflection; its keys are the
            // control ids the add-in keeps ribbon state for.
            var registered = ((System.Collections.IDictionary)typeof(DataProExcelFunc.DataPro).GetField("RibbonControlStates",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(host.AddIn)).Keys.Cast<string>().ToList();
            // Every attribute whose name starts with get or on names a callback. GetMethod with
            // only a name finds public methods, so each callback must be a public DataPro method.
            var callbacks = host.CustomUI.DescendantsAndSelf().SelectMany(e => e.Attributes()).Where(a => a.Name.LocalName.StartsWith("get") || a.Name.LocalName.StartsWith("on"));
            foreach (XAttribute a in callbacks)
                Assert.NotNull(typeof(DataProExcelFunc.DataPro).GetMethod(a.Value));
            var withState = host.CustomUI.Descendants().Where(e => e.Attributes().Any(a => a.Name.LocalName.StartsWith("get"))).Select(e => (string)e.Attribute("id")).ToList();
            // The controls that ask for state through a get callback must be exactly the
            // registered ids, no more and no fewer.
            Assert.Equal(registered.OrderBy(x => x), withState.OrderBy(x => x));
            foreach (string id in withState) // every callback answers for every control
                Assert.NotNull(host.Label(id) + host.Enabled(id) + host.Visible(id));
            // Right after loading without sign-in, the single-cell query button reports disabled.
            Assert.False(host.Enabled(StringTable.ConstButtonRegSingle()));
        }

        [Fact]
        public void Refresh_sheet_button_rewrites_a_signed_in_users_block_with_the_servers_values()
        {
            var host = Start(true, out var sh);
            // The label holds the signed-in user's name and ends with a space, like the other
            // labels.
            Assert.Equal("已登录: demo ", host.Label(StringTable.ConstButtonRegUserNm()));
            // Keeps the workbook's own values so the refresh can be checked against them: B7 is
            // overwritten and C8 emptied before the click.
            object before = sh.Range("B7").Value, cleared = sh.Range("C8").Value;
            sh.Range("B7").Value = "old";
            sh.Range("C8").Value = null;
            using (var d = new Dialogs())
            {
                host.Click(StringTable.ConstButtonRegSheet());
                Assert.Contains(d.Texts, t => t.Contains(LangEvrivoProCommon.UpDataSucceed)); // the progress window's closing text
            }
            Assert.Equal((before, cleared), (sh.Range("B7").Value, sh.Range("C8").Value));

            // the selection event enables the single-cell query on the definition cell only, not on a user's own comment
            sh.Range("A3").Select();
            // A3 carries the block's definition comment. B7 is a data cell without a comment. A1
            // is given a comment that is not a definition.
            Assert.True(host.Enabled(StringTable.ConstButtonRegSingle()));
            sh.Range("B7").Select();
            Assert.False(host.Enabled(StringTable.ConstButtonRegSingle()));
            sh.Range("A1").AddComment("remember to check this");
            sh.Range("A1").Select();
            Assert.False(host.Enabled(StringTable.ConstButtonRegSingle()));
        }

        [Fact]
        public void Sign_out_hides_the_account_menu_and_the_upgrade_prompt()
        {
            var host = Start(true, out _);
            Assert.True(host.Visible(StringTable.ConstButtonRegAccountMenu()) && host.Visible(StringTable.ConstButtonRegUpgradePrompt()));
            // Sign-out hides the account menu and the upgrade prompt, and shows the error button
            // in their place.
            host.Click(StringTable.ConstButtonRegLogout());
            Assert.Equal((false, true, false), (host.Visible(StringTable.ConstButtonRegAccountMenu()), host.Visible(StringTable.ConstButtonRegError()),
                host.Visible(StringTable.ConstButtonRegUpgradePrompt())));
        }

        [Fact]
        public void Clear_formula_marks_defined_cells_and_clear_data_rewrites_their_comments_when_confirmed()
        {
            var host = Start(true, out var sh);
            // a definition whose titles are broken: two left, the first renamed
            string comment = sh.Range("A3").Comment.Text(), key = comment.Substring(0, 13);
            var def = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(comment.Substring(13))));
            // Keeping two titles and renaming the first means a confirmed clear data has to
            // rebuild the full title list.
            def["tit"] = new JArray(def["tit"].Take(2));
            def["tit"][0]["tnm"] = "x";
            // comment holds the text Text returns after setting the broken definition. It is
            // compared below to show that answering No leaves the cell untouched.
            comment = sh.Range("A3").Comment.Text(key + Convert.ToBase64String(Encoding.UTF8.GetBytes(def.ToString())));
            object note = sh.Range("A1").Value;
            sh.Range("A1").AddComment("remember to check this"); // a user's own comment: neither button touches its cell
            using (new Dialogs(DialogResult.No))
                host.Click(StringTable.ConstButtonRegClearData());
            Assert.Equal(comment, sh.Range("A3").Comment.Text());
            using (new Dialogs(DialogResult.Yes))
                host.Click(StringTable.ConstButtonRegClearData());
            var titles = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(sh.Range("A3").Comment.Text().Substring(13))))["tit"];
            // After Yes, the titles are rebuilt to seven with the first name restored. The quota
            // list keeps M0002 and M0003; the empty quotaIds belong to the date column.
            Assert.Equal((7, DataProCommon.Texts.Strings.TitleName1()), (titles.Count(), (string)titles[0]["tnm"]));
            Assert.Equal("M0002,M0003", string.Join(",", ProXlUtils.ReadProBaseInfo(sh).Single().quotaInfo.Where(q => q.quotaId != "").Select(q => q.quotaId)));

            // Clear formula opens no dialog, so it runs without a Dialogs helper.
            host.Click(StringTable.ConstButtonRegClearFormula());
            Assert.Equal(StringTable.ErrMainErrorKey(), sh.Range("A3").Value); // the constant under the definition comment
            Assert.Equal("M0002", sh.Range("B4").Value);                         // cells without a comment stay
            Assert.Equal((note, "remember to check this"), (sh.Range("A1").Value, sh.Range("A1").Comment.Text()));
        }

        [Fact]
        public void Language_buttons_write_the_ini_and_relabel_the_ribbon()
        {
            var host = Start(false, out _);
            using (var d = new Dialogs())
            {
                // English writes "1" as the ini language value. The ribbon is relabelled, and the
                // English button is marked with a tick and disabled.
                host.Click(StringTable.ConstButtonRegEng());
                Assert.Equal("1", ProUtils.GetNowIniLangValue());
                Assert.Equal(("Quota list ", "English ✓ ", false), (host.Label(StringTable.ConstButtonRegList()), host.Label(StringTable.ConstButtonRegEng()), host.Enabled(StringTable.ConstButtonRegEng())));
                host.Click(StringTable.ConstButtonRegChs());
                Assert.Equal("0", ProUtils.GetNowIniLangValue());
                Assert.Equal(("指标管理 ", true), (host.Label(StringTable.ConstButtonRegList()), host.Enabled(StringTable.ConstButtonRegEng())));
                // Each language switch opened one message box, answered by Dialogs.
                Assert.Equal(2, d.Texts.Count);
            }
            Ini(StringTable.ConstLanguage(), StringTable.ConstLanguage(), "x"); // no number: the add-in still loads, in Chinese
            // A new AddinHost on the same application loads the add-in again, so it reads the
            // invalid ini value.
            host = new AddinHost(host.App);
            Assert.Equal("指标管理 ", host.Label(StringTable.ConstButtonRegList()));
        }

        [Fact]
        public void RegisterFunction_writes_the_keys_that_AddinCheck_finds_and_UnregisterFunction_removes_them()
        {
            Type t = typeof(DataProExcelFunc.DataPro);
            string clsid = @"CLSID\{" + t.GUID.ToString().ToUpper() + "}";
            string addinKey = StringTable.ConstOfficeAddinsKey() + StringTable.ConstAddInTitle();
            // Registration shows a message box, answered here so the call returns.
            using (new Dialogs())
                DataProExcelFunc.DataPro.RegisterFunction(t);
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(addinKey))
                Assert.Equal(3, k.GetValue("LoadBehavior"));
            Assert.Equal(t.Assembly.CodeBase, Registry.ClassesRoot.OpenSubKey(clsid + @"\InprocServer32").GetValue("CodeBase"));
            Assert.NotNull(Registry.ClassesRoot.OpenSubKey(clsid + @"\Programmable"));
            // AddinCheck's own install check finds the add-in once registration is done.
            Assert.True(AddinCheckUt.Common.AddinInstallState(AddinCheckUt.Common.AddInName));

            using (new Dialogs())
                DataProExcelFunc.DataPro.UnregisterFunction(t);
            // UnregisterFunction removes both the add-in key and the CLSID's Programmable key.
            Assert.Null(Registry.CurrentUser.OpenSubKey(addinKey));
            Assert.Null(Registry.ClassesRoot.OpenSubKey(clsid + @"\Programmable"));
        }
    }
}
