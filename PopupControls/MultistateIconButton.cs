using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using PopupPlatform.Win32;
using System.Drawing.Drawing2D;

namespace PopupControls
{
  /// <summary>
  /// MultistateIconButton class
  /// </summary>	

  public class MultistateIconButton : Button
  {
    /// <summary>
    /// Private message posted to this button's own handle; WndProc turns it into a menu close.
    /// </summary>
    private const int WM_CLOSEMENU = 0x1521; // let's make sure this won't conflict with WM_USER

    public enum BtnState
    {
      Disabled = 0,
      Normal = 1,
      MouseHover = 2,
      Pushed = 3
    }

    public delegate void NotifyEvent(object sender);
    public event NotifyEvent BeforeMenuOpen;
    public event NotifyEvent AfterMenuOpen;

    // Sets the style of our control with a few simple API calls
    public MultistateIconButton()
      : base()
    {
      // Changes how the button is drawn internally
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      // Opaque with an empty OnPaintBackground means only the base button paint and the image are
      // drawn, and nothing erases the background first.
      SetStyle(ControlStyles.Opaque, true);
      SetStyle(ControlStyles.ResizeRedraw, true);

      BackColor = Color.Transparent;
    }

    [
      Category("Appearance"),
      RefreshProperties(RefreshProperties.Repaint),
      Browsable(true),
      Description("Stretch the image to the size of the button")]
    public bool StretchImage
    {
      get { return fStretchImage; }
      set { fStretchImage = value; }
    }

    [
      Category("Appearance"),
      RefreshProperties(RefreshProperties.Repaint),
      Browsable(true),
      Description("Image to be displayed while the button is disabled")]
    public System.Drawing.Image ButtonImage
    {
      get { return fButtonImage; }
      set
      {
        // A grey copy of the old image is made again from the new one.
        if (fImageDisabled != null && fImageDisabled == fGreyImage)
          fImageDisabled = null;
        fButtonImage = value;
      }
    }

    [
      Category("Appearance"),
      RefreshProperties(RefreshProperties.Repaint),
      Browsable(true),
      Description("Image to be displayed while the button is disabled")]
    public System.Drawing.Image ImageDisabled
    {
      get { return fImageDisabled; }
      set { fImageDisabled = value; }
    }

    [
      Category("Appearance"),
      RefreshProperties(RefreshProperties.Repaint),
      Browsable(true),
      Description("Image to be displayed while the button is pressed")]
    public System.Drawing.Image ImagePressed
    {
      get { return fImagePressed; }
      set { fImagePressed = value; }
    }
    

    [
      Category("Appearance"),
      RefreshProperties(RefreshProperties.Repaint),
      Browsable(true),
      Description("Image to be displayed while the mouse hovers over the button")]
    public System.Drawing.Image ImageMouseHover
    {
      get { return fImageMouseHover; }
      set { fImageMouseHover = value; }
    }
    


    /// <summary>
    /// Return button state taking into consideration whether or not 
    /// the button has been enabled or disabled!
    /// </summary>
    public BtnState ButtonState
    {
      get { return fBtnState; }
    }

    public ContextMenuStrip DropDownMenu
    {
      get { return fDropDownMenu; }
      set
      {
        // Detach from the old menu first so it cannot keep changing this button's state after
        // being replaced.
        if (fDropDownMenu != null)
        {
          fDropDownMenu.Closed -= new ToolStripDropDownClosedEventHandler(DropDownMenu_Closed);
          fDropDownMenu.Closing -= new ToolStripDropDownClosingEventHandler(DropDownMenu_Closing);
          fDropDownMenu.Opened -= new EventHandler(DropDownMenu_Opened);
        }

        fDropDownMenu = value;

        if (fDropDownMenu != null)
        {
          fDropDownMenu.Closed += new ToolStripDropDownClosedEventHandler(DropDownMenu_Closed);
          fDropDownMenu.Closing += new ToolStripDropDownClosingEventHandler(DropDownMenu_Closing);
          fDropDownMenu.Opened += new EventHandler(DropDownMenu_Opened);
        }
      }
    }

    
    private void paint_Image(PaintEventArgs e)
    {
      if (e == null)
        return;

      if (e.Graphics == null)
        return;

      Image image = GetCurrentImage(fBtnState);
      if (image != null)
      {
        // Draw the image
        Graphics ptGraphics = e.Graphics;
        Rectangle dest = GetImageDestinationRect();
        ptGraphics.DrawImage(image, dest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
      }
    }

    private Image GetCurrentImage(BtnState btnState)
    {
      Image image = ButtonImage;

      switch (btnState)
      {
        case (BtnState.MouseHover):
          if (ImageMouseHover != null)
          {
            // Use this to display the Mouseover picture - by default this sample doesnt set this!!
            image = ImageMouseHover;
          }
          break;

        case (BtnState.Pushed):
          if (ImagePressed != null)
          {
            // Use this to display the Pressed picture - by default this sample doesnt set this!!
            image = ImagePressed;
          }
          break;

        // Without a disabled image, a grey copy of ButtonImage is built and stored, but this call
        // still returns the colour image; the grey one is used from the next paint on.
        case (BtnState.Disabled):
          if (ImageDisabled != null)
          {
            image = ImageDisabled;
          }
          else if (image != null)
          {
            // monochrome the image
            using (Bitmap copy = new Bitmap(image))
              ImageDisabled = fGreyImage = ConvertToGrayscale(copy);
          }
          break;
      }
      return image;
    }

    /// <summary>
    /// With no image for the current state the rectangle is empty, and paint_Image then draws
    /// nothing.
    /// </summary>
    Rectangle GetImageDestinationRect()
    {
      Rectangle rect = new Rectangle(0, 0, 0, 0);
      Image b = GetCurrentImage(fBtnState);

      if (b != null)
      {
        if (StretchImage)
        {
          rect.Width = this.Width;
          rect.Height = this.Height;
        }
        else
        {
          rect.Width = b.Width;
          rect.Height = b.Height;
          Rectangle rcControl = new Rectangle(0, 0, this.Width, this.Height);
          // Non-stretched images keep their own size and are placed inside the control by
          // ImageAlign.
          rect.Location = this.Calculate_LeftEdgeTopEdge(this.ImageAlign, rcControl, b.Width, b.Height);
        }
      }

      return rect;
    }

    private Bitmap ConvertToGrayscale(Bitmap source)
    {
      // Reads and writes pixel by pixel, so cost grows with image area.
      Bitmap bm = new Bitmap(source.Width, source.Height);

      for (int y = 0; y < bm.Height; y++)
      {
        for (int x = 0; x < bm.Width; x++)
        {
          Color c = source.GetPixel(x, y);
          // Weighted sum of the channels; for example R=200, G=100, B=50 gives 60 + 59 + 5.5 = 124
          // after truncation. Alpha is dropped, so the result is fully opaque.
          int luma = (int)(c.R * .3 + c.G * .59 + c.B * .11);
          bm.SetPixel(x, y, Color.FromArgb(luma, luma, luma));
        }
      }

      return bm;
    }

    /// <summary>
    /// Returns leftX and TopY relavtive to Rect - based on the alignment requested
    /// assumes that the nWidth &lt;= rect.width and nHeight &lt;= rect.Height
    /// </summary>
    /// <param name="Alignment"></param>
    /// <returns></returns>
    private Point Calculate_LeftEdgeTopEdge(ContentAlignment Alignment, Rectangle rect, int nWidth, int nHeight)
    {
      Point pt = new Point(0, 0);
      switch (Alignment)
      {
        case (ContentAlignment.BottomCenter):
          {
            // Integer division: a 50 px space with a 31 px image gives X = 9, putting the odd
            // pixel on the right.
            pt.X = (rect.Width - nWidth) / 2;
            pt.Y = rect.Height - nHeight;
          }
          break;
        case (ContentAlignment.BottomLeft):
          {
            pt.X = 0;
            pt.Y = rect.Height - nHeight;
          }

          break;

        case (ContentAlignment.BottomRight):
          {
            pt.X = rect.Width - nWidth;
            pt.Y = rect.Height - nHeight;

          }
          break;

        case (ContentAlignment.MiddleCenter):
          {
            pt.X = (rect.Width - nWidth) / 2;
            pt.Y = (rect.Height - nHeight) / 2;

          }
          break;
        case (ContentAlignment.MiddleLeft):
          {
            pt.X = 0;
            pt.Y = (rect.Height - nHeight) / 2;
          }
          break;

        case (ContentAlignment.MiddleRight):
          {
            pt.X = rect.Width - nWidth;
            pt.Y = (rect.Height - nHeight) / 2;

          }
          break;

        case (ContentAlignment.TopCenter):
          {
            pt.X = (rect.Width - nWidth) / 2;
            pt.Y = 0;

          }
          break;

        case (ContentAlignment.TopLeft):
          {
            pt.X = 0;
            pt.Y = 0;
          }
          break;

        case (ContentAlignment.TopRight):
          {
            pt.X = rect.Width - nWidth;
            pt.Y = 0;
          }
          break;
      }
      // Offsets are relative to rect; callers here pass a rect at the origin, so these additions
      // are zero.
      pt.X += rect.Left;
      pt.Y += rect.Top;

      return pt;
    }

    private void SetEnabledDisabledState()
    {
      if (this.Enabled)
      {
        // Keeps the pushed look while the menu is open even when enabled state is recomputed.
        fBtnState = fMenuOpen ? BtnState.Pushed : BtnState.Normal;
      }
      else
      {
        fBtnState = BtnState.Disabled;
      }
      Invalidate();
    }
    private void DropDownMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
    {
      if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked)
      {
        // A click in the application would close the menu synchronously; it is cancelled here and
        // the close is redone through the posted message once this handler has returned.
        e.Cancel = true;

        // we need to close the DropDownMenu async so we close it after we return
        // from this check, otherwise we see a flickering issue.
        WindowsAPI.PostMessage(this.Handle, WM_CLOSEMENU, 0, 0);
      }
    }

    private void DropDownMenu_Opened(object sender, EventArgs e)
    {
      fMenuOpen = true;
      fBtnState = BtnState.Pushed;
      Invalidate();
    }

    private void DropDownMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      fMenuOpen = false;
      fBtnState = BtnState.Normal;
      Invalidate();
    }

    protected override void WndProc(ref Message m)
    {
      // Swallows the posted message so the base button never sees it; with no menu attached it
      // falls through to normal handling.
      if (m.Msg == WM_CLOSEMENU && fDropDownMenu != null)
      {
        fDropDownMenu.Close();
        return;
      }

      base.WndProc(ref m);
    }

    protected void OpenDropDownMenu()
    {
      if (fDropDownMenu != null)
      {
        // Guards against reopening while already shown; fMenuOpen is set only by the Opened
        // handler, so a second call before Opened fires still shows the menu.
        if (!fMenuOpen)
        {
          int menuCornerX = 0;
          if (fDropDownMenu.RightToLeft == RightToLeft.Yes)
          {
            // we shift the menu X coordinate to be right aligned on X instead of left aligned
            menuCornerX = (this.Width - fDropDownMenu.Width);
          }
          // Places the menu just below the button, in the button's client coordinates.
          Point pt = new Point(menuCornerX, this.Height);
          if (BeforeMenuOpen != null)
            BeforeMenuOpen(this);

          fDropDownMenu.Show(this, pt);

          if (AfterMenuOpen != null)
            AfterMenuOpen(this);
        }
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // The base button is painted first and the state image is drawn over it.
      base.OnPaint(e);
      paint_Image(e);
    }

    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      // we override the painting of the background here to make the background
      // appear as part of the button (the context menu enclosure will do this)
    }

    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        // Adds WS_EX_TRANSPARENT so windows beneath are painted first and show through where
        // nothing is drawn.
        cp.ExStyle = cp.ExStyle | 0x20;//	WS_EX_TRANSPARENT
        return cp;
      }
    }

    protected override void OnClick(EventArgs e)
    {
      //Check to see if Control at this point can be pushed
      SetEnabledDisabledState();
      // The menu is opened after Click handlers run; OnMouseDown may already have opened it, and
      // then the fMenuOpen guard skips this call.
      base.OnClick(e);
      OpenDropDownMenu();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        // Shows pushed immediately on press; the Opened handler confirms it once the menu is up.
        fBtnState = BtnState.Pushed;
        Invalidate();
        OpenDropDownMenu();
      }
      base.OnMouseDown(e);
    }
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      if (e.KeyChar == ' ')
      {
        fBtnState = BtnState.Pushed;
        Invalidate();
        OpenDropDownMenu();
      }
      base.OnKeyPress(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      // The base raises Click only while the button still holds the mouse capture.
      base.OnMouseUp(e);
      if (e.Button == MouseButtons.Left)
      {
        // Release the mouse if we have it
        Capture = false;
        Invalidate();
      }
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      SetEnabledDisabledState();
      base.OnEnabledChanged(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      // While the menu is open the button keeps its pushed image even as the mouse leaves or
      // hovers.
      if ((this.Enabled) && (!fMenuOpen))
      {
        fBtnState = BtnState.Normal;
      }
      Invalidate();
      base.OnMouseLeave(e);
    }
    protected override void OnMouseHover(EventArgs e)
    {
      if ((this.Enabled) && (!fMenuOpen))
      {
        fBtnState = BtnState.MouseHover;
      }
      Invalidate();
      base.OnMouseHover(e);
    }

    // Members
    Image fImagePressed;
    Image fImageMouseHover;
    Image fImageDisabled;
    // The grey copy of ButtonImage made for ImageDisabled, if any.
    Image fGreyImage;
    Image fButtonImage;
    bool fStretchImage;
    BtnState fBtnState = BtnState.Normal;
    ContextMenuStrip fDropDownMenu;
    bool fMenuOpen;

  }

}
