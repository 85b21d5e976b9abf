/*
 * Shows a message box owned by a window that is given only as an integer handle.
 */
using System;
using System.Windows.Forms;

namespace EvrivoBaseHelper.Commons
{
    /// <summary>
    /// 以给定窗口句柄（如 Excel 主窗口）为所有者的消息框
    /// </summary>
    public static class MsgBox
    {
        public static DialogResult Show(int hwnd, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            NativeWindow owner = new NativeWindow();
            owner.AssignHandle(new IntPtr(hwnd));
            try
            {
                return MessageBox.Show(owner, text, caption, buttons, icon);
            }
            finally
            {
                // Detaches the wrapper without destroying the foreign window, in finally so that
                // it also happens when showing the box throws.
                owner.ReleaseHandle();
            }
        }
    }
}
