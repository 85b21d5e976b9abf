/*
 * Helpers for the dialogs: place a control at a position and width while keeping its own height,
 * and translate text when a LangMan is given.
 */
using System.Windows.Forms;
using GalmeDor;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 帮助窗体的小工具：放置控件、经 LangMan 翻译文本
    /// </summary>
    internal static class FormKit
    {
        public static T Put<T>(Control parent, T c, int x, int y, int w, string text = null) where T : Control
        {
            c.SetBounds(x, y, w, c.Height);
            if (text != null) c.Text = text;
            parent.Controls.Add(c);
            return c;
        }

        public static string Tr(LangMan lang, string text) => lang != null ? lang.TransText(text) : text;
    }
}
