/*
 * Shows a bitmap in a pannable, zoomable picture box and lets the user draw, edit or move a bezier
 * roto curve over it. Every position passes through one mapping: image pixels are scaled by zoom
 * and pixel aspect ratio, then shifted by the image offset inside a gray area three frames wide
 * and tall, and by the pan offset. The mouse handlers hit-test the RotoMask and save a grab offset
 * on press, move points or pan while the mouse moves, and show context menus or ask for a
 * recalculation on release. The mouse handlers set hover, selection and modifier-key state, and
 * the paint handler reads it to pick the cursor and the drawing of points, handles and segments.
 * Zoom changes and arrow keys are only reported through events; the host decides what to do with
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalvaVik
{
  /// <summary>
  /// General preview user control. Display bitmap with pan/zoom, roto-curve drawing.
  /// </summary>
  public class PreviewUserControl : UserControl
  {
    #region fields

    /// <summary>
    /// The gray background is this many frames wide and tall, and the image sits one frame in from
    /// its top-left corner, so the image is centered in it.
    /// </summary>
    private const int previewAreaFactor = 3; // preview background area size factor (relative to image width/height);
    private PreviewUserModes userMode; // say if the user can draw or edit curve or not.
    private RotoMask currentRotoMask; // current roto mask being displayed
    /// <summary>
    /// Picture-box pixel position of the gray area's top-left corner; panning and zooming change
    /// this value.
    /// </summary>
    private int previewOffsetX; // X axe preview offset
    private int previewOffsetY; // Y axe preview offset
    private float pixelAspectRatio = 1f;
    private int frameWidth; // image width
    private int frameHeight; // image height
    private float zoomFactor = 1f; // current zoom factor
    private bool zoomCenter; // center on zoom factor update
    private Bitmap previewBitmap; // picture box bitmap
    /// <summary>
    /// Image position inside the gray area, in image pixels. The PreviewBitmap setter sets it to
    /// the frame size, which places the image one frame in from the area's corner.
    /// </summary>
    private int imageOffsetX; // X axe offset for image
    private int imageOffsetY; // Y axe offset for image
    /// <summary>
    /// Set on mouse down and read while dragging. Null means the press did not grab a point or
    /// handle, and then mouse moves in edit mode only do hover tracking.
    /// </summary>
    private RotoPoint clickedRotoPoint; // roto point on which the left mouse button is pressed
    private RotoPoint overRotoPoint; // roto point on which the mouse is over
    /// <summary>
    /// Kept apart from clickedRotoPoint because mouse up clears that one before the context-menu
    /// item handlers run.
    /// </summary>
    private RotoPoint rightClickedRotoPoint; // roto point on which right mouse button is pressed.
    /// <summary>
    /// int.MinValue means no point index is held. It is reset together with clickedRotoPoint.
    /// </summary>
    private int clickedRotoPointIndex = int.MinValue; // index of current clicked roto-point
    /// <summary>
    /// Grab offset in real (unpanned) image pixels: mouse position at the press minus the grabbed
    /// coordinate. Mouse moves subtract it, so the grabbed item keeps its distance from the pointer
    /// instead of jumping under it.
    /// </summary>
    private int pXOffset; // X axe real offset for current RotoPoint
    private int pYOffset; // Y axe real offset for current RotoPoint
    private bool drag; // preview drag and drop
    private bool altPressed; // is Alt key pressed ?
    private bool controlPressed; // is control key pressed ?
    private bool leftMouseClicked; // is the left mouse button pressed ?
    /// <summary>
    /// Mouse position at the last pan step. DragPreview adds the difference to the preview offset.
    /// </summary>
    private int dragStartX; // preview drag and drop start 
    private int dragStartY; // preview drag and drop start 
    private RotoPointHandleType clickedHandleType; // The handle type of the point on which the mouse button is pressed.
    /// <summary>
    /// Set on mouse move to the curve segment closest to the pointer. When both ends are non-null
    /// in edit mode, the segment is highlighted and a right click opens the add-point menu.
    /// </summary>
    private RotoPoint segmentRotoPoint1; // first roto point of the segment where the mouse pointer is on
    private RotoPoint segmentRotoPoint2; // second roto point of the segment where the mouse pointer is on
    /// <summary>
    /// Last pointer position over the picture box. The add-point menu item uses it because the
    /// menu's click event carries no position.
    /// </summary>
    private int lastPreviewX; // X position of the mouse when it was last moved
    private int lastPreviewY; // Y position of the mouse when it was last moved
    private RotoPointHandleType overHandleType; // The handle type of the point on which the mouse is over.

    private IContainer components;
    private ToolStripMenuItem resetBezierHandlesToolStripMenuItem;
    private ToolStripMenuItem deleteLastPointToolStripMenuItem;
    private ContextMenuStrip drawContextMenuStrip;
    private Timer keyPressTimer;
    private ToolStripMenuItem deletePointToolStripMenuItem;
    private ContextMenuStrip pointContextMenuStrip;
    private ToolStripMenuItem addPointToolStripMenuItem;
    private ContextMenuStrip lineContextMenuStrip;
    private PictureBox previewPictureBox;

    #endregion

    #region properties

    /// <summary>
    /// Gets or sets the current RotoMask.
    /// </summary>
    public RotoMask CurrentRotoMask
    {
      get => currentRotoMask;
      set
      {
        // The value is stored first so that ClearSelected clears the selection of the incoming
        // mask. Then all hover, click and segment references are dropped, because they point into
        // the previous mask.
        currentRotoMask = value;
        ClearSelected();
        segmentRotoPoint1 = segmentRotoPoint2 = null;
        clickedRotoPoint = overRotoPoint = null;
        clickedRotoPointIndex = int.MinValue;
      }
    }

    /// <summary>
    /// Gets or sets the preview user mode. Preview, draw or move curve.
    /// </summary>
    public PreviewUserModes UserMode
    {
      get => userMode;
      set
      {
        // Repaints only on a real change. The cursor and the overlay layers both depend on the
        // mode.
        if (userMode != value)
        {
          userMode = value;
          previewPictureBox.Invalidate();
        }
      }
    }

    /// <summary>
    /// Gets or sets the preview picture box viewed.
    /// </summary>
    public Bitmap PreviewBitmap
    {
      get => previewBitmap;
      set
      {
        previewBitmap = value;
        // A null bitmap gives a zero frame size, so the image offsets and the gray area also
        // shrink to zero.
        if (value == null)
        {
          frameWidth = 0;
          frameHeight = 0;
        }
        else
        {
          frameWidth = previewBitmap.Width;
          frameHeight = previewBitmap.Height;
        }

        // Puts the image one frame width and one frame height in from the gray area's corner. For
        // example, a 100x50 frame gives image offsets 100 and 50.
        imageOffsetX = frameWidth;
        imageOffsetY = frameHeight;

        // Runs any pending ZoomCenter request with the new frame size, then repaints.
        UpdatePictureBox();
      }
    }

    /// <summary>
    /// Gets or sets image width.
    /// </summary>
    public int FrameWidth
    {
      get => frameWidth;
      // Changes only the size used for mapping and drag clamping. The image offsets and the
      // display stay as they are.
      set => frameWidth = value;
    }

    /// <summary>
    /// Gets or sets image height.
    /// </summary>
    public int FrameHeight
    {
      get => frameHeight;
      set => frameHeight = value;
    }

    /// <summary>
    /// Sets the displayed image frame.
    /// </summary>
    public int Frame
    {
      set
      {
        // Ignored until both a bitmap and a mask exist.
        if (previewBitmap == null || currentRotoMask == null) return;
        // The mask receives the value minus one. For example, Frame = 1 sets the mask's Frame to
        // 0.
        currentRotoMask.Frame = value - 1;
        previewPictureBox.Invalidate();
      }
    }

    /// <summary>
    /// Gets or sets the pixel aspect ratio.
    /// </summary>
    [Category("Appearance"), Description("Pixel aspect ratio")]
    public float AspectRatio
    {
      get => pixelAspectRatio;
      set => pixelAspectRatio = value;
    }

    /// <summary>
    /// Gets or sets the zoom factor.
    /// </summary>
    [Category("Appearance"), Description("Zoom factor.")]
    public float ZoomFactor
    {
      get => zoomFactor;
      set
      {
        // recalculate offsets.
        int xCenterDelta = previewOffsetX - previewPictureBox.ClientRectangle.Width / 2;
        int yCenterDelta = previewOffsetY - previewPictureBox.ClientRectangle.Height / 2;

        float ratioChange = value / zoomFactor;
        float relXCenterDelta = xCenterDelta * ratioChange;
        float relYCenterDelta = yCenterDelta * ratioChange;

        previewOffsetX = (int)relXCenterDelta + previewPictureBox.ClientRectangle.Width / 2;
        previewOffsetY = (int)relYCenterDelta + previewPictureBox.ClientRectangle.Height / 2;

        zoomFactor = value;

        // update check sizes
        if (currentRotoMask != null)
        {
          // The hit-test tolerances are given in image pixels. Dividing by zoom keeps them at
          // about 8 and 11 screen pixels; at zoom 4 they become 2 and 2.75 image pixels.
          currentRotoMask.LineCheckDistance = 8 / zoomFactor;
          currentRotoMask.RotoPointCheckSize = 11 / zoomFactor;
        }
      }
    }

    /// <summary>
    /// False when no mask is set; otherwise asks the mask about its current frame.
    /// </summary>
    public bool IsKeyFrame =>
      currentRotoMask == null ? false : currentRotoMask.KeyFramed(currentRotoMask.Frame);

    #endregion

    [Category("Action")]
    [Description("Fires when curve has been changed.")]
    public event CurveChangedHandler CurveChanged;

    protected virtual void OnCurveChanged()
    {
      CurveChanged?.Invoke(this, new EventArgs());
    }

    [Category("Action"), Description("Fires when curve has been closed.")]
    public event CurveClosedHandler CurveClosed;

    protected virtual void OnCurveClosed() => CurveClosed?.Invoke(this, new EventArgs());

    [Category("Action"),
     Description("Fires when roto-mask has changed and matte needs recalculation.")]
    public event CalculationRequestedHandler CalculationRequested;

    protected virtual void OnCalculationRequested() =>
      CalculationRequested?.Invoke(this, new EventArgs());

    [Category("Mouse"), Description("Fires when the mouse wheel changes zoom.")]
    public event ZoomChangedHandler ZoomChanged;

    /// <summary>
    /// The control does not change its own zoom. It only sends the wheel delta in the Delta field
    /// of a MouseEventArgs, with zero position and clicks, so the host can set ZoomFactor.
    /// </summary>
    protected virtual void OnZoomChanged(int delta)
    {
      if (ZoomChanged != null)
      {
        ZoomChanged(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
      }
    }

    [Category("Key"), Description("Fires when certain keys have been pressed.")]
    public event SpecialKeyPressedHandler SpecialKeyPressed;

    protected virtual void OnSpecialKeyPressed(Keys keyData)
    {
      if (SpecialKeyPressed != null)
      {
        SpecialKeyPressed(this, new KeyEventArgs(keyData));
      }
    }

    /// <summary>
    /// Public constructor
    /// </summary>
    public PreviewUserControl()
    {
      InitializeComponent();

      // The designer code does not wire the wheel event, so it is subscribed here.
      previewPictureBox.MouseWheel += PreviewPictureBoxMouseWheel;
    }

    /// <summary>
    /// Handle mouse wheel events
    /// </summary>
    private void PreviewPictureBoxMouseWheel(object sender, MouseEventArgs e)
    {
      OnZoomChanged(e.Delta);
    }

    /// <summary>
    /// Make zoom center its preview.
    /// </summary>
    public void ZoomCenter()
    {
      // Only sets a flag. The centering happens on the next UpdatePictureBox call, for example
      // from the PreviewBitmap setter, and the flag is then cleared.
      zoomCenter = true;
    }

    /// <summary>
    /// Clear RotoMask selection.
    /// </summary>
    public void ClearSelected()
    {
      if (currentRotoMask != null) currentRotoMask.SelectedRotoPoint = null;
    }

    /// <summary>
    /// User key pressed hook, used to handle arrow keys.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message m, Keys keyData)
    {
      bool handled = false;

      // Handle right and down arrows
      if (keyData == Keys.Right || keyData == Keys.Down)
      {
        // fire forward window event
        OnSpecialKeyPressed(keyData);
        handled = true;
      }
      // Handle left and up arrows
      else if (keyData == Keys.Left || keyData == Keys.Up)
      {
        // fire fire backward window event
        OnSpecialKeyPressed(keyData);
        handled = true;
      }

      // do we handle or chain function ?
      if (handled)
        // consume event
        return true;
      return base.ProcessCmdKey(ref m, keyData);
    }

    /// <summary>
    /// Convert a real image X value to an array X value (with pAR and zoom)
    /// </summary>
    private int RealToPreviewX(int x)
    {
      // When the aspect ratio is above 1, X carries the stretch; otherwise Y does (see
      // RealToPreviewY). For example, ratio 2 and zoom 1.5 map x=10 to 30.
      if (pixelAspectRatio > 1f)
        return Conversions.Round(x * (double)pixelAspectRatio * zoomFactor);
      return Conversions.Round(x * (double)zoomFactor);
    }

    /// <summary>
    /// Convert a preview X value to a real X value (with pAR and zoom)
    /// </summary> 
    private double PreviewToRealX(int x)
    {
      // Inverse of RealToPreviewX without rounding. It converts distances only, with no pan or
      // image offset; PreviewToImageX adds those.
      if (pixelAspectRatio > 1f)
        return (double)x / (pixelAspectRatio * zoomFactor);
      return x / (double)zoomFactor;
    }

    /// <summary>
    /// convert preview point to image point.
    /// </summary>
    private double PreviewToImageX(int x)
    {
      // Subtracts the image's on-screen origin, then unscales. For example, zoom 2, aspect ratio
      // 1, imageOffsetX 100 and previewOffsetX -50 put the origin at 150, so mouse x 170 maps to
      // image x 10.
      return PreviewToRealX(x -
        (RealToPreviewX(imageOffsetX) + previewOffsetX));
    }

    /// <summary>
    /// Convert a real image Y value to an array Y value (with pAR and zoom)
    /// </summary>
    private int RealToPreviewY(int y)
    {
      if (pixelAspectRatio > 1f)
        return Conversions.Round(y * (double)(zoomFactor));
      // With an aspect ratio of 1 or less, Y is scaled by zoom divided by the ratio. For example,
      // ratio 0.5 and zoom 1 map y=10 to 20.
      return Conversions.Round(y * (double)(1 / pixelAspectRatio) * zoomFactor);
    }

    /// <summary>
    /// Convert a preview Y value to a real Y value (with pAR and zoom)
    /// </summary>
    private double PreviewToRealY(int y)
    {
      if (pixelAspectRatio > 1f)
        return (double)y / zoomFactor;
      return (double)y / (1 / pixelAspectRatio * zoomFactor);
    }

    /// <summary>
    /// Convert a preview point to an real point
    /// </summary>
    private double PreviewToImageY(int y)
    {
      return PreviewToRealY(y -
        (RealToPreviewY(imageOffsetY) + previewOffsetY));
    }

    /// <summary>
    /// Update preview picture box.
    /// </summary>
    public void UpdatePictureBox()
    {
      // Centers the image in the client area. It sets previewOffsetX to -imageWidth + xCenter, so
      // the image origin (imageWidth + previewOffsetX) lands at xCenter. For example, a 600-pixel
      // client and a 200-pixel image give xCenter 200 and offset 0.
      if (zoomCenter)
      {
        zoomCenter = false;
        int xCenter = (previewPictureBox.ClientRectangle.Width - RealToPreviewX(frameWidth)) / 2;
        int yCenter = (previewPictureBox.ClientRectangle.Height - RealToPreviewY(frameHeight)) / 2;
        previewOffsetX = -RealToPreviewX(frameWidth) + xCenter;
        previewOffsetY = -RealToPreviewY(frameHeight) + yCenter;
      }

      previewPictureBox.Invalidate();
    }

    /// <summary>
    /// paint preview image with roto-mask overlay.
    /// </summary>
    private void PreviewPictureBoxPaint(object sender, PaintEventArgs e)
    {
      // Every pen and brush is created per paint and released in the finally block, including on
      // the early returns below.
      Brush background = new SolidBrush(Color.Black);
      Brush grayBackground = new SolidBrush(SystemColors.Control);

      Pen outlinePenShadow = new Pen(Color.LightBlue);
      Pen outlinePenShadowEdit = new Pen(Color.Black);
      // Each outline and handle line is drawn twice, solid light blue and then black dashed
      // 4-on/4-off, so it stays visible on both light and dark pixels.
      outlinePenShadowEdit.DashStyle = DashStyle.Custom;
      outlinePenShadowEdit.DashPattern = new[] { 4f, 4f };

      Brush transparentDimmed = new SolidBrush(Color.FromArgb(64, Color.White));

      Pen selectedSegmentPen = new Pen(Color.Red);
      Pen currentSegmentPen = new Pen(Color.Yellow);
      currentSegmentPen.DashStyle = DashStyle.Custom;
      currentSegmentPen.DashPattern = new[] { 8f, 8f };

      Pen handlePenShadow = new Pen(Color.Black);
      Pen handlePenShadowEdit = new Pen(Color.LightBlue);
      Brush handleBrushShadow = new SolidBrush(Color.Black);

      Pen handlePenSelected = new Pen(Color.Black);
      Pen handlePenSelectedEdit = new Pen(Color.White);
      Brush handleBrushSelected = new SolidBrush(Color.Red);

      Pen handlePenHover = new Pen(Color.Yellow);
      Pen handlePenHoverEdit = new Pen(Color.Red);
      Brush handleBrushHover = new SolidBrush(Color.Yellow);

      Pen handlePenLastEnabled = new Pen(Color.Black);
      Pen handlePenLastEnabledEdit = new Pen(Color.Red);
      Brush handleBrushLastEnabled = new SolidBrush(Color.Red);

      try
      {
        // configure mouse cursor
        Cursor cursor = Cursors.Default;
        // A hand cursor means a press will pan. The default cursor means a press will add, close
        // or grab something.
        if (currentRotoMask == null)
          cursor = Cursors.Hand;
        else
        {
          switch (userMode)
          {
            case PreviewUserModes.Preview:
              cursor = Cursors.Hand;
              break;

            case PreviewUserModes.DrawCurve:
              // While drawing, a press adds a point unless Alt is held, a pan is running or the
              // curve is already closed.
              if (altPressed == false && drag == false && currentRotoMask.RotoFrame.CurveClosed == false)
                cursor = Cursors.Default;
              else
                cursor = Cursors.Hand;
              break;

            case PreviewUserModes.EditCurve:
              // In edit mode the default cursor appears only when something is under the pointer:
              // a point or a segment.
              if (altPressed || (overRotoPoint == null && segmentRotoPoint1 == null && segmentRotoPoint2 == null))
                cursor = Cursors.Hand;
              else
                cursor = Cursors.Default;
              break;
          }
        }

        previewPictureBox.Cursor = cursor;

        // calculate image position/size
        int x = RealToPreviewX(imageOffsetX) + previewOffsetX;
        int y = RealToPreviewY(imageOffsetY) + previewOffsetY;
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        if (previewBitmap == null)
        {
          g.FillRectangle(grayBackground, e.ClipRectangle);
          return;
        }

        // Black fills the whole clip, and the gray fills only the three-frame area, so black marks
        // where panning has gone past the area's edge.
        g.FillRectangle(background, e.ClipRectangle);
        g.FillRectangle(grayBackground, new Rectangle(previewOffsetX, previewOffsetY, RealToPreviewX(frameWidth * previewAreaFactor), RealToPreviewY(frameHeight * previewAreaFactor)));
        // Above zoom 1, nearest neighbor shows enlarged pixels as sharp blocks. The mode is set
        // back to bilinear after the image so the overlays are not affected.
        if (zoomFactor > 1f)
          g.InterpolationMode = InterpolationMode.NearestNeighbor;
        else
          g.InterpolationMode = InterpolationMode.Bilinear;

        g.DrawImage(previewBitmap, new Rectangle(x, y,
          RealToPreviewX(previewBitmap.Width),
          RealToPreviewY(previewBitmap.Height)));
        g.InterpolationMode = InterpolationMode.Bilinear;

        if (userMode == PreviewUserModes.Preview)
          return;

        if (currentRotoMask == null)
          return;

        // An outline needs at least one enabled point. Disabled points are left out of the path
        // because it is built only from EnabledRotoPoint indices.
        if (currentRotoMask.RotoFrame.EnabledCount < 1)
          return;

        // draw outline 	
        GraphicsPath path = new GraphicsPath();
        for (int i = 1; i < currentRotoMask.RotoFrame.EnabledCount; i++)
        {
          AddPreviewBezierToPath(path,
            currentRotoMask.RotoFrame.EnabledRotoPoint(i - 1),
            currentRotoMask.RotoFrame.EnabledRotoPoint(i));
        }

        // if it should be closed 
        if (currentRotoMask.RotoFrame.CurveClosed)
          AddPreviewBezierToPath(path,
            currentRotoMask.RotoFrame.EnabledRotoPoint(currentRotoMask.RotoFrame.EnabledCount - 1),
            currentRotoMask.RotoFrame.EnabledRotoPoint(0));

        g.DrawPath(outlinePenShadow, path);
        g.DrawPath(outlinePenShadowEdit, path);
        path.Dispose();

        // draw handles
        // draw selected's point handles behind all other points.
        if (currentRotoMask.SelectedRotoPoint != null && userMode == PreviewUserModes.EditCurve)
        {
          DrawPreviewBezierHandleLines(g, outlinePenShadow, currentRotoMask.SelectedRotoPoint);
          DrawPreviewBezierHandleLines(g, outlinePenShadowEdit, currentRotoMask.SelectedRotoPoint);
        }

        // if we're drawing a line
        if (leftMouseClicked && !drag && userMode == PreviewUserModes.DrawCurve && currentRotoMask.Count > 0)
        {
          RotoPoint newRoto = currentRotoMask[currentRotoMask.Count - 1];
          // if curve has been closed take roto point 0 instead.
          if (currentRotoMask.RotoFrame.CurveClosed)
            newRoto = FirstEnabledRotoPoint();
          DrawPreviewBezierHandleLines(g, outlinePenShadow, newRoto);
          DrawPreviewBezierHandleLines(g, outlinePenShadowEdit, newRoto);
        }

        // The hovered segment is drawn solid red and then dashed yellow 8/8, which gives an
        // alternating red and yellow line.
        if (segmentRotoPoint1 != null && segmentRotoPoint2 != null && userMode == PreviewUserModes.EditCurve)
        {
          DrawPreviewBezier(g, selectedSegmentPen, segmentRotoPoint1, segmentRotoPoint2);
          DrawPreviewBezier(g, currentSegmentPen, segmentRotoPoint1, segmentRotoPoint2);
        }

        // Without Ctrl, the selected point's handle squares are drawn before the point squares, so
        // anchors drawn on top cover them. With Ctrl they are drawn last instead (see below), so a
        // handle lying on an anchor stays visible and can be grabbed.
        if (!controlPressed && currentRotoMask.SelectedRotoPoint != null && userMode == PreviewUserModes.EditCurve)
        {
          RotoPoint r = currentRotoMask.SelectedRotoPoint;
          // draw handles
          if (r == overRotoPoint && overHandleType == RotoPointHandleType.Bezier1)
          {
            DrawPreviewHandles(g, handlePenHoverEdit, handlePenHoverEdit, handleBrushHover, r.AbsB1X, r.AbsB1Y);
          }
          else
          {
            DrawPreviewHandles(g, handlePenShadowEdit, handlePenShadowEdit, handleBrushShadow, r.AbsB1X, r.AbsB1Y);
          }

          if (r == overRotoPoint && overHandleType == RotoPointHandleType.Bezier2)
          {
            DrawPreviewHandles(g, handlePenHoverEdit, handlePenHoverEdit, handleBrushHover, r.AbsB2X, r.AbsB2Y);
          }
          else
          {
            DrawPreviewHandles(g, handlePenShadowEdit, handlePenShadowEdit, handleBrushShadow, r.AbsB2X, r.AbsB2Y);
          }
        }

        // if we're drawing a line
        if (leftMouseClicked && !drag && userMode == PreviewUserModes.DrawCurve && currentRotoMask.Count > 0)
        {
          RotoPoint newRoto = currentRotoMask[currentRotoMask.Count - 1];
          // if curve has been closed take roto point 0 instead.
          if (currentRotoMask.RotoFrame.CurveClosed)
            newRoto = FirstEnabledRotoPoint();
          DrawPreviewHandles(g, handlePenShadowEdit, handlePenShadowEdit, handleBrushShadow, newRoto.AbsB1X, newRoto.AbsB1Y);
          DrawPreviewHandles(g, handlePenHoverEdit, handlePenHoverEdit, handleBrushHover, newRoto.AbsB2X, newRoto.AbsB2Y);
        }

        // draw all small square handles.
        for (int i = 0; i < currentRotoMask.Count; i++)
        {
          if (currentRotoMask[i].Enabled)
          {
            RotoPoint r = currentRotoMask[i];
            if (userMode == PreviewUserModes.DrawCurve)
            {
              if (currentRotoMask.RotoFrame.CurveClosed == true)
              {
                DrawPreviewHandles(g, handlePenShadow, handlePenShadowEdit, handleBrushShadow, r.X, r.Y);
              }
              else
              {
                // While drawing an open curve, the last point is red, marking where the next
                // segment starts.
                if (i == currentRotoMask.Count - 1)
                {
                  DrawPreviewHandles(g, handlePenLastEnabled, handlePenLastEnabledEdit, handleBrushLastEnabled, r.X, r.Y);
                }
                else
                {
                  // Hovering the first enabled point is shown in yellow, as a hint that a click
                  // there will close the curve.
                  if (overRotoPoint == FirstEnabledRotoPoint() && r == overRotoPoint)
                  {
                    DrawPreviewHandles(g, handlePenHover, handlePenHoverEdit, handleBrushHover, r.X, r.Y);
                  }
                  else
                  {
                    DrawPreviewHandles(g, handlePenShadow, handlePenShadowEdit, handleBrushShadow, r.X, r.Y);
                  }
                }
              }
            }
            else
            {
              // In edit mode, hover takes priority over selection when both apply to the same
              // point.
              if (r == overRotoPoint && overHandleType == RotoPointHandleType.Point)
              {
                DrawPreviewHandles(g, handlePenHover, handlePenHoverEdit, handleBrushHover, r.X, r.Y);
              }
              else if (r == currentRotoMask.SelectedRotoPoint)
              {
                DrawPreviewHandles(g, handlePenSelected, handlePenSelectedEdit, handleBrushSelected, r.X, r.Y);
              }
              else
              {
                DrawPreviewHandles(g, handlePenShadow, handlePenShadowEdit, handleBrushShadow, r.X, r.Y);
              }
            }
          }
        }

        // draw selected's point handles again on top of anything.
        if (controlPressed && currentRotoMask.SelectedRotoPoint != null && userMode == PreviewUserModes.EditCurve)
        {
          RotoPoint r = currentRotoMask.SelectedRotoPoint;
          // draw handles
          if (r == overRotoPoint && overHandleType == RotoPointHandleType.Bezier1)
          {
            DrawPreviewHandles(g, handlePenHoverEdit, handlePenHoverEdit, handleBrushHover, r.AbsB1X, r.AbsB1Y);
          }
          else
          {
            DrawPreviewHandles(g, handlePenShadowEdit, handlePenShadowEdit, handleBrushShadow, r.AbsB1X, r.AbsB1Y);
          }

          if (r == overRotoPoint && overHandleType == RotoPointHandleType.Bezier2)
          {
            DrawPreviewHandles(g, handlePenHoverEdit, handlePenHoverEdit, handleBrushHover, r.AbsB2X, r.AbsB2Y);
          }
          else
          {
            DrawPreviewHandles(g, handlePenShadowEdit, handlePenShadowEdit, handleBrushShadow, r.AbsB2X, r.AbsB2Y);
          }
        }
      }
      finally
      {
        background.Dispose();
        grayBackground.Dispose();
        outlinePenShadow.Dispose();
        outlinePenShadowEdit.Dispose();
        transparentDimmed.Dispose();
        selectedSegmentPen.Dispose();
        currentSegmentPen.Dispose();
        handlePenShadow.Dispose();
        handlePenShadowEdit.Dispose();
        handleBrushShadow.Dispose();
        handlePenSelected.Dispose();
        handlePenSelectedEdit.Dispose();
        handleBrushSelected.Dispose();
        handlePenHover.Dispose();
        handlePenHoverEdit.Dispose();
        handleBrushHover.Dispose();
        handlePenLastEnabled.Dispose();
        handlePenLastEnabledEdit.Dispose();
        handleBrushLastEnabled.Dispose();
      }
    }

    /// <summary>
    /// mouse button cliked, figure out what user want to do.
    /// </summary>
    private void PreviewPictureBoxMouseDown(object sender, MouseEventArgs e)
    {
      // Nothing can be picked or panned without a bitmap.
      if (previewBitmap == null) return;

      // Saved for Paint, which shows the handle lines being shaped only while the left button is
      // held.
      leftMouseClicked = e.Button == MouseButtons.Left;
      // Alt plus left button pans in every mode. Any other button with Alt does nothing.
      if (altPressed)
      {
        if (e.Button == MouseButtons.Left)
        {
          drag = true; dragStartX = e.X; dragStartY = e.Y;
        }

        return;
      }

      switch (userMode)
      {
        case PreviewUserModes.Preview:
          if (e.Button == MouseButtons.Left)
          {
            drag = true; dragStartX = e.X; dragStartY = e.Y;
          }

          break;

        case PreviewUserModes.DrawCurve:
          if (currentRotoMask == null)
          {
            drag = true; dragStartX = e.X; dragStartY = e.Y;
          }
          else
          {
            // The pressed point is also stored as the hovered point, so Paint highlights it at
            // once. The hit-test runs with the flag false and no selected point.
            overRotoPoint = clickedRotoPoint = currentRotoMask.RotoPointAtPosition(
              PreviewToImageX(e.X), PreviewToImageY(e.Y), false, out clickedHandleType, null);
            clickedRotoPointIndex = currentRotoMask.IndexOfRotoPoint(clickedRotoPoint);
            if (e.Button == MouseButtons.Left)
            {
              // Closing needs at least three points, the curve still open, and a press on the
              // anchor (not a handle) of the first enabled point.
              if (currentRotoMask.Count >= 3 && FirstEnabledRotoPoint() != null &&
                clickedRotoPoint == FirstEnabledRotoPoint() && clickedHandleType == RotoPointHandleType.Point && currentRotoMask.RotoFrame.CurveClosed == false)
              {
                // close the curve.
                pXOffset = Conversions.Round(PreviewToRealX(e.X)) - FirstEnabledRotoPoint().AbsB1X;
                pYOffset = Conversions.Round(PreviewToRealY(e.Y)) - FirstEnabledRotoPoint().AbsB1Y;
                currentRotoMask.RotoFrame.CurveClosed = true;
                previewPictureBox.Invalidate();
                OnCurveChanged();
              }
              else if (!currentRotoMask.RotoFrame.CurveClosed)
              {
                // add new point.
                currentRotoMask.Add(new RotoPoint(PreviewToImageX(e.X), PreviewToImageY(e.Y)));
                pXOffset = Conversions.Round(PreviewToRealX(e.X)) -
                           currentRotoMask[currentRotoMask.Count - 1].AbsB1X;
                pYOffset = Conversions.Round(PreviewToRealY(e.Y)) -
                           currentRotoMask[currentRotoMask.Count - 1].AbsB1Y;
                previewPictureBox.Invalidate();
                OnCurveChanged();
              }
              else
              {
                // curve is already closed, drag and drop preview.
                drag = true; dragStartX = e.X; dragStartY = e.Y;
                previewPictureBox.Invalidate();
              }
            }
          }

          break;

        case PreviewUserModes.EditCurve:
          if (currentRotoMask == null)
          {
            drag = true; dragStartX = e.X; dragStartY = e.Y;
          }
          else
          {
            // In edit mode the hit-test gets the Ctrl state and the selected point, so handles of
            // the selected point can be hit.
            overRotoPoint = clickedRotoPoint = currentRotoMask.RotoPointAtPosition(
              PreviewToImageX(e.X), PreviewToImageY(e.Y), controlPressed, out clickedHandleType, currentRotoMask.SelectedRotoPoint);
            clickedRotoPointIndex = currentRotoMask.IndexOfRotoPoint(clickedRotoPoint);
            // Disabled points cannot be grabbed; a hit on one counts as empty space.
            if (overRotoPoint != null && !overRotoPoint.Enabled)
            {
              overRotoPoint = clickedRotoPoint = null;
              clickedRotoPointIndex = int.MinValue;
            }

            if (e.Button == MouseButtons.Left)
            {
              // A double click inserts a point on the curve at the pointer instead of grabbing.
              if (e.Clicks == 2)
              {
                // split segment
                currentRotoMask.SplitSegment(PreviewToImageX(e.X), PreviewToImageY(e.Y));
                previewPictureBox.Invalidate();
                OnCurveChanged();
              }
              else if (clickedRotoPoint != null)
              {
                // Move point
                if (clickedHandleType == RotoPointHandleType.Point)
                {
                  // Grabbing an anchor also selects its point.
                  pXOffset = Conversions.Round(PreviewToRealX(e.X)) - clickedRotoPoint.X;
                  pYOffset = Conversions.Round(PreviewToRealY(e.Y)) - clickedRotoPoint.Y;
                  currentRotoMask.SelectedRotoPoint = clickedRotoPoint;
                }
                else if (clickedHandleType == RotoPointHandleType.Bezier1 && clickedRotoPoint == currentRotoMask.SelectedRotoPoint)
                {
                  pXOffset = Conversions.Round(PreviewToRealX(e.X)) - clickedRotoPoint.AbsB1X;
                  pYOffset = Conversions.Round(PreviewToRealY(e.Y)) - clickedRotoPoint.AbsB1Y;
                }
                else if (clickedHandleType == RotoPointHandleType.Bezier2 && clickedRotoPoint == currentRotoMask.SelectedRotoPoint)
                {
                  pXOffset = Conversions.Round(PreviewToRealX(e.X)) - clickedRotoPoint.AbsB2X;
                  pYOffset = Conversions.Round(PreviewToRealY(e.Y)) - clickedRotoPoint.AbsB2Y;
                }
                else
                {
                  clickedRotoPoint = null;
                  clickedRotoPointIndex = int.MinValue;
                }

                previewPictureBox.Invalidate();
              }
              else
              {
                // Start drag and drop
                drag = true; dragStartX = e.X; dragStartY = e.Y;
                previewPictureBox.Invalidate();
              }
            }
          }

          break;

        case PreviewUserModes.MoveCurve:
          if (currentRotoMask == null)
          {
            drag = true; dragStartX = e.X; dragStartY = e.Y;
          }
          else
          {
            // The mouse's real position is the reference point. Each move shifts the whole curve
            // by the distance from it.
            pXOffset = Conversions.Round(PreviewToRealX(e.X));
            pYOffset = Conversions.Round(PreviewToRealY(e.Y));
          }

          break;
      }
    }

    /// <summary>
    /// mouse button released 
    /// </summary>
    private void PreviewPictureBoxMouseUp(object sender, MouseEventArgs e)
    {
      if (previewBitmap == null) return;

      // Without a mask no press could have started an edit, so the grab and pan state is reset and
      // nothing is raised.
      if (currentRotoMask == null)
      {
        clickedRotoPoint = null;
        clickedRotoPointIndex = int.MinValue;
        drag = false;
        return;
      }

      // Notify that curve is closed.
      if (userMode == PreviewUserModes.DrawCurve && e.Button == MouseButtons.Left &&
        currentRotoMask.RotoFrame.CurveClosed)
      {
        OnCurveClosed();
      }

      // clickedRotoPoint was set by MouseDown for the right button too, so a right click on a
      // point opens the point menu, and one on a highlighted segment opens the add-point menu.
      if (e.Button == MouseButtons.Right && userMode == PreviewUserModes.EditCurve)
      {
        //Show context menu
        if (clickedRotoPoint != null)
        {
          rightClickedRotoPoint = clickedRotoPoint;
          Point P = new Point(e.X, e.Y);
          pointContextMenuStrip.Show(previewPictureBox, P);
        }
        else if (segmentRotoPoint1 != null && segmentRotoPoint2 != null)
        {
          Point P = new Point(e.X, e.Y);
          lineContextMenuStrip.Show(previewPictureBox, P);
        }

        clickedRotoPoint = null;
        clickedRotoPointIndex = int.MinValue;
        // Returns without asking for a recalculation, because the menu action asks for its own.
        return;
      }

      if (e.Button == MouseButtons.Right && userMode == PreviewUserModes.DrawCurve &&
        currentRotoMask.RotoFrame.CurveClosed == false)
      {
        //Show context menu
        Point P = new Point(e.X, e.Y);
        // While drawing an open curve, a right click offers to delete the last point.
        drawContextMenuStrip.Show(previewPictureBox, P);
        clickedRotoPoint = null;
        clickedRotoPointIndex = int.MinValue;
      }

      // A release that ends a pan changed nothing on the curve, so no recalculation is asked for.
      if (!drag)
        // calculation needed.
        OnCalculationRequested();

      drag = false;
    }

    /// <summary>
    /// Move preview ara offset
    /// </summary> 
    private void DragPreview(int mouseX, int mouseY)
    {
      // Adds the mouse movement since the last step to the pan offset.
      previewOffsetX += mouseX - dragStartX;
      previewOffsetY += mouseY - dragStartY;
      // be sure image stay visible.
      if (PreviewToRealX(previewOffsetX - 5) < -(frameWidth * previewAreaFactor))
        previewOffsetX = RealToPreviewX(-(frameWidth * previewAreaFactor)) + 5;
      else if (previewOffsetX > (previewPictureBox.ClientRectangle.Width - 5))
        previewOffsetX = (previewPictureBox.ClientRectangle.Width - 5);
      else
        dragStartX = mouseX;

      if (PreviewToRealY(previewOffsetY - 5) < -(frameHeight * previewAreaFactor))
        previewOffsetY = RealToPreviewY(-(frameHeight * previewAreaFactor)) + 5;
      else if (previewOffsetY > (previewPictureBox.ClientRectangle.Height - 5))
        previewOffsetY = (previewPictureBox.ClientRectangle.Height - 5);
      else
        dragStartY = mouseY;

      previewPictureBox.Invalidate();
    }

    /// <summary>
    /// Mouse pointer moved.
    /// </summary>
    private void PreviewPictureBoxMouseMove(object sender, MouseEventArgs e)
    {
      if (previewBitmap == null) return;

      leftMouseClicked = e.Button == MouseButtons.Left;
      // Saved for the add-point menu item, which runs after the pointer has left the picture box.
      lastPreviewX = e.X; lastPreviewY = e.Y;
      RotoPoint prevRotoPoint1;
      RotoPoint prevRotoPoint2;
      RotoPoint hitRotoPoint;
      prevRotoPoint1 = segmentRotoPoint1;
      prevRotoPoint2 = segmentRotoPoint2;
      // Panning happens before the mode handling, which skips editing while drag is set.
      if (drag)
        DragPreview(e.X, e.Y);

      switch (userMode)
      {
        case PreviewUserModes.Preview:
          return;

        case PreviewUserModes.DrawCurve:
          if (currentRotoMask == null)
            return;
          // Dragging with the left button sets B2 of the point being shaped from the pointer, less
          // the grab offset. B1 is then set from the point's InvAbsB2X/Y.
          if ((e.Button == MouseButtons.Left) && !drag)
          {
            // edit last point (cusp)
            RotoPoint p = currentRotoMask[currentRotoMask.Count - 1];
            if (currentRotoMask.RotoFrame.CurveClosed)
              p = FirstEnabledRotoPoint();
            p.AbsB2X = Conversions.Round(PreviewToRealX(e.X)) - pXOffset;
            p.AbsB2Y = Conversions.Round(PreviewToRealY(e.Y)) - pYOffset;
            p.AbsB1X = p.InvAbsB2X;
            p.AbsB1Y = p.InvAbsB2Y;
            previewPictureBox.Invalidate();
            OnCurveChanged();
          }
          else if (!drag)
          {
            // Without a button pressed, only the hover target is tracked, and the view is
            // repainted only when it changes.
            hitRotoPoint = currentRotoMask.RotoPointAtPosition(PreviewToImageX(e.X),
              PreviewToImageY(e.Y), false, out overHandleType, currentRotoMask.SelectedRotoPoint);
            if (overRotoPoint != hitRotoPoint)
            {
              overRotoPoint = hitRotoPoint;
              previewPictureBox.Invalidate();
            }
          }
          break;

        case PreviewUserModes.EditCurve:
          if (currentRotoMask == null)
            return;
          // Moves only what MouseDown grabbed. The mask receives the index, handle type, new real
          // position and frame size.
          if (clickedRotoPoint != null && e.Button == MouseButtons.Left && !drag)
          {
            // Move roto point
            currentRotoMask.SetRotoPoint(clickedRotoPointIndex, clickedHandleType, Conversions.Round(PreviewToRealX(e.X)) - pXOffset,
              Conversions.Round(PreviewToRealY(e.Y)) - pYOffset, frameWidth, frameHeight);
            segmentRotoPoint1 = segmentRotoPoint2 = null;
            previewPictureBox.Invalidate();
            OnCurveChanged();
          }
          else
          {
            // find segment
            int seg; double t;
            // The closest segment is looked up first. A point hit below clears it, so a point
            // takes priority over a segment.
            currentRotoMask.FindClosestLineSegment(PreviewToImageX(e.X),
              PreviewToImageY(e.Y), out segmentRotoPoint1,
              out segmentRotoPoint2, out seg, out t);
            // find overed roto point.
            RotoPointHandleType handleType;
            hitRotoPoint = currentRotoMask.RotoPointAtPosition(PreviewToImageX(e.X),
              PreviewToImageY(e.Y), controlPressed, out handleType, currentRotoMask.SelectedRotoPoint);
            if (hitRotoPoint != null)
            {
              if (hitRotoPoint.Enabled)
              {
                segmentRotoPoint1 = segmentRotoPoint2 = null;
                if (overRotoPoint != hitRotoPoint || handleType != overHandleType ||
                  segmentRotoPoint1 != prevRotoPoint1 || segmentRotoPoint2 != prevRotoPoint2)
                {
                  // Hovering an anchor, or the selected point's handle, both hovers and selects
                  // the point. Selection therefore follows the pointer in edit mode. With Ctrl, a
                  // hit also counts when the point's B1X and B1Y, scaled to preview, are both
                  // under 5.
                  if (handleType == RotoPointHandleType.Point || currentRotoMask.SelectedRotoPoint == hitRotoPoint || (controlPressed &&
                    RealToPreviewX(hitRotoPoint.B1X) < 5 &&
                    RealToPreviewY(hitRotoPoint.B1Y) < 5))
                  {
                    overRotoPoint = hitRotoPoint;
                    overHandleType = handleType;
                    // Select only visible point (prevent seting on handles.
                    currentRotoMask.SelectedRotoPoint = hitRotoPoint;
                  }
                  else
                    overRotoPoint = null;

                  previewPictureBox.Invalidate();
                }
              }

              // Returns after a point hit, even a disabled one, so the segment repaint below is
              // skipped.
              return;
            }
            else if (overRotoPoint != hitRotoPoint)
            {
              overRotoPoint = hitRotoPoint;
              previewPictureBox.Invalidate();
            }

            if (segmentRotoPoint1 != prevRotoPoint1 || segmentRotoPoint2 != prevRotoPoint2)
              previewPictureBox.Invalidate();
          }

          break;

        case PreviewUserModes.MoveCurve:
          if (currentRotoMask == null)
            return;
          // Shifts every point by the pointer's movement since the reference point.
          if (e.Button == MouseButtons.Left && !drag)
          {
            // move all points
            if (currentRotoMask.MoveAllRotoPoints(Conversions.Round(PreviewToRealX(e.X)) - pXOffset,
              Conversions.Round(PreviewToRealY(e.Y)) - pYOffset, frameWidth, frameHeight))
            {
              // update offset
              pXOffset = Conversions.Round(PreviewToRealX(e.X));
              pYOffset = Conversions.Round(PreviewToRealY(e.Y));
            }
            segmentRotoPoint1 = segmentRotoPoint2 = null;
            previewPictureBox.Invalidate();
            OnCurveChanged();
          }

          break;
      }
    }

    /// <summary>
    /// Gives the picture box focus on hover, so key presses reach the control without a click
    /// first.
    /// </summary>
    private void PreviewPictureBoxMouseEnter(object sender, EventArgs e)
    {
      // to detect keypress.
      if (!previewPictureBox.Focused)
      {
        previewPictureBox.Focus();
        previewPictureBox.Invalidate();
      }
    }

    /// <summary>
    /// Add point to roto-mask and update segment based on mouse pointer position.
    /// </summary> 
    private void AddPointToolStripMenuItemClick(object sender, EventArgs e)
    {
      // Uses the last pointer position seen over the picture box. This is normally where the right
      // click opened the menu.
      currentRotoMask.SplitSegment(PreviewToImageX(lastPreviewX),
        PreviewToImageY(lastPreviewY));
      previewPictureBox.Invalidate();
      OnCurveChanged();
      OnCalculationRequested();
    }

    /// <summary>
    /// Delete RotoPoint under cursor.
    /// </summary>
    private void DeletePointToolStripMenuItemClick(object sender, EventArgs e)
    {
      if (rightClickedRotoPoint != null)
      {
        // Only Yes deletes; No and Cancel leave the curve as it is.
        DialogResult result = MessageBox.Show("Delete the point?", "",
          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        if (result == DialogResult.Yes)
        {
          // Hover and selection are cleared as well, because they may refer to the removed point.
          currentRotoMask.Remove(rightClickedRotoPoint);
          rightClickedRotoPoint = null;
          overRotoPoint = null;
          currentRotoMask.SelectedRotoPoint = null;
          previewPictureBox.Invalidate();
          OnCurveChanged();
          OnCalculationRequested();
        }
      }
    }

    /// <summary>
    /// Handle any alt-key state change.
    /// </summary>
    private void KeyPressTimerTick(object sender, EventArgs e)
    {
      // Alt and Ctrl are polled on the timer tick (WinForms default interval 100 ms), not through
      // key events, so changes are seen even without focus.
      bool prevAlt = altPressed;
      bool prevControl = controlPressed;
      // detect alt key.
      if ((ModifierKeys & Keys.Alt) == Keys.Alt)
        // alt key pressed.
        altPressed = true;
      else
        // alt key not pressed.
        altPressed = false;
      // detect control key.
      if ((ModifierKeys & Keys.Control) == Keys.Control)
        // control key pressed.
        controlPressed = true;
      else
        // control key not pressed.
        controlPressed = false;
      // Repaints only on a change, so Paint can update the cursor and the handle layering.
      if (altPressed != prevAlt || controlPressed != prevControl)
        // key task changed => update pbox, to display correct icon.
        previewPictureBox.Invalidate();
    }

    #region Draw helper routines

    /// <summary>
    /// Delete last point drawn (while in drawing mode)
    /// </summary> 
    private void DeleteLastPointToolStripMenuItemClick(object sender, EventArgs e)
    {
      // Ignored once the curve is closed. The last stored point is removed, even if it is
      // disabled.
      if (currentRotoMask.Count > 0 && !currentRotoMask.RotoFrame.CurveClosed)
      {
        currentRotoMask.Remove(
          currentRotoMask[currentRotoMask.Count - 1]);
        previewPictureBox.Invalidate();
        OnCurveChanged();
        OnCalculationRequested();
      }
    }

    /// <summary>
    /// Reset point bexier handle
    /// </summary>
    private void ResetBezierHandlesToolStripMenuItemClick(object sender, EventArgs e)
    {
      if (rightClickedRotoPoint != null)
      {
        rightClickedRotoPoint.ResetBezierHandles();
        previewPictureBox.Invalidate();
        OnCurveChanged();
        OnCalculationRequested();
      }
    }

    /// <summary>
    /// Add a bezier curve to GraphicsPath using picture box scales offsets (not bitmap's one).
    /// </summary>
    private void AddPreviewBezierToPath(GraphicsPath path, RotoPoint roto1, RotoPoint roto2)
    {
      // calculate image position/size
      int x = RealToPreviewX(imageOffsetX) + previewOffsetX;
      int y = RealToPreviewY(imageOffsetY) + previewOffsetY;
      // Maps both anchors and their facing handles to screen points: the start anchor, its B2, the
      // end point's B1 and the end anchor, in that order as the cubic control points.
      path.AddBezier(new Point(
        RealToPreviewX(roto1.X) + x,
        RealToPreviewY(roto1.Y) + y),
        new Point(RealToPreviewX(roto1.AbsB2X) + x, RealToPreviewY(roto1.AbsB2Y) + y),
        new Point(RealToPreviewX(roto2.AbsB1X) + x, RealToPreviewY(roto2.AbsB1Y) + y),
        new Point(RealToPreviewX(roto2.X) + x, RealToPreviewY(roto2.Y) + y));
    }

    /// <summary>
    /// Draw a bezier curve with antialias mode, using picture box scales offsets (not bitmap's one).
    /// </summary>
    private void DrawPreviewBezier(Graphics g, Pen pen, RotoPoint roto1, RotoPoint roto2)
    {
      // calculate image position/size
      int x = RealToPreviewX(imageOffsetX) + previewOffsetX;
      int y = RealToPreviewY(imageOffsetY) + previewOffsetY;
      // Same mapping as AddPreviewBezierToPath, but draws one segment directly. Used for the
      // hovered-segment highlight.
      g.DrawBezier(pen,
        new Point(RealToPreviewX(roto1.X) + x, RealToPreviewY(roto1.Y) + y),
        new Point(RealToPreviewX(roto1.AbsB2X) + x, RealToPreviewY(roto1.AbsB2Y) + y),
        new Point(RealToPreviewX(roto2.AbsB1X) + x, RealToPreviewY(roto2.AbsB1Y) + y),
        new Point(RealToPreviewX(roto2.X) + x, RealToPreviewY(roto2.Y) + y));
    }

    /// <summary>
    /// draw curve's handles (Bezier lines).
    /// </summary>
    private void DrawPreviewBezierHandleLines(Graphics g, Pen pen, RotoPoint roto)
    {
      // calculate image position/size
      int x = RealToPreviewX(imageOffsetX) + previewOffsetX;
      int y = RealToPreviewY(imageOffsetY) + previewOffsetY;
      // Draws a line from the anchor to each of its two absolute handle positions.
      g.DrawLine(pen, new Point(RealToPreviewX(roto.X) + x, RealToPreviewY(roto.Y) + y), new Point(RealToPreviewX(roto.AbsB1X) + x, RealToPreviewY(roto.AbsB1Y) + y));
      g.DrawLine(pen, new Point(RealToPreviewX(roto.X) + x, RealToPreviewY(roto.Y) + y), new Point(RealToPreviewX(roto.AbsB2X) + x, RealToPreviewY(roto.AbsB2Y) + y));
    }

    /// <summary>
    /// Draw a small roto point square.
    /// </summary>
    private void DrawPreviewHandles(Graphics g, Pen pen1, Pen pen2, Brush brush, int x, int y)
    {
      // calculate image position/size
      int imgX = RealToPreviewX(imageOffsetX) + previewOffsetX;
      int imgY = RealToPreviewY(imageOffsetY) + previewOffsetY;

      // A fixed 5x5 square with its center on the mapped point, and a 3x3 outline inside it, so
      // handle size does not change with zoom.
      Rectangle rect = new Rectangle(RealToPreviewX(x) + imgX - 2, RealToPreviewY(y) + imgY - 2, 5, 5);
      Rectangle rect2 = new Rectangle(RealToPreviewX(x) + imgX - 1, RealToPreviewY(y) + imgY - 1, 3, 3);
      g.FillRectangle(brush, rect);
      g.DrawRectangle(pen1, rect);
      g.DrawRectangle(pen2, rect2);
    }

    /// <summary>
    /// Returns null when no point is enabled or the mask is empty.
    /// </summary>
    private RotoPoint FirstEnabledRotoPoint()
    {
      for (int i = 0; i < currentRotoMask.Count; i++)
        if (currentRotoMask[i].Enabled)
          return currentRotoMask[i];
      return null;
    }

    #endregion

    #region Component designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components holds the three context menus and the key timer, so disposing it also stops the
      // timer's polling.
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the picture box, which fills the control, the three context menus and their items,
    /// and the modifier-key timer, which starts enabled. It also wires the picture box's mouse and
    /// paint events to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(PreviewUserControl));
      previewPictureBox = new PictureBox();
      lineContextMenuStrip = new ContextMenuStrip(components);
      addPointToolStripMenuItem = new ToolStripMenuItem();
      pointContextMenuStrip = new ContextMenuStrip(components);
      deletePointToolStripMenuItem = new ToolStripMenuItem();
      resetBezierHandlesToolStripMenuItem = new ToolStripMenuItem();
      keyPressTimer = new Timer(components);
      drawContextMenuStrip = new ContextMenuStrip(components);
      deleteLastPointToolStripMenuItem = new ToolStripMenuItem();
      ((ISupportInitialize)previewPictureBox).BeginInit();
      lineContextMenuStrip.SuspendLayout();
      pointContextMenuStrip.SuspendLayout();
      drawContextMenuStrip.SuspendLayout();
      SuspendLayout();
      // 
      // previewPictureBox
      // 
      previewPictureBox.Dock = DockStyle.Fill;
      previewPictureBox.Location = new Point(0, 0);
      previewPictureBox.Name = "previewPictureBox";
      previewPictureBox.Size = new Size(627, 395);
      previewPictureBox.TabIndex = 0;
      previewPictureBox.TabStop = false;
      previewPictureBox.MouseMove += PreviewPictureBoxMouseMove;
      previewPictureBox.MouseDown += PreviewPictureBoxMouseDown;
      previewPictureBox.Paint += PreviewPictureBoxPaint;
      previewPictureBox.MouseUp += PreviewPictureBoxMouseUp;
      previewPictureBox.MouseEnter += PreviewPictureBoxMouseEnter;
      // 
      // lineContextMenuStrip
      // 
      lineContextMenuStrip.Items.AddRange(new ToolStripItem[] { addPointToolStripMenuItem });
      lineContextMenuStrip.Name = "lineContextMenuStrip";
      lineContextMenuStrip.Size = new Size(128, 26);
      // 
      // addPointToolStripMenuItem
      // 
      addPointToolStripMenuItem.Image = (Image)resources.GetObject("addPointToolStripMenuItem.Image");
      addPointToolStripMenuItem.Name = "addPointToolStripMenuItem";
      addPointToolStripMenuItem.Size = new Size(127, 22);
      addPointToolStripMenuItem.Text = "Add point";
      addPointToolStripMenuItem.Click += AddPointToolStripMenuItemClick;
      // 
      // pointContextMenuStrip
      // 
      pointContextMenuStrip.Items.AddRange(new ToolStripItem[] { deletePointToolStripMenuItem, resetBezierHandlesToolStripMenuItem });
      pointContextMenuStrip.Name = "pointContextMenuStrip";
      pointContextMenuStrip.Size = new Size(220, 48);
      // 
      // deletePointToolStripMenuItem
      // 
      deletePointToolStripMenuItem.Image = (Image)resources.GetObject("deletePointToolStripMenuItem.Image");
      deletePointToolStripMenuItem.Name = "deletePointToolStripMenuItem";
      deletePointToolStripMenuItem.Size = new Size(219, 22);
      deletePointToolStripMenuItem.Text = "Delete point";
      deletePointToolStripMenuItem.Click += DeletePointToolStripMenuItemClick;
      // 
      // resetBezierHandlesToolStripMenuItem
      // 
      resetBezierHandlesToolStripMenuItem.Image = (Image)resources.GetObject("resetBezierHandlesToolStripMenuItem.Image");
      resetBezierHandlesToolStripMenuItem.Name = "resetBezierHandlesToolStripMenuItem";
      resetBezierHandlesToolStripMenuItem.Size = new Size(219, 22);
      resetBezierHandlesToolStripMenuItem.Text = "Reset point's bezier handles";
      resetBezierHandlesToolStripMenuItem.Click += ResetBezierHandlesToolStripMenuItemClick;
      // 
      // keyPressTimer
      // 
      keyPressTimer.Enabled = true;
      keyPressTimer.Tick += KeyPressTimerTick;
      // 
      // drawContextMenuStrip
      // 
      drawContextMenuStrip.Items.AddRange(new ToolStripItem[] { deleteLastPointToolStripMenuItem });
      drawContextMenuStrip.Name = "drawContextMenuStrip";
      drawContextMenuStrip.Size = new Size(160, 26);
      // 
      // deleteLastPointToolStripMenuItem
      // 
      deleteLastPointToolStripMenuItem.Image = (Image)resources.GetObject("deleteLastPointToolStripMenuItem.Image");
      deleteLastPointToolStripMenuItem.Name = "deleteLastPointToolStripMenuItem";
      deleteLastPointToolStripMenuItem.Size = new Size(159, 22);
      deleteLastPointToolStripMenuItem.Text = "Delete last point";
      deleteLastPointToolStripMenuItem.Click += DeleteLastPointToolStripMenuItemClick;
      // 
      // PreviewUserControl
      // 
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      AutoScroll = true;
      Controls.Add(previewPictureBox);
      Name = "PreviewUserControl";
      Size = new Size(627, 395);
      ((ISupportInitialize)previewPictureBox).EndInit();
      lineContextMenuStrip.ResumeLayout(false);
      pointContextMenuStrip.ResumeLayout(false);
      drawContextMenuStrip.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    #region Event definition

    /// <summary>
    /// Delegate type for the CurveChanged event.
    /// </summary>
    public delegate void CurveChangedHandler(object sender, EventArgs e);

    public delegate void CurveClosedHandler(object sender, EventArgs e);

    public delegate void CalculationRequestedHandler(object sender, EventArgs e);

    /// <summary>
    /// The wheel delta is carried in MouseEventArgs.Delta.
    /// </summary>
    public delegate void ZoomChangedHandler(object sender, MouseEventArgs e);

    public delegate void SpecialKeyPressedHandler(object sender, KeyEventArgs e);

    #endregion
  }
}
