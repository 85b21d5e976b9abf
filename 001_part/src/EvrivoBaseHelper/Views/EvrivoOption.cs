/*
 * Options dialog for how empty values are shown and filled and whether titles refresh. The
 * constructor fills the controls from the values passed in. OK copies them into Basis.AddinCfg and
 * then stores each one as a name/value row through ProConfig.EVRIVOCstmConfig, while Cancel
 * changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalmeDor;
using DataProCommon;
using DataProCommon.Entities;
using Localization;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 插件选项：空值显示方式、自定义内容、空值填充方式、刷新时更新标题；
    /// 确定时写入 Basis.AddinCfg 及 ProConfig.EVRIVOCstmConfig 的 tb_evrivo_set（DataPro 启动时读回）
    /// </summary>
    public class EvrivoOption : XtraForm
    {
        private ComboBox cboNullType, cboNullAs;
        private TextBox txtNullText;
        private CheckBox chkTitleRefresh;

        public EvrivoOption(LangMan lang, NullType nullType, string nullText, NullAs nullAs, bool titleRefresh)
        {
            Func<string, string> T = s => FormKit.Tr(lang, s);
            Text = T(StringTable.OptionTitle());
            ClientSize = new Size(320, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormKit.Put(this, new Label(), 12, 15, 95, T(StringTable.NullTypeText()));
            cboNullType = FormKit.Put(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 110, 12, 195);
            cboNullType.Items.AddRange(new object[] { T(StringTable.NullTypeOriginal()), T(StringTable.NullTypeLine()), T(StringTable.NullTypeCustom()) });
            // The combo index is the enum value cast to int, so the three items above must follow
            // NullType's numbering. A value outside -1 to 2 makes SelectedIndex throw.
            cboNullType.SelectedIndex = (int)nullType;
            FormKit.Put(this, new Label(), 12, 45, 95, T(StringTable.NullTextText()));
            txtNullText = FormKit.Put(this, new TextBox(), 110, 42, 195, nullText ?? "");
            FormKit.Put(this, new Label(), 12, 75, 95, T(StringTable.NullAsText()));
            cboNullAs = FormKit.Put(this, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 110, 72, 195);
            cboNullAs.Items.AddRange(new object[] { T(StringTable.NullAsNil()), T(StringTable.NullAsPrevious()) });
            // The same index-to-enum mapping is used for NullAs, which has two items.
            cboNullAs.SelectedIndex = (int)nullAs;
            chkTitleRefresh = FormKit.Put(this, new CheckBox { Checked = titleRefresh }, 110, 102, 195, T(StringTable.TitleRefreshText()));
            SimpleButton btnOk = FormKit.Put(this, new SimpleButton(), 130, 142, 80, T(StringTable.OkText()));
            CancelButton = FormKit.Put(this, new SimpleButton { DialogResult = DialogResult.Cancel }, 225, 142, 80, T(StringTable.CancelText()));
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Settings take effect in memory before the database is written. If a save throws,
            // they stay applied but unsaved, and the dialog stays open because DialogResult is
            // never set.
            Basis.AddinCfg.OptionNullType = (NullType)cboNullType.SelectedIndex;
            Basis.AddinCfg.OptionNullText = txtNullText.Text;
            Basis.AddinCfg.OptionNullAs = (NullAs)cboNullAs.SelectedIndex;
            Basis.AddinCfg.OptionTitleRefresh = chkTitleRefresh.Checked;
            SaveOption(StringTable.ConstOptionNullType(), cboNullType.SelectedIndex.ToString());
            SaveOption(StringTable.ConstOptionNullText(), txtNullText.Text);
            SaveOption(StringTable.ConstOptionNullAs(), cboNullAs.SelectedIndex.ToString());
            SaveOption(StringTable.ConstOptionTitleRefresh(), chkTitleRefresh.Checked.ToString());
            DialogResult = DialogResult.OK;
            Close();
        }

        private static void SaveOption(string name, string value)
        {
            // Each option is replaced rather than updated: the delete removes every row with this
            // name, so duplicates collapse into one, and the insert writes the new value. The two
            // statements are separate calls with no transaction around them.
            IFreeSql fsql = ProConfig.EVRIVOCstmConfig;
            fsql.Delete<tb_evrivo_set>().Where(a => a.item_name == name).ExecuteAffrows();
            fsql.Insert(new tb_evrivo_set() { item_name = name, item_value = value }).ExecuteAffrows();
        }
    }
}
