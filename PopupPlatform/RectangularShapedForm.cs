using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PopupPlatform
{
	//
	// Authoring a 'shaped' window using custom drawing logic by inheriting a ShapedForm class
	//
	[ComVisibleAttribute(true)]
	public class RectangularShapedForm : ShapedForm
	{
		private const int BORDER_WIDTH = 0;
		private const int FRAME_CORNER_RADIUS = 12;

		public RectangularShapedForm() : base()
		{
		}

		/// <summary>
		/// This is the same path DrawFormShape strokes, so the clipping edge and the drawn outline
		/// coincide.
		/// </summary>
		protected override GraphicsPath GetFormClippingRegion()
		{
			//
			// Return region object describing the shape of the window
			//
			if (fFormShape == null)
				return null;
			else
				return fFormShape.Shape;
		}

		/// <summary>
		/// This is called from the base constructor, before this class's constructor body runs, and
		/// again on every resize. Everything is rebuilt from Width and Height alone.
		/// </summary>
		protected override void PrepareFormShape()
		{
			//
			// Prepare the custom window shape making each portion of the region resized-able
			//
			if (fFormShape != null)
				DisposePaths(fFormShape.Shape, fFormShape.TopResizeArea, fFormShape.LeftResizeArea, fFormShape.BottomResizeArea, fFormShape.RightResizeArea,
					fFormShape.TopLeftResizeArea, fFormShape.TopRightResizeArea, fFormShape.BottomLeftResizeArea, fFormShape.BottomRightResizeArea);
			fFormShape = new FormShapeInfo();

			//
			// Get our window dimensions
			//
			int left = 0;
			int top = 0;
			int height = this.Height;
			int width = this.Width;

			// AddArc takes cornerRadius as the width and height of the arc's bounding box.
			// GraphicsPath joins each new segment to the previous one with a straight line, so the
			// outline stays a single figure.
			int cornerRadius = FRAME_CORNER_RADIUS;

			//
			// Use our custom algorithm to build our window shape
			//
			fFormShape.Shape = new GraphicsPath();

			// Building Middle/Top
			int start = left + cornerRadius;
			int end = left + width - cornerRadius;
			// Segments are added clockwise: top, top-right, right, bottom-right, bottom,
			// bottom-left, left, top-left. Keep this order so each segment joins the previous one.
			fFormShape.Shape.AddLine(start, top, end, top);

			// Resize Area Top
			fFormShape.TopResizeArea = new GraphicsPath();
			Rectangle rectTop = new Rectangle(start - cornerRadius, top, end + cornerRadius, 0);
			fFormShape.TopResizeArea.AddRectangle(rectTop);

			//
			// TOP RIGHT
			//

			// Building Top/Right
			start = left + width - cornerRadius;
			// Angles are in degrees measured clockwise from the x axis, so 270 sweeping 90 is the
			// top-right quarter.
			fFormShape.Shape.AddArc(start, top, cornerRadius, cornerRadius, 270, 90);

			// Resize Area Top Right
			fFormShape.TopRightResizeArea = new GraphicsPath();
			fFormShape.TopRightResizeArea.AddArc(start, top, cornerRadius, cornerRadius, 270, 90);

			//
			// RIGHT
			//

			// Build Right
			int startX, startY, endX, endY;
			startX = left + width;
			startY = top + cornerRadius;
			endX = startX;
			endY = top + height - cornerRadius;
			fFormShape.Shape.AddLine(startX, startY, endX, endY);

			// Resize Area Right
			fFormShape.RightResizeArea = new GraphicsPath();
			Rectangle rectRight = new Rectangle(startX, startY - cornerRadius, 0, endY + cornerRadius);
			fFormShape.RightResizeArea.AddRectangle(rectRight);

			//
			// BOTTOM RIGHT
			//

			// Building Bottom/Right
			start = left + width - cornerRadius;
			startY = top + height - cornerRadius;
			fFormShape.Shape.AddArc(start, startY, cornerRadius, cornerRadius, 0, 90);

			// Resize Area Bottom Right
			fFormShape.BottomRightResizeArea = new GraphicsPath();
			fFormShape.BottomRightResizeArea.AddArc(start, startY, cornerRadius, cornerRadius, 0, 90);
	
			//
			// BOTTOM 
			// 

			// Building Bottom
			// Get Bottom / Start
			start = left + width - cornerRadius;
			startY = top + height;
			startX = left + cornerRadius;
			endY = top + height;
			fFormShape.Shape.AddLine(start, startY, startX, startY);

			// Resize Area Bottom
			fFormShape.BottomResizeArea = new GraphicsPath();
			Rectangle rectBottom = new Rectangle(startX - cornerRadius, startY, start + cornerRadius, 0);
			fFormShape.BottomResizeArea.AddRectangle(rectBottom);

			// 
			// BOTTOM LEFT
			// 

			// Build Left/Bottom
			start = top + height - cornerRadius;
			fFormShape.Shape.AddArc(left, start, cornerRadius, cornerRadius, 90, 90);

			// Resize Area Bottom Left
			fFormShape.BottomLeftResizeArea = new GraphicsPath();
			fFormShape.BottomLeftResizeArea.AddArc(left, start, cornerRadius, cornerRadius, 90, 90);

			// 
			// LEFT
			// 

			// Build Left
			startY = top + height - cornerRadius;
			endY = top + cornerRadius;
			fFormShape.Shape.AddLine(left, startY, left, endY);

			// Resize Area Left
			fFormShape.LeftResizeArea = new GraphicsPath();
			Rectangle rectLeft = new Rectangle(left, endY - cornerRadius, 0, startY + cornerRadius);
			fFormShape.LeftResizeArea.AddRectangle(rectLeft);

			// Clipping outline / End
			fFormShape.Shape.AddArc(left, top, cornerRadius, cornerRadius, 180, 90);

			// Resize Area Top Left
			
			fFormShape.TopLeftResizeArea = new GraphicsPath();
			fFormShape.TopLeftResizeArea.AddArc(left, top, cornerRadius, cornerRadius, 180, 90);
			// Joins the top-left arc back to the start of the top edge.
			fFormShape.Shape.CloseFigure();
		}
		
		//
		// Emphasize window edge
		//
		protected override void DrawFormShape(PaintEventArgs e)
		{
			// Null until PrepareFormShape has run.
			if (fFormShape != null && fFormShape.Shape != null)
			{
				//
				// Turn Off Smoothing
				// 
				e.Graphics.SmoothingMode = SmoothingMode.None;
				
				//
				// Just draw a black outline
				//
				using (Pen myPen = new Pen(Color.Black, BORDER_WIDTH))
					e.Graphics.DrawPath(myPen, fFormShape.Shape);
			}
		}

		class FormShapeInfo
		{
			/// <summary>
			/// Paths are in form coordinates and are replaced on every resize.
			/// </summary>
			public GraphicsPath Shape;

			public GraphicsPath TopResizeArea;
			public GraphicsPath LeftResizeArea;
			public GraphicsPath BottomResizeArea;
			public GraphicsPath RightResizeArea;
			public GraphicsPath TopLeftResizeArea;
			public GraphicsPath TopRightResizeArea;
			public GraphicsPath BottomLeftResizeArea;
			public GraphicsPath BottomRightResizeArea;
		}

		private FormShapeInfo fFormShape;
	}
}
