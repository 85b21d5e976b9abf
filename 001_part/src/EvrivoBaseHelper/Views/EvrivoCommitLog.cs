/*
 * Dialog that lists version records fetched from the commit-log URL using the current login token.
 * The constructor builds the list, an error label and a Close button, and the request runs on
 * Load, so Logininfo must be set before the form is shown. Each returned record becomes one row of
 * version, build, release, release time and content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalmeDor;
using BrabeLia;
using DataProCommon;
using Localization;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 插件的提交记录（服务器 GetCommitLogUrl 答复的各版本），需已登录
    /// </summary>
    public class EvrivoCommitLog : XtraForm
    {
        public LoginInfo Logininfo { get; set; }
        private ListView lstLog;
        private Label lblMessage;

        public EvrivoCommitLog()
        {
            Text = Basis.TransMsg(StringTable.CommittedText());
            ClientSize = new Size(520, 280);
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            lstLog = FormKit.Put(this, new ListView { View = View.Details, FullRowSelect = true, Height = 220 }, 12, 12, 496);
            // Headers come from one comma-separated string, each translated and 90 pixels wide.
            // Each row below supplies five values in the header order.
            foreach (string col in StringTable.CommitLogColumns().Split(',')) lstLog.Columns.Add(Basis.TransMsg(col), 90);
            lblMessage = FormKit.Put(this, new Label { ForeColor = Color.Red }, 12, 244, 400);
            CancelButton = FormKit.Put(this, new SimpleButton { DialogResult = DialogResult.Cancel }, 428, 240, 80, Basis.TransMsg(StringTable.CloseText()));
            Load += EvrivoCommitLog_Load;
        }

        private void EvrivoCommitLog_Load(object sender, EventArgs e)
        {
            try
            {
                // A null Logininfo sends a null token instead of throwing.
                var postdata = new Dictionary<string, string> { { "accessToken", Logininfo?.token } };
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<List<releaseInfo>>>(new UrlInfo(Basis.LangSource?.GetLang()).GetCommitLogUrl(), postdata, ret =>
                {
                    // An error code only sets the message, and any records in Data are still
                    // listed. Null Data lists nothing.
                    if (ret.Code != 0 && ret.Code != 200) lblMessage.Text = ret.Msg;
                    foreach (releaseInfo r in ret.Data ?? new List<releaseInfo>())
                        lstLog.Items.Add(new ListViewItem(new[] { r.version, r.build, r.release, r.releaseTime, r.content }));
                });
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.InnerException?.Message ?? ex.Message;
            }
        }
    }
}
