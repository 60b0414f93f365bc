/*
 * Edit-menu, help and output-range handlers of the main form, plus the roto mask list editor.
 * Masks live in two parallel lists kept matched by index: the rotoMasks list and the rows of
 * rotoMasksListViewEx. Column 0 holds the 1-based row number, and columns 1 to 6 hold name, mode,
 * type, interpolation, blur and expansion as text. Each edit changes the row text first, then
 * UpdateRotoMaskProperties copies the text into the mask objects and hands the keyer a fresh
 * array. After that, ShowFrame or StartTask re-renders the current frame and ProjectChanged is
 * set.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ListViewEx;


namespace GalvaVik
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		void SearchToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Opens the compiled help file on its search tab with an empty search term.
			Help.ShowHelp(this, @"DordaNex keyer.chm", HelpNavigator.Find, "");
		}

		void CheckForUpdatesToolStripMenuItemClick(object sender, EventArgs e)
		{
			UpdateCheck.Check();
		}

		void OutputWidthNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			// The decimal control value is cast to int, so any fraction is dropped.
			keyer.OutputWidth = (int)outputWidthNumberUserControl.Value;
			ProjectChanged = true;
		}

		void OutputHeightNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			keyer.OutputHeight = (int)outputHeightNumberUserControl.Value;
			ProjectChanged = true;
		}

		void SetStartToCurrentFrameToolStripMenuItemClick(object sender, EventArgs e)
		{
			// If the end frame is before the new start, the end is pulled up to match. For
			// example, with start 5 and end 8, moving to frame 12 sets both to 12.
			outputFromFrameNumberUserControl.Value = keyer.Frames.CurrentFrame;
			if (outputToFrameNumberUserControl.Value < outputFromFrameNumberUserControl.Value) {
				outputToFrameNumberUserControl.Value = keyer.Frames.CurrentFrame;
			}
			ProjectChanged = true;
		}

		void SetEndToCurrentFrameToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Mirrors the start handler: a start frame later than the new end is pulled down to
			// the current frame.
			outputToFrameNumberUserControl.Value = keyer.Frames.CurrentFrame;
			if (outputFromFrameNumberUserControl.Value > outputToFrameNumberUserControl.Value) {
				outputFromFrameNumberUserControl.Value = keyer.Frames.CurrentFrame;
			}
			ProjectChanged = true;
		}

		void ResetOutputSizeToVideoSizeToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Copies the source video size into the output size controls.
			outputWidthNumberUserControl.Value = keyer.Frames.Width;
			outputHeightNumberUserControl.Value = keyer.Frames.Height;
			ProjectChanged = true;
		}

		void MainFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F12 acts as a play shortcut and is marked handled so the key goes no further.
			if(e.KeyCode == Keys.F12)
			{
				PlayButtonClick(this, new EventArgs());
				e.Handled = true;
			}
		}

		void AlphaChannelToolStripButtonClick(object sender, EventArgs e)
		{
			keyer.AlphaChannelEnabled = alphaChannelToolStripButton.Checked;
			// The progress bar is made visible only when a video is loaded.
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void SetEmptyFrameToCurrentFrameToolStripMenuItemClick(object sender, EventArgs e)
		{
			diffEmptyFrameNumberUserControl.Value = keyer.Frames.CurrentFrame;
			ProjectChanged = true;
		}

		void SetLastEmptyFrameToCurrentFrameToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Places the last empty frame at the current frame by adjusting the count of empty
			// frames, capped at 10. Unlike the other setters here, it does not set ProjectChanged.
			decimal emptyFrame = diffEmptyFrameNumberUserControl.Value;
			decimal emptyFrameCount = diffFramesNumberUserControl.Value;
			decimal currentFrame = keyer.Frames.CurrentFrame;
			// A current frame before the first empty frame restarts the range there with a count
			// of 1. For example, first empty frame 20 and current frame 15 give first frame 15 and
			// count 1.
			if(emptyFrame > currentFrame)
			{
				emptyFrame = currentFrame;
				emptyFrameCount = 1;
			}
			else
			{
				// The count is current minus first plus 1, capped at 10. For example, first frame
				// 20 and current frame 24 give a count of 5, while current frame 35 would give 16,
				// which is capped to 10.
				if((currentFrame - emptyFrame + 1) > 10)
				{
					emptyFrameCount = 10;
				}
				else
				{
					emptyFrameCount = currentFrame - emptyFrame + 1;
				}
			}
			diffEmptyFrameNumberUserControl.Value = emptyFrame;
			diffFramesNumberUserControl.Value = emptyFrameCount;
		}

		void DiffBlurNumberUserControlNumberChanged(object sender, EventArgs e)
		{
			// The keyer is updated only when the value actually differs, so an unchanged value
			// does not mark the project as modified.
			if(keyer.EmptyBlur != (float)diffBlurNumberUserControl.Value)
			{
				keyer.EmptyBlur = (float)diffBlurNumberUserControl.Value;
				calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
				ProjectChanged = true;
			}
		}

		void TutorialsToolStripMenuItemClick(object sender, EventArgs e)
		{
			Help.ShowHelp(this, @"DordaNex keyer.chm", HelpNavigator.KeywordIndex, "tutorials index");
		}

		/// <summary>
		/// Right and Left step one frame, but only inside the trackbar range, so nothing happens at
		/// either end. Up and Down jump between key frames only while the roto tab is shown.
		/// </summary>
		void PreviewUserControlSpecialKeyPressed(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Right)
			{
				if(frameNumberTrackBar.Value < frameNumberTrackBar.Maximum)
				{
					frameNumberTrackBar.Value = frameNumberTrackBar.Value + 1;
					// Mask settings are pushed to the keyer before ShowFrame so the new frame
					// renders with the current column values.
					UpdateRotoMaskProperties();
					previewUserControl.ClearSelected();
					keyer.ShowFrame(frameNumberTrackBar.Value);
					calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
				}
			}
			if(e.KeyCode == Keys.Left)
			{
				if(frameNumberTrackBar.Value > frameNumberTrackBar.Minimum)
				{
					frameNumberTrackBar.Value = frameNumberTrackBar.Value - 1;
					UpdateRotoMaskProperties();
					previewUserControl.ClearSelected();
					keyer.ShowFrame(frameNumberTrackBar.Value);
					calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
				}
			}
			if(e.KeyCode == Keys.Up)
			{
				if(mainTabControl.SelectedTab == rotoTabPage)
				{
					GoToNextKeyFrame();
				}
			}
			if(e.KeyCode == Keys.Down)
			{
				if(mainTabControl.SelectedTab == rotoTabPage)
				{
					GoToPreviousKeyFrame();
				}
			}
		}

		void RotoscopingToolStripItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			// The draw, edit and move buttons act as a set in which at most one is checked.
			// Clicking the checked one unchecks it and returns the preview to plain preview mode.
			if(e.ClickedItem == drawRotoToolStripButton)
			{
				if(drawRotoToolStripButton.Checked)
				{
					drawRotoToolStripButton.CheckState = CheckState.Unchecked;
					previewUserControl.UserMode = PreviewUserModes.Preview;
				}
				else
				{
					drawRotoToolStripButton.CheckState = CheckState.Checked;
					editRotoToolStripButton.CheckState = CheckState.Unchecked;
					moveRotoToolStripButton.CheckState = CheckState.Unchecked;
					previewUserControl.UserMode = PreviewUserModes.DrawCurve;
				}
			}
			if(e.ClickedItem == editRotoToolStripButton)
			{
				if(editRotoToolStripButton.Checked)
				{
					editRotoToolStripButton.CheckState = CheckState.Unchecked;
					previewUserControl.UserMode = PreviewUserModes.Preview;
				}
				else
				{
					editRotoToolStripButton.CheckState = CheckState.Checked;
					drawRotoToolStripButton.CheckState = CheckState.Unchecked;
					moveRotoToolStripButton.CheckState = CheckState.Unchecked;
					previewUserControl.UserMode = PreviewUserModes.EditCurve;
				}
			}
			if(e.ClickedItem == moveRotoToolStripButton)
			{
				if(moveRotoToolStripButton.Checked)
				{
					moveRotoToolStripButton.CheckState = CheckState.Unchecked;
					previewUserControl.UserMode = PreviewUserModes.Preview;
				}
				else
				{
					moveRotoToolStripButton.CheckState = CheckState.Checked;
					drawRotoToolStripButton.CheckState = CheckState.Unchecked;
					editRotoToolStripButton.CheckState = CheckState.Unchecked;
					previewUserControl.UserMode = PreviewUserModes.MoveCurve;
				}
			}
		}

		void RotoMasksListViewExSubItemClicked(object sender, SubItemEventArgs e)
		{
			// Each editable column opens its own editor control over the clicked cell. Column 0,
			// the row number, has no editor. ProjectChanged is set for any click, including column
			// 0.
			if(e.SubItem == 1)
			{
				rotoMasksListViewEx.StartEditing(rotoNameTextBox, e.Item, e.SubItem);
			}
			if(e.SubItem == 2)
			{
				rotoMasksListViewEx.StartEditing(rotoModeComboBox, e.Item, e.SubItem);
			}
			if(e.SubItem == 3)
			{
				rotoMasksListViewEx.StartEditing(rotoTypeComboBox, e.Item, e.SubItem);
			}
			if(e.SubItem == 4)
			{
				rotoMasksListViewEx.StartEditing(rotoInterpolationComboBox, e.Item, e.SubItem);
			}
			if(e.SubItem == 5)
			{
				rotoMasksListViewEx.StartEditing(rotoBlurNumericUpDown, e.Item, e.SubItem);
			}
			if(e.SubItem == 6)
			{
				rotoMasksListViewEx.StartEditing(rotoExpansionNumericUpDown, e.Item, e.SubItem);
			}
			ProjectChanged = true;
		}

		void RotoMasksListViewExItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
		{
			if(e.IsSelected)
			{
				// e.ItemIndex is used directly as an index into rotoMasks, which relies on rows
				// and masks staying matched by index.
				previewUserControl.CurrentRotoMask = rotoMasks[e.ItemIndex];
				keyFrameToolStripStatusLabel.Enabled = previewUserControl.IsKeyFrame;
				// The key frame label is enabled from IsKeyFrame for the newly selected mask.
				previewUserControl.Frame = keyer.Frames.CurrentFrame;
			}
			else
			{
				// Deselecting leaves the preview with no current mask and turns the key frame
				// label off.
				previewUserControl.CurrentRotoMask = null;
				keyFrameToolStripStatusLabel.Enabled = false;
			}
		}

		void PreviewUserControlCalculationRequested(object sender, EventArgs e)
		{
			UpdateRotoMaskProperties();
			keyer.ShowFrame(keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
		}

		void RotoMasksListViewExMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The context menu opens only when a right click lands on a row, not on empty list
			// space.
			if(e.Button == MouseButtons.Right)
			{
				ListViewHitTestInfo hitTest = rotoMasksListViewEx.HitTest(e.X, e.Y);
				if(hitTest.Item != null)
				{
					rotoMasksListViewEXMenuStrip.Show(rotoMasksListViewEx, e.X, e.Y);
				}
			}
		}

		void DeleteMaskToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(rotoMasksListViewEx.SelectedIndices.Count == 0)
			{
				return;
			}
			// Only the first selected row is acted on.
			int itemNumber = rotoMasksListViewEx.SelectedIndices[0];
			DialogResult result = MessageBox.Show(
				"Delete the mask: \"" + rotoMasksListViewEx.Items[itemNumber].SubItems[1].Text + "\"?",
				"",
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1);
			// Cancel and No are handled the same way: nothing is deleted.
			if(result != DialogResult.Yes)
			{
				return;
			}
			// The row and the mask are removed at the same index so that rows and masks stay
			// matched. The 1-based numbers in column 0 are then rewritten to close the gap. The row
			// is deselected first, so the preview lets go of its mask.
			rotoMasksListViewEx.Items[itemNumber].Selected = false;
			rotoMasksListViewEx.Items[itemNumber].Remove();
			rotoMasks.RemoveAt(itemNumber);
			for(int i=0;i<rotoMasks.Count;i++)
			{
				// Renumbering runs over rotoMasks.Count, which now equals the row count. For
				// example, deleting row 2 of 3 leaves rows labelled 1 and 2.
				rotoMasksListViewEx.Items[i].Text = (i + 1).ToString();
			}
			UpdateRotoMaskProperties();
			ProjectChanged = true;
			keyer.ShowFrame(keyer.Frames.CurrentFrame);
		}

		void MoveMaskUpToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Moving a mask up swaps the text of columns 1 and onward with the row above, and
			// swaps the two masks in rotoMasks. Column 0 is left alone, so the numbers keep
			// following position. Then the row above is selected and scrolled into view.
			int itemNumber = rotoMasksListViewEx.SelectedIndices[0];
			if(itemNumber > 0)
			{
				string tempString;
				string tempString2;
				for(int i=1;i<rotoMasksListViewEx.Items[itemNumber].SubItems.Count;i++)
				{
					tempString = rotoMasksListViewEx.Items[itemNumber].SubItems[i].Text;
					tempString2 = rotoMasksListViewEx.Items[itemNumber - 1].SubItems[i].Text;
					rotoMasksListViewEx.Items[itemNumber].SubItems[i].Text = tempString2;
					rotoMasksListViewEx.Items[itemNumber - 1].SubItems[i].Text = tempString;
				}
				RotoMask tempRotoMask = rotoMasks[itemNumber];
				rotoMasks[itemNumber] = rotoMasks[itemNumber - 1];
				rotoMasks[itemNumber - 1] = tempRotoMask;
				rotoMasksListViewEx.Items[itemNumber - 1].Selected = true;
				rotoMasksListViewEx.EnsureVisible(itemNumber - 1);
			}
			UpdateRotoMaskProperties();
			ProjectChanged = true;
			keyer.ShowFrame(keyer.Frames.CurrentFrame);
		}

		void MoveMaskDownToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Mirror of move-up. The bound Items.Count - 1 keeps the last row from being swapped
			// past the end.
			int itemNumber = rotoMasksListViewEx.SelectedIndices[0];
			if(itemNumber < rotoMasksListViewEx.Items.Count - 1)
			{
				string tempString;
				string tempString2;
				for(int i=1;i<rotoMasksListViewEx.Items[itemNumber].SubItems.Count;i++)
				{
					tempString = rotoMasksListViewEx.Items[itemNumber].SubItems[i].Text;
					tempString2 = rotoMasksListViewEx.Items[itemNumber + 1].SubItems[i].Text;
					rotoMasksListViewEx.Items[itemNumber].SubItems[i].Text = tempString2;
					rotoMasksListViewEx.Items[itemNumber + 1].SubItems[i].Text = tempString;
				}
				RotoMask tempRotoMask = rotoMasks[itemNumber];
				rotoMasks[itemNumber] = rotoMasks[itemNumber + 1];
				rotoMasks[itemNumber + 1] = tempRotoMask;
				rotoMasksListViewEx.Items[itemNumber + 1].Selected = true;
				rotoMasksListViewEx.EnsureVisible(itemNumber + 1);
			}
			UpdateRotoMaskProperties();
			ProjectChanged = true;
			keyer.ShowFrame(keyer.Frames.CurrentFrame);
		}

		/// <summary>
		/// Once a drawn curve is closed, the toolbar and preview switch from draw mode to edit mode
		/// so the new curve's points can be adjusted right away.
		/// </summary>
		void PreviewUserControlCurveClosed(object sender, EventArgs e)
		{
			UpdateRotoMaskProperties();
			editRotoToolStripButton.CheckState = CheckState.Checked;
			drawRotoToolStripButton.CheckState = CheckState.Unchecked;
			previewUserControl.UserMode = PreviewUserModes.EditCurve;
		}

		void AddMaskToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The new row starts with its number equal to the new count, which matches its 1-based
			// position. Its default texts are the strings that UpdateRotoMaskProperties
			// recognises.
			rotoMasks.Add(new RotoMask());
			ListViewItem tempItem = new ListViewItem(rotoMasks.Count.ToString());
			tempItem.SubItems.Add("Unnamed");
			tempItem.SubItems.Add("Positive");
			tempItem.SubItems.Add("Garbage");
			tempItem.SubItems.Add("Linear");
			// The blur and expansion defaults are formatted with the current culture, and
			// decimal.Parse in UpdateRotoMaskProperties reads them back with the same culture.
			tempItem.SubItems.Add(0.00M.ToString());
			tempItem.SubItems.Add(0.00M.ToString());
			rotoMasksListViewEx.Items.Add(tempItem);
			rotoMasksListViewEx.Items[rotoMasksListViewEx.Items.Count - 1].Selected = true;
			int frameNumberToDisplay = keyer.Frames.CurrentFrame;
			// When playback is past frame 1, the user is offered a jump back to frame 1 before
			// drawing starts.
			if(frameNumberToDisplay > 1)
			{
				DialogResult result = MessageBox.Show("Reset play position?", "Mask added.", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if(result == DialogResult.Yes)
				{
					frameNumberToDisplay = 1;
					frameNumberTrackBar.Value = 1;
				}
			}
			// The preview is given the new mask, and the toolbar is forced into draw mode so the
			// next clicks on the preview begin its curve.
			previewUserControl.CurrentRotoMask = rotoMasks[rotoMasks.Count - 1];
			UpdateRotoMaskProperties();
			keyer.ShowFrame(frameNumberToDisplay);
			ProjectChanged = true;
			editRotoToolStripButton.CheckState = CheckState.Unchecked;
			moveRotoToolStripButton.CheckState = CheckState.Unchecked;
			drawRotoToolStripButton.CheckState = CheckState.Checked;
			previewUserControl.UserMode = PreviewUserModes.DrawCurve;
		}

		protected override void Dispose( bool disposing )
		{
			// Standard form disposal: owned components are disposed only on an explicit Dispose,
			// not from a finalizer.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Reads each row's text back into the mask at the same index. Then it gives the keyer a
		/// new array in list order, so later adds or removes in the list do not change what the
		/// keyer holds until the next call.
		/// </summary>
		void UpdateRotoMaskProperties()
		{
			for(int i=0;i<rotoMasks.Count;i++)
			{
				// Type and interpolation keep their previous value when the text matches neither
				// option. Mode, by contrast, falls back to Disabled for any unknown text.
				if(rotoMasksListViewEx.Items[i].SubItems[3].Text == "Garbage")
				{
					rotoMasks[i].Type = RotoMaskType.Garbage;
				}
				else if(rotoMasksListViewEx.Items[i].SubItems[3].Text == "Additive")
				{
					rotoMasks[i].Type = RotoMaskType.Additive;
				}
				if(rotoMasksListViewEx.Items[i].SubItems[2].Text == "Positive")
				{
					rotoMasks[i].Mode = RotoMaskMode.Positive;
				}
				else if(rotoMasksListViewEx.Items[i].SubItems[2].Text == "Negative")
				{
					rotoMasks[i].Mode = RotoMaskMode.Negative;
				}
				else
				{
					rotoMasks[i].Mode = RotoMaskMode.Disabled;
				}
				if(rotoMasksListViewEx.Items[i].SubItems[4].Text == "Hold")
				{
					rotoMasks[i].Interpolation = RotoMaskInterpolation.Hold;
				}
				else if(rotoMasksListViewEx.Items[i].SubItems[4].Text == "Linear")
				{
					rotoMasks[i].Interpolation = RotoMaskInterpolation.Linear;
				}
				// decimal.Parse throws if a blur or expansion cell holds text that is not a number
				// in the current culture.
				rotoMasks[i].BlurStdDev = decimal.Parse(rotoMasksListViewEx.Items[i].SubItems[5].Text);
				rotoMasks[i].Expansion = decimal.Parse(rotoMasksListViewEx.Items[i].SubItems[6].Text);
			}
			RotoMask[] tempRotoMasks = new RotoMask[rotoMasks.Count];
			for(int i=0;i<rotoMasks.Count;i++)
			{
				tempRotoMasks[i] = rotoMasks[i];
			}
			keyer.AllRotoMasks = tempRotoMasks;
		}

		void RotoModeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// EndEditing commits the chosen value into the cell before UpdateRotoMaskProperties
			// reads the row. Without it, the render would use the old text.
			rotoMasksListViewEx.EndEditing(true);
			UpdateRotoMaskProperties();
			// Starts a render task for the current frame, then hands focus back to the list so the
			// editor control closes.
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
			rotoMasksListViewEx.Focus();
		}

		void RotoNameTextBoxLeave(object sender, EventArgs e)
		{
			// Only returns focus to the list. The name column is not read by
			// UpdateRotoMaskProperties, so no re-render follows.
			rotoMasksListViewEx.Focus();
		}

		void RotoModeComboBoxEnter(object sender, EventArgs e)
		{
			// Opens the drop-down as soon as the editor gets focus, so one click on the cell shows
			// the choices.
			rotoModeComboBox.DroppedDown = true;
		}

		void RotoTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Same commit, update and render order as the mode editor, applied to the type column.
			rotoMasksListViewEx.EndEditing(true);
			UpdateRotoMaskProperties();
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
			rotoMasksListViewEx.Focus();
		}

		void RotoTypeComboBoxEnter(object sender, EventArgs e)
		{
			// Opens the type list as soon as its editor gets focus.
			rotoTypeComboBox.DroppedDown = true;
		}

		void RotoInterpolationComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Same commit, update and render order, applied to the interpolation column.
			rotoMasksListViewEx.EndEditing(true);
			UpdateRotoMaskProperties();
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
			rotoMasksListViewEx.Focus();
		}

		void RotoInterpolationComboBoxEnter(object sender, EventArgs e)
		{
			// Opens the interpolation list as soon as its editor gets focus.
			rotoInterpolationComboBox.DroppedDown = true;
		}

		void RotoBlurNumericUpDownValueChanged(object sender, EventArgs e)
		{
			// Each spin of the control writes straight into column 5 of the first selected row and
			// re-renders, so the blur shows live while editing. Leaving the control commits the
			// cell.
			rotoMasksListViewEx.Items[rotoMasksListViewEx.SelectedIndices[0]].SubItems[5].Text = rotoBlurNumericUpDown.Value.ToString();
			UpdateRotoMaskProperties();
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void RotoBlurNumericUpDownLeave(object sender, EventArgs e)
		{
			// Commits the blur cell, re-renders and hands focus back to the list.
			rotoMasksListViewEx.EndEditing(true);
			UpdateRotoMaskProperties();
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
			rotoMasksListViewEx.Focus();
		}

		void RotoExpansionNumericUpDownValueChanged(object sender, EventArgs e)
		{
			// Same live update as blur, writing into column 6, the expansion.
			rotoMasksListViewEx.Items[rotoMasksListViewEx.SelectedIndices[0]].SubItems[6].Text = rotoExpansionNumericUpDown.Value.ToString();
			UpdateRotoMaskProperties();
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
		}

		void RotoExpansionNumericUpDownLeave(object sender, EventArgs e)
		{
			// Commits the expansion cell, re-renders and hands focus back to the list.
			rotoMasksListViewEx.EndEditing(true);
			UpdateRotoMaskProperties();
			keyer.StartTask(CalcTypes.Render, keyer.Frames.CurrentFrame);
			calculationToolStripProgressBar.Visible = keyer.Frames.VideoLoaded;
			ProjectChanged = true;
			rotoMasksListViewEx.Focus();
		}
	}
}
