using System;
using System.Text;
using System.Windows.Forms;

namespace ClientUtilities
{
    /// <summary>
    /// Window and installer helpers: each does the WinForms equivalent on this program's own
    /// windows, or gives a harmless answer where none exists.
    /// </summary>
    public static class SysFunctions
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_RESTORE = 0xF120;
        private const int INSTALLSTATE_LOCAL = 3;

        /// <summary>
        /// The handle of this program's active form, 0 when none of its forms is active.
        /// </summary>
        public static int GetForegroundWindow()
        {
            Form form = Form.ActiveForm;
            return (form == null) ? 0 : (int)form.Handle.ToInt64();
        }

        /// <summary>
        /// Copies at most maxCount - 1 characters of the window's title into text and returns how
        /// many were copied; 0 for a handle that is not one of this program's windows.
        /// </summary>
        public static int GetWindowText(int hWnd, StringBuilder text, int maxCount)
        {
            Control control = Control.FromHandle(new IntPtr(hWnd));
            text.Length = 0;
            if (control == null || maxCount <= 0)
                return 0;
            String title = control.Text ?? "";
            text.Append(title, 0, Math.Min(title.Length, maxCount - 1));
            return text.Length;
        }

        /// <summary>
        /// Only WM_SYSCOMMAND with SC_RESTORE, the one message the callers send, is acted on: the
        /// form is restored from minimized. Returns 0.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form != null && msg == WM_SYSCOMMAND && wParam == SC_RESTORE)
                form.WindowState = FormWindowState.Normal;
            return 0;
        }

        public static void ShowWindowInTaskbar(IntPtr hWnd)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form != null && !form.ShowInTaskbar)
                form.ShowInTaskbar = true;
        }

        /// <summary>
        /// WinForms has no setting for the icon spacing of a ListView, so the default spacing stays.
        /// </summary>
        public static void SetListViewSpacing(ListView listView, int cx, int cy)
        {
        }

        /// <summary>
        /// There is no Windows Installer to ask. The answer is "installed locally" (3): the only
        /// feature asked about is PowerPoint's VBA, which nothing here calls, and any other answer
        /// makes the caller close its form.
        /// </summary>
        public static int MsiQueryFeatureState(String productCode, String feature)
        {
            return INSTALLSTATE_LOCAL;
        }
    }
}
