#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace PopupPlatform
{
    /// <summary>
    /// Base class for shaped form with auto-resize behavior on form border.
    /// </summary>
    public abstract class AutoResizeShapedForm : ShapedForm
    {
        /// <summary>
        /// Handle form mouse move event.
        /// </summary>
        /// <param name="e">Mouse event info.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The base handler runs first, so subscribers to MouseMove see the event before the
            // cursor is updated.
            base.OnMouseMove(e);

            // The cursor follows the border only while idle; during a move or resize it keeps the
            // shape chosen at mouse down.
            if (ActiveResizeState == MouseBorderPos.peNone)
            {
                // Get mouse border position.
                MouseBorderPos borderPos = GetMouseBorderPos(e.X, e.Y);
                SetMouseCursor(borderPos);
            }
        }

        /// <summary>
        /// Handle form mouse leave event.
        /// </summary>
        /// <param name="e">Event args.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);

            // Leaving the form resets the cursor so a resize arrow does not linger outside the
            // window.
            SetMouseCursor(MouseBorderPos.peNone);                  
        }

        /// <summary>
        /// Handle mouse down event.
        /// </summary>
        /// <param name="e">Mouse event info.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Start move/resize mode by getting start point mouse border position.
            if (e.Button == MouseButtons.Left)
            {
                // Get mouse border position.
                MouseBorderPos borderPos = GetMouseBorderPos(e.X, e.Y);

                // Start move mode.
                if (borderPos == MouseBorderPos.peWindowMove)
                {
                    // Move mode is tested first because GetMouseBorderPos returns peWindowMove for
                    // every point off the border, including when resizing is disabled.
                    StartMove();
                    return;
                }

                // Start resize mode.
                if (borderPos != MouseBorderPos.peNone)
                {
                    StartResize(borderPos);
                    return;
                }
            }
            else
            {
                // Cancel current active resize track mode.
                if (ActiveResizeState == MouseBorderPos.peWindowMove)
                {
                    // Any non-left button cancels an active move or resize, so a second button
                    // during a drag ends that drag.
                    EndMove();
                    return;
                }
                else if (ActiveResizeState != MouseBorderPos.peNone)
                {
                    EndResize();
                }
            }
        }

        /// <summary>
        /// Handle mouse up event.
        /// </summary>
        /// <param name="e">Mouse event info.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // End move mode.
            if (ActiveResizeState == MouseBorderPos.peWindowMove)
            {
                EndMove();
                return;
            }
            // End resize mode.
            else if (ActiveResizeState != MouseBorderPos.peNone)
            {
                EndResize();                                               
            }

        }
    }
}
