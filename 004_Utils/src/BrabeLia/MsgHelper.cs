/*
 * Shows an EvrivoMessage popup without blocking. It can be centred over a parent form and owned by
 * it, placed at its default start position, or placed at the current mouse cursor.
 */
using System.Windows.Forms;

namespace BrabeLia
{
    public class MsgHelper
    {
        static public void ShowMessageWith3s(Form parentForm, string mess)
        {
            int width = parentForm.Width;
            int height = parentForm.Height;
            int x = parentForm.Location.X;
            int y = parentForm.Location.Y;

            EvrivoMessage msg = new EvrivoMessage(mess);
            msg.StartPosition = FormStartPosition.Manual;
            // Centres the popup on the parent. For example, a parent at x 100 with width 800 and a
            // popup of width 200 gives x = 100 + 400 - 100 = 400.
            msg.Location = new System.Drawing.Point(x + width / 2 - msg.Width / 2, y + height / 2 - msg.Height / 2);
            // Passing the parent as owner keeps the popup above that form.
            msg.Show(parentForm);
        }

        static public void ShowMessageWith3s(string mess)
        {
            EvrivoMessage msg = new EvrivoMessage(mess);
            msg.Show();
        }

        static public void ShowMessageWith3s(int hwnd, double left, double top, double width, string mess)
        {
            EvrivoMessage msg = new EvrivoMessage(1, mess);
            msg.StartPosition = FormStartPosition.Manual;
            // Uses the cursor's screen position as the popup's top-left corner.
            msg.Location = System.Windows.Forms.Control.MousePosition;
            msg.Show();
        }
    }
}
