using System.Windows.Forms;

namespace PopupPlatform
{
    public static class GuiUtils
    {
        private const int MAX_NOTIFY_ICON_TEXT = 63;

        /// <summary>
        /// A tray icon's text holds at most 63 characters; longer text is cut.
        /// </summary>
        public static void SetNotifyIconText(NotifyIcon icon, string text)
        {
            icon.Text = text.Length > MAX_NOTIFY_ICON_TEXT ? text.Substring(0, MAX_NOTIFY_ICON_TEXT) : text;
        }
    }
}
