namespace PopupControls
{
    using System.Windows.Forms;

    /// <summary>
    /// A Panel that paints double-buffered.
    /// </summary>
    public class FlickerFreePanel : Panel
    {
        public FlickerFreePanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }
    }
}
