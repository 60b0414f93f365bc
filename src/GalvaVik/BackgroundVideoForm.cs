using System;
using System.IO;
using System.Windows.Forms;

namespace GalvaVik
{
	/// <summary>
	/// Preview > Load background. The properties keep the values last accepted with OK; the
	/// controls are filled from them each time the dialog is shown, so Cancel leaves them
	/// unchanged.
	/// </summary>
	public partial class BackgroundVideoForm : Form
	{
		#region Fields

		private string fileName = string.Empty;
		private bool useAviSynth;
		private int deinterlaceAlgorithm;

		#endregion

		#region Overridden / extended methods

		public BackgroundVideoForm()
		{
			InitializeComponent();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
				WriteControls();
			base.OnVisibleChanged(e);
		}

		#endregion

		#region Properties

		public string FileName
		{
			get { return fileName; }
			set
			{
				fileName = value ?? string.Empty;
				fileNameTextBox.Text = fileName;
			}
		}

		public bool UseAviSynth
		{
			get { return useAviSynth; }
			set
			{
				useAviSynth = value;
				useAviSynthCheckBox.Checked = value;
			}
		}

		/// <summary>
		/// Index into "None", "Blend", "Discard lower", "Discard upper".
		/// </summary>
		public int DeinterlaceAlgorithm
		{
			get { return deinterlaceAlgorithm; }
			set
			{
				deinterlaceComboBox.SelectedIndex = value;
				deinterlaceAlgorithm = value;
			}
		}

		#endregion

		#region Private methods

		// Fields to controls.
		private void WriteControls()
		{
			fileNameTextBox.Text = fileName;
			useAviSynthCheckBox.Checked = useAviSynth;
			deinterlaceComboBox.SelectedIndex = deinterlaceAlgorithm;
		}

		// Controls to fields.
		private void ReadControls()
		{
			fileName = fileNameTextBox.Text.Trim();
			useAviSynth = useAviSynthCheckBox.Checked;
			deinterlaceAlgorithm = deinterlaceComboBox.SelectedIndex;
		}

		private void BrowseButtonClick(object sender, EventArgs e)
		{
			string current = fileNameTextBox.Text.Trim();
			openFileDialog.FileName = string.Empty;
			if (current.Length > 0)
			{
				try
				{
					openFileDialog.InitialDirectory = Path.GetDirectoryName(current);
					openFileDialog.FileName = Path.GetFileName(current);
				}
				catch (ArgumentException)
				{
					// Not a usable path; the dialog opens where it last was.
				}
			}

			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				fileNameTextBox.Text = openFileDialog.FileName;
			}
		}

		private void OkButtonClick(object sender, EventArgs e)
		{
			ReadControls();
		}

		#endregion
	}
}
