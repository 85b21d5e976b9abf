/*
 * Modal login dialog. The OK button sends the typed account and password, with the current
 * language, to LoginHelper.Login. On loginState 1 it writes the account, token and auto-login flag
 * to the LoginInfo section of the ini file, plus the password only when auto-login is checked. The
 * accepted result stays in a field that GetLogininfo returns after the dialog closes with OK. On
 * failure the dialog stays open and shows the server message or a generic failure text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalmeDor;
using BrabeLia;
using EvrivoBaseHelper.Commons;
using Localization;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 登录：账号、密码、自动登录；成功后把登录信息存入 ini（DataPro 启动时据此自动登录）
    /// </summary>
    public class EvrivoLogin : XtraForm
    {
        private readonly LangMan langMan;
        /// <summary>
        /// Stays null until a login succeeds, so GetLogininfo returns null after Cancel or after
        /// failed attempts only.
        /// </summary>
        private LoginInfo loginInfo = null;
        private TextBox txtAccount, txtPassword;
        private CheckBox chkAuto;
        private Label lblMessage;
        private SimpleButton btnOk, btnCancel;

        public EvrivoLogin(LangMan lang)
        {
            langMan = lang;
            Text = T(StringTable.LoginTitle());
            ClientSize = new Size(300, 165);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormKit.Put(this, new Label(), 12, 15, 75, T(StringTable.AccountText()));
            txtAccount = FormKit.Put(this, new TextBox(), 90, 12, 195);
            FormKit.Put(this, new Label(), 12, 45, 75, T(StringTable.PasswordText()));
            txtPassword = FormKit.Put(this, new TextBox { UseSystemPasswordChar = true }, 90, 42, 195);
            chkAuto = FormKit.Put(this, new CheckBox(), 90, 70, 195, T(StringTable.AutoLoginText()));
            lblMessage = FormKit.Put(this, new Label { ForeColor = Color.Red }, 12, 98, 275);
            btnOk = FormKit.Put(this, new SimpleButton(), 110, 128, 80, T(StringTable.OkText()));
            btnCancel = FormKit.Put(this, new SimpleButton { DialogResult = DialogResult.Cancel }, 205, 128, 80, T(StringTable.CancelText()));
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public LoginInfo GetLogininfo()
        {
            return loginInfo;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Without a LangMan the request falls back to zh_CN.
            LoginInfo linf = LoginHelper.Login(false, txtAccount.Text, txtPassword.Text, langMan != null ? langMan.GetLang() : LangString.zh_CN);
            // Anything but loginState 1, including a null reply, counts as failure and leaves the
            // dialog open for another try.
            if (linf == null || linf.loginState != 1)
            {
                lblMessage.Text = string.IsNullOrEmpty(linf?.resMessage) ? T(StringTable.LoginFailed()) : linf.resMessage;
                return;
            }
            linf.account = txtAccount.Text;
            linf.password = txtPassword.Text;
            linf.autoLogin = chkAuto.Checked;
            IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser(), linf.account);
            // When auto-login is off the stored password is emptied, and Accessmode records "1" or
            // "0" to match the checkbox.
            IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword(), chkAuto.Checked ? linf.password : "");
            IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.KeyUserToken(), linf.token);
            IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), chkAuto.Checked ? StringTable.ConstAccessOn() : StringTable.ConstAccessOff());
            loginInfo = linf;
            // DialogResult is set to OK before closing, so a ShowDialog caller knows it may read
            // GetLogininfo.
            DialogResult = DialogResult.OK;
            Close();
        }

        private string T(string text) => FormKit.Tr(langMan, text);
    }
}
