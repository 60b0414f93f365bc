using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace GalvaVik
{
	/// <summary>
	/// Full-screen form that lets the user pick a color by selecting an area of a screen capture.
	/// </summary>
	public class ScreenCaptureForm : System.Windows.Forms.Form
	{
		///<summary>Stores X coordinate for the start point of the selected area.</summary>
		private int selectionStartX;
		///<summary>Stores Y coordinate for the start point of the selected area.</summary>
		private int selectionStartY;
		///<summary>Stores X coordinate for the end point of the selected area.</summary>
		private int selectionEndX;
		///<summary>Stores Y coordinate for the end point of the selected area.</summary>
		private int selectionEndY;
		///<summary>Stores previous X coordinate for the end point of the selected area.
		///Used when dragging.</summary>
		private int lastEndX;
		///<summary>Stores previous Y coordinate for the end point of the selected area.
		///Used when dragging.</summary>
		private int lastEndY;
		///<summary>True when selecting (when the mouse is down on the pictureBox).</summary>
		private bool selecting;
		///<summary>True if dragging and the selection rectangle should be removed.</summary>
		private bool removeSelection;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox;
		
		/// <summary>
		/// Creates a new instance of the ScreenCaptureForm class.
		/// </summary>
		public ScreenCaptureForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Properties
		/// <summary>
		/// Gets the computed color from the captured image.
		/// </summary>
		public Color CapturedColor
		{
			get
			{
				// The selection covers the start point up to, but not including, the end point.
				// For example, start (10,20) and end (13,22) give left 10, top 20 and a 3 by 2
				// area of 6 pixels.
				int left = Math.Min(this.selectionStartX, this.selectionEndX);
				int top = Math.Min(this.selectionStartY, this.selectionEndY);
				int width = Math.Abs(this.selectionStartX - this.selectionEndX);
				int height = Math.Abs(this.selectionStartY - this.selectionEndY);
				// A click without dragging gives zero width or height; clamping averages the
				// single clicked pixel and keeps total above zero for the division.
				if (width < 1) width = 1;
				if (height < 1) height = 1;
				double red = 0;
				double green = 0;
				double blue = 0;
				double total = width * height;
				
				// For each pixel in the color are, compute the sum of the colors
				using (RawBitmapRgb24 raw = new RawBitmapRgb24((Bitmap)pictureBox.Image))
				{
					for(int y = top; y < top + height; y++)
					{
						for (int x = left; x < left + width; x++) {
							unsafe {
								// Format24bppRgb stores each pixel as blue, green, red bytes, so
								// index 2 is red and index 0 is blue.
								byte* pixel = raw[x, y];
								red += pixel[2];
								green += pixel[1];
								blue += pixel[0];
							}
						}
					}
				}
				
				// Calculate the average color
				red /= total;
				green /= total;
				blue /= total;
				
				// Each average lies in 0..255, and the cast truncates, so 12.9 becomes 12.
				return Color.FromArgb((int)red, (int)green, (int)blue);
			}
		}
		#endregion
		
		#region "screen capture methods"
			
		/// <summary>
		/// Captures the entire screen and shows it in the form
		/// </summary>
		public void CaptureScreen()
		{
			// VirtualScreen spans all monitors and may start at negative coordinates.
			Rectangle r = System.Windows.Forms.SystemInformation.VirtualScreen;
			
			// We want the form to be the same size as the screen, so we have to set both the
			// Size, but also the Height/Width. The section is required since we may have a
			// screen which starts at {-1,-1}, and we don't get the right coordinate system
			// otherwise
			Left = r.Left;
			Top = r.Top;
			Width = r.Width;
			Height = r.Height;
			
			// This 24-bit format is the byte layout CapturedColor reads pixels in.
			Bitmap memoryImage = new Bitmap(r.Width, r.Height, PixelFormat.Format24bppRgb);
			// Create a graphics object from the image, and paint the screen on it
			using (Graphics memoryGraphics = Graphics.FromImage(memoryImage))
			{
				// Copying the virtual screen's origin to 0,0 makes bitmap pixel (0,0) the top-left
				// of the whole desktop, matching the form placed there.
				memoryGraphics.CopyFromScreen(r.X, r.Y, 0, 0, r.Size,
				                              CopyPixelOperation.SourceCopy);
			}

			//Show the image
			if (pictureBox.Image != null)
				pictureBox.Image.Dispose();
			pictureBox.Image = memoryImage;
		}
		#endregion
		
		#region "event handlers"
		
		void PictureBoxMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.selectionStartX = e.X;
			this.selectionEndX = e.X;
			this.selectionStartY = e.Y;
			this.selectionEndY = e.Y;
			this.selecting = true;
			DrawSelectionRectangle();
		}
		
		void PictureBoxMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Close();
		}
		
		void PictureBoxMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.selecting)
			{
				// The previous end point is kept so the old frame can be drawn again at that spot,
				// which erases it.
				this.lastEndX = this.selectionEndX;
				this.lastEndY = this.selectionEndY;
				this.removeSelection = true;
				this.selectionEndX = e.X;
				this.selectionEndY = e.Y;      
				DrawSelectionRectangle();
			} // if selecting
		}
		
		/// <summary>
		/// Draws the selection rectangle with ControlPaint.
		/// </summary>
		private void DrawSelectionRectangle() 
		{
			// A reversible frame inverts the screen, so drawing the same rectangle twice removes
			// it. The old frame must be erased before the new one is drawn.
			if (this.removeSelection)
			{
				int left = Math.Min(this.selectionStartX, this.lastEndX);
				int top = Math.Min(this.selectionStartY, this.lastEndY);
				int width = Math.Abs(this.selectionStartX - this.lastEndX);
				int height = Math.Abs(this.selectionStartY - this.lastEndY);
				ControlPaint.DrawReversibleFrame(pictureBox.RectangleToScreen(new Rectangle(left, top, width, height)), Color.White, FrameStyle.Dashed);
			} // remove selection
			if (selecting)
			{
				int left = Math.Min(this.selectionStartX, this.selectionEndX);
				int top = Math.Min(this.selectionStartY, this.selectionEndY);
				int width = Math.Abs(this.selectionStartX - this.selectionEndX);
				int height = Math.Abs(this.selectionStartY - this.selectionEndY);
				ControlPaint.DrawReversibleFrame(pictureBox.RectangleToScreen(new Rectangle(left, top, width, height)), Color.White, FrameStyle.Dashed);
			} // draw selection
		} // DrawSelectionRectangle
		
		#endregion
		
		#region Windows Forms Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if(components != null)
                {
                components.Dispose();
                }
                if(pictureBox.Image != null)
                {
                pictureBox.Image.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(292, 266);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxMouseMove);
			this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxMouseDown);
			this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBoxMouseUp);
			// 
			// ScreenCaptureForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ScreenCaptureForm";
			this.Text = "ScreenCapture";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
