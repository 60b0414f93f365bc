namespace GalvaVik
{
	partial class NumberUserControl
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
			this.nameLabel = new System.Windows.Forms.Label();
			this.numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.trackBar = new System.Windows.Forms.TrackBar();
			this.unitLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(0, 0);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(0, 26);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nameLabel.Visible = false;
			// 
			// numericUpDown
			// 
			this.numericUpDown.Location = new System.Drawing.Point(0, 3);
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new System.Drawing.Size(66, 20);
			this.numericUpDown.TabIndex = 1;
			this.numericUpDown.ValueChanged += new System.EventHandler(this.NumericUpDownValueChanged);
			// 
			// trackBar
			// 
			this.trackBar.AutoSize = false;
			this.trackBar.Location = new System.Drawing.Point(68, 0);
			this.trackBar.Maximum = 100;
			this.trackBar.Name = "trackBar";
			this.trackBar.Size = new System.Drawing.Size(107, 26);
			this.trackBar.TabIndex = 2;
			this.trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar.ValueChanged += new System.EventHandler(this.TrackBarValueChanged);
			// 
			// unitLabel
			// 
			this.unitLabel.Location = new System.Drawing.Point(177, 0);
			this.unitLabel.Name = "unitLabel";
			this.unitLabel.Size = new System.Drawing.Size(38, 26);
			this.unitLabel.TabIndex = 3;
			this.unitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// NumberUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.numericUpDown);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.unitLabel);
			this.MinimumSize = new System.Drawing.Size(215, 26);
			this.Name = "NumberUserControl";
			this.Size = new System.Drawing.Size(215, 26);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
			this.ResumeLayout(false);
		}

		#region Private variables

		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.NumericUpDown numericUpDown;
		private System.Windows.Forms.TrackBar trackBar;
		private System.Windows.Forms.Label unitLabel;

		#endregion

		#endregion
	}
}
