namespace GalvaVik
{
	partial class BackgroundVideoForm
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
			this.fileNameLabel = new System.Windows.Forms.Label();
			this.fileNameTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.useAviSynthCheckBox = new System.Windows.Forms.CheckBox();
			this.deinterlaceLabel = new System.Windows.Forms.Label();
			this.deinterlaceComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// fileNameLabel
			// 
			this.fileNameLabel.Location = new System.Drawing.Point(12, 12);
			this.fileNameLabel.Name = "fileNameLabel";
			this.fileNameLabel.Size = new System.Drawing.Size(300, 13);
			this.fileNameLabel.TabIndex = 0;
			this.fileNameLabel.Text = "Background video or image";
			// 
			// fileNameTextBox
			// 
			this.fileNameTextBox.Location = new System.Drawing.Point(12, 30);
			this.fileNameTextBox.Name = "fileNameTextBox";
			this.fileNameTextBox.Size = new System.Drawing.Size(339, 20);
			this.fileNameTextBox.TabIndex = 1;
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(357, 28);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(75, 23);
			this.browseButton.TabIndex = 2;
			this.browseButton.Text = "Browse...";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.BrowseButtonClick);
			// 
			// useAviSynthCheckBox
			// 
			this.useAviSynthCheckBox.Location = new System.Drawing.Point(12, 58);
			this.useAviSynthCheckBox.Name = "useAviSynthCheckBox";
			this.useAviSynthCheckBox.Size = new System.Drawing.Size(300, 20);
			this.useAviSynthCheckBox.TabIndex = 3;
			this.useAviSynthCheckBox.Text = "Open with AviSynth";
			this.useAviSynthCheckBox.UseVisualStyleBackColor = true;
			// 
			// deinterlaceLabel
			// 
			this.deinterlaceLabel.Location = new System.Drawing.Point(12, 89);
			this.deinterlaceLabel.Name = "deinterlaceLabel";
			this.deinterlaceLabel.Size = new System.Drawing.Size(100, 13);
			this.deinterlaceLabel.TabIndex = 4;
			this.deinterlaceLabel.Text = "Deinterlacing";
			// 
			// deinterlaceComboBox
			// 
			this.deinterlaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.deinterlaceComboBox.FormattingEnabled = true;
			this.deinterlaceComboBox.Items.AddRange(new object[] {
			"None",
			"Blend",
			"Discard lower",
			"Discard upper"});
			this.deinterlaceComboBox.Location = new System.Drawing.Point(118, 86);
			this.deinterlaceComboBox.Name = "deinterlaceComboBox";
			this.deinterlaceComboBox.Size = new System.Drawing.Size(150, 21);
			this.deinterlaceComboBox.TabIndex = 5;
			this.deinterlaceComboBox.SelectedIndex = 0;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(276, 124);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(357, 124);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "AVI and image files|*.avi;*.bmp;*.jpg;*.jpeg;*.png;*.tga;*.tif;*.tiff|AVI files|*.avi|Image files|*.bmp;*.jpg;*.jpeg;*.png;*.tga;*.tif;*.tiff|All files|*.*";
			this.openFileDialog.Title = "Load background";
			// 
			// BackgroundVideoForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(444, 159);
			this.Controls.Add(this.fileNameLabel);
			this.Controls.Add(this.fileNameTextBox);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.useAviSynthCheckBox);
			this.Controls.Add(this.deinterlaceLabel);
			this.Controls.Add(this.deinterlaceComboBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackgroundVideoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Background";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Private variables

		private System.Windows.Forms.Label fileNameLabel;
		private System.Windows.Forms.TextBox fileNameTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.CheckBox useAviSynthCheckBox;
		private System.Windows.Forms.Label deinterlaceLabel;
		private System.Windows.Forms.ComboBox deinterlaceComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;

		#endregion

		#endregion
	}
}
