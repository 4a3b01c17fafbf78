namespace PopupControls.AutoCompleteTextBox
{
    /// <summary>
    /// What a trigger asks of the suggestion popup.
    /// </summary>
    public enum TriggerState
    {
        None,
        Show,
        Hide
    }
}
