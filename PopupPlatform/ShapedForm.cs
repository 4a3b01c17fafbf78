using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PopupPlatform
{
	//
	// Abstract class which can be used as a base class for creating client windows with non-rectangular shapes
	//
	[ComVisibleAttribute(true)]
	public abstract class ShapedForm : Form
	{
		//
		// Constructor of a shaped window
		//
		public ShapedForm() : base()
		{
			//
			// Force client window classes to intialize shaped form properties
			//
			PrepareFormShape();
		}

		//
		// Each client window is requested to override this function which must return a region object describing the window
		//
		protected abstract GraphicsPath GetFormClippingRegion();

		//
		// Clip the current window using the custom form region
		//
		private void SetFormClippingRegion()
		{
			//
			// Get client window window GraphicsPath object
			//
			GraphicsPath FormGraphicsPath = GetFormClippingRegion();

			//
			// Clip the current window
			//
			this.Region = new Region(FormGraphicsPath);
		}

		//
		// Free the paths of a shape that a new one replaces; the window region holds its own copy
		//
		protected static void DisposePaths(params GraphicsPath[] paths)
		{
			foreach (GraphicsPath path in paths)
			{
				if (path != null)
					path.Dispose();
			}
		}

		//
		// Different states to be used in resizing a window on a particular edge or corner
		//
		protected enum MouseBorderPos
		{
			peNone,
			peWindowMove,
			peResizeTop,
			peResizeBottom,
			peResizeLeft,
			peResizeRight,
			peResizeTopLeft,
			peResizeTopRight,
			peResizeBottomLeft,
			peResizeBottomRight
		}

		//
		// Update the window state information and then update the window appearance
		//
		private void SetWindowState(MouseBorderPos MousePos)
		{
			//
			// Set the current window state and mouse
			//
			fMousePosState = MousePos;
			// Unlike StartResize and StartMove, which set the state directly, this also updates
			// the cursor to match the new state.
			SetMouseCursor(MousePos);
		}

		//
		// Globals used in resizing
		//
		protected MouseBorderPos ActiveResizeState
		{
			get
			{
				return fMousePosState;
			}
		}

		//
		// Global state variables
		//
		private int fMouseDownX;
		/// <summary>
		/// Together with fMouseDownX, this is the pointer position in screen coordinates when the
		/// drag started.
		/// </summary>
		private int fMouseDownY;

		/// <summary>
		/// Snapshot taken when the drag starts. Each mouse move is computed from this snapshot, so
		/// the result does not depend on how many move events arrive.
		/// </summary>
		private Size fOrigSize;
		private Point fOrigLocation;

		private MouseBorderPos fMousePosState;

		private bool fEnableResize = true;
		public bool EnableResize
		{
			get { return fEnableResize; }
			set { fEnableResize = value; }
		}
		
		//
		// Resizes a shaped window
		//
		private bool ResizeForm(int deltaHeight, int deltaWidth, bool MoveTop, bool MoveLeft)
		{
			// When both deltas are zero nothing changes, and returning false makes the caller skip
			// the Refresh.
			if ((deltaWidth != 0) || (deltaHeight != 0))	// Should Relocate/Resize Form
			{
				// Calculate new width & height
				int newWidth = fOrigSize.Width + deltaWidth;
				int newHeight = fOrigSize.Height + deltaHeight;

				// Should Resize the Window?
				bool bWidthResizeOk = (MinimumSize.Width == 0 || newWidth > MinimumSize.Width) && 
									  (MaximumSize.Width == 0 || newWidth < MaximumSize.Width);
				bool bHeightResizeOk = (MinimumSize.Height == 0 || newHeight > MinimumSize.Height) && 
									   (MaximumSize.Height == 0 || newHeight < MaximumSize.Height);
				
				// A zero MinimumSize or MaximumSize component counts as no limit. Otherwise the
				// new size must lie strictly between the limits, so with a minimum width of 200 a
				// new width of 200 fails. The size is applied when either axis passes.
				if (bWidthResizeOk || bHeightResizeOk)	// Resize window
				{
					// Resize the window
					Size = new Size(newWidth, newHeight);

					// Relocate Window
					if (MoveLeft && MoveTop)
					{
						// The opposite edge stays put because the location shifts against the size
						// change. Dragging the left edge 30 px left gives deltaWidth 30, so X
						// becomes the original X minus 30. Only an axis that passed its limits is
						// shifted.
						Point newPosition = fOrigLocation;
						if (bWidthResizeOk) newPosition.X += - deltaWidth;
						if (bHeightResizeOk) newPosition.Y += - deltaHeight;
						
						Location = newPosition;
					}
					else if (MoveLeft && bWidthResizeOk)	// Resize from Left Side
					{
						Point newPosition = fOrigLocation;
						newPosition.X += - deltaWidth;
						
						Location = newPosition;
					}
					else if (MoveTop && bHeightResizeOk)	// Resize from Top
					{
						Point newPosition = fOrigLocation;
						newPosition.Y += - deltaHeight;
						
						Location = newPosition;
					}

					return true;	// moved/resied window
				}
			}
			
			return false;	// No change in window
		}

		private bool fLoaded = false;

		protected override void OnLoad(EventArgs e)
		{
			//
			// Call base class. Windows raises Load once; Mono raises it again each time the
			// window is recreated (as a ShowInTaskbar change does), so only the first is passed on.
			//
			if (!fLoaded)
			{
				fLoaded = true;
				base.OnLoad(e);
			}

			//
			// Shaped forms should always be FormBorderStyle.None
			//
			this.FormBorderStyle = FormBorderStyle.None;

			//
			// Clip the window using the region provided
			//
			SetFormClippingRegion();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);	// Call base class

			// The shape is built from Width and Height, so it must be rebuilt before the region is
			// reset. Otherwise the outline from the old size would clip the new one.
			PrepareFormShape();		// Initialize form shape according to the new window size

			SetFormClippingRegion();	// Clip the window using the new shape
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paints first so the outline drawn next ends up on top.
			base.OnPaint(e);	// First call base class

			DrawFormShape(e);	// Then, use derived class to paint a client area
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);	// Call base class

			//
			// Called while moving an window
			//
			if (fMousePosState == MouseBorderPos.peWindowMove)
			{
				//
				// New window location
				//
				int deltaX = Control.MousePosition.X - fMouseDownX;
				// Screen coordinates are used because e.X and e.Y are relative to the window that
				// is itself moving.
				int deltaY = Control.MousePosition.Y - fMouseDownY;
				Point NewLocation = new Point(fOrigLocation.X + deltaX, fOrigLocation.Y + deltaY);

				//
				// Set the window to the new location
				//
				this.Location = NewLocation;
			}
			else
			{
				//
				// Called while resizing a window, or with peNone to set the cursor for the border
				// under it
				//
				int deltaX = Control.MousePosition.X - fMouseDownX;
				int deltaY = Control.MousePosition.Y - fMouseDownY;

				int resizeByDeltaHeight, resizeByDeltaWidth;
				resizeByDeltaHeight = resizeByDeltaWidth = 0;

				bool MoveTop = false;
				bool MoveLeft = false;
				
				// For the top and left edges, dragging outward is a negative screen delta that
				// must grow the form. Those deltas are negated, and the location has to move as
				// well.
				switch(fMousePosState)
				{
				case MouseBorderPos.peResizeTop:
					resizeByDeltaHeight = - deltaY;
					MoveTop = true;
					break;
				case MouseBorderPos.peResizeBottom:
					resizeByDeltaHeight = deltaY;
					break;
				case MouseBorderPos.peResizeLeft:
					resizeByDeltaWidth = - deltaX;
					MoveLeft = true;
					break;
				case MouseBorderPos.peResizeRight:
					resizeByDeltaWidth = deltaX;
					break;
				case MouseBorderPos.peResizeTopLeft:
					resizeByDeltaHeight = - deltaY;
					resizeByDeltaWidth = - deltaX;
					MoveTop = MoveLeft = true;
					break;
				case MouseBorderPos.peResizeTopRight:
					resizeByDeltaHeight = - deltaY;
					resizeByDeltaWidth = deltaX;
					MoveTop = true;
					break;
				case MouseBorderPos.peResizeBottomLeft:
					resizeByDeltaHeight = deltaY;
					resizeByDeltaWidth = - deltaX;
					MoveLeft = true;
					break;
				case MouseBorderPos.peResizeBottomRight:
					resizeByDeltaHeight = deltaY;
					resizeByDeltaWidth = deltaX;
					break;
				default:
					//
					// Since the window was not resizing determine which border of the window the cursor is in order to change its icon
					//
					MouseBorderPos mousePos;
					mousePos = GetMouseBorderPos(e.X, e.Y);
					SetMouseCursor(mousePos);
					break;
				}

				// Refresh repaints at once, so the outline follows the drag instead of waiting for
				// a queued paint.
				bool bResized = ResizeForm(resizeByDeltaHeight, resizeByDeltaWidth, MoveTop, MoveLeft);
				if (bResized)
				{
					if ((resizeByDeltaHeight != 0) || (resizeByDeltaWidth != 0))
						this.Refresh();
				}
			}
		}

		//
		// Start resizing, removing transparency for the time of resizing
		//
		protected virtual void StartResize(MouseBorderPos direction)
		{
			//
			// Disable resizing if it is currently not enabled
			//
			if (fEnableResize == false)
				return;
			//
			// Update state info if window is resizing
			//
			if (direction != MouseBorderPos.peNone && direction != MouseBorderPos.peWindowMove)
			{
				// These are captured only for real resize directions. Passing peNone or
				// peWindowMove just clears the state.
				fMouseDownX = System.Windows.Forms.Control.MousePosition.X;
				fMouseDownY = System.Windows.Forms.Control.MousePosition.Y;
				fOrigSize = Size;
				fOrigLocation = Location;

				// The current opacity is saved here, and EndResize restores it.
				DisableTransparency();

				fMousePosState = direction;
			}
			else
			{
				//
				// Return window resizing state
				//
				fMousePosState = MouseBorderPos.peNone;
			}
		}

		//
		// End resizing, reinstate transparency
		//
		protected virtual void EndResize()
		{
			// Opacity is restored only after an actual resize, and only when it differs from the
			// saved value.
			if (fMousePosState != MouseBorderPos.peNone && fMousePosState != MouseBorderPos.peWindowMove && Opacity != fPrevOpacityVal)
			{
				EnableTransparency();
			}

			SetWindowState(MouseBorderPos.peNone);
		}

		//
		// Start moving a form
		//
		protected virtual void StartMove()
		{
			// This does not check EnableResize, so the form can still be moved when resizing is
			// disabled.
			fMouseDownX = System.Windows.Forms.Control.MousePosition.X;
			fMouseDownY = System.Windows.Forms.Control.MousePosition.Y;
			fOrigLocation = Location;

			fMousePosState = MouseBorderPos.peWindowMove;
		}

		//
		// End moving a form
		//
		protected virtual void EndMove()
		{
			SetWindowState(MouseBorderPos.peNone);
		}

		//
		// Select an appropriate cursor shape for the mouse pointer (cursor) based on the area where it currently resides
		//
		protected virtual void SetMouseCursor(MouseBorderPos BorderPos)
		{
			// With resizing disabled, every position gets the default cursor.
			if(fEnableResize == false)
			{
				this.Cursor = Cursors.Default;
				return;
			}
			switch(BorderPos)
			{
			case MouseBorderPos.peResizeTop:
			case MouseBorderPos.peResizeBottom:
				this.Cursor = Cursors.SizeNS;
				break;
			case MouseBorderPos.peResizeLeft:
			case MouseBorderPos.peResizeRight:
				this.Cursor = Cursors.SizeWE;
				break;
			case MouseBorderPos.peResizeTopLeft:
			case MouseBorderPos.peResizeBottomRight:
				this.Cursor = Cursors.SizeNWSE;
				break;
			case MouseBorderPos.peResizeTopRight:
			case MouseBorderPos.peResizeBottomLeft:
				this.Cursor = Cursors.SizeNESW;
				break;
			default:
				this.Cursor = Cursors.Default;
				break;
			}
		}

		//
		// Restore the opacity the form had before resizing started
		//
		protected void EnableTransparency()
		{
			Opacity = fPrevOpacityVal;
		}

		//
		// Make this form 'solid' while drag resizing, remembering its previous opacity
		//
		protected void DisableTransparency()
		{
			fPrevOpacityVal = Opacity;
			Opacity = 100d;
		}

		/// <summary>
		/// Initial value that EndResize compares against until the first resize saves a real one.
		/// </summary>
		private double fPrevOpacityVal = 100d;

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// CreateParams is read when the window handle is created, so these styles take
				// effect only then.
				cp.ClassStyle |= 0x00020000;	// Turn ON CS_DROPSHADOW
				// Add a min-maximize box & System menu
				cp.Style |= 0x00020000 | 0x00080000;	// WS_MINIMIZEBOX and WS_SYSMENU
				// The minimize box and system menu are turned on and the maximize box is kept off.
				cp.Style &= ~(0x00010000);				// Trun OFF WS_MAXIMIZEBOX

				return cp;
			}
		}

		// The rest of routines in this class should be overriden by the derived classes

		//
		//
		//	DERIVED CLASSES SHOULD OVERRIDE WHATEVER BELOW THIS LINE
		//
		//

		//
		// Provide the derived class dimensions of the window, giving it a chance to customize it's shape
		//
		protected virtual void PrepareFormShape()
		{
		}

		//
		// The Derived class clients draw their custom window shape inside e.Graphics.DrawPath
		//
		protected virtual void DrawFormShape(PaintEventArgs e)
		{
		}

		//
		// Determine whether the mouse pointer (cursor) is in the window edge/corner resizing region
		//
		protected virtual MouseBorderPos GetMouseBorderPos(int X, int Y)
		{
			// Without an override every point reports peNone, so no resize cursor ever appears.
			return MouseBorderPos.peNone;
		}
	}
}
