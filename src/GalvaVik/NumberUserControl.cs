using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// A labelled number field: name label, number box, slider and unit label. The number box
	/// holds the value; the slider follows it in steps of Increment.
	/// </summary>
	public partial class NumberUserControl : UserControl
	{
		#region Fields

		// Widest number of slider steps; finer ranges move the slider in coarser steps.
		private const int MaxSliderSteps = 100000;
		private const int NumberWidth = 66;
		private const int MinUnitWidth = 38;
		private const int Gap = 2;

		private int nameTextWidth;
		// Set while the slider is moved by code, so its change is not taken as user input.
		private bool updatingSlider;
		// Set while the number box is set from the slider, so the slider is not moved back.
		private bool updatingFromSlider;

		#endregion

		#region Overridden / extended methods

		public NumberUserControl()
		{
			InitializeComponent();
			UpdateSliderRange();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			LayoutControls();
		}

		#endregion

		#region Properties

		public int DecimalPlaces
		{
			get { return numericUpDown.DecimalPlaces; }
			set { numericUpDown.DecimalPlaces = value; }
		}

		public decimal Increment
		{
			get { return numericUpDown.Increment; }
			set
			{
				numericUpDown.Increment = value;
				UpdateSliderRange();
			}
		}

		/// <summary>
		/// As NumericUpDown: a Minimum above Maximum raises Maximum, and Value is clamped into the
		/// new range (raising NumberChanged if it moved).
		/// </summary>
		public decimal Minimum
		{
			get { return numericUpDown.Minimum; }
			set
			{
				if (value > numericUpDown.Maximum)
					numericUpDown.Maximum = value;
				if (numericUpDown.Value < value)
					numericUpDown.Value = value;
				numericUpDown.Minimum = value;
				UpdateSliderRange();
			}
		}

		/// <summary>
		/// As NumericUpDown: a Maximum below Minimum lowers Minimum, and Value is clamped into the
		/// new range (raising NumberChanged if it moved).
		/// </summary>
		public decimal Maximum
		{
			get { return numericUpDown.Maximum; }
			set
			{
				if (value < numericUpDown.Minimum)
					numericUpDown.Minimum = value;
				if (numericUpDown.Value > value)
					numericUpDown.Value = value;
				numericUpDown.Maximum = value;
				UpdateSliderRange();
			}
		}

		/// <summary>
		/// Values outside Minimum..Maximum are clamped into the range rather than rejected; the
		/// modules' defaults rely on it (a blur of 0.2 below the minimum of 0.25, for example).
		/// NumberChanged is raised whenever the value changes.
		/// </summary>
		public decimal Value
		{
			get { return numericUpDown.Value; }
			set
			{
				if (value < numericUpDown.Minimum)
					value = numericUpDown.Minimum;
				else if (value > numericUpDown.Maximum)
					value = numericUpDown.Maximum;
				numericUpDown.Value = value;
			}
		}

		public string NameText
		{
			get { return nameLabel.Text; }
			set { nameLabel.Text = value; }
		}

		/// <summary>
		/// Width of the name label; 0 hides it.
		/// </summary>
		public int NameTextWidth
		{
			get { return nameTextWidth; }
			set
			{
				nameTextWidth = Math.Max(0, value);
				PerformLayout();
			}
		}

		public string UnitText
		{
			get { return unitLabel.Text; }
			set
			{
				unitLabel.Text = value;
				PerformLayout();
			}
		}

		/// <summary>
		/// Colour of the name and unit labels.
		/// </summary>
		public Color TextColor
		{
			get { return nameLabel.ForeColor; }
			set
			{
				nameLabel.ForeColor = value;
				unitLabel.ForeColor = value;
			}
		}

		#endregion

		#region Events

		public delegate void NumberChangedHandler(object sender, EventArgs e);

		[Category("Action")]
		[Description("Fires when the value changes, by the user or by code.")]
		public event NumberChangedHandler NumberChanged;

		#endregion

		#region Private methods

		private void LayoutControls()
		{
			// Layout can be requested before InitializeComponent has created the controls.
			if (numericUpDown == null)
				return;

			int height = ClientSize.Height;
			int x = 0;

			nameLabel.Visible = nameTextWidth > 0;
			if (nameTextWidth > 0)
			{
				nameLabel.SetBounds(0, 0, nameTextWidth, height);
				x = nameTextWidth;
			}

			numericUpDown.SetBounds(x, Math.Max(0, (height - numericUpDown.Height) / 2), NumberWidth, numericUpDown.Height);
			x += NumberWidth + Gap;

			int unitWidth = 0;
			if (!string.IsNullOrEmpty(unitLabel.Text))
				unitWidth = Math.Max(MinUnitWidth, TextRenderer.MeasureText(unitLabel.Text, unitLabel.Font).Width + Gap);
			unitLabel.Visible = unitWidth > 0;
			unitLabel.SetBounds(ClientSize.Width - unitWidth, 0, unitWidth, height);

			trackBar.SetBounds(x, 0, Math.Max(0, ClientSize.Width - unitWidth - x), height);
		}

		private int SliderSteps()
		{
			decimal range = numericUpDown.Maximum - numericUpDown.Minimum;
			if (range <= 0)
				return 0;
			decimal steps = MaxSliderSteps;
			if (numericUpDown.Increment > 0)
				steps = Math.Ceiling(range / numericUpDown.Increment);
			return (int)Math.Min(steps, MaxSliderSteps);
		}

		private void UpdateSliderRange()
		{
			int steps = SliderSteps();
			updatingSlider = true;
			try
			{
				trackBar.Minimum = 0;
				trackBar.Maximum = steps;
				trackBar.SmallChange = 1;
				trackBar.LargeChange = Math.Max(1, steps / 10);
			}
			finally
			{
				updatingSlider = false;
			}
			UpdateSlider();
		}

		private void UpdateSlider()
		{
			int steps = trackBar.Maximum;
			decimal range = numericUpDown.Maximum - numericUpDown.Minimum;
			int position = 0;
			if (steps > 0 && range > 0)
			{
				decimal fraction = (numericUpDown.Value - numericUpDown.Minimum) / range;
				position = (int)Math.Round(fraction * steps, MidpointRounding.AwayFromZero);
				position = Math.Max(0, Math.Min(steps, position));
			}
			updatingSlider = true;
			try
			{
				trackBar.Value = position;
			}
			finally
			{
				updatingSlider = false;
			}
		}

		private void NumericUpDownValueChanged(object sender, EventArgs e)
		{
			if (!updatingFromSlider)
				UpdateSlider();
			if (NumberChanged != null)
				NumberChanged(this, e);
		}

		private void TrackBarValueChanged(object sender, EventArgs e)
		{
			if (updatingSlider)
				return;

			decimal value;
			int steps = trackBar.Maximum;
			if (trackBar.Value >= steps)
			{
				value = numericUpDown.Maximum;
			}
			else if (steps == MaxSliderSteps)
			{
				// The slider is coarser than Increment here, so the value is rounded to the
				// places the number box shows.
				value = numericUpDown.Minimum + (numericUpDown.Maximum - numericUpDown.Minimum) * trackBar.Value / steps;
				value = Math.Round(value, numericUpDown.DecimalPlaces, MidpointRounding.AwayFromZero);
			}
			else
			{
				value = numericUpDown.Minimum + numericUpDown.Increment * trackBar.Value;
			}

			updatingFromSlider = true;
			try
			{
				Value = value;
			}
			finally
			{
				updatingFromSlider = false;
			}
		}

		#endregion
	}
}
