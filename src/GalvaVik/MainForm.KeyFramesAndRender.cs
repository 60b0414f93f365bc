using System;
using System.IO;
using System.Windows.Forms;
using EvviTec;

namespace GalvaVik
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The roto toolbar and the Tools > Rotoscoping menu belong to the Roto tab. There the
		/// checked draw, edit or move button picks the preview's mode; every other tab returns the
		/// preview to plain viewing.
		/// </summary>
		void MainTabControlSelected(object sender, TabControlEventArgs e)
		{
			bool roto = mainTabControl.SelectedTab == rotoTabPage;
			rotoToolStrip.Visible = roto;
			rotoscopingToolStripMenuItem.Visible = roto;
			if(!roto)
			{
				previewUserControl.UserMode = PreviewUserModes.Preview;
				return;
			}
			if(drawRotoToolStripButton.Checked)
			{
				previewUserControl.UserMode = PreviewUserModes.DrawCurve;
			}
			else if(editRotoToolStripButton.Checked)
			{
				previewUserControl.UserMode = PreviewUserModes.EditCurve;
			}
			else if(moveRotoToolStripButton.Checked)
			{
				previewUserControl.UserMode = PreviewUserModes.MoveCurve;
			}
			else
			{
				previewUserControl.UserMode = PreviewUserModes.Preview;
			}
			if(rotoMasksListViewEx.SelectedIndices.Count > 0)
			{
				previewUserControl.CurrentRotoMask = rotoMasks[rotoMasksListViewEx.SelectedIndices[0]];
				previewUserControl.Frame = keyer.Frames.CurrentFrame;
			}
		}

		void RotoscopingToolStripButtonClick(object sender, EventArgs e)
		{
			UpdateRotoMaskProperties();
			keyer.RotoscopingEnabled = rotoscopingToolStripButton.Checked;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void AddKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(previewUserControl.CurrentRotoMask == null)
			{
				return;
			}
			// Masks count frames from 0, the frame bar from 1.
			previewUserControl.CurrentRotoMask.CreateKeyFrame(keyer.Frames.CurrentFrame - 1);
			KeyFrameChanged();
		}

		void DeleteKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(previewUserControl.CurrentRotoMask == null)
			{
				return;
			}
			previewUserControl.CurrentRotoMask.RemoveKeyframe(keyer.Frames.CurrentFrame - 1);
			KeyFrameChanged();
		}

		void KeyFrameChanged()
		{
			keyFrameToolStripStatusLabel.Enabled = previewUserControl.IsKeyFrame;
			UpdateRotoMaskProperties();
			previewUserControl.UpdatePictureBox();
			keyer.ShowFrame(keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void GoToNextKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
			GoToNextKeyFrame();
		}

		void GoToPreviousKeyframeToolStripMenuItemClick(object sender, EventArgs e)
		{
			GoToPreviousKeyFrame();
		}

		void GoToNextKeyFrame()
		{
			if(previewUserControl.CurrentRotoMask != null)
			{
				GoToKeyFrame(previewUserControl.CurrentRotoMask.NextKeyFrameIndex(keyer.Frames.CurrentFrame - 1));
			}
		}

		void GoToPreviousKeyFrame()
		{
			if(previewUserControl.CurrentRotoMask != null)
			{
				GoToKeyFrame(previewUserControl.CurrentRotoMask.PreviousKeyFrameIndex(keyer.Frames.CurrentFrame - 1));
			}
		}

		/// <summary>
		/// Moves the frame bar to a mask keyframe and shows that frame. The index is 0-based and is
		/// ignored when it is no keyframe or lies outside the video.
		/// </summary>
		void GoToKeyFrame(int index)
		{
			if(!previewUserControl.CurrentRotoMask.KeyFramed(index) || index + 1 > frameNumberTrackBar.Maximum)
			{
				return;
			}
			frameNumberTrackBar.Value = index + 1;
			FrameNumberTrackBarScroll(this, EventArgs.Empty);
		}

		void PreviewUserControlCurveChanged(object sender, EventArgs e)
		{
			keyFrameToolStripStatusLabel.Enabled = previewUserControl.IsKeyFrame;
			ProjectChanged = true;
		}

		/// <summary>
		/// The Render button and File > Save image sequence: asks for the file name of the chosen
		/// output type and renders the output range.
		/// </summary>
		void RenderToolStripButtonClick(object sender, EventArgs e)
		{
			if(!keyer.Frames.VideoLoaded)
			{
				return;
			}
			string[] extensions = new string[] { "png", "png", "bmp", "jpg", "tga", "tga", "avi", "avi" };
			string extension = extensions[outputTypeComboBox.SelectedIndex];
			saveFileDialog.Filter = outputTypeStrings[outputTypeComboBox.SelectedIndex] + " (*." + extension + ")|*." + extension;
			saveFileDialog.DefaultExt = extension;
			saveFileDialog.OverwritePrompt = false;
			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				RenderOutput(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Renders the output range to fileName. The separate types write the colour under
		/// fileName and the matte beside it with "_matte" before the extension.
		/// </summary>
		void RenderOutput(string fileName)
		{
			OutputTypes outputType = (OutputTypes)outputTypeComboBox.SelectedIndex;
			bool separate = outputType != OutputTypes.PNGSingle && outputType != OutputTypes.TGASingle && outputType != OutputTypes.AVISingle;
			RenderModes[] channelModes = new RenderModes[] { RenderModes.FinalWithAlpha, RenderModes.FinalPremultWithAlpha, RenderModes.AlphaOnly, RenderModes.RGBOnly, RenderModes.Preview };
			RenderModes colourMode = channelModes[outputChannelsComboBox.SelectedIndex];
			if(separate)
			{
				colourMode = colourMode == RenderModes.FinalPremultWithAlpha ? RenderModes.PremultRGBOnly : RenderModes.RGBOnly;
			}

			int fromFrame = (int)outputFromFrameNumberUserControl.Value;
			int toFrame = (int)outputToFrameNumberUserControl.Value;
			ExportVideo colourExport = CreateExport(outputType, fileName, fromFrame, toFrame);
			ExportVideo matteExport = null;
			if(separate)
			{
				string matteFileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_matte" + Path.GetExtension(fileName));
				matteExport = CreateExport(outputType, matteFileName, fromFrame, toFrame);
			}
			if(colourExport.FileExist() || (matteExport != null && matteExport.FileExist()))
			{
				if(MessageBox.Show("Overwrite the existing files?", "Render", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
			}

			// The keyer's thread stays idle while the output is rendered here.
			int currentFrame = frameNumberTrackBar.Value;
			keyer.WaitForCalculationThreadToFinish();
			keyer.CalculationThreadSuspended = true;
			if(colourExport.Create() && (matteExport == null || matteExport.Create()))
			{
				bool completed = true;
				for(int frame = fromFrame; frame <= toFrame && completed; frame++)
				{
					completed = colourExport.Add(keyer.RenderFrame(frame, colourMode));
					if(completed && matteExport != null)
					{
						// The matte AVI takes the colour AVI's compression without asking again.
						matteExport.AskForAviCompression = false;
						matteExport.AviCompressionOptions = colourExport.AviCompressionOptions;
						completed = matteExport.Add(keyer.RenderFrame(frame, RenderModes.AlphaOnly));
						if(!completed)
						{
							colourExport.Close();
						}
					}
					else if(!completed && matteExport != null)
					{
						matteExport.Close();
					}
				}
				// On an error or a cancel, Add closed its own export and the loop the other.
				if(completed)
				{
					colourExport.Close();
					if(matteExport != null)
					{
						matteExport.Close();
					}
				}
			}
			keyer.CalculationThreadSuspended = false;
			keyer.ShowFrame(currentFrame);
			calculationToolStripProgressBar.Visible = true;
		}

		/// <summary>
		/// The exporter of an output type with the input's frame rate and DPI, the output size and
		/// the options' resize filter, JPEG quality and file numbering.
		/// </summary>
		ExportVideo CreateExport(OutputTypes outputType, string fileName, int fromFrame, int toFrame)
		{
			// "Actual frame" numbers the files from the first frame rendered, "From 1" from 1.
			int firstNumber = optionsForm.FileNumbering == 0 ? fromFrame : 1;
			ExportVideo export;
			switch(outputType)
			{
				case OutputTypes.PNGSingle:
				case OutputTypes.PNGSplit:
					export = new ExportVideoImageSequencePng(fileName, fromFrame, toFrame, firstNumber, this);
					break;
				case OutputTypes.BMPSplit:
					export = new ExportVideoImageSequenceBmp(fileName, fromFrame, toFrame, firstNumber, this);
					break;
				case OutputTypes.JPGSplit:
					export = new ExportVideoImageSequenceJpg(fileName, fromFrame, toFrame, firstNumber, this);
					break;
				case OutputTypes.TGASingle:
				case OutputTypes.TGASplit:
					export = new ExportVideoImageSequenceTga(fileName, fromFrame, toFrame, firstNumber, this);
					break;
				default:
					export = new ExportVideoAvi(fileName, fromFrame, toFrame, this);
					break;
			}
			export.FrameRate = (double)inputFrameRateNumericUpDown.Value;
			export.DPI = (float)inputDPINumberUserControl.Value;
			export.OutputWidth = (int)outputWidthNumberUserControl.Value;
			export.OutputHeight = (int)outputHeightNumberUserControl.Value;
			export.ResizeFilter = optionsForm.ResizeFilter;
			export.Quality = optionsForm.JpegQuality;
			return export;
		}
	}
}
