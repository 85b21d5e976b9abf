// Tests of 001_part's windows, driven through their controls under Xvfb.
using System;
using System.Linq;
using System.Windows.Forms;
using BrabeLia;
using DataProCommon;
using DataProCommon.Entities;
using EvrivoBaseHelper.Commons;
using EvrivoBaseHelper.Views;
using GalmeDor;
using Localization;
using Xunit;

namespace DataPro.Tests
{
    [Collection("SignedInSheets")] // Basis.TokenSource and the ini are shared, and one window at a time
    public class FormsTests
    {
        static readonly LangMan Ch = new LangMan(LangString.Ch);

        /// <summary>
        /// Clicks the AcceptButton as the Enter key would; it must be a Button.
        /// </summary>
        static void Ok(Form f) => ((Button)f.AcceptButton).PerformClick();

        // RunMyWork's progress window is modal: a timer reads its text once it may be closed, then closes it
        static string RunAndClose(BrabeLia.IBackWork work)
        {
            string text = null;
            // A WinForms timer ticks on the UI thread, so it keeps running while the modal window
            // pumps messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<EvrivoProgress>().FirstOrDefault();
                var close = f?.Controls.OfType<Button>().Single();
                // The close button stays disabled while the work runs, so the timer keeps waiting
                // until it is enabled.
                if (close == null || !close.Enabled) return;
                timer.Stop();
                text = f.Controls.OfType<Label>().Single().Text;
                close.PerformClick();
            };
            timer.Start();
            // RunMyWork returns only once the window is closed, so text has been set by the time
            // it returns.
            ProcessTaskHelper.RunMyWork(work, LangString.Ch);
            return text;
        }

        class Failing : BrabeLia.IBackWork
        {
            public Exception Error;
            /// <summary>
            /// Progress is reported first, so the label must be replaced by the error message.
            /// </summary>
            public void run(System.ComponentModel.BackgroundWorker bg) { bg.ReportProgress(50, "..."); throw Error; }
        }

        [Fact]
        public void RunMyWork_reports_what_the_work_throws()
        {
            // ProSheetUpdate.run rethrows these two; the window shows their message instead of the progress text
            foreach (var ex in new Exception[] { new UnAuthException(" 用户授权出错 :TOKEN无效"), new OverLimitException("超出限额") })
                Assert.Equal(ex.Message, RunAndClose(new Failing { Error = ex }));
        }

        [Fact]
        public void Option_ok_saves_the_rows_that_startup_reads_back()
        {
            TestBaseDir.Ensure();
            // saved twice: still one row per option, else start-up's ToDictionary throws and every option falls back
            foreach (var (type, text, nullAs, refresh) in new[] { (2, "n/a", 1, true), (1, "", 0, false) })
            {
                // The window opens with the opposite refresh state, so the check box really has to
                // change.
                var f = new EvrivoOption(Ch, NullType.def4t, "", NullAs.nil, !refresh);
                f.Show();
                var boxes = f.Controls.OfType<ComboBox>().ToList();
                // Combo indexes equal the enum values, as the checks below assume.
                boxes[0].SelectedIndex = type;
                boxes[1].SelectedIndex = nullAs;
                f.Controls.OfType<TextBox>().Single().Text = text;
                f.Controls.OfType<CheckBox>().Single().Checked = refresh;
                Ok(f);
                Assert.Equal(DialogResult.OK, f.DialogResult);
                // read as DataPro.OnStartupComplete reads the options table
                var config = ProConfig.EVRIVOCstmConfig.Select<tb_evrivo_set>().ToDictionary(a => a.item_name, a => a.item_value);
                Assert.Equal((NullType)type, (NullType)Convert.ToInt32(config[StringTable.ConstOptionNullType()]));
                Assert.Equal((NullAs)nullAs, (NullAs)Convert.ToInt32(config[StringTable.ConstOptionNullAs()]));
                Assert.Equal(refresh, Convert.ToBoolean(config[StringTable.ConstOptionTitleRefresh()]));
                Assert.Equal(text, config[StringTable.ConstOptionNullText()]);
                Assert.Equal((NullType)type, Basis.AddinCfg.OptionNullType);
                Assert.Equal(refresh, Basis.AddinCfg.OptionTitleRefresh);
            }
        }

        [Fact]
        public void Login_signs_in_at_the_server_and_keeps_the_auto_login_keys()
        {
            _ = ServerFixture.Host;
            var f = new EvrivoLogin(Ch);
            f.Show();
            var boxes = f.Controls.OfType<TextBox>().ToList();
            boxes[0].Text = "demo";
            boxes[1].Text = "wrong";
            Ok(f);
            // A wrong password keeps the form open: DialogResult stays None.
            Assert.Equal(DialogResult.None, f.DialogResult);
            Assert.Equal("账号或密码错误", f.Controls.OfType<Label>().Last().Text); // the server's message, on the form
            boxes[1].Text = "demo123";
            Ok(f);
            Assert.Equal("", IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword())); // no auto-login: no password kept
            // A new form for the auto-login path, with the check box set.
            f = new EvrivoLogin(Ch);
            f.Show();
            boxes = f.Controls.OfType<TextBox>().ToList();
            boxes[0].Text = "demo";
            boxes[1].Text = "demo123";
            f.Controls.OfType<CheckBox>().Single().Checked = true;
            Ok(f);
            Assert.Equal(DialogResult.OK, f.DialogResult);
            LoginInfo info = f.GetLogininfo();
            Assert.Equal((1, "demo"), (info.loginState, info.account));
            Assert.False(string.IsNullOrEmpty(info.token));
            // DataPro's auto-login: Accessmode "1" (its ConstLangEng), then User and Password
            Assert.Equal("1", IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode()));
            Assert.Equal("demo", IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser()));
            Assert.Equal("demo123", IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword()));
            IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), "0"); // no auto-login for later tests
        }
    }
}
