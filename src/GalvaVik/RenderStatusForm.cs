using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// Modeless progress window shown while a video is exported. The exporter polls
	/// CancelPressed after each frame.
	/// </summary>
	public partial class RenderStatusForm : Form
	{
		#region Fields

		private bool cancelPressed;

		#endregion

		#region Overridden / extended methods

		public RenderStatusForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Mono leaves the caption out of the size of a form without a control box, which cuts
		/// off the bottom, so the height is made up here. CenterParent only applies to modal
		/// forms, so a form shown with an owner is centred on it here.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The button keeps the same margin below it as above it.
			int margin = cancelButton.Top - progressBar.Bottom;
			int missing = cancelButton.Bottom + margin - ClientSize.Height;
			if (missing > 0)
				Height += missing;
			if (Owner != null)
			{
				Rectangle owner = Owner.Bounds;
				Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
			}
		}

		#endregion

		#region Properties

		public int ProgressBarMax
		{
			get { return progressBar.Maximum; }
			set { progressBar.Maximum = Math.Max(progressBar.Minimum, value); }
		}

		/// <summary>
		/// Clamped to the progress bar's range.
		/// </summary>
		public int ProgressBarValue
		{
			get { return progressBar.Value; }
			set { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)); }
		}

		/// <summary>
		/// The file being written.
		/// </summary>
		public string FileName
		{
			get { return fileNameLabel.Text; }
			set { fileNameLabel.Text = value; }
		}

		/// <summary>
		/// True once the Cancel button has been pressed.
		/// </summary>
		public bool CancelPressed
		{
			get { return cancelPressed; }
		}

		#endregion

		#region Private methods

		private void CancelButtonClick(object sender, EventArgs e)
		{
			cancelPressed = true;
			cancelButton.Enabled = false;
		}

		#endregion
	}
}
