namespace PopupPlatform
{
    #region enums

    /// <summary>
    /// Notifies of setting tabs in the text capture and configuration dialog
    /// </summary>
    public enum SettingsTabs
    {
        /// <summary>
        /// Order gives the underlying values 0, 1, 2; reordering changes any stored or compared
        /// numbers.
        /// </summary>
        TextCapture,
        ServerConfig,
        Appearance
    }

    /// <summary>
    /// Notifies of any result generated from dynamic HTML content.
    /// </summary>
    public enum DynamicHtmlActionResult
    {
        /// <summary>
        /// None is 0, the default when no action is chosen.
        /// </summary>
        None,
        ExecuteCaptureSettings,
        ExecuteServerSettings
    }
    #endregion
}
