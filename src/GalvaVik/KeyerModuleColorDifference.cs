/*
 * Computes a per-pixel alpha matte from a 24-bit bitmap by measuring how far the screen-colour
 * channel exceeds the others (or, for black and white screens, a weighted brightness), and hosts
 * the controls that set the parameters. Control changes copy the control values into the calc*
 * fields and then raise CalculationRequested, or AdjustmentCalculationRequested for the black
 * threshold, so the host can re-render. The host is expected to call InitializeMatte with the
 * image size first, then set the garbage and additive mattes, because InitializeMatte clears them.
 * It then calls PrepareForCalculation and CalculateMatte. CalculateAdjustments instead overwrites
 * the bitmap with a grey preview of the thresholded difference. Settings are written and read as
 * XML, with the algorithm stored by its display name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// This module calculates a matte using color difference methods.
	///
	/// This module extends "UserControl" by providing the xml load/save methods,
	/// and the common method to call by the keyer.
	///
	/// The "Matte" provided is where this module writes the calculated matte(alpha channel).
	/// </summary>
	public class KeyerModuleColorDifference : UserControl, IKeyerModuleInterface
	{
		#region Private members

		#region Parameters

		/// <summary>
		/// Snapshot of the control values taken by PrepareForCalculation or
		/// RequestAdjustmentCalculation; the calculation methods read only these, never the
		/// controls directly.
		/// </summary>
		private int calcThreshold;
		private int calcAlgo;
		private int calcOpacity;
		private ScreenTypes calcScreenType;
		private float calcBlur;
		private float calcExpansion;

		#endregion

		#region Mattes

		/// <summary>
		/// Output matte, one float per pixel in row-major order (index y * width + x), created by
		/// InitializeMatte; CalculateMatte fills it with values from 0 to 1.
		/// </summary>
		private Matte matte;
		/// <summary>
		/// When set, pixels where this matte is exactly 0 are excluded: they get alpha 0 in the
		/// matte and are painted yellow in the preview, unless the additive matte is nonzero there.
		/// </summary>
		private Matte garbageMatte;
		/// <summary>
		/// Nonzero values override the garbage matte's exclusion; in the preview, values of 0.99 or
		/// more also invert the grey level to the raw difference.
		/// </summary>
		private Matte additiveMatte;

		#endregion

		/// <summary>
		/// Up to ten modules stored by SetExternalMatte under indexes 0 to 9.
		/// </summary>
		private IKeyerModuleInterface[] externalMattes= new IKeyerModuleInterface[10];		// Matte alternatives

		#region Render control

		private bool keyerEnabled;				// If is on or off
		private bool differenceKeyingEnabled;
		/// <summary>
		/// Lets CalculateMatte run even while the keyer is switched off.
		/// </summary>
		private bool externalRequestForCalculation;

		#endregion

		#region Screen type and opacity

		private ScreenTypes screenType;

		#endregion

		#region Custom screen variables

		/// <summary>
		/// A value of 0 or more switches both calculations to hue-rotation mode, where ScreenType
		/// is ignored and the green difference is used on the rotated colour.
		/// </summary>
		private float hue;
		private float[] emptyHue;
		private float saturation;
		private float[] emptySaturation;
		private float lightness;
		private float[] emptyLightness;

		#endregion

		#region Algorithms

		/// <summary>
		/// Must list the names in the same order as the combo box items, because SaveXML writes the
		/// name at SelectedIndex and ReadXML maps a stored name back to its index.
		/// </summary>
		private string[] colDiffAlgoStrings= new string[]
																	{
																		"Subtract largest channel",
																		"Subtract single channel",
																		"Subtract alternative single channel",
																		"Subtract average"
																	};

		#endregion

		#region Events delegates

		/// <summary>
		/// Backing delegates for the two events; each is null while it has no subscriber, which is
		/// why callers test it before invoking.
		/// </summary>
		private Keyer.CalculationEventHandler calculationRequested;
		private Keyer.CalculationEventHandler adjustmentCalculationRequested;

		#endregion

		#endregion

		public KeyerModuleColorDifference()
		{
			InitializeComponent();
		}

		#region Public properties

		public Matte Matte
		{
			get
			{
				return matte;
			}
		}

		/// <summary>
		/// Has to be set after InitializeMatte, which resets it to null.
		/// </summary>
		public Matte GarbageMatte
		{
			set
			{
				garbageMatte= value;
			}
		}

		public Matte AdditiveMatte
		{
			set
			{
				additiveMatte= value;
			}
		}

		public bool KeyerEnabled
		{
			get
			{
				return keyerEnabled;
			}
			set
			{
				keyerEnabled= value;
				// Toggling the keyer re-snapshots every parameter and asks the host for a full
				// render.
				this.RequestCalculation(this, new EventArgs());
			}
		}

		public bool DifferenceKeyingEnabled
		{
			get
			{
				return differenceKeyingEnabled;
			}
			set
			{
				differenceKeyingEnabled= value;
			}
		}

		public bool ExternalRequestForCalculation
		{
			get
			{
				return externalRequestForCalculation;
			}
			set
			{
				externalRequestForCalculation= value;
			}
		}

		public ScreenTypes ScreenType
		{
			set
			{
				screenType= value;
			}
		}

		public float Hue
		{
			set
			{
				hue= value;
			}
		}

		public float[] EmptyHue
		{
			set
			{
				emptyHue= value;
			}
		}

		public float Saturation
		{
			set
			{
				saturation= value;
			}
		}

		public float[] EmptySaturation
		{
			set
			{
				emptySaturation= value;
			}
		}

		public float Lightness
		{
			set
			{
				lightness= value;
			}
		}

		public float[] EmptyLightness
		{
			set
			{
				emptyLightness= value;
			}
		}

		#endregion

		#region Events

		[Description("Fires when calculation/full render is requested.")]
		[Category("Action")]
		public event Keyer.CalculationEventHandler CalculationRequested
		{
			add
			{
				calculationRequested+= value;
			}
			remove
			{
				calculationRequested-= value;
			}
		}

		[Description("Fires when adjustment calculation is requested.")]
		[Category("Action")]
		public event Keyer.CalculationEventHandler AdjustmentCalculationRequested
		{
			add
			{
				adjustmentCalculationRequested+= value;
			}
			remove
			{
				adjustmentCalculationRequested-= value;
			}
		}

		#endregion

		#region Public Keyer support methods

		/// <summary>
		/// This method calculates the parts of the keyer that can be calculated like curves, etc.
		/// This method does not call the matte-calculation.
		/// </summary>
		public void CalculateAdjustments(Bitmap bmp, int parameter)
		{
			// The parameter argument is not used; threshold, algorithm and screen type come from
			// the last snapshot, not from the controls.
			CalculateBlackThreshold(bmp, calcThreshold, calcAlgo, calcScreenType);
		}

		/// <summary>
		/// Call this method to calculate the matte, prepared in the "PrepareForCalculation()".
		/// </summary>
		public void CalculateMatte(Bitmap bmp)
		{
			// When neither flag is set, the matte keeps whatever it held from the previous run.
			if(keyerEnabled || externalRequestForCalculation)
			{
				#region Color Difference matte

			  this.CalculateColorDifferenceMatte(bmp, calcThreshold, calcAlgo, calcScreenType, calcOpacity, calcBlur, calcExpansion);

				#endregion
			}
		}

		public void InitializeMatte(int width, int height)
		{
			// The matte must match the bitmap size, because the calculation indexes it with the
			// bitmap's width and height.
			matte= new Matte(width, height);
			garbageMatte= null;
			additiveMatte= null;
		}

		public void SetExternalMatte(int matteNumber, IKeyerModuleInterface extMatte)
		{
			// A matteNumber outside 0 to 9 throws, since the array has ten slots.
			externalMattes[matteNumber]= extMatte;
		}

		public void SetDefaults()
		{
			// Assigned through the field, so unlike the KeyerEnabled setter this raises no
			// calculation request.
			keyerEnabled= false;

			blackThresholdNumberUserControl.Value= 0;
			algorithmComboBox.SelectedIndex= 0;
			opacityNumberUserControl.Value= 255;
			blurNumberUserControl.Value= 0.2M;
			expansionNumberUserControl.Value= 0;
		}

		#region XML

		public void SaveXML(XMLHelper w, string node)
		{
			w.WriteStartElement(node);

			w.WriteElement<bool>("Render", KeyerEnabled);
			w.WriteElement<decimal>("BlackThreshold", blackThresholdNumberUserControl.Value);
			// Stored as the algorithm name rather than its index.
			w.WriteElement<string>("Algorithm", colDiffAlgoStrings[algorithmComboBox.SelectedIndex]);
			w.WriteElement<decimal>("Opacity", opacityNumberUserControl.Value);
			w.WriteElement<decimal>("BlurStdDev", blurNumberUserControl.Value);
			w.WriteElement<decimal>("Expansion", expansionNumberUserControl.Value);

			w.WriteEndElement();
		}

		public void SaveXML(SimpleXml doc, string node)
		{
		}

		public void ReadXML(SimpleXml doc, string node)
		{
			// Goes through the property, so loading a document also snapshots the parameters and
			// requests a render.
			this.KeyerEnabled= doc.GetValue(node + "/Render",false);
			blackThresholdNumberUserControl.Value= doc.GetValue(node + "/BlackThreshold",0M);
			algorithmComboBox.SelectedIndex= doc.GetStringIndex(node + "/Algorithm",colDiffAlgoStrings, 0);
			opacityNumberUserControl.Value= doc.GetValue(node + "/Opacity", 255M);
			blurNumberUserControl.Value= doc.GetValue(node + "/BlurStdDev", 0.2M);
			// An ErodePixels value is taken as a negative expansion, so ErodePixels 2 gives -2;
			// only when that yields 0 is the Expansion element read instead.
			decimal expansion= -doc.GetValue(node + "/ErodePixels", 0M);
			if(expansion == 0M)
			{
				expansion= doc.GetValue(node + "/Expansion", 0M);
			}
			expansionNumberUserControl.Value= expansion;
		}

		#endregion

		#endregion

		#region Private methods

		#region Private calculation methods

		private void RequestAdjustmentCalculation(object sender, EventArgs e)
		{
			// Copies only the three values that the threshold preview needs; opacity, blur and
			// expansion keep their earlier snapshot.
			calcThreshold= (int)blackThresholdNumberUserControl.Value;
			calcAlgo= algorithmComboBox.SelectedIndex;
			calcScreenType= screenType;

			if(adjustmentCalculationRequested != null)
			{
				adjustmentCalculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
			}
		}

		public void PrepareForCalculation()
		{
			// Copies all six parameters; the threshold control has a maximum of 254, so the
			// derived 255 - threshold stays at least 1.
			calcThreshold= (int)blackThresholdNumberUserControl.Value;
			calcAlgo= algorithmComboBox.SelectedIndex;
			calcScreenType= screenType;
			calcOpacity= (int)opacityNumberUserControl.Value;
			calcBlur= (float)blurNumberUserControl.Value;
			calcExpansion= (float)expansionNumberUserControl.Value;
		}

		private void RequestCalculation(object sender, EventArgs e)
		{
			PrepareForCalculation();

			if(calculationRequested != null)
			{
				calculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
			}
		}

		#endregion

		#region Color difference methods

		/// <summary>
		/// Returns how much red exceeds the other channels under the selected algorithm, never
		/// below 0; an algorithm index outside 0 to 3 yields 0.
		/// </summary>
		private int ColDiffRed(int r, int g, int b, int algo)
		{
			int result= 0;
			switch(algo)
			{
				case 0:		// Largest
				{
					// Example: r=200, g=50, b=80 gives 200 - 80 = 120. Results below zero are
					// clamped to 0.
					result= r - Math.Max(g,b);
					if(result < 0) result= 0;
				}
				break;
				case 1:		// G to R
				{
					result= r - g;
					if(result < 0) result= 0;
				}
				break;
				case 2:		// B to R
				{
					result= r - b;
					if(result < 0) result= 0;
				}
				break;
				case 3:		// Average
				{
					// Integer division; for example r=200, g=60, b=101 gives 200 - 80 = 120.
					result= r - (g + b) / 2;
					if(result < 0) result= 0;
				}
				break;
			}

			return result;
		}

		private int ColDiffGreen(int r, int g, int b, int algo)
		{
			int result= 0;
			switch(algo)
			{
				case 0:		// Largest
				{
					result= g - Math.Max(r,b);
					if(result < 0) result= 0;
				}
				break;
				case 1:		// R to G
				{
					result= g - r;
					if(result < 0) result= 0;
				}
				break;
				case 2:		// B to G
				{
					result= g - b;
					if(result < 0) result= 0;
				}
				break;
				case 3:		// Average
				{
					result= g - (b + r) / 2;
					if(result < 0) result= 0;
				}
				break;
			}

			return result;
		}

		private int ColDiffBlue(int r, int g, int b, int algo)
		{
			int result= 0;
			switch(algo)
			{
				case 0:		// Largest
				{
					result= b - Math.Max(r,g);
					if(result < 0) result= 0;
				}
				break;
				case 1:		// R to B
				{
					result= b - r;
					if(result < 0) result= 0;
				}
				break;
				case 2:		// G to B
				{
					result= b - g;
					if(result < 0) result= 0;
				}
				break;
				case 3:		// Average
				{
					result= b - (r + g) / 2;
					if(result < 0) result= 0;
				}
				break;
			}

			return result;
		}

		/// <summary>
		/// Weighted brightness with weights summing to 1.0, inverted so a black pixel gives 255 and
		/// brighter pixels give less.
		/// </summary>
		private int ColDiffBlack(int r, int g, int b)
		{
			return 255 - (int)(r*0.29f + g*0.59f + b*0.12f);
		}

		private int ColDiffWhite(int r, int g, int b)
		{
			// The same weighted brightness, not inverted, so brighter pixels give the larger
			// difference against a white screen.
			return (int)(r*0.29f + g*0.59f + b*0.12f);
		}

		#endregion

		#region Color difference

		private unsafe void CalculateBlackThreshold(Bitmap bmp, int threshold, int algo, ScreenTypes sType)
		{
			using(RawBitmapRgb24 raw= new RawBitmapRgb24(bmp))
			{
				int height= raw.Height;
				int width= raw.Width;
				// With threshold 20, thr is 235: a difference of 100 shows as grey 135, and a
				// difference of 235 or more is painted as keyed out.
				int thr= (255 - threshold);
				float hueOffset= 0;
				bool hueOffsetPresent= false;
				if(hue >= 0)
				{
					hueOffsetPresent= true;
					// Shifts every hue so that the chosen screen hue lands on 120 degrees (green
					// in HSL); for example hue 240 gives an offset of -120, which maps a pixel hue
					// of 250 to 130.
					hueOffset= 120 - hue;
				}

				for(int y= 0; y < height; ++y)
				{
					for(int x= 0; x < width; ++x)
					{
						// Bytes are in blue, green, red order, so red is read at +2 and blue at
						// +0.
						byte* iPt= raw[x, y];
						int r, g, b;
						int minDif;
						int val;

						// Excluded pixels are painted with blue 0 and green and red 255, the same
						// marker used for fully keyed-out pixels.
						if(
							garbageMatte != null &&
							garbageMatte.matte[y * width + x] == 0f &&
							(
							additiveMatte == null ||
							additiveMatte.matte[y * width + x] == 0f
							)
							)
						{
							*iPt= 0;
							*(iPt+1)= *(iPt+2)= 255;
							continue;
						}

						if(hueOffsetPresent)
						{
							r= *(iPt+2);
							g= *(iPt+1);
							b= *iPt;

							float iH, iS, iL;
							Conversions.RgbToHsl(r, g, b, out iH, out iS, out iL);
							// Wraps the shifted hue back into 0 to 360; for example 10 - 120 =
							// -110 becomes 250.
							iH+= hueOffset;
							if(iH < 0)
							{
								iH+= 360;
							}
							if(iH > 360)
							{
								iH-= 360;
							}
							Conversions.HslToRgb(iH, iS, iL, out r, out g, out b);

							minDif= this.ColDiffGreen(r, g, b, algo);
						}
						else
						{
							switch(sType)
							{
								case ScreenTypes.Green:
									minDif= this.ColDiffGreen(*(iPt+2), *(iPt+1), *iPt, algo);
									break;
								case ScreenTypes.Blue:
									minDif= this.ColDiffBlue(*(iPt+2), *(iPt+1), *iPt, algo);
									break;
								case ScreenTypes.Red:
									minDif= this.ColDiffRed(*(iPt+2), *(iPt+1), *iPt, algo);
									break;
								case ScreenTypes.Black:
									minDif= this.ColDiffBlack(*(iPt+2), *(iPt+1), *iPt);
									break;
								case ScreenTypes.White:
									minDif= this.ColDiffWhite(*(iPt+2), *(iPt+1), *iPt);
									break;
								default:
									minDif= 0;
									break;
							}
						}

						// A larger difference from the screen colour gives a darker preview value.
						val= thr - minDif;

						// A pixel forced by the additive matte shows the raw difference instead of
						// the thresholded value.
						if(
							additiveMatte != null &&
							additiveMatte.matte[y * width + x] >= 0.99f
							)
						{
							val= minDif;
						}

						// Values at or below zero are painted as the blue-0, green-and-red-255
						// marker, and other values as a grey of that level.
						if(val <= 0)
						{
							*iPt= 0;
							*(iPt+1)= *(iPt+2)= 255;
						}
						else
						{
							*iPt= *(iPt+1)= *(iPt+2)= (byte)val;
						}
					}
				}
			}
		}

		private unsafe void CalculateColorDifferenceMatte(Bitmap bmp, int threshold, int algo, ScreenTypes sType, int opacity, float blur, float expansion)
		{
			// Sets how steeply alpha rises: conv = val / 255 * opacMul, which equals val / (255 -
			// opacity). Opacity 0 gives a linear val / 255; opacity 200 reaches 1 at val 55;
			// opacity 255 uses 255 directly, so any val of 1 or more becomes 1.
			int opac= (255 - opacity);
			float opacMul;

			if(opac == 0)
			{
				opacMul= 255.0f;
			}
			else
			{
				opacMul= 255.0f / opac;
			}

			float hueOffset= 0;
			bool hueOffsetPresent= false;
			if(hue >= 0)
			{
				hueOffsetPresent= true;
				hueOffset= 120 - hue;
			}

			using(RawBitmapRgb24 raw= new RawBitmapRgb24(bmp))
			{
				int height= raw.Height;
				int width= raw.Width;
				int thr= (255 - threshold);
				int pos= 0;
				// This method walks the bitmap with one pointer instead of raw[x, y], so the
				// pointer steps and the matte index must stay in step.
				byte* iPt= raw.Begin;

				for(int y= 0; y < height; ++y)
				{
					for(int x= 0; x < width; ++x)
					{
						// The exact inverse of the preview's exclusion test: a pixel is computed
						// when there is no garbage matte, or the garbage matte is nonzero, or the
						// additive matte is nonzero.
						if(
							garbageMatte == null ||
							garbageMatte.matte[y * width + x] != 0f ||
							(
							additiveMatte != null &&
							additiveMatte.matte[y * width + x] != 0f
							)
							)
						{
							int minDif= 0;

							if(hueOffsetPresent)
							{
								int r= *(iPt+2);
								int g= *(iPt+1);
								int b= *iPt;

								float iH, iS, iL;
								Conversions.RgbToHsl(r, g, b, out iH, out iS, out iL);
								iH+= hueOffset;
								if(iH < 0)
								{
									iH+= 360;
								}
								if(iH > 360)
								{
									iH-= 360;
								}
								Conversions.HslToRgb(iH, iS, iL, out r, out g, out b);

								minDif= this.ColDiffGreen(r, g, b, algo);
							}
							else
							{
								switch(sType)
								{
									case ScreenTypes.Green:
										minDif= this.ColDiffGreen(*(iPt+2), *(iPt+1), *iPt, algo);
										break;
									case ScreenTypes.Blue:
										minDif= this.ColDiffBlue(*(iPt+2), *(iPt+1), *iPt, algo);
										break;
									case ScreenTypes.Red:
										minDif= this.ColDiffRed(*(iPt+2), *(iPt+1), *iPt, algo);
										break;
									case ScreenTypes.Black:
										minDif= this.ColDiffBlack(*(iPt+2), *(iPt+1), *iPt);
										break;
									case ScreenTypes.White:
										minDif= this.ColDiffWhite(*(iPt+2), *(iPt+1), *iPt);
										break;
									default:
										minDif= 0;
										break;
								}
							}
							if(minDif < 0)
							{
								minDif=0;
							}

							int val= thr - minDif;
							if(val < 0)
							{
								val= 0;
							}
							// For example thr 255, minDif 200 and opacity 0 give val 55 and alpha
							// about 0.216; the result is capped at 1.
							float conv= val / 255.0f * opacMul;
							if(conv > 1f)
							{
								conv= 1f;
							}

							matte.matte[pos + x]= conv;
						}
						else
						{
							matte.matte[pos + x]= 0f;
						}
						// Three bytes per pixel; after each row raw.Offset is added to skip
						// whatever lies between the end of the row and the start of the next.
						iPt+= 3;
					}

					pos+= width;
					iPt+= raw.Offset;
				}
			}

			// Expansion runs before blur and may be negative (the control allows -10 to 10); 0
			// skips it.
			if(expansion != 0)
			{
				matte.Expand(expansion);
			}

			// The blur control starts at 0.25, so values from 0.25 to 0.29 leave the matte
			// unblurred.
			if(blur > 0.29f)
			{
				matte.Gaussian1DBlur(blur);
			}
		}

		#endregion
		#region Algorithm change

		private void AlgorithmComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the algorithm requests a full render, not just a preview adjustment.
			this.RequestCalculation(this, new EventArgs());
		}

		#endregion

		#endregion

		#region Auto-generated code

		private IContainer components;
		private NumberUserControl expansionNumberUserControl;
		private NumberUserControl blurNumberUserControl;
		private NumberUserControl opacityNumberUserControl;
		private ComboBox algorithmComboBox;
		private NumberUserControl blackThresholdNumberUserControl;
		private GroupBox colDiffBlackAdjustGroupBox;
		private GroupBox colDiffOpacityGroupBox;
		private Label colDiffShrinkLabel;
		private Label diffBlurLabel;
		private GroupBox colDiffEdgeEnhancementsGroupBox;
		private GroupBox colDiffAlgoGroupBox;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Control values use the decimal bits layout, with the scale held in the fourth int:
		/// 131072 is scale 2, so 25 means 0.25 and 471 means 4.71; the sign bit in -2147483648
		/// makes -10. The combo box items must stay in the same order as colDiffAlgoStrings. Only
		/// the threshold control is wired to RequestAdjustmentCalculation; the others trigger a
		/// full calculation.
		/// </summary>
		private void InitializeComponent()
		{
			this.colDiffAlgoGroupBox= new GroupBox();
			this.algorithmComboBox= new ComboBox();
			this.colDiffEdgeEnhancementsGroupBox= new GroupBox();
			this.expansionNumberUserControl= new NumberUserControl();
			this.blurNumberUserControl= new NumberUserControl();
			this.diffBlurLabel= new Label();
			this.colDiffShrinkLabel= new Label();
			this.colDiffOpacityGroupBox= new GroupBox();
			this.opacityNumberUserControl= new NumberUserControl();
			this.colDiffBlackAdjustGroupBox= new GroupBox();
			this.blackThresholdNumberUserControl= new NumberUserControl();
			this.colDiffAlgoGroupBox.SuspendLayout();
			this.colDiffEdgeEnhancementsGroupBox.SuspendLayout();
			this.colDiffOpacityGroupBox.SuspendLayout();
			this.colDiffBlackAdjustGroupBox.SuspendLayout();
			this.SuspendLayout();
			this.colDiffAlgoGroupBox.Controls.Add(this.algorithmComboBox);
			this.colDiffAlgoGroupBox.Location= new Point(4, 68);
			this.colDiffAlgoGroupBox.Name= "colDiffAlgoGroupBox";
			this.colDiffAlgoGroupBox.Size= new Size(278, 59);
			this.colDiffAlgoGroupBox.TabIndex= 5;
			this.colDiffAlgoGroupBox.TabStop= false;
			this.colDiffAlgoGroupBox.Text= "Algorithm";
			this.algorithmComboBox.DropDownStyle= ComboBoxStyle.DropDownList;
			this.algorithmComboBox.FormattingEnabled= true;
			this.algorithmComboBox.Items.AddRange(new object[]
			                                      	{
			                                      		"Subtract largest channel",
			                                      		"Subtract single channel",
			                                      		"Subtract alternative single channel",
			                                      		"Subtract average"
			                                      	});
			this.algorithmComboBox.Location= new Point(6, 22);
			this.algorithmComboBox.Name= "algorithmComboBox";
			this.algorithmComboBox.Size= new Size(263, 21);
			this.algorithmComboBox.TabIndex= 0;
			this.algorithmComboBox.SelectedIndexChanged += new EventHandler(this.AlgorithmComboBoxSelectedIndexChanged);
			this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.expansionNumberUserControl);
			this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.blurNumberUserControl);
			this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.diffBlurLabel);
			this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.colDiffShrinkLabel);
			this.colDiffEdgeEnhancementsGroupBox.Location= new Point(572, 3);
			this.colDiffEdgeEnhancementsGroupBox.Name= "colDiffEdgeEnhancementsGroupBox";
			this.colDiffEdgeEnhancementsGroupBox.Size= new Size(278, 124);
			this.colDiffEdgeEnhancementsGroupBox.TabIndex= 7;
			this.colDiffEdgeEnhancementsGroupBox.TabStop= false;
			this.colDiffEdgeEnhancementsGroupBox.Text= "Edge enhancements";
			this.expansionNumberUserControl.DecimalPlaces= 2;
			this.expansionNumberUserControl.Increment= new decimal(new int[]
			                                                       	{
			                                                       		1,
			                                                       		0,
			                                                       		0,
			                                                       		65536
			                                                       	});
			this.expansionNumberUserControl.Location= new Point(8, 87);
			this.expansionNumberUserControl.Maximum= new decimal(new int[]
			                                                     	{
			                                                     		10,
			                                                     		0,
			                                                     		0,
			                                                     		0
			                                                     	});
			this.expansionNumberUserControl.Minimum= new decimal(new int[]
			                                                     	{
			                                                     		10,
			                                                     		0,
			                                                     		0,
			                                                     		-2147483648
			                                                     	});
			this.expansionNumberUserControl.MinimumSize= new Size(215, 26);
			this.expansionNumberUserControl.Name= "erodeNumberUserControl";
			this.expansionNumberUserControl.NameText= "Value";
			this.expansionNumberUserControl.NameTextWidth= 0;
			this.expansionNumberUserControl.Size= new Size(264, 26);
			this.expansionNumberUserControl.TabIndex= 1;
			this.expansionNumberUserControl.TextColor= SystemColors.ControlText;
			this.expansionNumberUserControl.UnitText= "pixel";
			this.expansionNumberUserControl.Value= new decimal(new int[]
			                                                   	{
			                                                   		0,
			                                                   		0,
			                                                   		0,
			                                                   		0
			                                                   	});
			this.expansionNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			this.blurNumberUserControl.DecimalPlaces= 2;
			this.blurNumberUserControl.Increment= new decimal(new int[]
			                                                  	{
			                                                  		1,
			                                                  		0,
			                                                  		0,
			                                                  		131072
			                                                  	});
			this.blurNumberUserControl.Location= new Point(8, 33);
			this.blurNumberUserControl.Maximum= new decimal(new int[]
			                                                	{
			                                                		471,
			                                                		0,
			                                                		0,
			                                                		131072
			                                                	});
			this.blurNumberUserControl.Minimum= new decimal(new int[]
			                                                	{
			                                                		25,
			                                                		0,
			                                                		0,
			                                                		131072
			                                                	});
			this.blurNumberUserControl.MinimumSize= new Size(215, 26);
			this.blurNumberUserControl.Name= "blurNumberUserControl";
			this.blurNumberUserControl.NameText= "Value";
			this.blurNumberUserControl.NameTextWidth= 0;
			this.blurNumberUserControl.Size= new Size(264, 26);
			this.blurNumberUserControl.TabIndex= 0;
			this.blurNumberUserControl.TextColor= SystemColors.ControlText;
			this.blurNumberUserControl.UnitText= "st.d.";
			this.blurNumberUserControl.Value= new decimal(new int[]
			                                              	{
			                                              		25,
			                                              		0,
			                                              		0,
			                                              		131072
			                                              	});
			this.blurNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			this.diffBlurLabel.Location= new Point(6, 16);
			this.diffBlurLabel.Name= "diffBlurLabel";
			this.diffBlurLabel.Size= new Size(80, 13);
			this.diffBlurLabel.TabIndex= 0;
			this.diffBlurLabel.Text= "Blur";
			this.colDiffShrinkLabel.Location= new Point(6, 68);
			this.colDiffShrinkLabel.Name= "colDiffShrinkLabel";
			this.colDiffShrinkLabel.Size= new Size(169, 13);
			this.colDiffShrinkLabel.TabIndex= 2;
			this.colDiffShrinkLabel.Text= "Matte expansion";
			this.colDiffOpacityGroupBox.Controls.Add(this.opacityNumberUserControl);
			this.colDiffOpacityGroupBox.Location= new Point(288, 3);
			this.colDiffOpacityGroupBox.Name= "colDiffOpacityGroupBox";
			this.colDiffOpacityGroupBox.Size= new Size(278, 59);
			this.colDiffOpacityGroupBox.TabIndex= 6;
			this.colDiffOpacityGroupBox.TabStop= false;
			this.colDiffOpacityGroupBox.Text= "Opacity";
			this.opacityNumberUserControl.DecimalPlaces= 0;
			this.opacityNumberUserControl.Increment= new decimal(new int[]
			                                                     	{
			                                                     		1,
			                                                     		0,
			                                                     		0,
			                                                     		0
			                                                     	});
			this.opacityNumberUserControl.Location= new Point(6, 19);
			this.opacityNumberUserControl.Maximum= new decimal(new int[]
			                                                   	{
			                                                   		255,
			                                                   		0,
			                                                   		0,
			                                                   		0
			                                                   	});
			this.opacityNumberUserControl.Minimum= new decimal(new int[]
			                                                   	{
			                                                   		0,
			                                                   		0,
			                                                   		0,
			                                                   		0
			                                                   	});
			this.opacityNumberUserControl.MinimumSize= new Size(215, 26);
			this.opacityNumberUserControl.Name= "opacityNumberUserControl";
			this.opacityNumberUserControl.NameText= "Value";
			this.opacityNumberUserControl.NameTextWidth= 0;
			this.opacityNumberUserControl.Size= new Size(266, 26);
			this.opacityNumberUserControl.TabIndex= 0;
			this.opacityNumberUserControl.TextColor= SystemColors.ControlText;
			this.opacityNumberUserControl.UnitText= "level";
			this.opacityNumberUserControl.Value= new decimal(new int[]
			                                                 	{
			                                                 		255,
			                                                 		0,
			                                                 		0,
			                                                 		0
			                                                 	});
			this.opacityNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			this.colDiffBlackAdjustGroupBox.Controls.Add(this.blackThresholdNumberUserControl);
			this.colDiffBlackAdjustGroupBox.Location= new Point(4, 3);
			this.colDiffBlackAdjustGroupBox.Name= "colDiffBlackAdjustGroupBox";
			this.colDiffBlackAdjustGroupBox.Size= new Size(278, 59);
			this.colDiffBlackAdjustGroupBox.TabIndex= 4;
			this.colDiffBlackAdjustGroupBox.TabStop= false;
			this.colDiffBlackAdjustGroupBox.Text= "Black threshold";
			this.blackThresholdNumberUserControl.DecimalPlaces= 0;
			this.blackThresholdNumberUserControl.Increment= new decimal(new int[]
			                                                            	{
			                                                            		1,
			                                                            		0,
			                                                            		0,
			                                                            		0
			                                                            	});
			this.blackThresholdNumberUserControl.Location= new Point(6, 19);
			this.blackThresholdNumberUserControl.Maximum= new decimal(new int[]
			                                                          	{
			                                                          		254,
			                                                          		0,
			                                                          		0,
			                                                          		0
			                                                          	});
			this.blackThresholdNumberUserControl.Minimum= new decimal(new int[]
			                                                          	{
			                                                          		0,
			                                                          		0,
			                                                          		0,
			                                                          		0
			                                                          	});
			this.blackThresholdNumberUserControl.MinimumSize= new Size(215, 26);
			this.blackThresholdNumberUserControl.Name= "blackThresholdNumberUserControl";
			this.blackThresholdNumberUserControl.NameText= "Value";
			this.blackThresholdNumberUserControl.NameTextWidth= 0;
			this.blackThresholdNumberUserControl.Size= new Size(266, 26);
			this.blackThresholdNumberUserControl.TabIndex= 0;
			this.blackThresholdNumberUserControl.TextColor= SystemColors.ControlText;
			this.blackThresholdNumberUserControl.UnitText= "level";
			this.blackThresholdNumberUserControl.Value= new decimal(new int[]
			                                                        	{
			                                                        		0,
			                                                        		0,
			                                                        		0,
			                                                        		0
			                                                        	});
			this.blackThresholdNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
			this.AutoScaleDimensions= new SizeF(6F, 13F);
			this.AutoScaleMode= AutoScaleMode.Font;
			this.Controls.Add(this.colDiffAlgoGroupBox);
			this.Controls.Add(this.colDiffEdgeEnhancementsGroupBox);
			this.Controls.Add(this.colDiffOpacityGroupBox);
			this.Controls.Add(this.colDiffBlackAdjustGroupBox);
			this.Name= "KeyerModuleColorDifference";
			this.Size= new Size(856, 135);
			this.colDiffAlgoGroupBox.ResumeLayout(false);
			this.colDiffEdgeEnhancementsGroupBox.ResumeLayout(false);
			this.colDiffOpacityGroupBox.ResumeLayout(false);
			this.colDiffBlackAdjustGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
