/*
 * Builds a chroma-key settings panel: threshold, opacity, blur and expansion controls feed a
 * colour-difference keyer that turns a 24-bit bitmap into a float matte. Changes to the three
 * thresholds copy the thresholds into the calc fields and raise AdjustmentCalculationRequested,
 * naming the changed channel. A host then calls CalculateAdjustments, which repaints the bitmap in
 * place as a preview for that channel. Changes to the other controls run PrepareForCalculation and
 * raise CalculationRequested; the host then calls CalculateMatte. InitializeMatte must run before
 * CalculateMatte so that the matte buffer exists and matches the bitmap size, and it clears the
 * garbage and additive mattes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalvaVik {
    public class KeyerModuleDetail : System.Windows.Forms.UserControl, IKeyerModuleInterface
    {
        private System.ComponentModel.IContainer components;
        private GalvaVik.NumberUserControl redThresholdNumberUserControl;
        private GalvaVik.NumberUserControl greenThresholdNumberUserControl;
        private GalvaVik.NumberUserControl blueThresholdNumberUserControl;
        private System.Windows.Forms.GroupBox thresholdsGroupBox;
        private System.Windows.Forms.Label diffBlurLabel;
        private System.Windows.Forms.GroupBox colDiffEdgeEnhancementsGroupBox;
        private System.Windows.Forms.Label colDiffShrinkLabel;
        private System.Windows.Forms.GroupBox colDiffOpacityGroupBox;
        private GalvaVik.NumberUserControl opacityNumberUserControl;
        private GalvaVik.NumberUserControl blurNumberUserControl;
        private GalvaVik.NumberUserControl expansionNumberUserControl;
		/// <summary>
		/// Copies of the control values taken by PrepareForCalculation or
		/// RequestAdjustmentCalculation; the calculation methods read these rather than the live
		/// controls, so edits made after the request do not affect a calculation already requested.
		/// </summary>
		private int     calcRedThreshold, calcGreenThreshold, calcBlueThreshold, calcOpacity;
		private ScreenTypes calcScreenType;
		private float   calcBlur, calcExpansion;
		/// <summary>
		/// Output buffer, filled in place by CalculateColorDifferenceMatte: one float per pixel,
		/// row by row (index j * width + i), from 0 (screen) to 1 (foreground).
		/// </summary>
		private Matte   matte;
		/// <summary>
		/// A garbage matte value of 0 excludes a pixel, unless the additive matte is nonzero there;
		/// in the previews an additive value of at least 0.99 also cancels the threshold. Both are
		/// reset to null by InitializeMatte, so set them after it.
		/// </summary>
		private Matte   garbageMatte, additiveMatte;
		/// <summary>
		/// CalculateMatte does nothing unless keyerEnabled or externalRequestForCalculation is
		/// true.
		/// </summary>
		private bool    keyerEnabled, differenceKeyingEnabled, externalRequestForCalculation;
		private ScreenTypes screenType;
		/// <summary>
		/// A negative hue turns rotation off; a hue of 0 or more rotates every pixel by 120 - hue
		/// degrees, so that hue lands on HSL green (120) and the green-screen formulas apply.
		/// </summary>
		private float hue;
		private float[] emptyHue;
		private float saturation;
		private float[] emptySaturation;
		private float lightness;
		private float[] emptyLightness;
		/// <summary>
		/// Ten slots filled by SetExternalMatte and not read anywhere else in this class.
		/// </summary>
		private IKeyerModuleInterface[]  externalMattes = new IKeyerModuleInterface[10];

		/// <summary>
		/// Returns the same instance each time; its contents change whenever CalculateMatte runs.
		/// </summary>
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
			get{ return keyerEnabled; }
			// Setting this, even to the same value, snapshots every control value and raises
			// CalculationRequested. In ReadXML this happens before the threshold and other values
			// are loaded.
			set{ 
				keyerEnabled = value;
				RequestCalculation( this, new EventArgs() );
			}
		}

		public bool DifferenceKeyingEnabled
		{
			get{ return differenceKeyingEnabled; }
			set{ differenceKeyingEnabled = value; }
		}

		public bool ExternalRequestForCalculation
		{
			get{ return externalRequestForCalculation; }
			set{ externalRequestForCalculation = value; }
		}
		public ScreenTypes ScreenType
		{
			set{ screenType = value; }
		}
		public float Hue
		{
			set{ hue = value; }
		}
		public float[] EmptyHue
		{
			set{ emptyHue = value; }
		}
		public float Saturation
		{
			set{ saturation = value; }
		}
		public float[] EmptySaturation
		{
			set{ emptySaturation = value; }
		}
		public float Lightness
		{
			set{ lightness = value; }
		}
		public float[] EmptyLightness
		{
			set{ emptyLightness = value; }
		}
		public KeyerModuleDetail()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		#region Events
		/// <summary>
		/// Raised with ModuleIFParameters.Null as the parameter after all calc fields have been
		/// refreshed.
		/// </summary>
		[System.ComponentModel.Category("Action"), System.ComponentModel.Description("Fires when calculation/full render is requested.")]
		public event Keyer.CalculationEventHandler CalculationRequested;

		/// <summary>
		/// Raised with the ModuleIFParameters value of the threshold that changed; only the three
		/// threshold fields are refreshed first.
		/// </summary>
		[System.ComponentModel.Category("Action"), System.ComponentModel.Description("Fires when adjustment calculation is requested.")]
		public event Keyer.CalculationEventHandler AdjustmentCalculationRequested;
		#endregion


		/// <summary>
		/// Dispatches on the value carried by AdjustmentCalculationRequested; any other value
		/// leaves the bitmap untouched. It uses the calc snapshots, not the controls.
		/// </summary>
		public void CalculateAdjustments( Bitmap bmp, int parameter ){
			switch( (ModuleIFParameters)parameter ){
			case ModuleIFParameters.RedThreshold:
				this.CalculateRedThreshold( bmp, calcRedThreshold, calcScreenType );
				break;
			case ModuleIFParameters.GreenThreshold:
				this.CalculateGreenThreshold( bmp, calcGreenThreshold, calcScreenType );
				break;
			case ModuleIFParameters.BlueThreshold:
				this.CalculateBlueThreshold( bmp, calcBlueThreshold, calcScreenType );
				break;
			}
		}


		public void CalculateMatte( Bitmap bmp ){
			// Either the user's switch or an outside request runs the keyer; otherwise the matte
			// keeps its previous contents.
			if( keyerEnabled || externalRequestForCalculation ){
				CalculateColorDifferenceMatte( bmp, calcRedThreshold, calcGreenThreshold, calcBlueThreshold, calcScreenType, calcOpacity, calcBlur, calcExpansion );
			}
		}
		/// <summary>
		/// The matte is indexed by the bitmap's own width and height, so these must equal the size
		/// of every bitmap later passed to CalculateMatte.
		/// </summary>
		public void InitializeMatte( int width, int height ){
			this.matte             = new Matte( width, height );			
			this.garbageMatte      = null;
			this.additiveMatte     = null;
		}
		public void SetExternalMatte( int matteNumber, IKeyerModuleInterface extMatte ){
			// matteNumber must be from 0 to 9, or the array store throws IndexOutOfRangeException.
			externalMattes[matteNumber] = extMatte;
		}

		public void SetDefaults(){
			// Assigns the field directly, so unlike the KeyerEnabled setter it raises no
			// CalculationRequested.
			this.keyerEnabled        = false;
			redThresholdNumberUserControl.Value  = 0;
			greenThresholdNumberUserControl.Value = 0;
			blueThresholdNumberUserControl.Value  = 0;
			opacityNumberUserControl.Value        = 255;
			blurNumberUserControl.Value           = 0.2M;
			expansionNumberUserControl.Value      = 0;
		}

		public void SaveXML( XMLHelper w, string node )
		{
			// Writes the element names that ReadXML reads back; the expansion is always stored as
			// Expansion, never as ErodePixels.
			w.WriteStartElement( node );
			w.WriteElement<bool>( "Render", this.KeyerEnabled );
			w.WriteElement<decimal>( "RedThreshold", this.redThresholdNumberUserControl.Value );
			w.WriteElement<decimal>( "GreenThreshold", this.greenThresholdNumberUserControl.Value );
			w.WriteElement<decimal>( "BlueThreshold", this.blueThresholdNumberUserControl.Value );
			w.WriteElement<decimal>( "Opacity", this.opacityNumberUserControl.Value );
			w.WriteElement<decimal>( "BlurStdDev", this.blurNumberUserControl.Value );
			w.WriteElement<decimal>( "Expansion", this.expansionNumberUserControl.Value );
			w.WriteEndElement();
		}

        public void SaveXML(SimpleXml doc, string node)
        {
        }

		public void ReadXML( SimpleXml doc, string node ){
			KeyerEnabled = doc.GetValue( node + "/Render", false ); // Activate module
			redThresholdNumberUserControl.Value  = doc.GetValue( node + "/RedThreshold", 0.0M ); 
			greenThresholdNumberUserControl.Value = doc.GetValue( node + "/GreenThreshold", 0.0M ); 
			blueThresholdNumberUserControl.Value  = doc.GetValue( node + "/BlueThreshold", 0.0M ); 
			opacityNumberUserControl.Value        = doc.GetValue( node + "/Opacity", 255.0M ); 
			blurNumberUserControl.Value           = doc.GetValue( node + "/BlurStdDev", 0.2M ); 
			// A nonzero ErodePixels value is negated into an expansion, for example ErodePixels 2
			// gives expansion -2. Only when it is missing or zero is Expansion read instead.
			decimal expansion = -doc.GetValue( node + "/ErodePixels", 0.0M ); // This is for backward compatibility
			if( expansion == 0 ) expansion = doc.GetValue( node + "/Expansion", 0.0M ); 
			expansionNumberUserControl.Value      = expansion; 
		}

		private void RequestAdjustmentCalculation(object sender, System.EventArgs e){
			this.calcRedThreshold   = (int)redThresholdNumberUserControl.Value;
			this.calcGreenThreshold = (int)greenThresholdNumberUserControl.Value;
			this.calcBlueThreshold  = (int)blueThresholdNumberUserControl.Value;
			this.calcScreenType     = this.screenType;
			// Any sender other than the green or blue control is reported as the red threshold.
			ModuleIFParameters p = ModuleIFParameters.RedThreshold;
			if( sender == greenThresholdNumberUserControl ) p = ModuleIFParameters.GreenThreshold;
			else if( sender == blueThresholdNumberUserControl ) p = ModuleIFParameters.BlueThreshold;
			if( this.AdjustmentCalculationRequested != null ) this.AdjustmentCalculationRequested( this, new KeyerModuleEventArgs( (int)p ) );
		}
		/// <summary>
		/// The casts to int truncate the decimal values, so a threshold of 12.7 becomes 12;
		/// opacity, blur and expansion are copied here only, not in RequestAdjustmentCalculation.
		/// </summary>
		public void PrepareForCalculation(){
			this.calcRedThreshold   = (int)redThresholdNumberUserControl.Value;
			this.calcGreenThreshold = (int)greenThresholdNumberUserControl.Value;
			this.calcBlueThreshold  = (int)blueThresholdNumberUserControl.Value;
			this.calcScreenType     = this.screenType;
			this.calcOpacity        = (int)opacityNumberUserControl.Value;
			this.calcBlur           = (float)blurNumberUserControl.Value;
			this.calcExpansion      = (float)expansionNumberUserControl.Value;
		}
		private void RequestCalculation(object sender, System.EventArgs e){
			PrepareForCalculation();
			if( this.CalculationRequested != null ) this.CalculationRequested( this, new KeyerModuleEventArgs( (int)ModuleIFParameters.Null ) );
		}

		/// <summary>
		/// Preview of the red threshold. Excluded pixels become pure red, and the rest become grey
		/// at the level left after subtracting the threshold. For example, a red value of 100 with
		/// threshold 40 gives grey 60, while a value of 30 gives -10 and the pixel is painted pure
		/// red.
		/// </summary>
		private unsafe void CalculateRedThreshold( Bitmap bmp, int redThreshold, ScreenTypes sType ){
			float hueOffset = 0;
			bool hueOffsetPresent = false;
			// The same rotation as the matte uses, so the preview matches what
			// CalculateColorDifferenceMatte will key.
			if( hue >= 0 ){
				hueOffsetPresent = true;
				hueOffset = 120F - hue;
			}
			using( RawBitmapRgb24 bitmap = new RawBitmapRgb24( bmp ) ){
				int height = bitmap.Height;
				int width  = bitmap.Width;
				for( int j = 0; j < height; j++ ){
					for( int i = 0; i < width; i++ ){
						// Go through all pixels one by one
						byte* pixel = bitmap[i,j]; // pixel[0]=blue, pixel[1]=green, pixel[2]=red
						int pixelValue = pixel[2];
						int col, r, g, b;
						// Garbage-matted pixels that the additive matte does not restore are
						// painted in the channel's colour and skip the threshold.
						if( garbageMatte != null && garbageMatte.matte[j * width + i] == 0 ){
							if( additiveMatte == null || additiveMatte.matte[j * width + i] == 0 ){ // Matted out: marked in the channel's own colour
								pixel[2] = 255;
								pixel[1] = pixel[0] = 0;
								continue;
							}
						}

						if( hueOffsetPresent ){   // Here the color is rotated first by hueOffset and then only the red component is used
							r = pixel[2]; g = pixel[1]; b = pixel[0];
							float h,s,l;
							Conversions.RgbToHsl( r, g, b, out h, out s, out l );
							h += hueOffset;
							// Wraps the rotated hue back into 0 to 360; for example, hue 300 with
							// an offset of -200 gives 100.
							if( h < 0 ) h += 360;
							if( h > 360 ) h -= 360;
							Conversions.HslToRgb( h, s, l, out r, out g, out b );
							pixelValue = r;
						} else {
							pixelValue = pixel[2]; 
							// On a red screen the channel is inverted, so a strong red background
							// gives a low value and falls below the threshold.
							if( sType == ScreenTypes.Red ) pixelValue = 255 - pixelValue;
						}
						pixelValue = pixelValue - redThreshold;
						// Where the additive matte is fully on, adding the threshold back leaves
						// the raw channel value.
						if( additiveMatte != null && additiveMatte.matte[j*width+i] >= 0.99F ) pixelValue += redThreshold;
						if( pixelValue <= 0 ){
							pixelValue = 0;
							pixel[2] = 255; // Marked in the channel's own colour: not included in the matte				
						} 
						else pixel[2] = (byte)(pixelValue); // Set new threshold level.
						// Writing the value into the other two channels turns every kept pixel
						// grey, so only excluded pixels keep a pure colour.
						pixel[1] = pixel[0] = (byte)(pixelValue); // Refresh part of the screan that was darkened.
					}
				}
			}
		}
		/// <summary>
		/// Same scheme as CalculateRedThreshold for the green channel, with pure green marking
		/// excluded pixels.
		/// </summary>
		private unsafe void CalculateGreenThreshold( Bitmap bmp, int greenThreshold, ScreenTypes sType ){
			float hueOffset = 0;
			bool hueOffsetPresent = false;
			if( hue >= 0 ){
				hueOffsetPresent = true;
				hueOffset = 120F - hue;
			}
			using( RawBitmapRgb24 bitmap = new RawBitmapRgb24( bmp ) ){
				int height = bitmap.Height;
				int width  = bitmap.Width;

				for( int j = 0; j < height; j++ ){
					for( int i = 0; i < width; i++ ){
						// Go through all pixels one by one
						byte* pixel = bitmap[i,j]; // pixel[0]=blue, pixel[1]=green, pixel[2]=red
						int pixelValue;
						if( garbageMatte != null && garbageMatte.matte[j * width + i] == 0 ){
							if( additiveMatte == null || additiveMatte.matte[j * width + i] == 0 ){ // Matted out: marked in the channel's own colour
								pixel[1] = 255;
								pixel[0] = pixel[2] = 0;
								continue;
							}
						}

						if( hueOffsetPresent ){   // Here the color is rotated first by hueOffset and then only the green component is used
							int r, g, b;
							float h, s, l;
							r = pixel[2]; g = pixel[1]; b = pixel[0];
							Conversions.RgbToHsl( r, g, b, out h, out s, out l );
							h += hueOffset;
							if( h < 0 ) h += 360;
							if( h > 360 ) h -= 360;
							Conversions.HslToRgb( h, s, l, out r, out g, out b );
							// With hue rotation the green value is always inverted, because the
							// chosen hue has been moved to green.
							pixelValue = 255 - g;
						} else {
							pixelValue = pixel[1]; 
							if( sType == ScreenTypes.Green ) pixelValue = 255 - pixelValue;
						}
						pixelValue = pixelValue - greenThreshold;
						if( additiveMatte != null && additiveMatte.matte[j*width+i] >= 0.99F ) pixelValue += greenThreshold;
						if( pixelValue <= 0 ){
							pixelValue = 0;
							pixel[1] = 255; // Marked in the channel's own colour: not included in the matte				
						} 
						else pixel[1] = (byte)(pixelValue); // Set new threshold level.						
						pixel[2] = pixel[0] = (byte)(pixelValue); // Refresh part of the screan that was darkened.
					}
				}
			}
		}
		/// <summary>
		/// Same scheme as CalculateRedThreshold for the blue channel, with pure blue marking
		/// excluded pixels.
		/// </summary>
		private unsafe void CalculateBlueThreshold( Bitmap bmp, int blueThreshold, ScreenTypes sType ){
			float hueOffset = 0;
			bool hueOffsetPresent = false;
			if( hue >= 0 ){
				hueOffsetPresent = true;
				hueOffset = 120F - hue;
			}
			using( RawBitmapRgb24 bitmap = new RawBitmapRgb24( bmp ) ){
				int height = bitmap.Height;
				int width  = bitmap.Width;
				for( int j = 0; j < height; j++ ){
					for( int i = 0; i < width; i++ ){
						// Go through all pixels one by one
						byte* pixel = bitmap[i,j]; // pixel[0]=blue, pixel[1]=green, pixel[2]=red
						int pixelValue = pixel[0];
						int r, g, b;
						if( garbageMatte != null && garbageMatte.matte[j * width + i] == 0 ){
							if( additiveMatte == null || additiveMatte.matte[j * width + i] == 0 ){ // Matted out: marked in the channel's own colour
								pixel[0] = 255;
								pixel[1] = pixel[2] = 0;
								continue;
							}
						}

						if( hueOffsetPresent ){   // Here the color is rotated first by hueOffset and then only the blue component is used
							r = pixel[2]; g = pixel[1]; b = pixel[0];
							float h,s,l;
							Conversions.RgbToHsl( r, g, b, out h, out s, out l );
							h += hueOffset;
							if( h < 0 ) h += 360;
							if( h > 360 ) h -= 360;
							Conversions.HslToRgb( h, s, l, out r, out g, out b );
							pixelValue = b;
						} else {
							pixelValue = pixel[0]; 
							if( sType == ScreenTypes.Blue ) pixelValue = 255 - pixelValue;
						}
						pixelValue = pixelValue - blueThreshold;
						if( additiveMatte != null && additiveMatte.matte[j*width+i] >= 0.99F ) pixelValue += blueThreshold;
						if( pixelValue <= 0 ){
							pixelValue = 0;
							pixel[0] = 255; // Marked in the channel's own colour: not included in the matte				
						} 
						else pixel[0] = (byte)(pixelValue); // Set new threshold level.						
						pixel[1] = pixel[2] = (byte)(pixelValue); // Refresh part of the screan that was darkened.
					}
				}
			}
		}
		/// <summary>
		/// Builds the matte by summing how far each channel rises above its threshold, with the
		/// screen's own channel inverted. It scales the sum by opacity and clamps it to 1.
		/// Expansion and blur are then applied to the whole matte.
		/// </summary>
		private unsafe void CalculateColorDifferenceMatte( Bitmap bmp, int redThreshold, int greenThreshold, int blueThreshold, ScreenTypes sType, int opacity, float blur, float expansion){
			float hueOffsetFloat = 0; 
			bool hueOffsetPresent = false;
			if( hue >= 0 ){
				hueOffsetPresent = true;
				hueOffsetFloat = 120F - hue;
			}
			// Example: opacity 155 gives 100 and a multiplier of 2.55, so a summed difference of
			// 100 already reaches matte 1. Opacity 0 gives a multiplier of 1, so the matte is
			// difference / 255. Opacity 255 takes the zero branch, and any difference of 1 or more
			// gives matte 1.
			int transparentOpacity = 255 - opacity; //If transparentOpacity = 100, then screen can be 100 unit bigger before it is considered as foreground element
			float multiplier;
			if( transparentOpacity == 0 ) multiplier = 255; else multiplier = 255.0F / transparentOpacity;
			using( RawBitmapRgb24 bitmap = new RawBitmapRgb24( bmp ) ){
				int height = bitmap.Height;
				int width  = bitmap.Width;
				// Color difference calculation
				float redTh   =  redThreshold;
				float greenTh =  greenThreshold;
				float blueTh  =  blueThreshold;
				int   index = 0;
				// Walks the raw bytes directly, three per pixel in blue, green, red order.
				byte* ptr = bitmap.Begin;
				for( int j = 0; j < height; j++ ){
					for( int i = 0; i < width; i++ ){
						// && binds tighter than ||, so a pixel is keyed when there is no garbage
						// matte, or the garbage matte is nonzero, or the additive matte is nonzero
						// there.
						if( garbageMatte == null || garbageMatte.matte[j * width + i] != 0 || additiveMatte != null && additiveMatte.matte[j * width + i] != 0 ){ // point is not in garbage matte or point belongs to additive matte. Continue keying
							float red, green, blue;
							int r, g, b;
							if( hueOffsetPresent ){   // Here the color is rotated first by hueOffset
								r = *( ptr + 2 ); g = *( ptr + 1 ); b = *( ptr + 0 );
								float h,s,l;
								Conversions.RgbToHsl( r, g, b, out h, out s, out l );
								h += hueOffsetFloat;
								if( h < 0 ) h += 360;
								if( h > 360 ) h -= 360;
								Conversions.HslToRgb( h, s, l, out r, out g, out b );
								// After rotation the pixel is treated as on a green screen
								// whatever sType is.
								green = 255 - g - greenTh;
								blue  = b - blueTh;
								red   = r - redTh;
							} else {
								switch( sType ){
								// Example with zero thresholds: screen green (0,255,0) gives 0 + 0
								// + 0 = 0, so the pixel is transparent. White (255,255,255) gives
								// 255 + 0 + 255 = 510, which is clamped to 255, so the pixel is
								// opaque.
								case ScreenTypes.Green:				green = 255 - *( ptr + 1 ) - greenTh;	blue  = *( ptr + 0 ) - blueTh;		red   = *( ptr + 2 ) - redTh;			break;
								case ScreenTypes.Blue:				green = *( ptr + 1 ) - greenTh;		blue  = 255 - *( ptr + 0 ) - blueTh;	red   = *( ptr + 2 ) - redTh;			break;
								case ScreenTypes.Red:				green = *( ptr + 1 ) - greenTh;		blue  = *( ptr + 0 ) - blueTh;		red   = 255 - *( ptr + 2 ) - redTh;		break;
								case ScreenTypes.Black: case ScreenTypes.White:
																	green = *( ptr + 1 ) - greenTh;		blue  = *( ptr + 0 ) - blueTh;		red   = *( ptr + 2 ) - redTh;			break;
								// Screen types not listed give a difference of 0, so the whole
								// keyed area becomes transparent.
								default:							green = 0;		blue  = 0;		red   = 0;			break;
								}
							}

							// Negative channel terms are clamped first, so a channel below its
							// threshold cannot cancel another channel's difference.
							if( red   < 0 ) red   = 0;
							if( green < 0 ) green = 0;
							if( blue  < 0 ) blue  = 0;
							float differenceAmount = red + green + blue;
							if( differenceAmount > 255 ) differenceAmount = 255;
							float matteValue = differenceAmount / 255 * multiplier;
							if( matteValue > 1 ) matteValue = 1;
							matte.matte[index + i] = matteValue;
						} else {
							matte.matte[index + i] = 0;
						}
						// After each row, bitmap.Offset is added so the pointer reaches the start
						// of the next row, while index steps by exactly width.
						ptr += 3; 
					}
					index += width;
					ptr += bitmap.Offset;
				}
				// Expansion runs before blur, so the blur softens the expanded edge. A blur of
				// 0.29 or less, which includes the control minimum 0.25 and the SetDefaults value
				// 0.2, skips blurring.
				if( expansion != 0 ) matte.Expand( expansion );
				if( blur > 0.29 ) matte.Gaussian1DBlur( blur );
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			// Only on explicit disposal are the designer components released; a finalizer call
			// skips straight to the base class.
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.expansionNumberUserControl = new GalvaVik.NumberUserControl();
            this.blurNumberUserControl = new GalvaVik.NumberUserControl();
            this.opacityNumberUserControl = new GalvaVik.NumberUserControl();
            this.colDiffOpacityGroupBox = new System.Windows.Forms.GroupBox();
            this.thresholdsGroupBox = new System.Windows.Forms.GroupBox();
            this.blueThresholdNumberUserControl = new GalvaVik.NumberUserControl();
            this.greenThresholdNumberUserControl = new GalvaVik.NumberUserControl();
            this.redThresholdNumberUserControl = new GalvaVik.NumberUserControl();
            this.colDiffShrinkLabel = new System.Windows.Forms.Label();
            this.colDiffEdgeEnhancementsGroupBox = new System.Windows.Forms.GroupBox();
            this.diffBlurLabel = new System.Windows.Forms.Label();
            this.colDiffOpacityGroupBox.SuspendLayout();
            this.thresholdsGroupBox.SuspendLayout();
            this.colDiffEdgeEnhancementsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // expansionNumberUserControl
            // 
            this.expansionNumberUserControl.DecimalPlaces = 2;
            this.expansionNumberUserControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.expansionNumberUserControl.Location = new System.Drawing.Point(8, 87);
            this.expansionNumberUserControl.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.expansionNumberUserControl.Minimum = new decimal(new int[] {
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
            this.expansionNumberUserControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.expansionNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestCalculation);
            // 
            // blurNumberUserControl
            // 
            this.blurNumberUserControl.DecimalPlaces = 2;
            this.blurNumberUserControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.blurNumberUserControl.Location = new System.Drawing.Point(8, 33);
            this.blurNumberUserControl.Maximum = new decimal(new int[] {
            471,
            0,
            0,
            131072});
            this.blurNumberUserControl.Minimum = new decimal(new int[] {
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
            this.blurNumberUserControl.Value = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.blurNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestCalculation);
            // 
            // opacityNumberUserControl
            // 
            this.opacityNumberUserControl.DecimalPlaces = 0;
            this.opacityNumberUserControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.opacityNumberUserControl.Location = new System.Drawing.Point(6, 22);
            this.opacityNumberUserControl.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.opacityNumberUserControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.opacityNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
            this.opacityNumberUserControl.Name = "opacityNumberUserControl";
            this.opacityNumberUserControl.NameText = "Value";
            this.opacityNumberUserControl.NameTextWidth = 0;
            this.opacityNumberUserControl.Size = new System.Drawing.Size(266, 26);
            this.opacityNumberUserControl.TabIndex = 0;
            this.opacityNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
            this.opacityNumberUserControl.UnitText = "level";
            this.opacityNumberUserControl.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.opacityNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestCalculation);
            // 
            // colDiffOpacityGroupBox
            // 
            this.colDiffOpacityGroupBox.Controls.Add(this.opacityNumberUserControl);
            this.colDiffOpacityGroupBox.Location = new System.Drawing.Point(289, 5);
            this.colDiffOpacityGroupBox.Name = "colDiffOpacityGroupBox";
            this.colDiffOpacityGroupBox.Size = new System.Drawing.Size(278, 59);
            this.colDiffOpacityGroupBox.TabIndex = 10;
            this.colDiffOpacityGroupBox.TabStop = false;
            this.colDiffOpacityGroupBox.Text = "Opacity";
            // 
            // thresholdsGroupBox
            // 
            this.thresholdsGroupBox.Controls.Add(this.blueThresholdNumberUserControl);
            this.thresholdsGroupBox.Controls.Add(this.greenThresholdNumberUserControl);
            this.thresholdsGroupBox.Controls.Add(this.redThresholdNumberUserControl);
            this.thresholdsGroupBox.Location = new System.Drawing.Point(5, 5);
            this.thresholdsGroupBox.Name = "thresholdsGroupBox";
            this.thresholdsGroupBox.Size = new System.Drawing.Size(278, 124);
            this.thresholdsGroupBox.TabIndex = 8;
            this.thresholdsGroupBox.TabStop = false;
            this.thresholdsGroupBox.Text = "Black threshold";
            // 
            // blueThresholdNumberUserControl
            // 
            this.blueThresholdNumberUserControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.blueThresholdNumberUserControl.DecimalPlaces = 0;
            this.blueThresholdNumberUserControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.blueThresholdNumberUserControl.Location = new System.Drawing.Point(6, 86);
            this.blueThresholdNumberUserControl.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.blueThresholdNumberUserControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.blueThresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
            this.blueThresholdNumberUserControl.Name = "blueThresholdNumberUserControl";
            this.blueThresholdNumberUserControl.NameText = "Value";
            this.blueThresholdNumberUserControl.NameTextWidth = 0;
            this.blueThresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
            this.blueThresholdNumberUserControl.TabIndex = 2;
            this.blueThresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
            this.blueThresholdNumberUserControl.UnitText = "level";
            this.blueThresholdNumberUserControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.blueThresholdNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
            // 
            // greenThresholdNumberUserControl
            // 
            this.greenThresholdNumberUserControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.greenThresholdNumberUserControl.DecimalPlaces = 0;
            this.greenThresholdNumberUserControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.greenThresholdNumberUserControl.Location = new System.Drawing.Point(6, 54);
            this.greenThresholdNumberUserControl.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.greenThresholdNumberUserControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.greenThresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
            this.greenThresholdNumberUserControl.Name = "greenThresholdNumberUserControl";
            this.greenThresholdNumberUserControl.NameText = "Value";
            this.greenThresholdNumberUserControl.NameTextWidth = 0;
            this.greenThresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
            this.greenThresholdNumberUserControl.TabIndex = 1;
            this.greenThresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
            this.greenThresholdNumberUserControl.UnitText = "level";
            this.greenThresholdNumberUserControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.greenThresholdNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
            // 
            // redThresholdNumberUserControl
            // 
            this.redThresholdNumberUserControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.redThresholdNumberUserControl.DecimalPlaces = 0;
            this.redThresholdNumberUserControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.redThresholdNumberUserControl.Location = new System.Drawing.Point(6, 22);
            this.redThresholdNumberUserControl.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.redThresholdNumberUserControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.redThresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
            this.redThresholdNumberUserControl.Name = "redThresholdNumberUserControl";
            this.redThresholdNumberUserControl.NameText = "Value";
            this.redThresholdNumberUserControl.NameTextWidth = 0;
            this.redThresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
            this.redThresholdNumberUserControl.TabIndex = 0;
            this.redThresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
            this.redThresholdNumberUserControl.UnitText = "level";
            this.redThresholdNumberUserControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.redThresholdNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
            // 
            // colDiffShrinkLabel
            // 
            this.colDiffShrinkLabel.Location = new System.Drawing.Point(6, 68);
            this.colDiffShrinkLabel.Name = "colDiffShrinkLabel";
            this.colDiffShrinkLabel.Size = new System.Drawing.Size(163, 13);
            this.colDiffShrinkLabel.TabIndex = 2;
            this.colDiffShrinkLabel.Text = "Matte expansion";
            // 
            // colDiffEdgeEnhancementsGroupBox
            // 
            this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.expansionNumberUserControl);
            this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.blurNumberUserControl);
            this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.diffBlurLabel);
            this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.colDiffShrinkLabel);
            this.colDiffEdgeEnhancementsGroupBox.Location = new System.Drawing.Point(573, 5);
            this.colDiffEdgeEnhancementsGroupBox.Name = "colDiffEdgeEnhancementsGroupBox";
            this.colDiffEdgeEnhancementsGroupBox.Size = new System.Drawing.Size(278, 124);
            this.colDiffEdgeEnhancementsGroupBox.TabIndex = 11;
            this.colDiffEdgeEnhancementsGroupBox.TabStop = false;
            this.colDiffEdgeEnhancementsGroupBox.Text = "Edge enhancements";
            // 
            // diffBlurLabel
            // 
            this.diffBlurLabel.Location = new System.Drawing.Point(6, 16);
            this.diffBlurLabel.Name = "diffBlurLabel";
            this.diffBlurLabel.Size = new System.Drawing.Size(80, 13);
            this.diffBlurLabel.TabIndex = 0;
            this.diffBlurLabel.Text = "Blur";
            // 
            // KeyerModuleDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.colDiffOpacityGroupBox);
            this.Controls.Add(this.thresholdsGroupBox);
            this.Controls.Add(this.colDiffEdgeEnhancementsGroupBox);
            this.Name = "KeyerModuleDetail";
            this.Size = new System.Drawing.Size(856, 135);
            this.colDiffOpacityGroupBox.ResumeLayout(false);
            this.thresholdsGroupBox.ResumeLayout(false);
            this.colDiffEdgeEnhancementsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
