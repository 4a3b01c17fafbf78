using System;
using System.Threading;
using System.Windows.Forms;
using PopupPlatform.Win32;

namespace PopupPlatform
{
    /// <summary>
    /// The default capture: the target window's selection, copied to the clipboard with the copy
    /// keystroke and read back. The user's clipboard text is put back afterwards.
    /// </summary>
    public class TextCapture : IScraper
    {
        private const int COPY_WAIT_MS = 500;

        public virtual bool HandlesTarget(int hWnd, InputCapture.InputCaptureType captureType)
        {
            return captureType != InputCapture.InputCaptureType.Clipboard;
        }

        public bool Capture(int hWnd, int x1, int y1, int x2, int y2, out IScraperResult result)
        {
            string saved = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            string text = String.Empty;
            try
            {
                Clipboard.Clear();
                WindowsAPI.SetForegroundWindow(new IntPtr(hWnd));
                WindowsAPI.keybd_event((byte)WindowsAPI.VK_CONTROL, 0, 0, UIntPtr.Zero);
                WindowsAPI.keybd_event(WindowsAPI.VK_C, 0, 0, UIntPtr.Zero);
                WindowsAPI.keybd_event(WindowsAPI.VK_C, 0, WindowsAPI.KEYEVENTF_KEYUP, UIntPtr.Zero);
                WindowsAPI.keybd_event((byte)WindowsAPI.VK_CONTROL, 0, WindowsAPI.KEYEVENTF_KEYUP, UIntPtr.Zero);
                // The target copies when it handles the keystroke, so the clipboard is polled.
                DateTime until = DateTime.Now.AddMilliseconds(COPY_WAIT_MS);
                while (!Clipboard.ContainsText() && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                if (Clipboard.ContainsText())
                    text = Clipboard.GetText();
            }
            finally
            {
                if (saved != null)
                    Clipboard.SetText(saved);
            }
            result = new StringScrapeResult(text);
            return !result.IsEmptyResult();
        }
    }

    /// <summary>
    /// The clipboard capture: the text already on the clipboard.
    /// </summary>
    public class ClipboardCapture : IScraper
    {
        public bool HandlesTarget(int hWnd, InputCapture.InputCaptureType captureType)
        {
            return captureType == InputCapture.InputCaptureType.Clipboard;
        }

        public bool Capture(int hWnd, int x1, int y1, int x2, int y2, out IScraperResult result)
        {
            result = new StringScrapeResult(Clipboard.ContainsText() ? Clipboard.GetText() : String.Empty);
            return !result.IsEmptyResult();
        }
    }

    /// <summary>
    /// A capture for one application's windows, found by the class name of the top-level window;
    /// the text is taken as TextCapture takes it.
    /// </summary>
    public abstract class ApplicationScraper : TextCapture
    {
        protected abstract string WindowClassName { get; }

        public override bool HandlesTarget(int hWnd, InputCapture.InputCaptureType captureType)
        {
            return base.HandlesTarget(hWnd, captureType) &&
                WindowsAPI.GetTopLevelClassName(new IntPtr(hWnd)) == WindowClassName;
        }
    }

    public class LotusNotesScraper : ApplicationScraper
    {
        protected override string WindowClassName { get { return "NOTES"; } }
    }

    public class AdobeAcrobatScraper : ApplicationScraper
    {
        protected override string WindowClassName { get { return "AcrobatSDIWindow"; } }
    }

    public class IEScraper : ApplicationScraper
    {
        protected override string WindowClassName { get { return "IEFrame"; } }
    }
}
