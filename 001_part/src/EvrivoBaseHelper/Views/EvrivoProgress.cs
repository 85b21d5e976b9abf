/*
 * Modal progress window that starts an IBackWork on a BackgroundWorker once the form is shown and
 * hands it the worker for progress reports. Reports move the bar and, when the state is a string,
 * replace the text. When the work ends, an error's message is shown in red and the Close button is
 * enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalmeDor;
using BrabeLia;
using Localization;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 后台任务进度窗：在 BackgroundWorker 上执行 IBackWork，显示进度文本；
    /// 结束后显示最后的文本，或任务抛出的异常（OverLimitException、UnAuthException）的消息，由用户关闭
    /// </summary>
    public class EvrivoProgress : XtraForm
    {
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
        private ProgressBar barProgress;
        private Label lblText;
        private SimpleButton btnClose;

        public EvrivoProgress(IBackWork work, LangMan lang)
        {
            Text = FormKit.Tr(lang, StringTable.ProgressTitle());
            ClientSize = new Size(360, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            barProgress = FormKit.Put(this, new ProgressBar(), 12, 12, 336);
            lblText = FormKit.Put(this, new Label { Height = 44 }, 12, 42, 336);
            btnClose = FormKit.Put(this, new SimpleButton { Enabled = false, DialogResult = DialogResult.OK }, 268, 94, 80, FormKit.Tr(lang, StringTable.CloseText()));
            // This runs on a worker thread. ProgressChanged and RunWorkerCompleted come back on
            // the UI thread because RunWorkerAsync is called from the Shown handler on that
            // thread.
            worker.DoWork += (s, e) => work.run(worker);
            worker.ProgressChanged += (s, e) =>
            {
                // Clamped because ProgressBar.Value throws outside 0–100; for example, a report of
                // 130 shows as 100.
                barProgress.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
                if (e.UserState is string text) lblText.Text = text;
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null) // 如 ProSheetUpdate 抛出的 OverLimitException、UnAuthException
                {
                    lblText.ForeColor = Color.Red;
                    lblText.Text = e.Error.Message;
                }
                btnClose.Enabled = true;
            };
            Shown += (s, e) => worker.RunWorkerAsync();
            // Blocks every close, including the title-bar button, while the work runs.
            FormClosing += (s, e) => e.Cancel = worker.IsBusy;
        }
    }
}
