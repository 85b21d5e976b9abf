/*
 * Runs an IBackWork modally inside an EvrivoProgress window, returns once the user closes it, and
 * disposes the form.
 */
using GalmeDor;
using BrabeLia;
using EvrivoBaseHelper.Views;

namespace EvrivoBaseHelper.Commons
{
    /// <summary>
    /// 后台任务执行（带进度窗）
    /// </summary>
    public static class ProcessTaskHelper
    {
        public static void RunMyWork(IBackWork work, LangString lang)
        {
            using (EvrivoProgress frm = new EvrivoProgress(work, new LangMan(lang)))
            {
                frm.ShowDialog();
            }
        }
    }
}
