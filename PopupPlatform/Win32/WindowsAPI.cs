/*
 * Declares the user32 functions the platform calls, along with their message, hook, virtual-key
 * and key-event constants, plus two helpers that return window titles and top-level class names as
 * strings. LowLevelMouseProc and MSLLHOOKSTRUCT serve the WH_MOUSE_LL hook: SetWindowsHookEx takes
 * the delegate, and in each call lParam points at an MSLLHOOKSTRUCT, with CallNextHookEx passing
 * the event on.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PopupPlatform.Win32
{
    /// <summary>
    /// The user32 calls the platform makes: window handling, hotkeys, the low-level mouse hook and
    /// the keyboard input that TextCapture sends.
    /// </summary>
    public static class WindowsAPI
    {
        /// <summary>
        /// Sent with HT_CAPTION as wParam, WM_NCLBUTTONDOWN reports a left press on the caption,
        /// and Windows answers by starting to move the window; ReleaseCapture first frees the mouse
        /// from the control holding it.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Posted to the window given to RegisterHotKey when its hotkey is pressed, with the
        /// hotkey's id in wParam.
        /// </summary>
        public const int WM_HOTKEY = 0x0312;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_MBUTTONDOWN = 0x0207;
        public const int WH_MOUSE_LL = 14;
        public const int VK_SHIFT = 0x10;
        public const int VK_CONTROL = 0x11;
        public const int VK_MENU = 0x12;
        public const byte VK_C = 0x43;
        public const uint KEYEVENTF_KEYUP = 0x2;

        [StructLayout(LayoutKind.Sequential)]
        public struct MSLLHOOKSTRUCT
        {
            public Win32Point pt;
            public int mouseData;
            public int flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        /// <summary>
        /// A delegate handed to SetWindowsHookEx has to stay referenced until UnhookWindowsHookEx,
        /// since the garbage collector does not see the native hook's use of it.
        /// </summary>
        public delegate IntPtr LowLevelMouseProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowsHookEx(int idHook, LowLevelMouseProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The result is negative, with its high bit set, while the key is down at the time of the
        /// call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(Win32Point point);

        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// The window's title as a managed string; empty when it has none.
        /// </summary>
        public static string GetWindowTextStr(IntPtr hWnd)
        {
            // GetWindowText copies at most Capacity - 1 characters and a terminator, so a longer
            // title is cut to 255; when the call fails the builder stays empty and so does the
            // result.
            StringBuilder text = new StringBuilder(256);
            GetWindowText(hWnd, text, text.Capacity);
            return text.ToString();
        }

        /// <summary>
        /// The class name of the top-level window that holds hWnd.
        /// </summary>
        public static string GetTopLevelClassName(IntPtr hWnd)
        {
            IntPtr parent;
            // Each step climbs one level until GetParent returns zero; a handle with no parent
            // yields its own class name.
            while ((parent = GetParent(hWnd)) != IntPtr.Zero)
            {
                hWnd = parent;
            }
            StringBuilder name = new StringBuilder(256);
            GetClassName(hWnd, name, name.Capacity);
            return name.ToString();
        }
    }
}
