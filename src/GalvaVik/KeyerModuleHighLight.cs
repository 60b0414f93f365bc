/*
 * Builds a keying matte from pixel lightness: pixels brighter than a threshold become opaque,
 * scaled by an opacity gain, and the matte is then expanded and blurred. The host calls
 * InitializeMatte, assigns optional garbage and additive mattes, and makes sure
 * PrepareForCalculation has run before CalculateMatte. The calc fields hold the snapshot of the
 * control values that the render methods read. CalculateAdjustments instead overwrites the given
 * bitmap with a threshold preview, and the settings are stored through SaveXML and read back
 * through ReadXML.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using FreeImageAPI;

namespace GalvaVik
{
	public partial class KeyerModuleHighLight : UserControl, IKeyerModuleInterface
	{
		#region Fields

		/// <summary>
		/// Snapshots of the control values and of lightness, taken by PrepareForCalculation or
		/// RequestAdjustmentCalculation, so rendering reads plain floats rather than the controls.
		/// </summary>
		float calcThreshold;
		float calcOpacity;
		float calcBlur;
		float calcLight;
		float calcExpansion;
		private Matte matte;
		private Matte garbageMatte;
		private Matte additiveMatte;
		private bool keyerEnabled;
		private bool differenceKeyingEnabled;
		private bool externalRequestForCalculation;

		/// <summary>
		/// Filled by SetExternalMatte; only indices 0 to 9 are valid, and any other index throws
		/// IndexOutOfRangeException.
		/// </summary>
		IKeyerModuleInterface[] externalMattes = new IKeyerModuleInterface[10];
		ScreenTypes screenType;
		float hue;
		float[] emptyHue;  // used for difference keying
		float saturation;
		float[] emptySaturation;  // used for difference keying
		float lightness;
		/// <summary>
		/// These reference arrays are indexed row by row like the matte, so each needs width times
		/// height entries whenever difference keying is on.
		/// </summary>
		float[] emptyLightness;  // used for difference keying

		#endregion
	
		#region Overridden / extended methods

		public KeyerModuleHighLight()
		{
			InitializeComponent();
		}
		
		#endregion
	
		#region Properties

		public Matte Matte
		{
			get { return matte; }
		}

		public Matte GarbageMatte
		{
			set { garbageMatte = value; }
		}

		public Matte AdditiveMatte
		{
			set { additiveMatte = value; }
		}

		public bool KeyerEnabled
		{
			get { return keyerEnabled; }
			set
			{
				keyerEnabled = value;
				// Setting the flag immediately snapshots the controls and raises
				// CalculationRequested.
				RequestCalculation(this, new EventArgs());
			}
		}

		public bool DifferenceKeyingEnabled
		{
			get { return differenceKeyingEnabled; }
			set { differenceKeyingEnabled = value; }
		}
		
		public bool ExternalRequestForCalculation
		{ 
			get { return externalRequestForCalculation; }
			set { externalRequestForCalculation = value; }
		}

		public ScreenTypes ScreenType { set { screenType = value; } }
		public float Hue { set { hue = value; } }
		public float[] EmptyHue { set { emptyHue = value; } }
		public float Saturation { set { saturation = value; } }
		public float[] EmptySaturation { set { emptySaturation = value; } }
		public float Lightness { set { lightness = value; } }
		public float[] EmptyLightness { set { emptyLightness = value; } }
		
		#endregion

		#region Events

		[Category("Action")]
		[Description("Fires when calculation/full render is requested.")]
		public event Keyer.CalculationEventHandler CalculationRequested;

		[Category("Action")]
		[Description("Fires when adjustment calculation is requested.")]
		public event Keyer.CalculationEventHandler AdjustmentCalculationRequested;

		#endregion Events

		#region Matte Handling

		/// <summary>
		/// Interface function, for calculating adjustments after a frame has been picked or if a new video frame has been loaded.
		/// So CalculateAdjustments() should only rely on adjustments from dialog boxes or picked from the preview.
		/// </summary>
		public void CalculateAdjustments(Bitmap bmp, int parameter)
		{
			// The parameter argument is ignored; threshold and light come from the last snapshot.
			CalculateHighLightThreshold(bmp, calcThreshold, calcLight);
		}

		/// <summary>
		/// Interface function.
		/// </summary>
		public void CalculateMatte(Bitmap bmp)
		{
			// When neither flag is set, the matte keeps its previous contents.
			if (keyerEnabled || externalRequestForCalculation)
			{
				CalculateHighLightMatte(bmp, calcThreshold, calcOpacity, calcBlur, calcExpansion, calcLight);
			}
		}

		/// <summary>
		/// Interface function.
		/// </summary>
		public void InitializeMatte(int width, int height)
		{
			matte = new Matte(width, height);
			// Because these are cleared, garbage and additive mattes must be assigned again after
			// each InitializeMatte.
			garbageMatte = null;
			additiveMatte = null;
		}
		
		/// <summary>
		/// Interface function.
		/// </summary>
		public void SetExternalMatte(int matteNumber, IKeyerModuleInterface extMatte)
		{
			externalMattes[matteNumber] = extMatte;
		}

		#endregion

		#region Manage Setup

		/// <summary>
		/// Interface function.
		/// </summary>
		public void SetDefaults()
		{
			// Assigns the field rather than the property, so this line raises no
			// CalculationRequested.
			keyerEnabled = false;
			thresholdNumberUserControl.Value = 0;
			opacityNumberUserControl.Value = 1;
			blurNumberUserControl.Value = 0.20M;
			expansionNumberUserControl.Value = 0;
		}

		/// <summary>
		/// Interface function, for saving setup.
		/// </summary>
		public void SaveXML(XMLHelper w, string node)
		{
			w.WriteStartElement(node);
			w.WriteElement<bool>("Render", KeyerEnabled);
			w.WriteElement<decimal>("Threshold", thresholdNumberUserControl.Value);
			w.WriteElement<decimal>("Opacity", opacityNumberUserControl.Value);
			w.WriteElement<decimal>("BlurStdDev", blurNumberUserControl.Value);
			w.WriteElement<decimal>("Expansion", expansionNumberUserControl.Value);
			w.WriteEndElement();
		}

		/// <summary>
		/// Interface function.
		/// </summary>
		public void SaveXML(SimpleXml doc, string node)
		{ }

		/// <summary>
		/// Interface function.
		/// </summary>
		public void ReadXML(SimpleXml doc, string node)
		{
			KeyerEnabled = doc.GetValue(node + "/Render", false);
			thresholdNumberUserControl.Value = doc.GetValue(node + "/Threshold", 0.0M);
			opacityNumberUserControl.Value = doc.GetValue(node + "/Opacity", 1.0M);
			blurNumberUserControl.Value = doc.GetValue(node + "/BlurStdDev", 0.20M);
			// An ErodePixels entry is read negated, so ErodePixels 3 gives an expansion of -3;
			// Expansion is read only when this yields zero.
			decimal expansion = -doc.GetValue(node + "/ErodePixels", 0M);
			if (expansion == 0.0M)
			{
				expansion = doc.GetValue(node + "/Expansion", 0.0M);
			}
			expansionNumberUserControl.Value = expansion;
		}

		#endregion

		#region Private methods

		private void RequestAdjustmentCalculation(object sender, EventArgs e)
		{
			// Only threshold and light are refreshed here; the other calc fields keep their last
			// snapshot.
			calcThreshold = (float)thresholdNumberUserControl.Value;
			calcLight = lightness;
			if (AdjustmentCalculationRequested != null)
				AdjustmentCalculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
		}

		public void PrepareForCalculation()
		{
			calcThreshold = (float)thresholdNumberUserControl.Value;
			calcOpacity = (float)opacityNumberUserControl.Value;
			calcBlur = (float)blurNumberUserControl.Value;
			calcExpansion = (float)expansionNumberUserControl.Value;
			calcLight = lightness;
		}

		private void RequestCalculation(object sender, EventArgs e)
		{
			PrepareForCalculation();
			if (CalculationRequested != null)
				CalculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
		}

		private unsafe void CalculateHighLightThreshold(Bitmap bmp, float threshold, float light)
		{
			using (RawBitmapRgb24 raw = new RawBitmapRgb24(bmp))
			{
				int height = raw.Height;
				int width = raw.Width;
				int rowStart = 0;

				byte* p = raw.Begin;

				for (int h = 0; h < height; h++)
				{
					for (int w = 0; w < width; w++, p += 3)
					{
						// Pixels cut by the garbage matte and not restored by the additive matte
						// are painted the fixed marker colour and skipped.
						if (garbageMatte != null
							&& garbageMatte.matte[h * width + w] == 0.0F
							&& (additiveMatte == null || additiveMatte.matte[h * width + w] == 0.0F))
						{
							p[0] = 220;
							p[1] = 220;
							p[2] = 0;
							continue;
						}

						// Pixel bytes are read with p[2] passed as red and p[0] as blue.
						float pixelLightness = Conversions.RgbToL(p[2], p[1], p[0]);
						float newLightness = pixelLightness - light;
						if (differenceKeyingEnabled)
						{
							// Difference keying replaces the global light with the matching pixel
							// of the reference frame.
							newLightness = pixelLightness - emptyLightness[rowStart + w];
						}

						if (newLightness < 0.0F)
							newLightness = 0.0F;

						// Pixels at or below the threshold reach 255 or more and get marked. For
						// example, threshold 0.1 with lightness 0.5 gives 0.6 * 255 = 153 grey,
						// while lightness 0.05 gives 267 and is marked.
						int val = (int)((threshold + 1.0F - newLightness) * 255.0F);

						if (additiveMatte != null && additiveMatte.matte[h * width + w] >= 0.99F)
						{
							// Where the additive matte is set, the threshold is ignored and the
							// value is capped at 254, so these pixels are never marked.
							val = (int)((1.0F - newLightness) * 255.0F);
							if (val > 254)
							{
								val = 254;
							}
						}

						if (val >= 255)
						{
							p[0] = 220;
							p[1] = 220;
							p[2] = 0;
						}
						else
						{
							p[0] = p[1] = p[2] = (byte)val;
						}
					}

					// Skips the row padding left after the last pixel's three bytes.
					p += raw.Offset;
					rowStart += width;
				}
			}
		}

		private unsafe void CalculateHighLightMatte(Bitmap bmp, float threshold, float opacity, float blur, float expansion, float light)
		{
			float gain;

			// Opacity 1 would divide by zero, so gain is fixed at 1001 instead, which makes almost
			// any positive x saturate to 1.
			if (1.0F - opacity == 0.0F)
			{
				gain = 1001.0F;
			}
			else
			{
				// For example, opacity 0.5 gives gain 2 and opacity 0 gives gain 1.
				gain = 1.0F / (1.0F - opacity);
			}

			using (RawBitmapRgb24 raw = new RawBitmapRgb24(bmp))
			{
				int height = raw.Height;
				int width = raw.Width;
				int rowStart = 0;

				byte* p = raw.Begin;

				for (int h = 0; h < height; h++)
				{
					for (int w = 0; w < width; w++)
					{
						// This is the complement of the preview test: the matte is computed where
						// there is no garbage matte, where it is non-zero, or where the additive
						// matte restores the pixel.
						if (garbageMatte == null
							|| garbageMatte.matte[h * width + w] != 0.0F
							|| additiveMatte != null && additiveMatte.matte[h * width + w] != 0.0F)
						{
							float pixelLightness = Conversions.RgbToL(p[2], p[1], p[0]);
							float newLightness = pixelLightness - light;
							if (differenceKeyingEnabled)
							{
								newLightness = pixelLightness - emptyLightness[rowStart + w];
							}
							if (newLightness < 0.0F)
							{
								newLightness = 0.0F;
							}

							// Worked example: lightness 0.5, threshold 0.2 and opacity 0.5 give x
							// = 0.3, and 0.3 * 2 = 0.6 in the matte.
							float x = newLightness - threshold;
							if (x < 0.0F)
								x = 0.0F;
							else if (x > 1.0F)
								x = 1.0F;

							float matteVal = x * gain; // 'x' will never be Infinity or NaN
							if (matteVal > 1.0F)
								matteVal = 1.0F;

							// Assumes matte was created by InitializeMatte with the same width and
							// height as the bitmap.
							matte.matte[rowStart + w] = matteVal;
						}
						else
						{
							matte.matte[rowStart + w] = 0.0F;
						}

						p += 3;
					}

					p += raw.Offset;
					rowStart += width;
				}
			}

			// Shrink & blur
			if (expansion != 0.0F)
			{
				// Expansion of either sign is passed on; zero skips the call.
				matte.Expand(expansion);
			}

			// Blur values at or below 0.29, including the 0.20 default from SetDefaults and
			// ReadXML, leave the matte unblurred.
			if (blur > 0.29F)
			{
				matte.Gaussian1DBlur(blur);
			}
		}

		#endregion
	}
}
