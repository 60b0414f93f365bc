namespace GalvaVik
{
	partial class KeyerModuleHighLight
	{
		#region Fields

		System.ComponentModel.IContainer components = null;

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.colDiffEdgeEnhancementsGroupBox = new System.Windows.Forms.GroupBox();
			this.expansionNumberUserControl = new GalvaVik.NumberUserControl();
			this.blurNumberUserControl = new GalvaVik.NumberUserControl();
			this.diffBlurLabel = new System.Windows.Forms.Label();
			this.colDiffShrinkLabel = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.opacityNumberUserControl = new GalvaVik.NumberUserControl();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.thresholdNumberUserControl = new GalvaVik.NumberUserControl();
			this.colDiffEdgeEnhancementsGroupBox.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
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
			this.colDiffEdgeEnhancementsGroupBox.TabIndex = 11;
			this.colDiffEdgeEnhancementsGroupBox.TabStop = false;
			this.colDiffEdgeEnhancementsGroupBox.Text = "Edge enhancements";
			// 
			// expansionNumberUserControl
			// 
			this.expansionNumberUserControl.DecimalPlaces = 2;
			this.expansionNumberUserControl.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
			this.expansionNumberUserControl.Location = new System.Drawing.Point(8, 87);
			this.expansionNumberUserControl.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
			this.expansionNumberUserControl.Minimum = new decimal(new int[4] { 10, 0, 0, -2147483648 });
			this.expansionNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.expansionNumberUserControl.Name = "expansionNumberUserControl";
			this.expansionNumberUserControl.NameText = "Value";
			this.expansionNumberUserControl.NameTextWidth = 0;
			this.expansionNumberUserControl.Size = new System.Drawing.Size(264, 26);
			this.expansionNumberUserControl.TabIndex = 1;
			this.expansionNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.expansionNumberUserControl.UnitText = "pixel";
			this.expansionNumberUserControl.Value = new decimal(new int[4] { 0, 0, 0, 0 });
			this.expansionNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// blurNumberUserControl
			// 
			this.blurNumberUserControl.DecimalPlaces = 2;
			this.blurNumberUserControl.Increment = new decimal(new int[4] { 1, 0, 0, 131072 });
			this.blurNumberUserControl.Location = new System.Drawing.Point(8, 33);
			this.blurNumberUserControl.Maximum = new decimal(new int[4] { 471, 0, 0, 131072 });
			this.blurNumberUserControl.Minimum = new decimal(new int[4] { 25, 0, 0, 131072 });
			this.blurNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.blurNumberUserControl.Name = "blurNumberUserControl";
			this.blurNumberUserControl.NameText = "Value";
			this.blurNumberUserControl.NameTextWidth = 0;
			this.blurNumberUserControl.Size = new System.Drawing.Size(264, 26);
			this.blurNumberUserControl.TabIndex = 0;
			this.blurNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.blurNumberUserControl.UnitText = "st.d.";
			this.blurNumberUserControl.Value = new decimal(new int[4] { 25, 0, 0, 131072 });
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
			this.colDiffShrinkLabel.Size = new System.Drawing.Size(167, 13);
			this.colDiffShrinkLabel.TabIndex = 2;
			this.colDiffShrinkLabel.Text = "Matte expansion";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.opacityNumberUserControl);
			this.groupBox4.Location = new System.Drawing.Point(287, 3);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(278, 59);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Opacity";
			// 
			// opacityNumberUserControl
			// 
			this.opacityNumberUserControl.DecimalPlaces = 3;
			this.opacityNumberUserControl.Increment = new decimal(new int[4] { 1, 0, 0, 196608 });
			this.opacityNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.opacityNumberUserControl.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			this.opacityNumberUserControl.Minimum = new decimal(new int[4] { 0, 0, 0, 0 });
			this.opacityNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.opacityNumberUserControl.Name = "opacityNumberUserControl";
			this.opacityNumberUserControl.NameText = "Value";
			this.opacityNumberUserControl.NameTextWidth = 0;
			this.opacityNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.opacityNumberUserControl.TabIndex = 0;
			this.opacityNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.opacityNumberUserControl.UnitText = "level";
			this.opacityNumberUserControl.Value = new decimal(new int[4] { 1, 0, 0, 0 });
			this.opacityNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestCalculation);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.thresholdNumberUserControl);
			this.groupBox5.Location = new System.Drawing.Point(3, 3);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(278, 59);
			this.groupBox5.TabIndex = 9;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Threshold";
			// 
			// thresholdNumberUserControl
			// 
			this.thresholdNumberUserControl.DecimalPlaces = 3;
			this.thresholdNumberUserControl.Increment = new decimal(new int[4] { 1, 0, 0, 196608 });
			this.thresholdNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.thresholdNumberUserControl.Maximum = new decimal(new int[4] { 1, 0, 0, 0 });
			this.thresholdNumberUserControl.Minimum = new decimal(new int[4] { 0, 0, 0, 0 });
			this.thresholdNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.thresholdNumberUserControl.Name = "thresholdNumberUserControl";
			this.thresholdNumberUserControl.NameText = "Value";
			this.thresholdNumberUserControl.NameTextWidth = 0;
			this.thresholdNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.thresholdNumberUserControl.TabIndex = 0;
			this.thresholdNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.thresholdNumberUserControl.UnitText = "level";
			this.thresholdNumberUserControl.Value = new decimal(new int[4] { 0, 0, 0, 0 });
			this.thresholdNumberUserControl.NumberChanged += new NumberUserControl.NumberChangedHandler(this.RequestAdjustmentCalculation);
			// 
			// KeyerModuleHighLight
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.colDiffEdgeEnhancementsGroupBox);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox5);
			this.Name = "KeyerModuleHighLight";
			this.Size = new System.Drawing.Size(854, 134);
			this.colDiffEdgeEnhancementsGroupBox.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Private variables

		private NumberUserControl thresholdNumberUserControl;
		private System.Windows.Forms.GroupBox groupBox5;
		private NumberUserControl opacityNumberUserControl;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label colDiffShrinkLabel;
		private System.Windows.Forms.Label diffBlurLabel;
		private NumberUserControl blurNumberUserControl;
		private NumberUserControl expansionNumberUserControl;
		private System.Windows.Forms.GroupBox colDiffEdgeEnhancementsGroupBox;

		#endregion

		#endregion
	}
}
