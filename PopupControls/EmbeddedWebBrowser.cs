/*
 * A web browser control whose Test method turns on double-buffered, WM_PAINT-only painting.
 */
namespace PopupControls
{
    using System.Windows.Forms;

    public class EmbeddedWebBrowser : WebBrowser
    {
        public void Test()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
