using System;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// Tools > Options. The properties keep the values last accepted with OK; the controls are
	/// filled from them each time the dialog is shown, so Cancel leaves them unchanged.
	/// </summary>
	public partial class OptionsForm : Form
	{
		#region Fields

		private bool autoAspect;
		private bool autoScreenColor;
		private bool freeImageJpg;
		private int defaultFrameRate;
		private int fileNumbering;
		private int jpegQuality;
		private int resizeFilter;

		#endregion

		#region Overridden / extended methods

		public OptionsForm()
		{
			InitializeComponent();
			ReadControls();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
				WriteControls();
			base.OnVisibleChanged(e);
		}

		#endregion

		#region Properties

		public bool AutoAspect
		{
			get { return autoAspect; }
			set
			{
				autoAspect = value;
				autoAspectCheckBox.Checked = value;
			}
		}

		public bool AutoScreenColor
		{
			get { return autoScreenColor; }
			set
			{
				autoScreenColor = value;
				autoScreenColorCheckBox.Checked = value;
			}
		}

		public bool FreeImageJpg
		{
			get { return freeImageJpg; }
			set
			{
				freeImageJpg = value;
				freeImageJpgCheckBox.Checked = value;
			}
		}

		/// <summary>
		/// Index into "25 (PAL)", "29.970 (NTSC)", "24 (Film)".
		/// </summary>
		public int DefaultFrameRate
		{
			get { return defaultFrameRate; }
			set
			{
				defaultFrameRateComboBox.SelectedIndex = value;
				defaultFrameRate = value;
			}
		}

		/// <summary>
		/// The default frame rate as a number: 25, 29.970 or 24.
		/// </summary>
		public decimal NumericDefaultFrameRate
		{
			get
			{
				switch (defaultFrameRate)
				{
					case 1: return 29.970M;
					case 2: return 24M;
					default: return 25M;
				}
			}
		}

		/// <summary>
		/// Index into "Actual frame", "From 1".
		/// </summary>
		public int FileNumbering
		{
			get { return fileNumbering; }
			set
			{
				fileNumberingComboBox.SelectedIndex = value;
				fileNumbering = value;
			}
		}

		/// <summary>
		/// 0..100; values outside are clamped.
		/// </summary>
		public int JpegQuality
		{
			get { return jpegQuality; }
			set
			{
				jpegQuality = Math.Max(0, Math.Min(100, value));
				jpegQualityNumericUpDown.Value = jpegQuality;
			}
		}

		/// <summary>
		/// Index into "Catmull-Rom", "Bicubic", "B-Spline", "Lanczos".
		/// </summary>
		public int ResizeFilter
		{
			get { return resizeFilter; }
			set
			{
				resizeFilterComboBox.SelectedIndex = value;
				resizeFilter = value;
			}
		}

		#endregion

		#region Private methods

		// Fields to controls.
		private void WriteControls()
		{
			autoAspectCheckBox.Checked = autoAspect;
			autoScreenColorCheckBox.Checked = autoScreenColor;
			freeImageJpgCheckBox.Checked = freeImageJpg;
			defaultFrameRateComboBox.SelectedIndex = defaultFrameRate;
			fileNumberingComboBox.SelectedIndex = fileNumbering;
			jpegQualityNumericUpDown.Value = jpegQuality;
			resizeFilterComboBox.SelectedIndex = resizeFilter;
		}

		// Controls to fields.
		private void ReadControls()
		{
			autoAspect = autoAspectCheckBox.Checked;
			autoScreenColor = autoScreenColorCheckBox.Checked;
			freeImageJpg = freeImageJpgCheckBox.Checked;
			defaultFrameRate = defaultFrameRateComboBox.SelectedIndex;
			fileNumbering = fileNumberingComboBox.SelectedIndex;
			jpegQuality = (int)jpegQualityNumericUpDown.Value;
			resizeFilter = resizeFilterComboBox.SelectedIndex;
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			ReadControls();
		}

		#endregion
	}
}
