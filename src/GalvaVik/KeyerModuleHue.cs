/*
 * Builds a hue-based matte from a bitmap and keeps the settings behind it, shown as number
 * controls on this panel. CalculateHueMatte turns each pixel to HSL and measures how far its hue
 * lies from a target hue. The target is either the Hue property or, with difference keying on, the
 * pixel's entry in EmptyHue. That distance is shaped by the edge threshold, a low-saturation term
 * is added, and the result goes into the matte, which is then expanded and blurred.
 * CalculateHueWidth instead paints a preview into the bitmap itself. InitializeMatte must run
 * before CalculateMatte, and PrepareForCalculation or a control change fills the calc* fields that
 * both calculations read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// Keyer module: HUE.
	/// </summary>
	public class KeyerModuleHue : System.Windows.Forms.UserControl,IKeyerModuleInterface
	{
		private NumberUserControl saturationOpacityNumberUserControl;
		private System.Windows.Forms.GroupBox groupBox2;
		private NumberUserControl saturationThresholdNumberUserControl;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox hueWidthGroupBox;
		private NumberUserControl hueWidthNumberUserControl;
		private NumberUserControl edgeThresholdNumberUserControl;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox colDiffEdgeEnhancementsGroupBox;
		private System.Windows.Forms.Label colDiffShrinkLabel;
		private System.Windows.Forms.Label diffBlurLabel;
		private NumberUserControl blurNumberUserControl;
		private NumberUserControl expansionNumberUserControl;

		/// <summary>
		/// Snapshot of the control values taken by PrepareForCalculation; the calculations read
		/// these copies, not the controls, so a control changed after the snapshot has no effect
		/// until the next one.
		/// </summary>
		private float calcHueWidth;
		private float calcEdgeThreshold;
		private float calcSatThreshold;
		private float calcSatOpacity;
		private float calcBlur;
		private float calcExpansion;
		private float calcHue;
		private float calcSaturation;

		/// <summary>
		/// Created by InitializeMatte with one float per pixel, indexed y * width + x; the garbage
		/// and additive mattes are read with the same layout and must match the bitmap size.
		/// </summary>
		private Matte matte;
		private Matte garbageMatte;
		private Matte additiveMatte;
		private bool keyerEnabled;
		private bool differenceKeyingEnabled;

		/// <summary>
		/// When true, CalculateMatte computes the matte even while the keyer itself is disabled.
		/// </summary>
		private bool externalRequestForCalculation;

		private ScreenTypes screenType;
		private float hue;
		/// <summary>
		/// Per-pixel hues with the same indexing as the matte; read only when
		/// differenceKeyingEnabled is set, and then it must cover every pixel.
		/// </summary>
		private float[] emptyHue;
		private float saturation;
		private float[] emptySaturation;
		private float lightness;
		private float[] emptyLightness;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Matte Matte {
			get {
				return matte;
			}
		}

		public Matte GarbageMatte {
			set {
				garbageMatte = value;
			}
		}

		public Matte AdditiveMatte {
			set {
				additiveMatte = value;
			}
		}

		public bool KeyerEnabled {
			get {
				return keyerEnabled;
			}
			set {
				keyerEnabled = value;
				// Re-snapshots every control and raises CalculationRequested, so toggling
				// rendering always triggers a full recalculation.
				RequestCalculation(this,new EventArgs());
			}
		}

		public bool DifferenceKeyingEnabled {
			get {
				return differenceKeyingEnabled;
			}
			set {
				differenceKeyingEnabled = value;
			}
		}

		public bool ExternalRequestForCalculation {
			get {
				return externalRequestForCalculation;
			}

			set {
				externalRequestForCalculation = value;
			}
		}

		public ScreenTypes ScreenType {
			set {
				screenType = value;
			}
		}
		public float Hue {
			set {
				hue = value;
			}
		}
		public float[] EmptyHue {
			set {
				emptyHue = value;
			}
		}
		public float Saturation {
			set {
				saturation = value;
			}
		}
		public float[] EmptySaturation {
			set {
				emptySaturation = value;
			}
		}
		public float Lightness {
			set {
				lightness = value;
			}
		}
		public float[] EmptyLightness {
			set {
				emptyLightness = value;
			}
		}

		/// <summary>
		/// Fixed ten slots; SetExternalMatte with an index outside 0 to 9 throws
		/// IndexOutOfRangeException.
		/// </summary>
		private IKeyerModuleInterface[] externalMattes = new IKeyerModuleInterface[ 10 ];

		#region Event definitions

		/// <summary>
		/// Fires when we want to recalculate. 
		/// </summary>
		[Category("Action"),
		Description("Fires when calculation/full render is requested.")]
		public event Keyer.CalculationEventHandler CalculationRequested;

		[Category("Action"),
		Description("Fires when adjustment calculation is requested.")]
		public event Keyer.CalculationEventHandler AdjustmentCalculationRequested;

		#endregion

		public KeyerModuleHue () {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Calculate adjustments for the image.
		/// </summary>
		/// <param name="bmp"></param>
		public void CalculateAdjustments( Bitmap bmp, int parameter ) {
			// Uses the hue-width snapshot and overwrites bmp in place; parameter is not read.
			CalculateHueWidth( bmp, calcHueWidth );
		}

		/// <summary>
		/// Calculate the new matte.
		/// </summary>
		/// <param name="bmp"></param>
		public void CalculateMatte( Bitmap bmp ) {
			if ( keyerEnabled || externalRequestForCalculation ) {
				CalculateHueMatte( bmp, calcHueWidth, calcEdgeThreshold, calcSatThreshold, calcSatOpacity, calcBlur, calcExpansion, calcHue, calcSaturation );
			}
		}

		/// <summary>
		/// Initialise the matte with a blank one at the correct resolution. Called by Keyer.
		/// </summary>
		/// <param name="width">Width of blank matte. Usually from a raw bitmap.</param>
		/// <param name="height">Height of blank matte. Usually from a raw bitmap.</param>
		public void InitializeMatte( int width, int height ) {
			// Replaces any previous matte and clears both helper mattes, so callers must assign
			// GarbageMatte and AdditiveMatte again after each call.
			matte = new Matte( width , height );
			garbageMatte = null;
			additiveMatte = null;
		}

		/// <summary>
		/// Store references to other matte modules for combine operations.
		/// </summary>
		/// <param name="matteNumber"></param>
		/// <param name="extMatte"></param>
		public void SetExternalMatte( int matteNumber, IKeyerModuleInterface extMatte ) {
			externalMattes[ matteNumber ] = extMatte;
		}

		/// <summary>
		/// Resets the plugin to defaults.
		/// </summary>
		public void SetDefaults() {
			// Assigned through the field, so unlike the property setter this raises no calculation
			// request itself.
			keyerEnabled = false;
			hueWidthNumberUserControl.Value = 0m;
			edgeThresholdNumberUserControl.Value = 1m;
			saturationThresholdNumberUserControl.Value = 0m;
			saturationOpacityNumberUserControl.Value = 1m;
			blurNumberUserControl.Value = 0.2m;
			expansionNumberUserControl.Value = 0m;
		}

		/// <summary>
		/// Save settings to XML.
		/// </summary>
		/// <param name="w"></param>
		public void SaveXML( XMLHelper w, string node ) {
			w.WriteStartElement( node );

			// Element names here must match the paths ReadXML looks up.
			w.WriteElement< bool >( "Render", this.KeyerEnabled );
			w.WriteElement< decimal >( "HueWidth", hueWidthNumberUserControl.Value );
			w.WriteElement< decimal >( "EdgeThreshold", edgeThresholdNumberUserControl.Value );
			w.WriteElement< decimal >( "SaturationThreshold", saturationThresholdNumberUserControl.Value );
			w.WriteElement< decimal >( "SaturationOpacity", saturationOpacityNumberUserControl.Value );
			w.WriteElement< decimal >( "BlurStdDev", blurNumberUserControl.Value );
			w.WriteElement< decimal >( "Expansion", expansionNumberUserControl.Value );

			w.WriteEndElement();
		}

		/// <summary>
		/// This overload writes nothing.
		/// </summary>
		public void SaveXML( SimpleXml doc, string node ) {
		}

		/// <summary>
		/// Read settings from XML.
		/// </summary>
		/// <param name="doc"></param>
		public void ReadXML( SimpleXml doc, string node ) {
			KeyerEnabled = doc.GetValue( node + "/Render", false );
			hueWidthNumberUserControl.Value = doc.GetValue( node + "/HueWidth", 0m );
			edgeThresholdNumberUserControl.Value = doc.GetValue( node + "/EdgeThreshold", 1m );
			saturationThresholdNumberUserControl.Value = doc.GetValue( node + "/SaturationThreshold", 0m );
			saturationOpacityNumberUserControl.Value = doc.GetValue( node + "/SaturationOpacity", 1m );
			blurNumberUserControl.Value = doc.GetValue( node + "/BlurStdDev", 0.2m );
			// An ErodePixels value is read as a negative expansion, e.g. ErodePixels 2 gives
			// expansion -2; only when that comes out 0 (absent or zero) is Expansion used instead.
			decimal expansion = -doc.GetValue( node + "/ErodePixels", 0m );
			if ( expansion == 0 ) {
				expansion = doc.GetValue( node + "/Expansion", 0m );
			}
			expansionNumberUserControl.Value = expansion;
		}
				
		private void RequestAdjustmentCalculation(object sender, EventArgs e) {
			// Only hue width is snapshotted because the adjustment preview, CalculateHueWidth,
			// uses nothing else.
			calcHueWidth = (float)hueWidthNumberUserControl.Value;

			if (AdjustmentCalculationRequested != null) {
				AdjustmentCalculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
			}
		}

		public void PrepareForCalculation() {
			calcHueWidth = (float)hueWidthNumberUserControl.Value;
			calcEdgeThreshold = (float)edgeThresholdNumberUserControl.Value;
			calcSatThreshold = (float)saturationThresholdNumberUserControl.Value;
			calcSatOpacity = (float)saturationOpacityNumberUserControl.Value;
			calcBlur = (float)blurNumberUserControl.Value;
			calcExpansion = (float)expansionNumberUserControl.Value;
			// Hue and saturation come from the properties set by the caller, not from controls.
			calcHue = hue;
			calcSaturation = saturation;
		}

		private void RequestCalculation(object sender, EventArgs e) {
			PrepareForCalculation();

			if (CalculationRequested != null) {
				CalculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
			}
		}

		#region Hue

		/// <summary>
		/// Preview: pixels whose hue falls inside the width become magenta (220, 0, 220), all
		/// others become grey at their lightness.
		/// </summary>
		private void CalculateHueWidth(Bitmap bmp, float hueWidth) {
			using (RawBitmapRgb24 bitmap = new RawBitmapRgb24(bmp)) {
				int height;
				int width;

				height = bitmap.Height;
				width = bitmap.Width;

				int index = 0;
				float halfHueWidth = hueWidth * 0.5f;

				unsafe {
					byte *scanPtr = bitmap.Begin;
					for (int y = 0; y < height; y++) {
						for (int x = 0; x < width; x++, scanPtr+=3) {
							float newBGR;

							// If we're using a garbage matte, any completely black garbage matte pixels get skipped and always set to magenta.
							// Same for additive matte.
							if (garbageMatte != null && garbageMatte.matte[y * width + x] == 0) {
								// Magenta is forced only where the garbage matte is black and
								// there is no additive matte or it is also zero at that pixel.
								if (additiveMatte == null || additiveMatte.matte[y * width + x] == 0) {
									scanPtr[0] = 220;
									scanPtr[1] = 0;
									scanPtr[2] = 220;
									continue; // skip these pixels
								}
							}

							float H, S, L;
							
							// RGB24 memory holds blue, green, red in that order, hence the
							// reversed indices.
							Conversions.RgbToHsl( scanPtr[2], scanPtr[1], scanPtr[0], out H, out S, out L  );

							float selectHue = hue;
							if ( differenceKeyingEnabled ) {
								selectHue = emptyHue[ index + x ];
							}

							float minHue = selectHue - halfHueWidth;
							float maxHue = selectHue + halfHueWidth;

							// The three tests handle wrap-around at 360: with selectHue 355 and
							// width 20 the range is 345 to 365, so H 3 fails the first two tests
							// but H + 360 = 363 passes.
							if ((H > minHue) && (H < maxHue)) {
								newBGR = 0;
							} else if ((H-360.0f > minHue) && (H-360.0f < maxHue)) {
								newBGR = 0;
							} else if ((H+360.0f > minHue) && (H+360.0f < maxHue)) {
								newBGR = 0;
							} else {
								newBGR = L;
							}

							// An additive matte at 0.99 or more forces the pixel out of the key
							// even inside the hue range.
							if ( additiveMatte != null && additiveMatte.matte[ y * width + x ] >= 0.99f ) {
								newBGR = L;
							}

							// Because the key is detected by value, a pixel with lightness 0
							// outside the range also turns magenta.
							if ( newBGR == 0 ) {
								scanPtr[0] = 220;
								scanPtr[1] = 0;
								scanPtr[2] = 220;
							} else {
								newBGR *= 255;

								scanPtr[0] = scanPtr[1] = scanPtr[2] = (byte) newBGR;
							}
						}
						// Offset skips the row padding, and index keeps the start of the current
						// row so index + x addresses the pixel.
						scanPtr += bitmap.Offset;
						index += width;
					}
				}
			}
		}

		private void CalculateHueMatte( Bitmap bmp, float hueWidth, float edgeThreshold, float satThreshold, float satOpacity, float blur, float expansion, float pHue, float pSaturation ) {
			// Edge threshold 1 gives threshold 0 and thresCorNum 1, so corHueDiff equals hueDiff;
			// edge threshold 0.5 gives threshold 0.4995 and thresCorNum about 1.998; edge
			// threshold 0 gives threshold 0.999 and thresCorNum 1000.
			float threshold = 0.999f - edgeThreshold * 0.999f;
			float thresCorNum = 1/(1 - threshold);
			float thresCorSat;
			// Opacity 1 would divide by zero, so a large fixed factor is used; opacity 0.5 gives a
			// factor of 2.
			if ((1 - satOpacity) == 0) {
				thresCorSat = 1001.0f; // really high! :o
			} else {
				thresCorSat = 1/(1 - satOpacity);
			}

			using (RawBitmapRgb24 bitmap = new RawBitmapRgb24(bmp)) {
				int x, y;
				int height;
				int width;

				height = bitmap.Height;
				width = bitmap.Width;

				int index = 0;

				float halfHueWidth = hueWidth * 0.5f;

				float matteValue, hueDiff, corHueDiff, satDiff;

				unsafe {
					byte *scanPtr = bitmap.Begin;
					for (y = 0; y < height; y++) {
						for (x = 0; x < width; x++) {

							// If we're using a garbage matte, any completely black garbage matte pixels get skipped and set to black matte.
							if (garbageMatte == null || garbageMatte.matte[y * width + x] != 0 || ( additiveMatte != null && additiveMatte.matte[y * width + x] != 0 ) ) {
								
								float H, S, L;
							
								Conversions.RgbToHsl( scanPtr[2], scanPtr[1], scanPtr[0], out H, out S, out L  );

								float selectHue = pHue;
								if ( differenceKeyingEnabled ) {
									selectHue = emptyHue[ index + x ];
								}

								float minHue = selectHue - halfHueWidth;
								float maxHue = selectHue + halfHueWidth;

								if ((H > minHue) && (H < maxHue)) {
									// hueDiff is 0 at the target hue and 1 at the range edge, e.g.
									// target 120, width 40, H 130 gives 10 / 20 = 0.5.
									hueDiff = Math.Abs((selectHue - H) / halfHueWidth);
									hueDiff = Math.Min( hueDiff, 1 );
									hueDiff = Math.Max( hueDiff, 0 );
								} else if ((H-360.0f > minHue) && (H-360.0f < maxHue)) {
									hueDiff = Math.Abs((selectHue - (H - 360.0f))/halfHueWidth);
									hueDiff = Math.Min( hueDiff, 1 );
									hueDiff = Math.Max( hueDiff, 0 );
								} else if ((H+360.0f > minHue) && (H+360.0f < maxHue)) {
									hueDiff = Math.Abs((selectHue - (H + 360.0f))/halfHueWidth);
									hueDiff = Math.Min( hueDiff, 1 );
									hueDiff = Math.Max( hueDiff, 0 );
								} else {
									// Hues outside the range count as fully distant, giving a
									// matte value of at least 1.
									hueDiff = 1.0f;
								}

								// Correct using threshold
								if ( hueDiff <= threshold ) {
									corHueDiff = 0.0f;
								} else {
									corHueDiff = ( hueDiff - threshold ) * thresCorNum;
								}

								// satThreshold 0.2 and S 0.1 give satDiff 0.5; with satThreshold 0
								// the test S < 0 is expected to fail, so this term drops out.
								if ( S < satThreshold ) {
									satDiff = ( satThreshold - S ) / satThreshold;
								} else {
									satDiff = 0;
								}
								
								// Both terms are non-negative, so only the upper clamp is needed;
								// e.g. hueDiff 0.5 with threshold 0 and low saturation off gives
								// 0.5 * 0.5 = 0.25.
								matteValue = hueDiff * corHueDiff + satDiff * thresCorSat;

								if ( matteValue > 1.0f ) matteValue = 1.0f;
								matte.matte[index + x] = matteValue;
							} else {
								matte.matte[index + x] = 0;
							}
							// The pointer advances here for both branches, since this loop has no
							// early continue.
							scanPtr += 3;
						}
						scanPtr += bitmap.Offset;
						index += width;
					}
				}
			}

			// Expansion runs before the blur; blur values of 0.29 or less, including the
			// SetDefaults value 0.2, skip blurring altogether.
			if (expansion != 0) {
				matte.Expand( expansion );
			}

			if (blur > 0.29f) {
				matte.Gaussian1DBlur(blur);
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only the designer container is disposed, and only on an explicit Dispose.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.colDiffEdgeEnhancementsGroupBox = new System.Windows.Forms.GroupBox();
			this.expansionNumberUserControl = new NumberUserControl();
			this.blurNumberUserControl = new NumberUserControl();
			this.diffBlurLabel = new System.Windows.Forms.Label();
			this.colDiffShrinkLabel = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.edgeThresholdNumberUserControl = new NumberUserControl();
			this.hueWidthGroupBox = new System.Windows.Forms.GroupBox();
			this.hueWidthNumberUserControl = new NumberUserControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.saturationThresholdNumberUserControl = new NumberUserControl();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.saturationOpacityNumberUserControl = new NumberUserControl();
			this.colDiffEdgeEnhancementsGroupBox.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.hueWidthGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// colDiffEdgeEnhancementsGroupBox
			// 
			this.colDiffEdgeEnhancementsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																										  this.expansionNumberUserControl,
																										  this.blurNumberUserControl,
																										  this.diffBlurLabel,
																										  this.colDiffShrinkLabel});
			this.colDiffEdgeEnhancementsGroupBox.Location = new System.Drawing.Point(571, 3);
			this.colDiffEdgeEnhancementsGroupBox.Name = "colDiffEdgeEnhancementsGroupBox";
			this.colDiffEdgeEnhancementsGroupBox.Size = new System.Drawing.Size(278, 124);
			this.colDiffEdgeEnhancementsGroupBox.TabIndex = 14;
			this.colDiffEdgeEnhancementsGroupBox.TabStop = false;
			this.colDiffEdgeEnhancementsGroupBox.Text = "Edge enhancements";
			// 
			// expansionNumberUserControl
			// 
			this.expansionNumberUserControl.DecimalPlaces = 2;
			this.expansionNumberUserControl.Increment = new System.Decimal(new int[] {
																						 1,
																						 0,
																						 0,
																						 65536});
			this.expansionNumberUserControl.Location = new System.Drawing.Point(8, 87);
			this.expansionNumberUserControl.Maximum = new System.Decimal(new int[] {
																					   10,
																					   0,
																					   0,
																					   0});
			this.expansionNumberUserControl.Minimum = new System.Decimal(new int[] {
																					   10,
																					   0,
																					   0,
																					   -2147483648});
			this.expansionNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.expansionNumberUserControl.Name = "expansionNumberUserControl";
			this.expansionNumberUserControl.NameText = "Value";
			this.expansionNumberUserControl.NameTextWidth = 0;
			this.expansionNumberUserControl.Size = new System.Drawing.Size(264, 26);
			this.expansionNumberUserControl.TabIndex = 1;
			this.expansionNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.expansionNumberUserControl.UnitText = "pixel";
			this.expansionNumberUserControl.Value = new System.Decimal(new int[] {
																					 0,
																					 0,
																					 0,
																					 0});
			this.expansionNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// blurNumberUserControl
			// 
			this.blurNumberUserControl.DecimalPlaces = 2;
			this.blurNumberUserControl.Increment = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					131072});
			this.blurNumberUserControl.Location = new System.Drawing.Point(8, 33);
			this.blurNumberUserControl.Maximum = new System.Decimal(new int[] {
																				  471,
																				  0,
																				  0,
																				  131072});
			this.blurNumberUserControl.Minimum = new System.Decimal(new int[] {
																				  25,
																				  0,
																				  0,
																				  131072});
			this.blurNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.blurNumberUserControl.Name = "blurNumberUserControl";
			this.blurNumberUserControl.NameText = "Value";
			this.blurNumberUserControl.NameTextWidth = 0;
			this.blurNumberUserControl.Size = new System.Drawing.Size(264, 26);
			this.blurNumberUserControl.TabIndex = 0;
			this.blurNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.blurNumberUserControl.UnitText = "st.d.";
			this.blurNumberUserControl.Value = new System.Decimal(new int[] {
																				25,
																				0,
																				0,
																				131072});
			this.blurNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// diffBlurLabel
			// 
			this.diffBlurLabel.Location = new System.Drawing.Point(6, 16);
			this.diffBlurLabel.Name = "diffBlurLabel";
			this.diffBlurLabel.Size = new System.Drawing.Size(80, 13);
			this.diffBlurLabel.TabIndex = 0;
			this.diffBlurLabel.Text = "Blur";
			// 
			// colDiffShrinkLabel
			// 
			this.colDiffShrinkLabel.Location = new System.Drawing.Point(6, 68);
			this.colDiffShrinkLabel.Name = "colDiffShrinkLabel";
			this.colDiffShrinkLabel.Size = new System.Drawing.Size(160, 13);
			this.colDiffShrinkLabel.TabIndex = 2;
			this.colDiffShrinkLabel.Text = "Matte expansion";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.edgeThresholdNumberUserControl});
			this.groupBox4.Location = new System.Drawing.Point(287, 3);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(278, 59);
			this.groupBox4.TabIndex = 13;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Edge threshold";
			// 
			// edgeThresholdNumberUserControl
			// 
			this.edgeThresholdNumberUserControl.DecimalPlaces = 3;
			this.edgeThresholdNumberUserControl.Increment = new System.Decimal(new int[] {
																							 1,
																							 0,
																							 0,
																							 196608});
			this.edgeThresholdNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.edgeThresholdNumberUserControl.Maximum = new System.Decimal(new int[] {
																						   1,
																						   0,
																						   0,
																						   0});
			this.edgeThresholdNumberUserControl.Minimum = new System.Decimal(new int[] {
																						   0,
																						   0,
																						   0,
																						   0});
			this.edgeThresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.edgeThresholdNumberUserControl.Name = "edgeThresholdNumberUserControl";
			this.edgeThresholdNumberUserControl.NameText = "Value";
			this.edgeThresholdNumberUserControl.NameTextWidth = 0;
			this.edgeThresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.edgeThresholdNumberUserControl.TabIndex = 0;
			this.edgeThresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.edgeThresholdNumberUserControl.UnitText = "level";
			this.edgeThresholdNumberUserControl.Value = new System.Decimal(new int[] {
																						 1,
																						 0,
																						 0,
																						 0});
			this.edgeThresholdNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// hueWidthGroupBox
			// 
			this.hueWidthGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.hueWidthNumberUserControl});
			this.hueWidthGroupBox.Location = new System.Drawing.Point(3, 3);
			this.hueWidthGroupBox.Name = "hueWidthGroupBox";
			this.hueWidthGroupBox.Size = new System.Drawing.Size(278, 59);
			this.hueWidthGroupBox.TabIndex = 12;
			this.hueWidthGroupBox.TabStop = false;
			this.hueWidthGroupBox.Text = "Hue width";
			// 
			// hueWidthNumberUserControl
			// 
			this.hueWidthNumberUserControl.DecimalPlaces = 2;
			this.hueWidthNumberUserControl.Increment = new System.Decimal(new int[] {
																						1,
																						0,
																						0,
																						131072});
			this.hueWidthNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.hueWidthNumberUserControl.Maximum = new System.Decimal(new int[] {
																					  360,
																					  0,
																					  0,
																					  0});
			this.hueWidthNumberUserControl.Minimum = new System.Decimal(new int[] {
																					  1,
																					  0,
																					  0,
																					  131072});
			this.hueWidthNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.hueWidthNumberUserControl.Name = "hueWidthNumberUserControl";
			this.hueWidthNumberUserControl.NameText = "Value";
			this.hueWidthNumberUserControl.NameTextWidth = 0;
			this.hueWidthNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.hueWidthNumberUserControl.TabIndex = 0;
			this.hueWidthNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.hueWidthNumberUserControl.UnitText = "deg.";
			this.hueWidthNumberUserControl.Value = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					131072});
			this.hueWidthNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.saturationThresholdNumberUserControl});
			this.groupBox1.Location = new System.Drawing.Point(3, 68);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(278, 59);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Saturation threshold";
			// 
			// saturationThresholdNumberUserControl
			// 
			this.saturationThresholdNumberUserControl.DecimalPlaces = 3;
			this.saturationThresholdNumberUserControl.Increment = new System.Decimal(new int[] {
																								   1,
																								   0,
																								   0,
																								   196608});
			this.saturationThresholdNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.saturationThresholdNumberUserControl.Maximum = new System.Decimal(new int[] {
																								 1,
																								 0,
																								 0,
																								 0});
			this.saturationThresholdNumberUserControl.Minimum = new System.Decimal(new int[] {
																								 0,
																								 0,
																								 0,
																								 131072});
			this.saturationThresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.saturationThresholdNumberUserControl.Name = "saturationThresholdNumberUserControl";
			this.saturationThresholdNumberUserControl.NameText = "Value";
			this.saturationThresholdNumberUserControl.NameTextWidth = 0;
			this.saturationThresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.saturationThresholdNumberUserControl.TabIndex = 0;
			this.saturationThresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.saturationThresholdNumberUserControl.UnitText = "level";
			this.saturationThresholdNumberUserControl.Value = new System.Decimal(new int[] {
																							   0,
																							   0,
																							   0,
																							   0});
			this.saturationThresholdNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.saturationOpacityNumberUserControl});
			this.groupBox2.Location = new System.Drawing.Point(287, 68);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(278, 59);
			this.groupBox2.TabIndex = 14;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Saturation opacity";
			// 
			// saturationOpacityNumberUserControl
			// 
			this.saturationOpacityNumberUserControl.DecimalPlaces = 3;
			this.saturationOpacityNumberUserControl.Increment = new System.Decimal(new int[] {
																								 1,
																								 0,
																								 0,
																								 196608});
			this.saturationOpacityNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.saturationOpacityNumberUserControl.Maximum = new System.Decimal(new int[] {
																							   1,
																							   0,
																							   0,
																							   0});
			this.saturationOpacityNumberUserControl.Minimum = new System.Decimal(new int[] {
																							   0,
																							   0,
																							   0,
																							   0});
			this.saturationOpacityNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.saturationOpacityNumberUserControl.Name = "saturationOpacityNumberUserControl";
			this.saturationOpacityNumberUserControl.NameText = "Value";
			this.saturationOpacityNumberUserControl.NameTextWidth = 0;
			this.saturationOpacityNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.saturationOpacityNumberUserControl.TabIndex = 0;
			this.saturationOpacityNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.saturationOpacityNumberUserControl.UnitText = "level";
			this.saturationOpacityNumberUserControl.Value = new System.Decimal(new int[] {
																							 1,
																							 0,
																							 0,
																							 0});
			this.saturationOpacityNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// KeyerModuleHue
			// 
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.colDiffEdgeEnhancementsGroupBox);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.hueWidthGroupBox);
			this.Name = "KeyerModuleHue";
			this.Size = new System.Drawing.Size(854, 134);
			this.colDiffEdgeEnhancementsGroupBox.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.hueWidthGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
