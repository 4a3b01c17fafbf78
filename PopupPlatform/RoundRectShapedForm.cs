#region Using directives

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

#endregion

namespace PopupPlatform
{
    /// <summary>
    /// Round rectangle shaped form class.
    /// </summary>
    public class RoundRectShapedForm : AutoResizeShapedForm
    {
        #region Private types.
                
        // Form shape info.       
        private class FormShapeInfo 
        {
            // Form shape region.
            public GraphicsPath Shape;
            // Top resize area of form border.
            public GraphicsPath TopResizeArea;
            // Left resize area of form border.
            public GraphicsPath LeftResizeArea;
            // Bottom resize area of form border.
            public GraphicsPath BottomResizeArea;
            // Right resize area of form border.
            public GraphicsPath RightResizeArea;
            // Top left resize area of form border.
            public GraphicsPath TopLeftResizeArea;
            // Top right resize area of form border.
            public GraphicsPath TopRightResizeArea;
            // Bottom left resize area of form border.
            public GraphicsPath BottomLeftResizeArea;
            // Bottom right resize area of form border.
            public GraphicsPath BottomRightResizeArea;
        }

        #endregion
       
        #region Private constants.

        // Form border width.
        private const int BORDER_WIDTH = 2;
        
        // Form frame shape round corner radius.
        private const int FRAME_CORNER_RADIUS = 35;

        #endregion

        #region Private fields.

        // Form shape info.
        private FormShapeInfo fFormShape;

        #endregion

        #region Protected methods.

        /// <summary>
        /// Prepare form shape resource.
        /// </summary>
        protected override void PrepareFormShape()
        {
            // The shape is rebuilt from scratch each time, so all paths here describe the current
            // Width and Height only.
            if (fFormShape != null)
                DisposePaths(fFormShape.Shape, fFormShape.TopResizeArea, fFormShape.LeftResizeArea, fFormShape.BottomResizeArea, fFormShape.RightResizeArea,
                    fFormShape.TopLeftResizeArea, fFormShape.TopRightResizeArea, fFormShape.BottomLeftResizeArea, fFormShape.BottomRightResizeArea);
            fFormShape = new FormShapeInfo();

            // Form left offset.
            int offsetX = 0;
            // Form top offset.
            int offsetY = 0;
            // Form height.
            int clientHeight = Height;
            // Form width.
            int clientWidth = Width;
            // Round corner radius.
            int cornerRadius = FRAME_CORNER_RADIUS;

            // The outline is built clockwise from the top edge; each AddArc joins the previous
            // line's end, so the order of lines and arcs must stay as it is.
            fFormShape.Shape = new GraphicsPath();

            // Calculate round rectangle region for the form.
            int x;
            int y;
            int x2;
            int y2;
            Rectangle recArea;

            x = offsetX + cornerRadius;
            y = offsetY;
            // The straight top edge stops one radius short of each side, e.g. width 300 and radius
            // 35 give a line from 35 to 265.
            x2 = offsetX + clientWidth - cornerRadius;
            fFormShape.Shape.AddLine(x, y, x2, y);

            fFormShape.TopResizeArea = new GraphicsPath();
            // This rectangle's width is x2 + radius, which equals the full form width when offsetX
            // is 0 (265 + 35 = 300); it is a band BORDER_WIDTH pixels high along the top.
            recArea = new Rectangle(x - cornerRadius, y, x2 + cornerRadius, BORDER_WIDTH);
            fFormShape.TopResizeArea.AddRectangle(recArea);

            // Top right corner.
            x = offsetX + clientWidth - cornerRadius;
            // AddArc takes a bounding box of radius by radius, so the visible curve spans half the
            // radius in each direction; 270 to 360 degrees is the top right quarter.
            fFormShape.Shape.AddArc(x, y, cornerRadius, cornerRadius, 270, 90);

            fFormShape.TopRightResizeArea = new GraphicsPath();
            // Each corner resize area is the same open arc as the outline; IsVisible on it tests
            // the region that arc encloses.
            fFormShape.TopRightResizeArea.AddArc(x, y, cornerRadius, cornerRadius, 270, 90);
                   
            x = offsetX + clientWidth;
            y = offsetY + cornerRadius;
            x2 = x;
            y2 = offsetY + clientHeight - cornerRadius;
            fFormShape.Shape.AddLine(x, y, x2, y2);

            fFormShape.RightResizeArea = new GraphicsPath();
            // The band starts at the top of the form and has height y2 + radius, the full height
            // when offsetY is 0, and lies just inside the right edge.
            recArea = new Rectangle(x - BORDER_WIDTH, y - cornerRadius, BORDER_WIDTH, y2 + cornerRadius);
            fFormShape.RightResizeArea.AddRectangle(recArea);

            // Bottom right corner.
            x = offsetX + clientWidth - cornerRadius;
            y = offsetY + clientHeight - cornerRadius;
            // Sweeping 0 to 90 degrees draws the bottom right corner, continuing clockwise from
            // the right edge.
            fFormShape.Shape.AddArc(x, y, cornerRadius, cornerRadius, 0, 90);

            fFormShape.BottomRightResizeArea = new GraphicsPath();
            fFormShape.BottomRightResizeArea.AddArc(x, y, cornerRadius, cornerRadius, 0, 90);

            x = offsetX + clientWidth - cornerRadius;
            y = offsetY + clientHeight;
            x2 = offsetX + cornerRadius;
            y2 = y;
            // The bottom edge runs right to left to keep the figure clockwise.
            fFormShape.Shape.AddLine(x, y, x2, y);

            fFormShape.BottomResizeArea = new GraphicsPath();
            // The band runs from the left of the form across the full width, BORDER_WIDTH pixels
            // high just inside the bottom edge.
            recArea = new Rectangle(x2 - cornerRadius, y - BORDER_WIDTH, x + cornerRadius, BORDER_WIDTH);
            fFormShape.BottomResizeArea.AddRectangle(recArea);
                    
            // Bottom left corner.
            y = offsetY + clientHeight - cornerRadius;
            fFormShape.Shape.AddArc(offsetX, y, cornerRadius, cornerRadius, 90, 90);

            fFormShape.BottomLeftResizeArea = new GraphicsPath();
            fFormShape.BottomLeftResizeArea.AddArc(offsetX, y, cornerRadius, cornerRadius, 90, 90);

            x = offsetX;
            y = offsetY + clientHeight - cornerRadius;
            x2 = x;
            y2 = offsetY + cornerRadius;
            fFormShape.Shape.AddLine(x, y, x2, y2);

            fFormShape.LeftResizeArea = new GraphicsPath();
            // The left band runs from the top of the form over the full height, BORDER_WIDTH
            // pixels wide.
            recArea = new Rectangle(x, y2 - cornerRadius, BORDER_WIDTH, y + cornerRadius);
            fFormShape.LeftResizeArea.AddRectangle(recArea);

            // Top left corner.
            fFormShape.Shape.AddArc(offsetX, offsetY, cornerRadius, cornerRadius, 180, 90);

            fFormShape.TopLeftResizeArea = new GraphicsPath();
            fFormShape.TopLeftResizeArea.AddArc(offsetX, offsetY, cornerRadius, cornerRadius, 180, 90);
                      
            // Closing the figure joins the top left arc back to the start of the top edge.
            fFormShape.Shape.CloseFigure();            
        }

        /// <summary>
        /// Draw form frame shape.
        /// </summary>
        /// <param name="e">Paint event info.</param>
        protected override void DrawFormShape(PaintEventArgs e)
        {                        
            // Painting can happen before the shape is prepared, so nothing is drawn until the path
            // exists.
            if (fFormShape != null && fFormShape.Shape != null)
            {
                // Black form border pen.
                using (Pen borderPen = new Pen(Color.Black, BORDER_WIDTH))
                {
                    // Draw form border.
                    e.Graphics.SmoothingMode = SmoothingMode.None;
                    e.Graphics.DrawPath(borderPen, fFormShape.Shape);
                }
            }
           
        }

        /// <summary>
        /// Return resize area where the point in.
        /// </summary>
        /// <param name="X">X point in the form.</param>
        /// <param name="Y">Y point in the form.</param>
        protected override MouseBorderPos GetMouseBorderPos(int X, int Y)
        {
            // With resizing disabled every point counts as a move point, so dragging anywhere
            // moves the window.
            if (EnableResize)
            {
                // Left border of form frame.
                if (fFormShape.LeftResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeLeft;
                }
                // Right border of form frame.
                if (fFormShape.RightResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeRight;
                }
                // Top border of form frame.
                if (fFormShape.TopResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeTop;
                }
                // Bottom border of form frame.
                if (fFormShape.BottomResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeBottom;
                }
                // Top right border of form frame.
                if (fFormShape.TopRightResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeTopRight;
                }
                // Bottom right border of form frame.
                if (fFormShape.BottomRightResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeBottomRight;
                }
                // Bottom left border of form frame.
                if (fFormShape.BottomLeftResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeBottomLeft;
                }
                // Top left border of form frame.
                if (fFormShape.TopLeftResizeArea.IsVisible(X, Y))
                {
                    return MouseBorderPos.peResizeTopLeft;
                }
            }

            // Any point not inside a resize area, including interior points, starts a window move.
            return MouseBorderPos.peWindowMove;                                  
        }

        /// <summary>
        /// Get form shape region to clipping the form.
        /// </summary>
        protected override GraphicsPath GetFormClippingRegion()
        {
            // Without a prepared shape no clipping region is supplied.
            if (fFormShape != null)
            {
                return fFormShape.Shape;
            }

            return null;
        }

        #endregion
       
    }
}
