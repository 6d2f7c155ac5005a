using System;
using System.Runtime.InteropServices;
namespace PrivacyHide {
    /// <summary>
    /// Windows messages for the single-instance hand-over (user32, Windows only).
    /// </summary>
    public class MessageHelper2 {
        public const int WM_ACTIVATEAPP = 0x001C;
        public const int WM_COPYDATA = 0x004A;
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpData;
        }
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Brings the window to the foreground; the activate message then restores it.
        /// </summary>
        public bool bringAppToFront(IntPtr hWnd) {
            return SetForegroundWindow(hWnd);
        }
        /// <summary>
        /// Sends msg to the window as WM_COPYDATA and returns SendMessage's result.
        /// </summary>
        public int sendWindowsStringMessage(IntPtr hWnd, IntPtr wParam, string msg) {
            COPYDATASTRUCT cds;
            cds.dwData = IntPtr.Zero;
            cds.cbData = (msg.Length + 1) * 2;
            cds.lpData = msg;
            return SendMessage(hWnd, WM_COPYDATA, wParam, ref cds);
        }
    }
}
