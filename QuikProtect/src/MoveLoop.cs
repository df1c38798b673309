using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QuikProtect
{
    /// <summary>
    /// Moves a window that has no title bar where user32's caption drag is missing (Mono): the
    /// window follows the cursor until the left button is let go, as Windows' own move loop does.
    /// </summary>
    static class MoveLoop
    {
        public static void Run(Form form)
        {
            Point grip = new Point(Cursor.Position.X - form.Left, Cursor.Position.Y - form.Top);
            while (Control.MouseButtons == MouseButtons.Left)
            {
                form.Location = new Point(Cursor.Position.X - grip.X, Cursor.Position.Y - grip.Y);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
