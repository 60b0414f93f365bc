namespace GalvaVik
{
	partial class OptionsForm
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
			this.generalGroupBox = new System.Windows.Forms.GroupBox();
			this.autoAspectCheckBox = new System.Windows.Forms.CheckBox();
			this.autoScreenColorCheckBox = new System.Windows.Forms.CheckBox();
			this.freeImageJpgCheckBox = new System.Windows.Forms.CheckBox();
			this.inputGroupBox = new System.Windows.Forms.GroupBox();
			this.defaultFrameRateLabel = new System.Windows.Forms.Label();
			this.defaultFrameRateComboBox = new System.Windows.Forms.ComboBox();
			this.outputGroupBox = new System.Windows.Forms.GroupBox();
			this.fileNumberingLabel = new System.Windows.Forms.Label();
			this.fileNumberingComboBox = new System.Windows.Forms.ComboBox();
			this.jpegQualityLabel = new System.Windows.Forms.Label();
			this.jpegQualityNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.resizeFilterLabel = new System.Windows.Forms.Label();
			this.resizeFilterComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.generalGroupBox.SuspendLayout();
			this.inputGroupBox.SuspendLayout();
			this.outputGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.jpegQualityNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// generalGroupBox
			// 
			this.generalGroupBox.Controls.Add(this.autoAspectCheckBox);
			this.generalGroupBox.Controls.Add(this.autoScreenColorCheckBox);
			this.generalGroupBox.Controls.Add(this.freeImageJpgCheckBox);
			this.generalGroupBox.Location = new System.Drawing.Point(12, 12);
			this.generalGroupBox.Name = "generalGroupBox";
			this.generalGroupBox.Size = new System.Drawing.Size(340, 94);
			this.generalGroupBox.TabIndex = 0;
			this.generalGroupBox.TabStop = false;
			this.generalGroupBox.Text = "General";
			// 
			// autoAspectCheckBox
			// 
			this.autoAspectCheckBox.Checked = true;
			this.autoAspectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoAspectCheckBox.Location = new System.Drawing.Point(10, 19);
			this.autoAspectCheckBox.Name = "autoAspectCheckBox";
			this.autoAspectCheckBox.Size = new System.Drawing.Size(320, 20);
			this.autoAspectCheckBox.TabIndex = 0;
			this.autoAspectCheckBox.Text = "Set the pixel aspect ratio of a new video automatically";
			this.autoAspectCheckBox.UseVisualStyleBackColor = true;
			// 
			// autoScreenColorCheckBox
			// 
			this.autoScreenColorCheckBox.Checked = true;
			this.autoScreenColorCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoScreenColorCheckBox.Location = new System.Drawing.Point(10, 42);
			this.autoScreenColorCheckBox.Name = "autoScreenColorCheckBox";
			this.autoScreenColorCheckBox.Size = new System.Drawing.Size(320, 20);
			this.autoScreenColorCheckBox.TabIndex = 1;
			this.autoScreenColorCheckBox.Text = "Set the screen colour of a new video automatically";
			this.autoScreenColorCheckBox.UseVisualStyleBackColor = true;
			// 
			// freeImageJpgCheckBox
			// 
			this.freeImageJpgCheckBox.Location = new System.Drawing.Point(10, 65);
			this.freeImageJpgCheckBox.Name = "freeImageJpgCheckBox";
			this.freeImageJpgCheckBox.Size = new System.Drawing.Size(320, 20);
			this.freeImageJpgCheckBox.TabIndex = 2;
			this.freeImageJpgCheckBox.Text = "Read JPEG images with FreeImage";
			this.freeImageJpgCheckBox.UseVisualStyleBackColor = true;
			// 
			// inputGroupBox
			// 
			this.inputGroupBox.Controls.Add(this.defaultFrameRateLabel);
			this.inputGroupBox.Controls.Add(this.defaultFrameRateComboBox);
			this.inputGroupBox.Location = new System.Drawing.Point(12, 112);
			this.inputGroupBox.Name = "inputGroupBox";
			this.inputGroupBox.Size = new System.Drawing.Size(340, 52);
			this.inputGroupBox.TabIndex = 1;
			this.inputGroupBox.TabStop = false;
			this.inputGroupBox.Text = "Input";
			// 
			// defaultFrameRateLabel
			// 
			this.defaultFrameRateLabel.Location = new System.Drawing.Point(10, 22);
			this.defaultFrameRateLabel.Name = "defaultFrameRateLabel";
			this.defaultFrameRateLabel.Size = new System.Drawing.Size(140, 13);
			this.defaultFrameRateLabel.TabIndex = 0;
			this.defaultFrameRateLabel.Text = "Default frame rate";
			// 
			// defaultFrameRateComboBox
			// 
			this.defaultFrameRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.defaultFrameRateComboBox.FormattingEnabled = true;
			this.defaultFrameRateComboBox.Items.AddRange(new object[] {
			"25 (PAL)",
			"29.970 (NTSC)",
			"24 (Film)"});
			this.defaultFrameRateComboBox.Location = new System.Drawing.Point(160, 19);
			this.defaultFrameRateComboBox.Name = "defaultFrameRateComboBox";
			this.defaultFrameRateComboBox.Size = new System.Drawing.Size(170, 21);
			this.defaultFrameRateComboBox.TabIndex = 1;
			this.defaultFrameRateComboBox.SelectedIndex = 0;
			// 
			// outputGroupBox
			// 
			this.outputGroupBox.Controls.Add(this.fileNumberingLabel);
			this.outputGroupBox.Controls.Add(this.fileNumberingComboBox);
			this.outputGroupBox.Controls.Add(this.jpegQualityLabel);
			this.outputGroupBox.Controls.Add(this.jpegQualityNumericUpDown);
			this.outputGroupBox.Controls.Add(this.resizeFilterLabel);
			this.outputGroupBox.Controls.Add(this.resizeFilterComboBox);
			this.outputGroupBox.Location = new System.Drawing.Point(12, 170);
			this.outputGroupBox.Name = "outputGroupBox";
			this.outputGroupBox.Size = new System.Drawing.Size(340, 106);
			this.outputGroupBox.TabIndex = 2;
			this.outputGroupBox.TabStop = false;
			this.outputGroupBox.Text = "Output";
			// 
			// fileNumberingLabel
			// 
			this.fileNumberingLabel.Location = new System.Drawing.Point(10, 22);
			this.fileNumberingLabel.Name = "fileNumberingLabel";
			this.fileNumberingLabel.Size = new System.Drawing.Size(140, 13);
			this.fileNumberingLabel.TabIndex = 0;
			this.fileNumberingLabel.Text = "File numbering";
			// 
			// fileNumberingComboBox
			// 
			this.fileNumberingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fileNumberingComboBox.FormattingEnabled = true;
			this.fileNumberingComboBox.Items.AddRange(new object[] {
			"Actual frame",
			"From 1"});
			this.fileNumberingComboBox.Location = new System.Drawing.Point(160, 19);
			this.fileNumberingComboBox.Name = "fileNumberingComboBox";
			this.fileNumberingComboBox.Size = new System.Drawing.Size(170, 21);
			this.fileNumberingComboBox.TabIndex = 1;
			this.fileNumberingComboBox.SelectedIndex = 0;
			// 
			// jpegQualityLabel
			// 
			this.jpegQualityLabel.Location = new System.Drawing.Point(10, 50);
			this.jpegQualityLabel.Name = "jpegQualityLabel";
			this.jpegQualityLabel.Size = new System.Drawing.Size(140, 13);
			this.jpegQualityLabel.TabIndex = 2;
			this.jpegQualityLabel.Text = "JPEG quality (0-100)";
			// 
			// jpegQualityNumericUpDown
			// 
			this.jpegQualityNumericUpDown.Location = new System.Drawing.Point(160, 47);
			this.jpegQualityNumericUpDown.Name = "jpegQualityNumericUpDown";
			this.jpegQualityNumericUpDown.Size = new System.Drawing.Size(60, 20);
			this.jpegQualityNumericUpDown.TabIndex = 3;
			this.jpegQualityNumericUpDown.Value = new decimal(new int[4] { 95, 0, 0, 0 });
			// 
			// resizeFilterLabel
			// 
			this.resizeFilterLabel.Location = new System.Drawing.Point(10, 77);
			this.resizeFilterLabel.Name = "resizeFilterLabel";
			this.resizeFilterLabel.Size = new System.Drawing.Size(140, 13);
			this.resizeFilterLabel.TabIndex = 4;
			this.resizeFilterLabel.Text = "Resize filter";
			// 
			// resizeFilterComboBox
			// 
			this.resizeFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resizeFilterComboBox.FormattingEnabled = true;
			this.resizeFilterComboBox.Items.AddRange(new object[] {
			"Catmull-Rom",
			"Bicubic",
			"B-Spline",
			"Lanczos"});
			this.resizeFilterComboBox.Location = new System.Drawing.Point(160, 74);
			this.resizeFilterComboBox.Name = "resizeFilterComboBox";
			this.resizeFilterComboBox.Size = new System.Drawing.Size(170, 21);
			this.resizeFilterComboBox.TabIndex = 5;
			this.resizeFilterComboBox.SelectedIndex = 0;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(196, 286);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(277, 286);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(364, 321);
			this.Controls.Add(this.generalGroupBox);
			this.Controls.Add(this.inputGroupBox);
			this.Controls.Add(this.outputGroupBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.generalGroupBox.ResumeLayout(false);
			this.inputGroupBox.ResumeLayout(false);
			this.outputGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.jpegQualityNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}

		#region Private variables

		private System.Windows.Forms.GroupBox generalGroupBox;
		private System.Windows.Forms.CheckBox autoAspectCheckBox;
		private System.Windows.Forms.CheckBox autoScreenColorCheckBox;
		private System.Windows.Forms.CheckBox freeImageJpgCheckBox;
		private System.Windows.Forms.GroupBox inputGroupBox;
		private System.Windows.Forms.Label defaultFrameRateLabel;
		private System.Windows.Forms.ComboBox defaultFrameRateComboBox;
		private System.Windows.Forms.GroupBox outputGroupBox;
		private System.Windows.Forms.Label fileNumberingLabel;
		private System.Windows.Forms.ComboBox fileNumberingComboBox;
		private System.Windows.Forms.Label jpegQualityLabel;
		private System.Windows.Forms.NumericUpDown jpegQualityNumericUpDown;
		private System.Windows.Forms.Label resizeFilterLabel;
		private System.Windows.Forms.ComboBox resizeFilterComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		#endregion

		#endregion
	}
}
