using System.Runtime.InteropServices;

namespace CADBatchPrint.BAT
{
    /// <summary>
    /// user32 calls for the host's main window: its title and its small icon.
    /// </summary>
    public class WinAPI
    {
        [DllImport("user32.dll")]
        public static extern int SetWindowTextA(int hWnd, string lpString);

        [DllImport("user32.dll")]
        public static extern int LoadImageA(int hInst, string lpszName, int uType, int cxDesired, int cyDesired, int fuLoad);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);
    }
}
