using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PopupPlatform.Win32;

namespace PopupPlatform
{
    /// <summary>
    /// Turns the user's capture gestures into OnInputCapture events: the clipboard and caret
    /// hotkeys (registered on the main window) and the mouse gesture (a low-level mouse hook: the
    /// chosen button pressed with the chosen modifiers and dragged over the text).
    /// </summary>
    public sealed class InputCapture
    {
        public enum InputCaptureType
        {
            None,
            Mouse,
            Caret,
            Clipboard
        }

        /// <summary>
        /// x1,y1 and x2,y2 are the press and release points of a mouse capture; a hotkey capture
        /// gives the cursor position for both.
        /// </summary>
        public delegate void InputCaptureEvent(int hWnd, int x1, int y1, int x2, int y2, InputCaptureType captureType);

        private const int HOTKEY_CLIPBOARD = 1;
        private const int HOTKEY_CARET = 2;

        private static readonly InputCapture fInstance = new InputCapture();

        private IntPtr fWindow = IntPtr.Zero;
        private IntPtr fMouseHook = IntPtr.Zero;
        // Kept in a field so the collector does not free the delegate the hook calls.
        private WindowsAPI.LowLevelMouseProc fMouseProc;
        private bool fCapturing = false;
        private bool fMouseDown = false;
        private Win32Point fMouseDownPoint;

        public event InputCaptureEvent OnInputCapture;

        private InputCapture()
        {
            fMouseProc = new WindowsAPI.LowLevelMouseProc(MouseHookProc);
        }

        public static InputCapture Instance
        {
            get { return fInstance; }
        }

        public bool Capturing
        {
            get { return fCapturing; }
        }

        /// <summary>
        /// Registers the capture ways switched on in Settings, bound to the window hWnd.
        /// </summary>
        public void StartCapture(IntPtr hWnd)
        {
            // A second call is ignored, so changed settings take effect only through RenewCapture,
            // or EndCapture followed by StartCapture.
            if (fCapturing)
                return;
            fWindow = hWnd;
            Settings settings = Settings.Instance;
            if (settings.CaptureFromClipboard)
            {
                // A hotkey another program already holds is only logged, and capture still counts
                // as started.
                RegisterHotKey(HOTKEY_CLIPBOARD, settings.CaptureFromClipboardModifiers, settings.CaptureFromClipboardKeyCode);
            }
            if (settings.CaptureAtCaret)
            {
                RegisterHotKey(HOTKEY_CARET, settings.CaptureAtCaretModifiers, settings.CaptureAtCaretKeyCode);
            }
            if (settings.MouseCapture)
            {
                // Thread id 0 makes the low-level hook global. If setting it fails, the handle
                // stays zero and EndCapture skips the unhook.
                fMouseHook = WindowsAPI.SetWindowsHookEx(WindowsAPI.WH_MOUSE_LL, fMouseProc,
                    Marshal.GetHINSTANCE(typeof(InputCapture).Module), 0);
            }
            fCapturing = true;
        }

        public void EndCapture()
        {
            if (!fCapturing)
                return;
            WindowsAPI.UnregisterHotKey(fWindow, HOTKEY_CLIPBOARD);
            WindowsAPI.UnregisterHotKey(fWindow, HOTKEY_CARET);
            if (fMouseHook != IntPtr.Zero)
            {
                WindowsAPI.UnhookWindowsHookEx(fMouseHook);
                fMouseHook = IntPtr.Zero;
            }
            // Clearing this stops a press made before EndCapture from raising a capture on a later
            // release.
            fMouseDown = false;
            fCapturing = false;
        }

        public void RenewCapture(IntPtr hWnd)
        {
            EndCapture();
            StartCapture(hWnd);
        }

        /// <summary>
        /// Turns a capture hotkey message into OnInputCapture for the foreground window. Returns
        /// true when the message was consumed.
        /// </summary>
        public bool ProcessWndMessage(Message m)
        {
            if (m.Msg != WindowsAPI.WM_HOTKEY || !fCapturing)
                return false;
            int id = m.WParam.ToInt32();
            InputCaptureType type = id == HOTKEY_CLIPBOARD ? InputCaptureType.Clipboard :
                (id == HOTKEY_CARET ? InputCaptureType.Caret : InputCaptureType.None);
            if (type == InputCaptureType.None)
                return false;
            System.Drawing.Point pos = Cursor.Position;
            Raise(WindowsAPI.GetForegroundWindow().ToInt32(), pos.X, pos.Y, pos.X, pos.Y, type);
            return true;
        }

        private void RegisterHotKey(int id, Settings.FSMODIFIERS modifiers, Keys key)
        {
            if (!WindowsAPI.RegisterHotKey(fWindow, id, (int)modifiers, (int)key))
            {
                DebugOut.WriteToLog(System.Diagnostics.TraceLevel.Warning, "Could not register the hotkey " + modifiers + "+" + key, this);
            }
        }

        private void Raise(int hWnd, int x1, int y1, int x2, int y2, InputCaptureType type)
        {
            InputCaptureEvent handler = OnInputCapture;
            if (handler != null)
                handler(hWnd, x1, y1, x2, y2, type);
        }

        /// <summary>
        /// True when exactly the modifiers chosen for the mouse capture are held down.
        /// </summary>
        private static bool MouseModifiersDown()
        {
            int modifiers = 0;
            if (WindowsAPI.GetAsyncKeyState(WindowsAPI.VK_MENU) < 0)
                modifiers |= (int)Settings.FSMODIFIERS.Alt;
            if (WindowsAPI.GetAsyncKeyState(WindowsAPI.VK_CONTROL) < 0)
                modifiers |= (int)Settings.FSMODIFIERS.Control;
            if (WindowsAPI.GetAsyncKeyState(WindowsAPI.VK_SHIFT) < 0)
                modifiers |= (int)Settings.FSMODIFIERS.Shift;
            // The match is exact. With Control (2) chosen, holding Control and Shift gives 6 and
            // does not start a capture.
            return modifiers == Settings.Instance.MouseCaptureModifiers;
        }

        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                int message = wParam.ToInt32();
                int button = Settings.Instance.MouseCaptureButton;
                // 2 means the right button, 4 the middle one, and any other value the left.
                int down = button == 2 ? WindowsAPI.WM_RBUTTONDOWN : (button == 4 ? WindowsAPI.WM_MBUTTONDOWN : WindowsAPI.WM_LBUTTONDOWN);
                WindowsAPI.MSLLHOOKSTRUCT info = (WindowsAPI.MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(WindowsAPI.MSLLHOOKSTRUCT));
                if (message == down && MouseModifiersDown())
                {
                    fMouseDown = true;
                    fMouseDownPoint = info.pt;
                    // A nonzero return swallows the press, so the window under the cursor never
                    // sees the click.
                    return new IntPtr(1);
                }
                // The button-up message follows the button-down one.
                if (fMouseDown && message == down + 1)
                {
                    fMouseDown = false;
                    // The target is the window under the press point, not the window where the
                    // button was let go.
                    IntPtr target = WindowsAPI.WindowFromPoint(fMouseDownPoint);
                    Raise(target.ToInt32(), fMouseDownPoint.x, fMouseDownPoint.y, info.pt.x, info.pt.y, InputCaptureType.Mouse);
                    return new IntPtr(1);
                }
            }
            // Negative codes must reach the next hook untouched, as must every message not used
            // above.
            return WindowsAPI.CallNextHookEx(fMouseHook, nCode, wParam, lParam);
        }
    }
}
