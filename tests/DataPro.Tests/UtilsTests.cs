using System;
using System.Configuration;
using System.Reflection;
using System.Text;
using BrabeLia;
using GalmeDor;
using Xunit;

namespace DataPro.Tests
{
    public class IniHelperTests
    {
        [Fact]
        public void Written_value_is_read_back_and_a_missing_key_gives_the_default()
        {
            var section = "h1test-" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.True(IniHelper.WriteIniData(section, "Lang", "中文 1"));
                Assert.True(IniHelper.WriteIniData(section, "Lang", "2"));
                Assert.Equal("2", IniHelper.ReadIniData(section, "lang"));
                Assert.Equal("dflt", IniHelper.ReadIniData(section, "Missing", "dflt"));
                Assert.Equal("", IniHelper.ReadIniData(section + "x", "Lang"));
            }
            finally
            {
                IniExternal.WritePrivateProfileString(section, null, null, IniHelper.AppData + "\\" + "EvrivoSetup.ini");
            }
        }
    }

    [CollectionDefinition("AppSettings", DisableParallelization = true)]
    public class AppSettingsCollection
    {
    }

    // Writes appSettings of this test assembly's .config at run time (they are read-only through ConfigurationManager.AppSettings).
    [Collection("AppSettings")]
    public class UrlInfoTests
    {
        private static void SetAppSetting(string key, string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value ?? ""); // "" = no override (UrlInfo skips empty values)
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection keeps the loaded configuration: drop it so that AppSettings reads the file again
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(system, null);
        }

        [Fact]
        public void Service_url_comes_from_the_appSettings_override_or_else_the_default_host()
        {
            var key = StringLib.Language_Info_6ab4cf3f90dc440d802fa6b9b9ffe2b7;
            var old = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key]?.Value;
            try
            {
                SetAppSetting(key, "http://127.0.0.1:5999/");
                Assert.Equal("http://127.0.0.1:5999/api/data/std", new UrlInfo().GetStdDataWithCalcUrl());
                Assert.Equal("http://127.0.0.1:5999/api/group/get/42", new UrlInfo(LangString.chs).GetMyCustomGroupUrl("42"));
                Assert.Equal("http://given.example/api/quota/info", new UrlInfo("http://given.example/").GetQuotaInfoUrl());

                SetAppSetting(key, null);
                Assert.Equal("https://service.datapro.example/api/data/std", new UrlInfo().GetStdDataWithCalcUrl());
            }
            finally
            {
                SetAppSetting(key, old);
            }
        }
    }

    public class EncodeCheckTests
    {
        [Fact]
        public void Utf8_bytes_pass_and_gbk_bytes_do_not()
        {
            var utf8 = Encoding.UTF8.GetBytes("{\"名称\":\"指标\"}");
            var gbk = new byte[] { 0xD6, 0xD0, 0xCE, 0xC4 }; // "中文" in GBK
            Assert.True(EncodeCheck.IsTextUTF8(ref utf8));
            Assert.False(EncodeCheck.IsTextUTF8(ref gbk));
        }
    }
}
