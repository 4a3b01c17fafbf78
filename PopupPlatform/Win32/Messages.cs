namespace PopupPlatform.Win32
{
    /// <summary>
    /// The program's own window messages.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Asks the running program to exit (sent by the installer before an uninstall).
        /// </summary>
        public const int WM_EXITBGA = 0x8000 + 0x0BA;
    }
}
