/*
 * Keeps the main window's title and frame-server label in step with the project state, and saves
 * and loads the project file. The save paths either reuse projectFileName when projectSaved is
 * true or ask for a name, then call SaveProjectXml. SaveProjectXml writes input, preview, general,
 * pre-key, rotoscoping, keyer-module, spill and output settings in a fixed section order. Only a
 * true result from the XML save or load sets projectSaved and clears ProjectChanged. SaveProject,
 * SaveProjectAs and OpenProject(string) all end by refreshing the title and the frame-server text.
 */
using System;
using System.Windows;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using FreeImageAPI;
using JWC;
using ListViewEx;
using System.Collections.Generic;

namespace GalvaVik
{
	public partial class MainForm : Form
	{
        #region Member Variables

        /// <summary>
        /// Which frame server feeds the input. Its integer value indexes inputFrameServerStrings
        /// when saving, so the enum order and that array's order must match. It also picks the text
        /// UpdateInputFrameServerText shows.
        /// </summary>
        private InputFrameServer inputFrameServer;

        /// <summary>
        /// True once the project has a file it was saved to or loaded from. SaveProject uses it to
        /// choose between overwriting projectFileName and asking for a name. UpdateFormHeader uses
        /// it to decide whether the title shows a file name.
        /// </summary>
        private bool projectSaved;
        /// <summary>
        /// Set false after a successful save or open, and for a new project.
        /// </summary>
        private bool projectChanged;

        // Used to manage the "most recently used files" list
        private MruStripMenu mru;

        #endregion

        #region Controls

        /// <summary>
        /// Component container that holds the form's non-visual components, such as the dialogs,
        /// timer and help provider.
        /// </summary>
        private IContainer components;
        private ColumnHeader expansionColumnHeader;
        private NumericUpDown rotoExpansionNumericUpDown;
        private ToolStripMenuItem tutorialsToolStripMenuItem;
        private NumberUserControl diffBlurNumberUserControl;
        private ToolStripStatusLabel previewModeToolStripStatusLabel;
        private ToolStripMenuItem emptyFrameToolStripMenuItem;
        private ToolStripMenuItem setLastEmptyFrameToCurrentFrameToolStripMenuItem;
        private ToolStripMenuItem setEmptyFrameToCurrentFrameToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton alphaChannelToolStripButton;
        private NumericUpDown rotoBlurNumericUpDown;
        private ColumnHeader blurColumnHeader;
        private ToolStripMenuItem loopOutputRangeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem setOutputRangeEndToCurrentFrameToolStripMenuItem;
        private ToolStripMenuItem setOutputRangeStartToCurrentFrameToolStripMenuItem;
        private ToolStripMenuItem resetOutputSizeToVideoSizeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem editToolStripMenuItem;
        private NumberUserControl outputWidthNumberUserControl;
        private NumberUserControl outputHeightNumberUserControl;
        private GroupBox outputSizeGroupBox;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem indexToolStripMenuItem;
        private ToolStripMenuItem contentsToolStripMenuItem;
        private HelpProvider helpProvider;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem finalResultToolStripMenuItem;
        private ToolStripMenuItem helperToolStripMenuItem;
        private ToolStripMenuItem matteToolStripMenuItem;
        private ToolStripMenuItem addKeyframeToolStripMenuItem;
        private ToolStripButton moveRotoToolStripButton;
        private ComboBox rotoInterpolationComboBox;
        private ColumnHeader interpolationColumnHeader;
        private ToolStripMenuItem resetPreviewToCenterToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem deleteMaskToolStripMenuItem1;
        private ComboBox rotoModeComboBox;
        private ComboBox rotoTypeComboBox;
        private ColumnHeader modeColumnHeader;
        private ToolStrip rotoToolStrip;
        private ToolStripMenuItem deleteKeyframeToolStripMenuItem;
        private ToolStripMenuItem goToPreviousKeyframeToolStripMenuItem;
        private ToolStripMenuItem goToNextKeyframeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem addMaskToolStripMenuItem;
        private ToolStripMenuItem rotoscopingToolStripMenuItem;
        private ToolStripButton rotoscopingToolStripButton;
        private ToolStripMenuItem moveMaskDownToolStripMenuItem;
        private ToolStripMenuItem moveMaskUpToolStripMenuItem;
        private ToolStripMenuItem deleteMaskToolStripMenuItem;
        private ContextMenuStrip rotoMasksListViewEXMenuStrip;
        private TextBox rotoNameTextBox;
        private ToolStripStatusLabel keyFrameToolStripStatusLabel;
        private ColumnHeader typeColumnHeader;
        /// <summary>
        /// One row per roto mask, in the same order as rotoMasks. Sub-items 1 to 6 hold name, mode,
        /// type, interpolation, blur and expansion, and SaveProjectXml reads the project values
        /// straight from these cells.
        /// </summary>
        private ListViewEx.ListViewEx rotoMasksListViewEx;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader numberColumnHeader;
        private ToolStripButton editRotoToolStripButton;
        private ToolStripButton drawRotoToolStripButton;
        private TabPage rotoTabPage;
        private NumberUserControl inputDPINumberUserControl;
        private GroupBox videoPropertiesGroupBox;
        private ToolStripStatusLabel dimensionsToolStripStatusLabel;
        private PreviewUserControl previewUserControl;
        private ComboBox colorTypeComboBox;
        private GroupBox groupBox2;
        private Panel exactColorPanel;
        /// <summary>
        /// Timer that drives frame advance during playback.
        /// </summary>
        private System.Windows.Forms.Timer videoPlayTimer;
        private KeyerModuleHue keyerModuleHue;
        private ToolStripButton hueMatteToolStripButton;
        private NumberUserControl outputToFrameNumberUserControl;
        private NumberUserControl outputFromFrameNumberUserControl;
        private GroupBox groupBox1;
        /// <summary>
        /// Index 1 means difference keying is on; SaveProjectXml stores it as a bool by comparing
        /// against 1.
        /// </summary>
        private ComboBox diffKeyingComboBox;
        private NumberUserControl diffEmptyFrameNumberUserControl;
        private NumberUserControl diffFramesNumberUserControl;
        private GroupBox DifferenceKeyingGroupBox;
        private GroupBox screenPrimaryColorGroupBox;
        private GroupBox screenExactColorGroupBox;
        private TabPage preKeyTabPage;
        private NumberUserControl spillSuppressionLevelNumberUserControl;
        private NumberUserControl preKeyChromaBlurNumberUserControl;
        private KeyerModuleHighLight keyerModuleHighLight;
        private ToolStripButton highLightMatteToolStripButton;
        private KeyerModuleDetail keyerModuleDetail;
        private KeyerModuleColorDifference keyerModuleColorDifference;
        private ToolStripButton shadowMatteToolStripButton;
        private KeyerModuleShadow keyerModuleShadow;
        private TabPage hueMatteTabPage;
        private TabPage highlightMatteTabPage;
        private TabPage shadowMatteTabPage;
        private NumberUserControl saturationNumberUserControl;
        private NumberUserControl lightnessNumberUserControl;
        private Button pickColorButton;
        private NumberUserControl hueNumberUserControl;
        private ToolStripMenuItem recentProjectsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem onlineDocumentationToolStripMenuItem;
        private GroupBox chromaBlurGroupBox;
        private TabPage colDiffMatteTabPage;
        private ToolStripMenuItem filmToolStripMenuItem;
        private ToolStripMenuItem ntscToolStripMenuItem;
        private ToolStripMenuItem palToolStripMenuItem;
        private ToolStripMenuItem fromVideoToolStripMenuItem;
        private ContextMenuStrip frameRateContextMenuStrip;
        private NumericUpDown inputFrameRateNumericUpDown;
        private GroupBox frameRateGroupBox;
        private ComboBox outputTypeComboBox;
        private GroupBox typeGroupBox;
        private ComboBox screenTypeComboBox;
        private OpenFileDialog aviSynthOpenFileDialog;
        private ToolStripButton importAviSynthVideoToolStripButton;
        private TextBox inputFrameServerTextBox;
        private GroupBox inputInterfaceGroupBox;
        private ToolStripMenuItem importVideoUsingAviSynthToolStripMenuItem;
        private Button loadBackgroundButton;
        private OpenFileDialog backgroundOpenFileDialog;
        private ComboBox previewBackgroundComboBox;
        private GroupBox backgroundImageGroupBox;
        /// <summary>
        /// The BackColor of this panel and of previewColor1Panel is the only place the two preview
        /// background colours are kept; saving reads their R, G and B bytes.
        /// </summary>
        private Panel previewColor2Panel;
        private Panel previewColor1Panel;
        private ColorDialog colorDialog;
        private Label backgroundColorLabel;
        private Label label5;
        private GroupBox previewColorsGroupBox;
        private ComboBox previewPixelAspectComboBox;
        private GroupBox pixelAspectGroupBox;
        private TabPage previewTabPage;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton spillSuppressionToolStripButton;
        private ToolStripButton detailMatteToolStripButton;
        private ToolStripButton colDiffMatteToolStripButton;
        private ToolStripLabel toolStripLabel1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton renderToolStripButton;
        private ToolStripButton importVideoToolStripButton;
        private ToolStripButton saveProjectToolStripButton;
        private ToolStripButton openProjectToolStripButton;
        private ToolStripButton newProjectToolStripButton;
        private ToolStrip toolStrip1;
        private ComboBox deinterlacingComboBox;
        private GroupBox deinterlacingGroupBox;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem saveProjectAsToolStripMenuItem;
        private ToolStripMenuItem saveProjectToolStripMenuItem;
        private ToolStripMenuItem openProjectToolStripMenuItem;
        private ToolStripMenuItem newProjectToolStripMenuItem;
        private Label videoFileNameLabel;
        private GroupBox videoFileGroupBox;
        private TabPage inputTabPage;
        private SaveFileDialog saveProjectDialog;
        private OpenFileDialog openProjectDialog;
        private ComboBox spillSuppressionTypeComboBox;
        private GroupBox spillSuppressionTypeGroupBox;
        private SaveFileDialog saveFileDialog;
        private ToolStripMenuItem saveImageSequenceToolStripMenuItem;
        private ToolStripMenuItem openImageSequenceToolStripMenuItem;
        private ComboBox outputChannelsComboBox;
        private GroupBox outputChannelsGroupBox;
        private TabPage outputTabPage;
        private ToolStripMenuItem visitDordaNexWebSiteToolStripMenuItem;
        private GroupBox spillSuppressionLevelGroupBox;
        private TabPage spillSuppressionTabPage;
        private TabPage generalTabPage;
        private ComboBox comboBox1;
        private Label label2;
        private TrackBar trackBar1;
        private Label label1;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private Button playButton;
        private ComboBox previewZoomFactorComboBox;
        private ToolStripStatusLabel frameNumberToolStripStatusLabel;
        private ToolStripProgressBar calculationToolStripProgressBar;
        private StatusStrip statusStrip;
        private Label frameNumberLabel;
        private TrackBar frameNumberTrackBar;
        private Panel panel1;
        private TabPage detailMatteTabPage;
        private TabControl mainTabControl;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem;
        private OpenFileDialog openFileDialog;

        #endregion

        /// <summary>
        /// Uses only the file-name part of the path, so "C:\work\shot.xml" gives a title starting
        /// "shot.xml - ". Without a saved file the title is just the application name.
        /// </summary>
        private void UpdateFormHeader()
        {
            if (this.projectSaved)
                this.Text = Path.GetFileName(projectFileName) + " - DordaNex Keyer";
            else
                this.Text = "DordaNex Keyer";
        }

        /// <summary>
        /// An enum value not handled by this switch leaves the text box unchanged.
        /// </summary>
        private void UpdateInputFrameServerText()
        {
            switch (inputFrameServer)
            {
                case InputFrameServer.NoVideo:
                    inputFrameServerTextBox.Text = "No video loaded";
                    break;
                case InputFrameServer.Internal:
                    inputFrameServerTextBox.Text = "Internal AVI/Image sequence";
                    break;
                case InputFrameServer.AviSynth:
                    inputFrameServerTextBox.Text = "AviSynth";
                    break;
            }
        }

        private void SaveProject()
        {
            // Blocks on the keyer's calculation thread before any setting is read for writing.
            keyer.WaitForCalculationThreadToFinish();

            // A project that already has a file is written straight back to projectFileName
            // without a dialog.
            if (this.projectSaved)
            {
                if (SaveProjectXml(projectFileName))
                {
                    ProjectChanged = false;
                }
            }
            else
            {
                // Cancelling the dialog changes no state; only the header and frame-server text
                // are refreshed below.
                if (saveProjectDialog.ShowDialog() == DialogResult.OK)
                {
                    projectFileName = saveProjectDialog.FileName;
                    // Any existing file at the chosen path is removed before writing.
                    if (File.Exists(projectFileName))
                    {
                        File.Delete(projectFileName);
                    }
                    if (SaveProjectXml(projectFileName))
                    {
                        // Both flags change only after a successful write, so a failed save leaves
                        // the project marked unsaved and changed.
                        this.projectSaved = true;
                        ProjectChanged = false;
                    }
                }
            }
            UpdateFormHeader();
            UpdateInputFrameServerText();
        }

        private void SaveProjectAs()
        {
            // Always asks for a name, even when the project already has a file, and then switches
            // projectFileName to the new path.
            if (saveProjectDialog.ShowDialog() == DialogResult.OK)
            {
                projectFileName = saveProjectDialog.FileName;
                if (SaveProjectXml(projectFileName))
                {
                    this.projectSaved = true;
                    ProjectChanged = false;
                }
            }
            UpdateFormHeader();
            UpdateInputFrameServerText();
        }

        /// <summary>
        /// Writes every project setting to fileName as XML under a "GalvaVik" root. Returns true
        /// only if the whole file was written and closed. On any exception it shows a message box
        /// and returns false, so callers leave projectSaved and ProjectChanged as they were.
        /// </summary>
        private bool SaveProjectXml(string fileName)
        {
            try
            {
                // XMLHelper is opened with the document root name, and CreateFile must run before
                // any element is written. CloseFile at the end finishes the file.
                XMLHelper h = new XMLHelper(fileName, "GalvaVik");
                h.CreateFile();

                h.WriteStartElement("Project");
                // Written as true on every save.
                h.WriteElement<bool>("InvariantCultureNumberFormat", true);
                h.WriteEndElement();

                h.WriteStartElement("Input");
                h.WriteElement<bool>("RenderAlpha", this.alphaChannelToolStripButton.Checked);
                h.WriteElement<string>("VideoFileName", keyer.VideoFileName);
                // Combo box indices are used directly as positions in the matching string arrays,
                // so each array must list its values in the same order as its combo's items. A
                // SelectedIndex of -1 throws here, and the catch turns that into a failed save.
                h.WriteElement<string>("DeinterlaceMethod", inputDeinterlaceStrings[deinterlacingComboBox.SelectedIndex]);
                // Numeric values are written as decimals straight from the controls.
                h.WriteElement<decimal>("FrameRate", this.inputFrameRateNumericUpDown.Value);
                h.WriteElement<string>("FrameServer", inputFrameServerStrings[(int)inputFrameServer]);
                h.WriteElement<decimal>("DPI", inputDPINumberUserControl.Value);
                h.WriteEndElement();

                h.WriteStartElement("Preview");
                h.WriteElement<string>("ZoomFactor", previewZoomFactorStrings[previewZoomFactorComboBox.SelectedIndex]);
                h.WriteElement<string>("PixelAspectRatio", previewPixelAspectStrings[previewPixelAspectComboBox.SelectedIndex]);
                h.WriteElement<string>("Background", previewBackgroundStrings[previewBackgroundComboBox.SelectedIndex]);
                // The background source settings come from backgroundVideoForm, not from controls
                // on this form. Its DeinterlaceAlgorithm index shares inputDeinterlaceStrings with
                // the input deinterlacing combo.
                h.WriteElement<string>("BackgroundImage", backgroundVideoForm.FileName);
                h.WriteElement<bool>("BackgroundImageUseAviSynth", backgroundVideoForm.UseAviSynth);
                h.WriteElement<string>("BackgroundImageDeinterlaceMethod", inputDeinterlaceStrings[backgroundVideoForm.DeinterlaceAlgorithm]);
                h.WriteStartElement("BackgroundColor1");
                // Each colour channel is written as a separate 0–255 text element, for example
                // white gives Red, Green and Blue as "255".
                h.WriteElement<string>("Red", previewColor1Panel.BackColor.R.ToString());
                h.WriteElement<string>("Green", previewColor1Panel.BackColor.G.ToString());
                h.WriteElement<string>("Blue", previewColor1Panel.BackColor.B.ToString());
                h.WriteEndElement();
                h.WriteStartElement("BackgroundColor2");
                h.WriteElement<string>("Red", previewColor2Panel.BackColor.R.ToString());
                h.WriteElement<string>("Green", previewColor2Panel.BackColor.G.ToString());
                h.WriteElement<string>("Blue", previewColor2Panel.BackColor.B.ToString());
                h.WriteEndElement();
                // Closes the Preview element; the two colour elements above are nested inside it.
                h.WriteEndElement();

                h.WriteStartElement("General");
                h.WriteElement<string>("ScreenType", generalScreenTypeStrings[screenTypeComboBox.SelectedIndex]);
                h.WriteElement<string>("ColorType", colorTypeStrings[colorTypeComboBox.SelectedIndex]);
                h.WriteElement<decimal>("ExactColorHue", hueNumberUserControl.Value);
                h.WriteElement<decimal>("ExactColorSaturation", saturationNumberUserControl.Value);
                h.WriteElement<decimal>("ExactColorLightness", lightnessNumberUserControl.Value);
                // The combo's selection is reduced to a bool, so only index 1 counts as enabled.
                h.WriteElement<bool>("DifferenceKeyingEnabled", diffKeyingComboBox.SelectedIndex == 1);
                h.WriteElement<decimal>("FirstEmptyFrame", diffEmptyFrameNumberUserControl.Value);
                h.WriteElement<decimal>("NumberOfEmptyFrames", diffFramesNumberUserControl.Value);
                h.WriteElement<decimal>("EmptyFrameBlurStdDev", diffBlurNumberUserControl.Value);
                h.WriteEndElement();

                h.WriteStartElement("PreKey");
                h.WriteElement<decimal>("ChromaBlurStdDev", preKeyChromaBlurNumberUserControl.Value);
                h.WriteEndElement();

                h.WriteStartElement("Rotoscoping");
                h.WriteElement<bool>("Render", keyer.RotoscopingEnabled);

                // Assumes rotoMasks and the list view rows line up one to one. Mask i takes its
                // properties from list row i and its key frames from rotoMasks[i].
                for (int i = 0; i < rotoMasks.Count; ++i)
                {
                    h.WriteStartElement("RotoMask");
                    // Mask indices are written 1-based; the first mask gets Index 1.
                    h.WriteElement<int>("Index", i + 1);
                    h.WriteElement<string>("Name", rotoMasksListViewEx.Items[i].SubItems[1].Text);
                    h.WriteElement<string>("Mode", rotoMasksListViewEx.Items[i].SubItems[2].Text);
                    h.WriteElement<string>("Type", rotoMasksListViewEx.Items[i].SubItems[3].Text);
                    h.WriteElement<string>("Interpolation", rotoMasksListViewEx.Items[i].SubItems[4].Text);
                    // Blur and expansion are parsed back from the list view's display text, so a
                    // cell that does not parse as a decimal aborts the whole save through the
                    // catch.
                    h.WriteElement<decimal>("BlurStdDev", decimal.Parse(rotoMasksListViewEx.Items[i].SubItems[5].Text));
                    h.WriteElement<decimal>("Expansion", decimal.Parse(rotoMasksListViewEx.Items[i].SubItems[6].Text));
                    // MaxCount is written so a reader can size the point list before filling it by
                    // index.
                    h.WriteElement<int>("RotoPointCount", rotoMasks[i].MaxCount);

                    // One KeyFrame element per entry in the mask's RotoFrames, with the frame
                    // number as the key.
                    foreach (KeyValuePair<int, RotoFrame> keyFrame in rotoMasks[i].RotoFrames)
                    {
                        h.WriteStartElement("KeyFrame");
                        h.WriteElement<int>("Frame", keyFrame.Key);
                        h.WriteElement<bool>("CurveClosed", keyFrame.Value.CurveClosed);

                        for (int j = 0; j < keyFrame.Value.RotoPoints.Count; ++j)
                        {
                            // Only enabled points are written, and each keeps its original
                            // position j. If points 0, 1 and 3 are enabled, indices 0, 1 and 3 are
                            // saved and the gap at 2 is preserved.
                            if (keyFrame.Value.RotoPoints[j].Enabled)
                            {
                                h.WriteStartElement("RotoPoint");
                                h.WriteElement<int>("Index", j);
                                h.WriteElement<int>("X", keyFrame.Value.RotoPoints[j].X);
                                h.WriteElement<int>("Y", keyFrame.Value.RotoPoints[j].Y);
                                // B1 and B2 are written next to each point's X and Y as two extra
                                // coordinate pairs.
                                h.WriteElement<int>("B1X", keyFrame.Value.RotoPoints[j].B1X);
                                h.WriteElement<int>("B1Y", keyFrame.Value.RotoPoints[j].B1Y);
                                h.WriteElement<int>("B2X", keyFrame.Value.RotoPoints[j].B2X);
                                h.WriteElement<int>("B2Y", keyFrame.Value.RotoPoints[j].B2Y);
                                h.WriteEndElement();
                            }
                        }
                        h.WriteEndElement();
                    }

                    h.WriteEndElement();
                }
                h.WriteEndElement();

                // Each keyer module writes its own section under the element name given here. The
                // names and their order fix the file layout that comes after the Rotoscoping
                // section.
                keyerModuleColorDifference.SaveXML(h, "ColorDifferenceMatte");
                keyerModuleDetail.SaveXML(h, "DetailMatte");
                keyerModuleHue.SaveXML(h, "HueMatte");
                keyerModuleShadow.SaveXML(h, "ShadowMatte");
                keyerModuleHighLight.SaveXML(h, "HighlightMatte");

                h.WriteStartElement("SpillSuppression");
                h.WriteElement<bool>("Render", spillSuppressionToolStripButton.Checked);
                h.WriteElement<string>("Algorithm", spillAlgoStrings[spillSuppressionTypeComboBox.SelectedIndex]);
                h.WriteElement<decimal>("Level", spillSuppressionLevelNumberUserControl.Value);
                h.WriteEndElement();

                h.WriteStartElement("Output");
                h.WriteElement<string>("ImageChannels", outputImageChannelsStrings[outputChannelsComboBox.SelectedIndex]);
                h.WriteElement<string>("Type", outputTypeStrings[outputTypeComboBox.SelectedIndex]);
                h.WriteElement<decimal>("RenderFromFrame", this.outputFromFrameNumberUserControl.Value);
                h.WriteElement<decimal>("RenderToFrame", this.outputToFrameNumberUserControl.Value);
                h.WriteElement<decimal>("Width", this.outputWidthNumberUserControl.Value);
                h.WriteElement<decimal>("Height", this.outputHeightNumberUserControl.Value);
                h.WriteEndElement();

                // The file is added to the recent-files list only after CloseFile succeeds, so
                // failed saves never appear there.
                h.CloseFile();
                mru.AddFile(fileName);
                return true;
            }
            catch (Exception e)
            {
                // The exception text is appended to the message; any failure in the whole block,
                // including one partway through writing, ends up here.
                MessageBox.Show("The following exception was thrown:" + e, "An error occured while saving project!");
                return false;
            }
        }

        /// <summary>
        /// Dialog-driven entry point: it waits for the calculation thread, then hands the chosen
        /// path to OpenProject(string). Cancelling leaves everything as it was.
        /// </summary>
        private void OpenProject()
        {
            keyer.WaitForCalculationThreadToFinish();
            if (openProjectDialog.ShowDialog() == DialogResult.OK)
            {
                this.OpenProject(openProjectDialog.FileName);
            }
        }

        private void OpenProject(string fileName)
        {
            // Waits again here because this overload can also be called without going through the
            // dialog version.
            keyer.WaitForCalculationThreadToFinish();
            // The open dialog's FileName is updated, so it holds the last path opened through
            // either overload.
            this.openProjectDialog.FileName = fileName;
            // projectFileName is set before loading, which finds a moved video beside it. If
            // loading fails, the project counts as unsaved, so Save asks for a file name.
            projectFileName = fileName;

            // The calculation thread stays suspended for the whole load and is resumed at the end,
            // whether loading succeeded or failed.
            keyer.CalculationThreadSuspended = true;

            Cursor.Current = Cursors.WaitCursor;

            // On success the project counts as saved and unchanged. On failure only projectSaved
            // is cleared, and ProjectChanged keeps its earlier value.
            if (OpenProjectXml(projectFileName))
            {
                this.projectSaved = true;
                ProjectChanged = false;
            }
            else
            {
                this.projectSaved = false;
            }
            // The wait cursor is restored before the header, the frame-server label and the
            // calculation thread are updated.
            Cursor.Current = Cursors.Default;
            UpdateFormHeader();
            UpdateInputFrameServerText();
            keyer.CalculationThreadSuspended = false;
        }
	}
}
