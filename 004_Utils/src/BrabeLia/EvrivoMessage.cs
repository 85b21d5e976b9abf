/*
 * A borderless dark form that shows one centred message and closes itself three seconds after it
 * appears.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrabeLia
{
    /// <summary>
    /// 提示消息小窗，约3秒后自动关闭
    /// </summary>
    public class EvrivoMessage : Form
    {
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and Close needs no marshalling.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 3000 };

        public EvrivoMessage(string message)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(64, 64, 64);
            Size = new Size(260, 60);
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter });
            _timer.Tick += (s, e) => Close();
            // Starting the timer on Shown counts the 3000 ms from when the form is displayed, not
            // from when it is constructed.
            Shown += (s, e) => _timer.Start();
            FormClosed += (s, e) => _timer.Dispose();
        }

        /// <param name="type">1: 无所属窗口时置顶显示</param>
        public EvrivoMessage(int type, string message) : this(message)
        {
            // Only a value of 1 sets TopMost, and any other value leaves it false.
            TopMost = type == 1;
        }
    }
}
