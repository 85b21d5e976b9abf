// Example: writes a small settings tree into the ini that IniHelper reads (%APPDATA%/SimuMMISPro/EvrivoSetup.ini)
// and opens FrmOption (001_part) on it. A key with an [<key>] Observer list shows a drop-down, others a text box.
using System;
using System.Windows.Forms;
using BrabeLia;
using EvrivoBaseHelper;
using GalmeDor;

static class Program
{
    [STAThread]
    static void Main()
    {
        Basis.AddInDir = AppDomain.CurrentDomain.BaseDirectory; // as the add-in does: its log goes next to it
        // The main section lists the sections. Each section lists its keys under KeyList, and each
        // key's value sits under its own name.
        IniHelper.WriteIniData(Config.MainSection, Config.SectionsKey, "显示,数据");
        IniHelper.WriteIniData("显示", Config.KeyList, "空值显示,自定义内容");
        IniHelper.WriteIniData("显示", "空值显示", "1");
        IniHelper.WriteIniData("显示", "自定义内容", "--");
        // The Observer list lives in a section named after the key. The stored value "1" above
        // matches the entry named 横线.
        IniHelper.WriteIniData("空值显示", Config.Observer, "[{\"Value\":\"0\",\"Name\":\"空白\"},{\"Value\":\"1\",\"Name\":\"横线\"},{\"Value\":\"2\",\"Name\":\"自定义内容\"}]");
        IniHelper.WriteIniData("数据", Config.KeyList, "起始日期");
        IniHelper.WriteIniData("数据", "起始日期", "2020-01-01");
        Application.Run(new FrmOption { lang = LangString.zh_CN });
    }
}
