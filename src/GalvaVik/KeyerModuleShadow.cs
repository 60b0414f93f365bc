/*
 * Builds a shadow matte for a keyer, where a pixel's alpha grows with how much darker it is than a
 * reference lightness. That reference is either the single Lightness value or, with difference
 * keying, the matching entry of EmptyLightness. Four numeric controls supply threshold, opacity,
 * blur and expansion, and PrepareForCalculation copies them into the calc fields that the pixel
 * loops read. The change handlers refresh those fields and raise CalculationRequested or
 * AdjustmentCalculationRequested for the parent to act on. CalculateAdjustments paints a threshold
 * preview into a bitmap, while CalculateMatte fills Matte and then expands and blurs it;
 * InitializeMatte must run first, and it clears the garbage and additive mattes, so those must be
 * set after it.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace GalvaVik
{
	public class KeyerModuleShadow : UserControl, IKeyerModuleInterface
	{
		#region Constructeur

		public KeyerModuleShadow()
		{
			InitializeComponent();
		}

		#endregion

		#region Variables membres et proprietes publiques

		/// <summary>
		/// Snapshot of the control values that the pixel loops read; PrepareForCalculation fills
		/// all five, while a threshold change refreshes only calcThreshold and calcLight.
		/// </summary>
		float calcThreshold;
		float calcOpacity;
		float calcBlur;
		float calcLight;
		float calcExpansion;

		/// <summary>
		/// Alpha per pixel in row-major order (index h*width+w), allocated by InitializeMatte;
		/// CalculateShadowMatte writes every entry before expanding and blurring it.
		/// </summary>
		Matte matte;
		public Matte Matte { get { return matte; } }

		// Pas touche dans cet objet (masque poubelle)
		Matte garbageMatte;
		/// <summary>
		/// A zero entry excludes that pixel from both calculations unless the additive matte is
		/// nonzero there; a null matte excludes nothing.
		/// </summary>
		public Matte GarbageMatte { set { garbageMatte = value; }}

		// Pas touche dans cet objet (masque additif)
		Matte additiveMatte;
		/// <summary>
		/// A nonzero entry overrides the garbage matte for that pixel; in the threshold preview an
		/// entry of 0.99 or more also forces a gray sample capped at 254, so that pixel never gets
		/// the marker color.
		/// </summary>
		public Matte AdditiveMatte { set { additiveMatte = value; } }


		// Clee activee ou non
		bool keyerEnabled;
		public bool KeyerEnabled
		{
			get {return keyerEnabled;
				}
			// Setting through the property reruns PrepareForCalculation and raises
			// CalculationRequested; SetDefaults writes the field directly and so raises nothing
			// for it.
			set {
				keyerEnabled = value;
				RequestCalculation(this, new System.EventArgs());
				}
			}

		// Keying en fonction d'un empty
		bool differenceKeyingEnabled;
		public bool DifferenceKeyingEnabled { get{return differenceKeyingEnabled;} set{differenceKeyingEnabled=value;} }

		// Parametre pour activer les matte de markers: faire le calcul de la clee meme si elle n'est pas active
		bool externalRequestForCalculation;
		/// <summary>
		/// When neither this nor KeyerEnabled is true, CalculateMatte returns without touching
		/// Matte, which keeps its previous contents.
		/// </summary>
		public bool ExternalRequestForCalculation {get{return externalRequestForCalculation;} set{externalRequestForCalculation=value;}}


		// Auto-setup (obsolete)
		ScreenTypes screenType;
		public ScreenTypes ScreenType { set { screenType = value; }}
		float hue;
		public float Hue { set { hue = value; }}
		float[] emptyHue;
		public float[] EmptyHue { set { emptyHue = value; }}
		float saturation;
		public float Saturation { set { saturation = value; }}
		float[] emptySaturation;
		public float[] EmptySaturation { set { emptySaturation = value; }}
		float lightness;
		/// <summary>
		/// Reference lightness: a pixel's shadow amount is this minus its luminance, floored at 0.
		/// </summary>
		public float Lightness { set { lightness = value; }}
		float[] emptyLightness;
		/// <summary>
		/// Read instead of lightness when DifferenceKeyingEnabled is true; it is indexed h*width+w,
		/// so it needs at least width*height entries.
		/// </summary>
		public float[] EmptyLightness { set { emptyLightness = value; }}




		#endregion

		IKeyerModuleInterface[] externalMattes = new IKeyerModuleInterface[10];	// Conserve les reference aux mattes externes pour la sauvegarde XML

		#region Evenements generes par l'objet

		// J'ai besoin d'un calcul complet
		[System.ComponentModel.Category("Action"),System.ComponentModel.Description("Fires when calculation/full render is requested.")]
		public event Keyer.CalculationEventHandler CalculationRequested;

		// J'ai juste besoin d'une recalcul des adjustments
		[System.ComponentModel.Category("Action"),System.ComponentModel.Description("Fires when adjustment calculation is requested.")]
		public event Keyer.CalculationEventHandler AdjustmentCalculationRequested;

		#endregion

		#region Fonctions publiques

		// Fonction appellee pour calculer la valeur bmp les adjustments
		public void CalculateAdjustments(Bitmap bmp, int parameter)
		{
			// parameter is not read; the preview uses calcThreshold and calcLight as last set by
			// PrepareForCalculation or RequestAdjustmentCalculation.
			CalculateShadowThreshold (bmp, calcThreshold, calcLight);
		}

		// Fonction appellee pour calculer la valeur dans bmp la sortie du module, avec comme argument le bitmap destination
		public void CalculateMatte(Bitmap bmp)
		{
			// Si keyer active ou MAJ externe necessaire (mettre a jour les matte de marker)
			if (keyerEnabled || externalRequestForCalculation)
				CalculateShadowMatte (bmp, calcThreshold, calcOpacity, calcBlur, calcExpansion, calcLight);
		}


		// Fonction pour initialiser la taille des bitmap des mattes
		public void InitializeMatte(int width, int height)
		{
			// Garbage and additive mattes are cleared here, so they must be assigned again after
			// each call to take effect.
			matte=new Matte(width, height);
			garbageMatte=null;
			additiveMatte=null;
		}

		
		public void SetExternalMatte(int matteNumber, IKeyerModuleInterface extMatte)
		{
			// The index goes straight into a ten-slot array, so only 0 to 9 are accepted; any
			// other number throws IndexOutOfRangeException.
			externalMattes[matteNumber]=extMatte;
		}

		public void SetDefaults()
		{
			keyerEnabled = false;
			thresholdNumberUserControl.Value = 0;
			opacityNumberUserControl.Value = 1;
			blurNumberUserControl.Value = 0.2M;
			expansionNumberUserControl.Value = 0;
		}

		public void SaveXML(XMLHelper w, string node)
		{
			w.WriteStartElement(node);

			// Element names match the keys ReadXML reads back; ErodePixels is read but never
			// written.
			w.WriteElement("Render", KeyerEnabled);
			w.WriteElement("Threshold", thresholdNumberUserControl.Value);
			w.WriteElement("Opacity", opacityNumberUserControl.Value);
			w.WriteElement("BlurStdDev", blurNumberUserControl.Value);
			w.WriteElement("Expansion", expansionNumberUserControl.Value);

			w.WriteEndElement();
		}

		public void SaveXML (SimpleXml doc, string node)
		{
		}

		public void ReadXML(SimpleXml doc, string node)
		{
			// Going through the property setter raises CalculationRequested here, before the
			// numeric controls below receive the loaded values.
			KeyerEnabled = doc.GetValue(node + "/Render", false);
			
			thresholdNumberUserControl.Value = doc.GetValue(node + "/Threshold", 0M);

			opacityNumberUserControl.Value = doc.GetValue(node + "/Opacity", 1M);

			blurNumberUserControl.Value = doc.GetValue(node + "/BlurStdDev", 0.2M);

			// An erode amount is read as a negative expansion, so ErodePixels 2 becomes an
			// expansion of -2; only when that gives 0, because the key is absent or zero, is the
			// Expansion element used.
			decimal expansion = -doc.GetValue(node + "/ErodePixels", 0M);
			if (expansion == 0)
				expansion = doc.GetValue(node + "/Expansion", 0M);

			expansionNumberUserControl.Value = expansion;
		}

		#endregion
		#region Fonctions privees utilitaires

		// Appele lorsque l'utilisateur modifie une valeur de l'echantillonnage
		void RequestAdjustmentCalculation(object sender, System.EventArgs e)
		{
			// Only threshold and lightness feed the preview, so this handler, wired to the
			// threshold control, skips the other values and raises the lighter adjustment event.
			calcThreshold = (float)thresholdNumberUserControl.Value;
			calcLight = lightness;

			// Envoyer un evenement vers le parent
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



		// Appele lorsque l'utilisateur demande une operation de calcul
		void RequestCalculation(object sender, System.EventArgs e)
		{
			PrepareForCalculation();

			// Evenement a propager au parent
			if (CalculationRequested != null)
			    CalculationRequested(this, new KeyerModuleEventArgs((int)ModuleIFParameters.Null));
		}

		// Calcul du Threshold
		unsafe void CalculateShadowThreshold(Bitmap bmp, float threshold, float light)
		{
			using (RawBitmapRgb24 rbmp = new RawBitmapRgb24(bmp))
			{
				int height = rbmp.Height;
				int width = rbmp.Width;
				int index = 0;
				byte* pb = rbmp.Begin;

				for (int h = 0; h < height; h++)
				{
					// Each pixel is three bytes, passed to RgbToL in reverse memory order; pixels
					// excluded by the garbage matte and not covered by the additive matte are
					// painted in the fixed marker color.
					for (int w = 0; w < width; w++, pb += 3)
					{
						// Si c'est du garbage, on l'overk
						if ((garbageMatte!=null && garbageMatte.matte[h*width+w] == 0) && (additiveMatte==null || additiveMatte.matte[h*width+w] == 0))
						{
							*(pb + 0) = 0;
							*(pb + 1) = 127;
							*(pb + 2) = 0xFF;
						}
						else
						{
							float lumin = Conversions.RgbToL (*(pb + 2), *(pb + 1), *(pb + 0));
							float shad = light - lumin; // La couleur d'ombre sera defini comme un facteur egal en luminance
							if (DifferenceKeyingEnabled == true)
								shad = emptyLightness[index+w] - lumin;
							if (shad < 0)
								shad = 0;

							// sample is (1 + threshold - shad) * 255, so it reaches 255 when shad
							// is at or below threshold, which is where the matte gets alpha 0, and
							// those pixels take the marker color; with threshold 0.1, shad 0.3
							// gives 204, a gray, and shad 0.05 gives 267, the marker.
							int sample = (int)((threshold + 1f - shad) * 255);

							if (additiveMatte != null)
								if (additiveMatte.matte[h*width+w] >= 0.99f)
								{
									sample = (int)((1f-shad) * 255);
									if (sample > 254)
										sample = 254;
								}
							

							if (sample >= 255)
							{
								*(pb + 0) = 0;
								*(pb + 1) = 127;
								*(pb + 2) = 0xFF;
							}
							else
							{
								*(pb + 0) = *(pb + 1) = *(pb + 2) = (byte)(sample);
							}
						}
					}
					// Offset skips the bytes left at each row's end so pb starts the next row;
					// index holds the row start, so index+w equals h*width+w.
					pb += rbmp.Offset;
					index += width;
				}
			}
		}

		// Calcul de la matte KL
		unsafe void CalculateShadowMatte(Bitmap bmp, float threshold, float opacity, float blur, float expansion, float light)
		{
			float amplify;
			// At opacity 0.5, amplify is 2, so lumfac 0.3 gives alpha 0.6. At
			// exactly 1, 1001 stands in for the division by zero and saturates any lumfac of about
			// 0.001 or more.
			if (1f - opacity == 0)
				amplify = 1001f;
			else
				amplify = 1f / (1f - opacity);

			using (RawBitmapRgb24 rbmp = new RawBitmapRgb24(bmp))
			{
				int height = rbmp.Height;
				int width = rbmp.Width;
				int index = 0;
				byte* pb = rbmp.Begin;

				for (int h = 0; h < height; h++)
				{
					for (int w = 0; w < width; w++)
					{
						// Same exclusion rule as the preview, inverted: a pixel is computed when
						// there is no garbage matte, the garbage matte is nonzero there, or the
						// additive matte covers it; otherwise its alpha is written as 0.
						if (garbageMatte==null || garbageMatte.matte[h*width+w] != 0 || (additiveMatte!=null && additiveMatte.matte[h*width+w] != 0))
						{
							float lumin = Conversions.RgbToL (*(pb + 2), *(pb + 1), *(pb + 0));
							float shad = light - lumin; // La couleur d'ombre sera defini comme un facteur egal en luminance
							if (DifferenceKeyingEnabled == true)
								shad = emptyLightness[index+w] - lumin;
							if (shad < 0)
								shad = 0;

							// lumfac is clamped to 0..1 before amplify; with opacity 0.75 amplify
							// is 4, so shad 0.4 and threshold 0.1 give 0.3 * 4 = 1.2, clipped to
							// 1.
							float lumfac = shad - threshold;

							if (lumfac < 0)
								lumfac = 0;
							else if (lumfac > 1f)
								lumfac = 1f;

							float alpha = lumfac * amplify;

							if (alpha > 1f)
								alpha = 1f;

							// On entre la valeur
							matte.matte[index + w] = alpha;
						}
						else
							matte.matte[index + w] = 0;
						
						// pb advances for excluded pixels too, so it stays aligned with w.
						pb += 3;
					}
					pb += rbmp.Offset;
					index += width;
				}
			}

			// Expansion runs before the blur, so the blur softens the expanded edge.
			if (expansion!=0)
				matte.Expand(expansion);

			// Standard deviations at or below 0.29 skip the blur entirely, which covers the 0.2
			// that SetDefaults and ReadXML fall back to.
			if (blur > 0.29f)
			    matte.Gaussian1DBlur(blur);
		}


		#endregion

		#region Désigner le composant
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// In InitializeComponent the threshold control is wired to RequestAdjustmentCalculation;
		/// the opacity, blur and expansion controls are wired to RequestCalculation.
		/// </summary>
		private NumberUserControl opacityNumberUserControl;
		private System.Windows.Forms.Label colDiffShrinkLabel;
		private System.Windows.Forms.Label diffBlurLabel;
		private NumberUserControl blurNumberUserControl;
		private NumberUserControl expansionNumberUserControl;
		private System.Windows.Forms.GroupBox colDiffEdgeEnhancementsGroupBox;
		private NumberUserControl thresholdNumberUserControl;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		
		#endregion

		#region Pattern Wizard generated code (don't use)
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.groupBox5 = new System.Windows.Forms.GroupBox();
        	this.thresholdNumberUserControl = new GalvaVik.NumberUserControl();
        	this.groupBox4 = new System.Windows.Forms.GroupBox();
        	this.opacityNumberUserControl = new GalvaVik.NumberUserControl();
        	this.colDiffEdgeEnhancementsGroupBox = new System.Windows.Forms.GroupBox();
        	this.expansionNumberUserControl = new GalvaVik.NumberUserControl();
        	this.blurNumberUserControl = new GalvaVik.NumberUserControl();
        	this.diffBlurLabel = new System.Windows.Forms.Label();
        	this.colDiffShrinkLabel = new System.Windows.Forms.Label();
        	this.groupBox5.SuspendLayout();
        	this.groupBox4.SuspendLayout();
        	this.colDiffEdgeEnhancementsGroupBox.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// groupBox5
        	// 
        	this.groupBox5.Controls.Add(this.thresholdNumberUserControl);
        	this.groupBox5.Location = new System.Drawing.Point(3, 3);
        	this.groupBox5.Name = "groupBox5";
        	this.groupBox5.Size = new System.Drawing.Size(278, 59);
        	this.groupBox5.TabIndex = 5;
        	this.groupBox5.TabStop = false;
        	this.groupBox5.Text = "Threshold";
        	// 
        	// thresholdNumberUserControl
        	// 
        	this.thresholdNumberUserControl.DecimalPlaces = 3;
        	this.thresholdNumberUserControl.Increment = new decimal(new int[] {
        	        	        	1,
        	        	        	0,
        	        	        	0,
        	        	        	196608});
        	this.thresholdNumberUserControl.Location = new System.Drawing.Point(6, 19);
        	this.thresholdNumberUserControl.Maximum = new decimal(new int[] {
        	        	        	1,
        	        	        	0,
        	        	        	0,
        	        	        	0});
        	this.thresholdNumberUserControl.Minimum = new decimal(new int[] {
        	        	        	0,
        	        	        	0,
        	        	        	0,
        	        	        	0});
        	this.thresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
        	this.thresholdNumberUserControl.Name = "thresholdNumberUserControl";
        	this.thresholdNumberUserControl.NameText = "Value";
        	this.thresholdNumberUserControl.NameTextWidth = 0;
        	this.thresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
        	this.thresholdNumberUserControl.TabIndex = 0;
        	this.thresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
        	this.thresholdNumberUserControl.UnitText = "level";
        	this.thresholdNumberUserControl.Value = new decimal(new int[] {
        	        	        	0,
        	        	        	0,
        	        	        	0,
        	        	        	0});
        	this.thresholdNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
        	// 
        	// groupBox4
        	// 
        	this.groupBox4.Controls.Add(this.opacityNumberUserControl);
        	this.groupBox4.Location = new System.Drawing.Point(287, 3);
        	this.groupBox4.Name = "groupBox4";
        	this.groupBox4.Size = new System.Drawing.Size(278, 59);
        	this.groupBox4.TabIndex = 6;
        	this.groupBox4.TabStop = false;
        	this.groupBox4.Text = "Opacity";
        	// 
        	// opacityNumberUserControl
        	// 
        	this.opacityNumberUserControl.DecimalPlaces = 3;
        	this.opacityNumberUserControl.Increment = new decimal(new int[] {
        	        	        	1,
        	        	        	0,
        	        	        	0,
        	        	        	196608});
        	this.opacityNumberUserControl.Location = new System.Drawing.Point(6, 19);
        	this.opacityNumberUserControl.Maximum = new decimal(new int[] {
        	        	        	1,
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
        	        	        	1,
        	        	        	0,
        	        	        	0,
        	        	        	0});
        	this.opacityNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.RequestCalculation);
        	// 
        	// colDiffEdgeEnhancementsGroupBox
        	// 
        	this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.expansionNumberUserControl);
        	this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.blurNumberUserControl);
        	this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.diffBlurLabel);
        	this.colDiffEdgeEnhancementsGroupBox.Controls.Add(this.colDiffShrinkLabel);
        	this.colDiffEdgeEnhancementsGroupBox.Location = new System.Drawing.Point(571, 3);
        	this.colDiffEdgeEnhancementsGroupBox.Name = "colDiffEdgeEnhancementsGroupBox";
        	this.colDiffEdgeEnhancementsGroupBox.Size = new System.Drawing.Size(278, 124);
        	this.colDiffEdgeEnhancementsGroupBox.TabIndex = 8;
        	this.colDiffEdgeEnhancementsGroupBox.TabStop = false;
        	this.colDiffEdgeEnhancementsGroupBox.Text = "Edge enhancements";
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
        	this.colDiffShrinkLabel.Size = new System.Drawing.Size(164, 13);
        	this.colDiffShrinkLabel.TabIndex = 2;
        	this.colDiffShrinkLabel.Text = "Matte expansion";
        	// 
        	// KeyerModuleShadow
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.colDiffEdgeEnhancementsGroupBox);
        	this.Controls.Add(this.groupBox4);
        	this.Controls.Add(this.groupBox5);
        	this.Name = "KeyerModuleShadow";
        	this.Size = new System.Drawing.Size(854, 134);
        	this.groupBox5.ResumeLayout(false);
        	this.groupBox4.ResumeLayout(false);
        	this.colDiffEdgeEnhancementsGroupBox.ResumeLayout(false);
        	this.ResumeLayout(false);
        }
		#endregion
	}








	// Classe contenant les arguments d'evenement pour remonter les evenements au parent
	public class KeyerModuleEventArgs : System.EventArgs
	{
		/// <summary>
		/// The ModuleIFParameters value of the adjustment preview asked for.
		/// </summary>
		private int parameter;

	    /// <summary>
	    /// Both events raised by KeyerModuleShadow pass (int)ModuleIFParameters.Null here.
	    /// </summary>
	    public KeyerModuleEventArgs(int parameter)
	    {
	        this.parameter = parameter;
	    }

	    public int Parameter
	    {
	        set { parameter = value; }
	        get { return parameter; }
	    }
	}
}
