/*
 * Event handlers of the main window cover the project's life cycle, the file and help menus, the
 * frame bar and playback, the preview settings and the General, Input, matte and Output tabs. Most
 * setting handlers follow one pattern: copy the control's value into the keyer, show the
 * calculation progress bar when a video is loaded, and set ProjectChanged. CalculationDoneHandler
 * hides that bar again and refreshes the status bar on the UI thread. The play timer and the
 * keyframe navigation set the frame bar's value and then call FrameNumberTrackBarScroll, so every
 * frame change shows its frame the same way.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GalvaVik
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		// Zoom factors in the order of previewZoomFactorStrings
		private float[] previewZoomFactors = new float[] { 16F, 8F, 4F, 3F, 2F, 1F, 0.5F, 0.25F, 0.125F };

		// Pixel aspect ratios in the order of previewPixelAspectStrings
		private float[] previewPixelAspects = new float[] { 1F, 16F / 15F, 64F / 45F, 10F / 11F, 40F / 33F, 4F / 3F };

		// Host of the web site, the same server the update check asks
		private const string webSiteAddress = "http://www.videokeying.example/";

		#region Start and close

		void MainFormLoad(object sender, EventArgs e)
		{
			// Settings are read before the first project is created.
			ReadSettings();
			NewProject();
		}

		void MainFormFormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancel in the save question keeps the window open.
			if (!OkToDiscardProject())
			{
				e.Cancel = true;
				return;
			}
			videoPlayTimer.Stop();
			// The keyer's calculation is told to stop before the settings are written.
			keyer.StartTask(CalcTypes.Stop, 0);
			SaveSettings();
		}

		/// <summary>
		/// Raised on the keyer's calculation thread; the status bar is updated on the UI thread.
		/// </summary>
		void CalculationDoneHandler(object sender, EventArgs e)
		{
			// BeginInvoke needs a window handle, so a call made before the handle exists or after
			// it is destroyed does nothing.
			if (!IsHandleCreated)
				return;
			try
			{
				// BeginInvoke queues the update without waiting, so the calculating thread is not
				// held up by the UI thread.
				BeginInvoke(new MethodInvoker(delegate
				{
					calculationToolStripProgressBar.Visible = false;
					if (keyer.Frames.VideoLoaded)
					{
						// Gives the frame number and the count, for example "Frame 12 / 250".
						frameNumberToolStripStatusLabel.Text = "Frame " + keyer.Frames.CurrentFrame + " / " + keyer.Frames.TotalFrames;
						dimensionsToolStripStatusLabel.Text = keyer.Frames.Width + " x " + keyer.Frames.Height;
						// The mask's curve follows the frame shown.
						previewUserControl.Frame = keyer.Frames.CurrentFrame;
						keyFrameToolStripStatusLabel.Enabled = previewUserControl.IsKeyFrame;
					}
				}));
			}
			catch (InvalidOperationException)
			{
				// The window was closed while the thread finished.
			}
		}

		#endregion

		#region File menu

		void NewProjectToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (OkToDiscardProject())
				NewProject();
		}

		void OpenProjectToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (OkToDiscardProject())
				OpenProject();
		}

		void SaveProjectToolStripMenuItemClick(object sender, EventArgs e)
		{
			SaveProject();
		}

		void SaveProjectAsToolStripMenuItemClick(object sender, EventArgs e)
		{
			SaveProjectAs();
		}

		/// <summary>
		/// The number is the entry's position in the recent-files list, and it is used to remove a
		/// project that no longer exists.
		/// </summary>
		void MruClickHandler(int number, string filename)
		{
			// A project that was moved or deleted leaves the list.
			if (!File.Exists(filename))
			{
				MessageBox.Show("The project \"" + filename + "\" does not exist anymore.", "Project not found");
				mru.RemoveFile(number);
				return;
			}
			if (OkToDiscardProject())
				OpenProject(filename);
		}

		void OpenImageSequenceToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Both importers open their file through OpenProjectVideo and differ only in its
			// second argument.
			if (openFileDialog.ShowDialog() == DialogResult.OK)
				OpenProjectVideo(openFileDialog.FileName, false, true);
		}

		void ImportVideoUsingAviSynthToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (aviSynthOpenFileDialog.ShowDialog() == DialogResult.OK)
				OpenProjectVideo(aviSynthOpenFileDialog.FileName, true, true);
		}

		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region Help and tools

		/// <summary>
		/// Both help items open the same help file, one at its contents and one at its index.
		/// </summary>
		void ContentsToolStripMenuItemClick(object sender, EventArgs e)
		{
			Help.ShowHelp(this, @"DordaNex keyer.chm", HelpNavigator.TableOfContents);
		}

		void IndexToolStripMenuItemClick(object sender, EventArgs e)
		{
			Help.ShowHelp(this, @"DordaNex keyer.chm", HelpNavigator.Index);
		}

		void OnlineDocumentationToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Process.Start passes the address to the shell, which opens it in the default
			// browser.
			Process.Start(webSiteAddress + "documentation/");
		}

		void VisitDordaNexWebSiteToolStripMenuItemClick(object sender, EventArgs e)
		{
			Process.Start(webSiteAddress);
		}

		void AboutToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The version shown is the one of the running assembly.
			MessageBox.Show("DordaNex Keyer\nVersion " + Assembly.GetExecutingAssembly().GetName().Version, "About DordaNex Keyer", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		void OptionsToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Options are saved only when the dialog closes with OK.
			if (optionsForm.ShowDialog(this) == DialogResult.OK)
				SaveOptions();
		}

		#endregion

		#region Frames

		void FrameNumberTrackBarValueChanged(object sender, EventArgs e)
		{
			// Follows every change, including those made by code, so the label always matches the
			// bar.
			frameNumberLabel.Text = frameNumberTrackBar.Value.ToString();
		}

		// The user's moves (and the play timer) show their frame here; code that sets Value
		// otherwise shows the frame itself.
		void FrameNumberTrackBarScroll(object sender, EventArgs e)
		{
			UpdateRotoMaskProperties();
			previewUserControl.ClearSelected();
			// The preview and the keyer take the same 1-based frame bar value.
			previewUserControl.Frame = frameNumberTrackBar.Value;
			keyer.ShowFrame(frameNumberTrackBar.Value);
			// The bar shows only when a video is loaded, and CalculationDoneHandler hides it
			// again.
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
		}

		void PlayButtonClick(object sender, EventArgs e)
		{
			// One button both starts and stops playback; without a video it cannot start.
			if (videoPlayTimer.Enabled)
			{
				videoPlayTimer.Stop();
				playButton.Text = "Play";
			}
			else if (keyer.Frames.VideoLoaded)
			{
				videoPlayTimer.Start();
				playButton.Text = "Stop";
			}
		}

		void VideoPlayTimerTick(object sender, EventArgs e)
		{
			if (!keyer.Frames.VideoLoaded)
			{
				// The timer is still enabled here, so this call stops it and sets the button back
				// to "Play".
				PlayButtonClick(this, EventArgs.Empty);
				return;
			}
			// With looping on and a range of 10 to 50, a bar at 50 gives 51, which starts again at
			// 10; a bar at 5 gives 6, below the range, which also jumps to 10.
			int frame = frameNumberTrackBar.Value + 1;
			if (loopOutputRangeToolStripMenuItem.Checked)
			{
				// Past the output's end (or outside the range) playback starts again at its start.
				if (frame < outputFromFrameNumberUserControl.Value || frame > outputToFrameNumberUserControl.Value)
					frame = (int)outputFromFrameNumberUserControl.Value;
			}
			else if (frame > frameNumberTrackBar.Maximum)
			{
				// Without looping, playback stops on the last frame, which stays on show.
				PlayButtonClick(this, EventArgs.Empty);
				return;
			}
			frameNumberTrackBar.Value = frame;
			FrameNumberTrackBarScroll(this, EventArgs.Empty);
		}

		#endregion

		#region Preview

		/// <summary>
		/// Applies the zoom and pixel aspect combo boxes to the preview.
		/// </summary>
		void UpdatePreviewControl()
		{
			// SelectedIndex -1 means nothing is chosen and leaves the zoom as it is; index 5, for
			// example, picks a factor of 1.
			if (previewZoomFactorComboBox.SelectedIndex >= 0)
				previewUserControl.ZoomFactor = previewZoomFactors[previewZoomFactorComboBox.SelectedIndex];
			if (previewPixelAspectComboBox.SelectedIndex >= 0)
				previewUserControl.AspectRatio = previewPixelAspects[previewPixelAspectComboBox.SelectedIndex];
			previewUserControl.UpdatePictureBox();
		}

		void PreviewZoomFactorComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			UpdatePreviewControl();
			ProjectChanged = true;
		}

		/// <summary>
		/// Only the combo box selection moves, one step per wheel event and never past either end
		/// of the list; the zoom itself is not set here.
		/// </summary>
		void PreviewUserControlZoomChanged(object sender, MouseEventArgs e)
		{
			// Wheel forward (positive delta) zooms in, towards the top of the list.
			if (e.Delta > 0 && previewZoomFactorComboBox.SelectedIndex > 0)
				previewZoomFactorComboBox.SelectedIndex--;
			else if (e.Delta < 0 && previewZoomFactorComboBox.SelectedIndex < previewZoomFactorComboBox.Items.Count - 1)
				previewZoomFactorComboBox.SelectedIndex++;
		}

		void PreviewPixelAspectComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			UpdatePreviewControl();
			ProjectChanged = true;
		}

		void PreviewBackgroundComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// "Image" is the background image or video
			keyer.PreviewBackground = (PreviewBackgrounds)previewBackgroundComboBox.SelectedIndex;
			// The background is flagged to be rendered again so the new choice is drawn.
			keyer.RenderBackground = true;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		// Both preview colour panels: the colour dialog picks the panel's colour.
		void PreviewColorPanelClick(object sender, EventArgs e)
		{
			// The sender is cast to Panel, so this handler fits only panels.
			Panel panel = (Panel)sender;
			colorDialog.Color = panel.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				panel.BackColor = colorDialog.Color;
				// Any panel other than the first sets the second preview colour.
				if (panel == previewColor1Panel)
					keyer.PreviewColor1 = colorDialog.Color;
				else
					keyer.PreviewColor2 = colorDialog.Color;
				keyer.RenderBackground = true;
				calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
				ProjectChanged = true;
			}
		}

		void LoadBackgroundButtonClick(object sender, EventArgs e)
		{
			if (backgroundVideoForm.ShowDialog(this) == DialogResult.OK)
			{
				// The video is opened with the dialog's choices and the options' JPEG setting.
				keyer.OpenBackgroundVideo(backgroundVideoForm.FileName, backgroundVideoForm.UseAviSynth, backgroundVideoForm.DeinterlaceAlgorithm, optionsForm.FreeImageJpg);
				keyer.RenderBackground = true;
				calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
				ProjectChanged = true;
			}
		}

		/// <summary>
		/// Final result, Matte and Helper: only the clicked item is checked.
		/// </summary>
		void PreviewModeToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Exactly one of the three items is left checked: the sender.
			finalResultToolStripMenuItem.Checked = sender == finalResultToolStripMenuItem;
			matteToolStripMenuItem.Checked = sender == matteToolStripMenuItem;
			helperToolStripMenuItem.Checked = sender == helperToolStripMenuItem;
			if (sender == matteToolStripMenuItem)
				keyer.PreviewMode = PreviewModes.Matte;
			else if (sender == helperToolStripMenuItem)
				keyer.PreviewMode = PreviewModes.Diagnostics;
			else
				keyer.PreviewMode = PreviewModes.Result;
			// The menu text without its mnemonic marker labels the status bar; for example
			// "&Matte" becomes "Matte".
			previewModeToolStripStatusLabel.Text = ((ToolStripMenuItem)sender).Text.Replace("&", "");
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
		}

		void ResetPreviewToCenterToolStripMenuItemClick(object sender, EventArgs e)
		{
			previewUserControl.ZoomCenter();
			previewUserControl.UpdatePictureBox();
		}

		#endregion

		#region General tab

		void ScreenTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo box lists the screens in the order of ScreenTypes.
			keyer.Screen = (ScreenTypes)screenTypeComboBox.SelectedIndex;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void ColorTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 selects the exact colour; any other index turns it off.
			keyer.ExactColor = colorTypeComboBox.SelectedIndex == 1;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		// Hue, saturation and lightness of the exact colour
		void ExactColorNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			keyer.Hue = (float)hueNumberUserControl.Value;
			keyer.Saturation = (float)saturationNumberUserControl.Value;
			keyer.Lightness = (float)lightnessNumberUserControl.Value;
			int r, g, b;
			// The swatch shows the three values converted to RGB.
			Conversions.HslToRgb((float)hueNumberUserControl.Value, (float)saturationNumberUserControl.Value, (float)lightnessNumberUserControl.Value, out r, out g, out b);
			exactColorPanel.BackColor = Color.FromArgb(r, g, b);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void PickColorButtonClick(object sender, EventArgs e)
		{
			using (ScreenCaptureForm screenCaptureForm = new ScreenCaptureForm())
			{
				// The form covers the whole screen at the place CaptureScreen gives it.
				screenCaptureForm.StartPosition = FormStartPosition.Manual;
				// The screen is captured before the dialog is shown, and the colour is read after
				// it closes.
				screenCaptureForm.CaptureScreen();
				screenCaptureForm.ShowDialog(this);
				Color color = screenCaptureForm.CapturedColor;
				float h, s, l;
				Conversions.RgbToHsl(color.R, color.G, color.B, out h, out s, out l);
				// Each value is rounded to the places its box shows.
				hueNumberUserControl.Value = Math.Round((decimal)h, hueNumberUserControl.DecimalPlaces);
				saturationNumberUserControl.Value = Math.Round((decimal)s, saturationNumberUserControl.DecimalPlaces);
				lightnessNumberUserControl.Value = Math.Round((decimal)l, lightnessNumberUserControl.DecimalPlaces);
			}
		}

		void DiffKeyingComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 turns difference keying on; any other index turns it off.
			keyer.DifferenceKeyingEnabled = diffKeyingComboBox.SelectedIndex == 1;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void DiffEmptyFrameNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			keyer.FirstEmptyFrame = (int)diffEmptyFrameNumberUserControl.Value;
			// The first empty frame and the number of empty frames both set this flag so the empty
			// frames are calculated again.
			keyer.ReCalculateEmptyFrames = true;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void DiffFramesNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			keyer.NumberOfEmptyFrames = (int)diffFramesNumberUserControl.Value;
			keyer.ReCalculateEmptyFrames = true;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		#endregion

		#region Input tab

		void DeinterlacingComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			keyer.DeinterlaceAlgorithm = deinterlacingComboBox.SelectedIndex;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void InputFrameRateNumericUpDownValueChanged(object sender, EventArgs e)
		{
			// milliseconds per frame, for example 25 fps gives 40 ms
			videoPlayTimer.Interval = (int)(1000 / inputFrameRateNumericUpDown.Value);
			// The interval is set in the line above from the same value.
			ProjectChanged = true;
		}

		void FilmToolStripMenuItemClick(object sender, EventArgs e)
		{
			inputFrameRateNumericUpDown.Value = 24;
		}

		void NtscToolStripMenuItemClick(object sender, EventArgs e)
		{
			// For example, 29.970 fps gives (int)(1000 / 29.970) = 33 ms per frame.
			inputFrameRateNumericUpDown.Value = 29.970M;
		}

		void PalToolStripMenuItemClick(object sender, EventArgs e)
		{
			inputFrameRateNumericUpDown.Value = 25;
		}

		void FromVideoToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (!keyer.Frames.VideoLoaded)
				return;
			// Rounded to three decimals as OpenProjectVideo does.
			decimal frameRate = ((decimal)(long)(1000 * keyer.Frames.FrameRate)) / 1000;
			// The cast to long drops every decimal after the third, so 23.9769 becomes 23.976. A
			// rate outside the box's limits leaves the value as it is, since NumericUpDown rejects
			// out-of-range values.
			if (frameRate >= inputFrameRateNumericUpDown.Minimum && frameRate <= inputFrameRateNumericUpDown.Maximum)
				inputFrameRateNumericUpDown.Value = frameRate;
		}

		void InputDPINumberUserControlNumberChanged(object sender, EventArgs e)
		{
			// Only the render reads it.
			ProjectChanged = true;
		}

		#endregion

		#region Pre-key, mattes and spill suppression

		void PreKeyChromaBlurNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			keyer.ChromaBlurAmount = (float)preKeyChromaBlurNumberUserControl.Value;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		// The module toggles on the toolbar switch their module on or off.
		void MatteToolStripButtonClick(object sender, EventArgs e)
		{
			// The colour difference module is the default, used when the sender is none of the
			// other four buttons.
			IKeyerModuleInterface module = keyerModuleColorDifference;
			if (sender == detailMatteToolStripButton)
				module = keyerModuleDetail;
			else if (sender == hueMatteToolStripButton)
				module = keyerModuleHue;
			else if (sender == shadowMatteToolStripButton)
				module = keyerModuleShadow;
			else if (sender == highLightMatteToolStripButton)
				module = keyerModuleHighLight;
			// The sender is cast to ToolStripButton, and its checked state switches the module.
			module.KeyerEnabled = ((ToolStripButton)sender).Checked;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void SpillSuppressionToolStripButtonClick(object sender, EventArgs e)
		{
			keyer.RenderSpillSuppression = spillSuppressionToolStripButton.Checked;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void SpillSuppressionTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// The index is stored as a plain int, not as an enum.
			keyer.SpillSuppressionType = spillSuppressionTypeComboBox.SelectedIndex;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void SpillSuppressionLevelNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			keyer.SpillSuppressionLevel = (float)spillSuppressionLevelNumberUserControl.Value;
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		#endregion

		#region Output tab

		void OutputChannelsComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// No progress bar is shown because RenderOutput reads the channel and type combo boxes
			// itself when it renders.
			keyer.OutputChannels = outputChannelsComboBox.SelectedIndex;
			ProjectChanged = true;
		}

		void OutputTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			keyer.OutputTypeGUIIndex = outputTypeComboBox.SelectedIndex;
			ProjectChanged = true;
		}

		// Only the render reads the range. No pulling along here: OpenProjectXml sets the values
		// and their limits one after the other.
		void OutputFromFrameNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			// Only the project is marked as changed; the range is read when the output is
			// rendered.
			ProjectChanged = true;
		}

		void OutputToFrameNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			ProjectChanged = true;
		}

		#endregion
	}
}
