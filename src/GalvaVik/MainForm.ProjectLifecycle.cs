/*
 * Stores application options, window placement and recent projects through XmlSettings, and loads,
 * resets and clears keying projects on the main form. OpenProjectXml reads a SimpleXml project
 * file into UI controls, keyer modules and the roto mask list. It then clears any previous video,
 * opens the background and project videos, and clamps the output frame range to the loaded video.
 * OpenProjectVideo pushes the current UI selections into the shared keyer while its calculation
 * thread is suspended, then resumes it and shows frame 1. NewProject resets the same controls to
 * defaults, and OkToDiscardProject uses ProjectChanged to decide whether to prompt before work is
 * discarded.
 */
using IxvoLor;
using FreeImageAPI;

using System;

using System.Globalization;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Xml;
using JWC;


namespace GalvaVik
{
    public partial class MainForm : Form
    {
#region SAVE / READ SETTINGS

#region OPTIONS

        // Save the options to the settings file
        private void SaveOptions()
        {
            // SaveOptions and ReadOptions must stay symmetric: each key written here is read back
            // under the same path by ReadOptions, and SaveSettings calls this method as its last
            // step.
            XmlSettings.Settings SettingsFile = new XmlSettings.Settings(false);

            SettingsFile.PutSetting("Options/AutoAspectRatio", optionsForm.AutoAspect);
            SettingsFile.PutSetting("Options/AutoBackgroundColor", optionsForm.AutoScreenColor);
            // Index-based options are stored as their display names, not their numbers. For
            // example, DefaultFrameRate 1 writes "29.970 (NTSC)". Reordering or renaming entries
            // in these name arrays changes what existing settings files map back to.
            SettingsFile.PutSetting("Options/Input/DefaultFrameRate", optionsFrameRateStrings[optionsForm.DefaultFrameRate]);
            SettingsFile.PutSetting("Options/Output/FileNumbering", optionsFileNumberingStrings[optionsForm.FileNumbering]);
            SettingsFile.PutSetting("Options/Output/JPEGQuality", optionsForm.JpegQuality);
            SettingsFile.PutSetting("Options/Output/ResizeFilter", resizeFilterStrings[optionsForm.ResizeFilter]);
            SettingsFile.PutSetting("Options/FreeImageJPEG", optionsForm.FreeImageJpg);
        }

        // Read the options from the settings file
        private void ReadOptions()
        {
            XmlSettings.Settings SettingsFile = new XmlSettings.Settings(false);

            // The second argument of each GetSetting is the value used when the key is absent:
            // auto aspect and auto screen color on, JPEG quality 95, FreeImage JPEG off.
            optionsForm.AutoAspect = SettingsFile.GetSetting("Options/AutoAspectRatio", true);
            optionsForm.AutoScreenColor = SettingsFile.GetSetting("Options/AutoBackgroundColor", true);
            // GetStringIndex looks the stored name up in the given array and returns its position,
            // with 0 passed as the default, so a missing frame rate setting selects "25 (PAL)".
            optionsForm.DefaultFrameRate = SettingsFile.GetStringIndex("Options/Input/DefaultFrameRate", optionsFrameRateStrings, 0);
            optionsForm.FileNumbering = SettingsFile.GetStringIndex("Options/Output/FileNumbering", optionsFileNumberingStrings, 0);
            optionsForm.JpegQuality = SettingsFile.GetSetting("Options/Output/JPEGQuality", 95);
            optionsForm.ResizeFilter = SettingsFile.GetStringIndex("Options/Output/ResizeFilter", resizeFilterStrings, 0);
            optionsForm.FreeImageJpg = SettingsFile.GetSetting("Options/FreeImageJPEG", false);
        }

        // Save the ui settings to the settings file
        private void SaveSettings()
        {
            // Only this Settings instance is constructed with true; the option and read paths all
            // pass false.
            XmlSettings.Settings SettingsFile = new XmlSettings.Settings(true);

            // Bounds are written only in the Normal state, so closing while maximized or minimized
            // keeps the last restored position and size in the file. The window state itself is
            // written in every case.
            if (this.WindowState == FormWindowState.Normal)
            {
                SettingsFile.PutSetting("MainForm/Top", this.Top);
                SettingsFile.PutSetting("MainForm/Left", this.Left);
                SettingsFile.PutSetting("MainForm/Width", this.Width);
                SettingsFile.PutSetting("MainForm/Height", this.Height);
            }
            SettingsFile.PutSetting("MainForm/WindowState", this.WindowState.ToString());

            // Recent projects are written as Project0, Project1 and so on, in the order
            // mru.GetFileAt returns them.
            for (int i = 0; i < mru.NumEntries; i++)
            {
                SettingsFile.PutSetting("MostRecentlyUsedProjects/Project" + i, mru.GetFileAt(i));
            }

            SaveOptions();
        }

        // Read the ui settings from the settings file
        private void ReadSettings()
        {
            XmlSettings.Settings SettingsFile = new XmlSettings.Settings(false);

            // The form's current bounds serve as defaults, so a missing key leaves the designer
            // value in place.
            this.Top = SettingsFile.GetSetting("MainForm/Top", this.Top);
            this.Left = SettingsFile.GetSetting("MainForm/Left", this.Left);
            this.Width = SettingsFile.GetSetting("MainForm/Width", this.Width);
            this.Height = SettingsFile.GetSetting("MainForm/Height", this.Height);
            // The window state is stored as the enum's name; a stored string that is not a
            // FormWindowState name makes Enum.Parse throw.
            this.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), SettingsFile.GetSetting("MainForm/WindowState", "Normal"));

            // Slots are read from MaxEntries - 1 down to 0, so Project0 is the last file passed to
            // AddFile. Empty slots and paths that no longer exist on disk are skipped.
            for (int i = mru.MaxEntries - 1; i >= 0; i--)
            {
                string recentProject = SettingsFile.GetSetting("MostRecentlyUsedProjects/Project" + i, "");
                if (recentProject != "" && File.Exists(recentProject))
                    mru.AddFile(recentProject);
            }

            // Options are loaded after the window state, mirroring SaveSettings, which saves them
            // last.
            ReadOptions();
        }

#endregion

        // Holds the screen color type gui names
        private string[] colorTypeStrings = new string[] { "Primary", "Exact"};

        // Holds the input deinterlace algorithms gui names
        private string[] inputDeinterlaceStrings = new string[] { "None", "Blend", "Discard lower", "Discard upper" };

        // Holds the input frame serving algorithms names
        private string[] inputFrameServerStrings = new string[] { "None", "Internal", "AviSynth" };

        
        // Holds the preview zoomfactors, their gui names and values
        private string[] previewZoomFactorStrings = new string[] { "1600%", "800%", "400%", "300%", "200%", "100%", "50%", "25%", "12,5%" };

        // Holds the preview ratio gui names
        private string[] previewPixelAspectStrings = new string[] { "Square", "PAL DV", "PAL DV Widescreen", "NTSC DV", "NTSC DV Widescreen", "HDV 1080" };

        // Holds the preview background gui names
        private string[] previewBackgroundStrings = new string[] { "Solid", "Checkers small", "Checkers medium", "Checkers Large", "Image" };
       
        // Holds the general settings screen type gui names
        private string[] generalScreenTypeStrings = new string[] { "Green", "Blue", "Red", "Black", "White" };
            
        // Holds the spill suppression algorithm gui names
        private string[] spillAlgoStrings = new string[] { "Limit to average with brightness compensation", "Limit to average", "Limit to brightest channel" };
        

        // Holds the output types image channels gui names
        private string[] outputImageChannelsStrings = new string[] { "RGB + Alpha", "Premultiplied RGB + Alpha", "Alpha only", "RGB only", "Preview" };
        
        // Holds output types gui names
        private string[] outputTypeStrings = new string[] { "PNG", "PNG separate", "BMP separate", "JPG separate", "TGA", "TGA separate", "AVI", "AVI separate"};
        
        // Holds the option's frame rate gui names
        private string[] optionsFrameRateStrings = new string[] { "25 (PAL)", "29.970 (NTSC)", "24 (Film)" };

        // Holds the option's file numbering names
        private string[] optionsFileNumberingStrings = new string[] { "Actual frame", "From 1" };

        // Holds the option's resize filter names
        private string[] resizeFilterStrings = new string[] { "Catmull-Rom", "Bicubic", "B-Spline", "Lanczos" };
            


        // Holds the options menu
        OptionsForm optionsForm = new OptionsForm();

        // Holds the BackgroundVideoForm() menu
        BackgroundVideoForm backgroundVideoForm = new BackgroundVideoForm();
      

        /// <summary>
        /// The keyer is the single processing object shared by every method in this file. Bulk UI
        /// changes are applied while its calculation thread is suspended, and the thread is resumed
        /// afterwards.
        /// </summary>
        Keyer keyer = new Keyer();
     
        // Indicates if the project changed
        public bool ProjectChanged
        {
            // The backing field is read directly, so the getter has no side effects.
            get { return projectChanged; }
            set
            {
                // Every assignment, including one to the same value, also sets the enabled state
                // of both save controls to match the flag.
                projectChanged = value;
                saveProjectToolStripButton.Enabled = projectChanged;
                saveProjectToolStripMenuItem.Enabled = projectChanged;

            }
        }  
         
        // Holds the project file name
        string projectFileName = "";




#region Rotoscoping


        // Holds the roto masks --with frames
        List<RotoMask> rotoMasks = new List<RotoMask>();

#endregion

        //////////////////////////////////////////////////////////////////////////
        ///        STARTUP AND CLOSING  OF PROGRAM AND PROJECTS                 //
        ////////////////////////////////////////////////////////////////////////////
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
      
                        
            // attach handler to the calculation complete event of the calculation thread
            keyer.CalculationComplete += new Keyer.CalculationCompleteEventHandler(CalculationDoneHandler);

            // tell the keyer where the preview userControl is
            keyer.PreviewUserControl = previewUserControl;
           

            // tell the keyer where the keyer modules are
            keyer.KeyerColorDifference = keyerModuleColorDifference;
            // The keyer receives references to the same module controls that OpenProjectXml and
            // NewProject configure, so settings made on those controls reach the keyer without
            // being copied.
            keyer.KeyerDetail = keyerModuleDetail;
            keyer.KeyerHue = keyerModuleHue;
            keyer.KeyerShadow = keyerModuleShadow;
            keyer.KeyerHighLight = keyerModuleHighLight;

            // Attache the most recnelty projects to the menu
            mru = new MruStripMenu(recentProjectsToolStripMenuItem, new MruStripMenu.ClickedHandler(MruClickHandler), 8);

            // set the list view to double click activation for the rotoMasks
            this.rotoMasksListViewEx.DoubleClickActivation = true;

            // initialize the ui for individual roto masks
            UpdateRotoMaskProperties();
            // make rotoscoping non-visible

            rotoscopingToolStripMenuItem.Visible = false;
            // The roto toolbar is hidden together with its menu item, although roto masks are
            // still loaded from project files.
            rotoToolStrip.Visible = false;
           
        }
        
        // Opens the GalvaVik project XML file
        private bool OpenProjectXml(string fileName)
        {
            // Any exception during loading is caught below, where the progress bar is hidden, the
            // exception text is shown and false is returned. Controls already assigned before the
            // failure keep their new values.
            try
            {
                // parse file
                SimpleXml projectFile = new SimpleXml(fileName, "GalvaVik");


                // Unless the project flags invariant number formatting, numbers are parsed with
                // the current culture's format, for example a comma decimal separator.
                if (!projectFile.GetValue("Project/InvariantCultureNumberFormat", false))
                    projectFile.NumberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

                // main settings
                alphaChannelToolStripButton.Checked = projectFile.GetValue("Input/RenderAlpha", false);
                string tempVideoFileName = projectFile.GetValue("Input/VideoFileName", "");
                deinterlacingComboBox.SelectedIndex = projectFile.GetStringIndex("Input/DeinterlaceMethod", inputDeinterlaceStrings, 0);
                // If the frame rate cannot be read with the current culture, for example "29.97"
                // under a comma-decimal culture, the format is switched to invariant and the read
                // is retried. The invariant format then applies to every later value in this file.
                try
                {   inputFrameRateNumericUpDown.Value = projectFile.GetValue("Input/FrameRate", optionsForm.NumericDefaultFrameRate); }
                catch (Exception)
                {
                    projectFile.NumberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
                    inputFrameRateNumericUpDown.Value = projectFile.GetValue("Input/FrameRate", optionsForm.NumericDefaultFrameRate); 
                }
                
                // The playback timer interval is milliseconds per frame. For example, 25 fps gives
                // 40, and 29.97 gives 33 because the cast truncates 33.37.
                videoPlayTimer.Interval = (int)(1000 / inputFrameRateNumericUpDown.Value);
                // The stored frame server name is converted to its index in
                // inputFrameServerStrings and cast to the enum. A stored "None" together with a
                // video file name is promoted to Internal, so the video is still opened below.
                inputFrameServer = (InputFrameServer)projectFile.GetStringIndex("Input/FrameServer", inputFrameServerStrings, 0);
                if (inputFrameServer == InputFrameServer.NoVideo && tempVideoFileName != "")
                    inputFrameServer = InputFrameServer.Internal;
                // When no DPI is stored, 72 is used, the same value NewProject sets.
                inputDPINumberUserControl.Value = projectFile.GetValue("Input/DPI", 72M);
                // preview settings
                previewZoomFactorComboBox.SelectedIndex = projectFile.GetStringIndex("Preview/ZoomFactor", previewZoomFactorStrings, 2);


                // The pixel aspect defaults to index 0, "Square".
                previewPixelAspectComboBox.SelectedIndex = projectFile.GetStringIndex("Preview/PixelAspectRatio", previewPixelAspectStrings, 0);

                // The background defaults to index 2, "Checkers medium". The background video
                // settings read next are only stored here; the video is opened after
                // ClearProjectVideo further down.
                previewBackgroundComboBox.SelectedIndex = projectFile.GetStringIndex("Preview/Background", previewBackgroundStrings, 2);
                // The background file name is taken as stored; it is opened through the keyer
                // later in this method.
                backgroundVideoForm.FileName = projectFile.GetValue("Preview/BackgroundImage", "");
                backgroundVideoForm.UseAviSynth = projectFile.GetValue("Preview/BackgroundImageUseAviSynth", false);
                // The background deinterlace method uses the same name list as the input
                // deinterlacing.
                backgroundVideoForm.DeinterlaceAlgorithm = projectFile.GetStringIndex("Preview/BackgroundImageDeinterlaceMethod", inputDeinterlaceStrings, 0);

                // Each background color is stored as separate red, green and blue values. The
                // first color defaults to 128 per channel, a mid gray.
                int RedValue = projectFile.GetValue("Preview/BackgroundColor1/Red", 128);
                int GreenValue = projectFile.GetValue("Preview/BackgroundColor1/Green", 128);
                int BlueValue = projectFile.GetValue("Preview/BackgroundColor1/Blue", 128);

                // Color.FromArgb throws for a component outside 0 to 255, which ends the load
                // through the outer catch.
                previewColor1Panel.BackColor = Color.FromArgb(RedValue, GreenValue, BlueValue);
                // The panel shows the color, and the keyer receives the same value for rendering
                // the preview background.
                keyer.PreviewColor1 = previewColor1Panel.BackColor;

                // The second background color defaults to white, 255 per channel.
                RedValue = projectFile.GetValue("Preview/BackgroundColor2/Red", 255);
                GreenValue = projectFile.GetValue("Preview/BackgroundColor2/Green", 255);
                BlueValue = projectFile.GetValue("Preview/BackgroundColor2/Blue", 255);

                previewColor2Panel.BackColor = Color.FromArgb(RedValue, GreenValue, BlueValue);
                // As with the first color, the keyer receives the same value the panel displays.
                keyer.PreviewColor2 = previewColor2Panel.BackColor;

                // general settings
                string screenType = projectFile.GetValue("General/ScreenType", "Green");
                // The screen type is stored as a name. A name not listed here leaves the combo box
                // selection unchanged.
                switch (screenType)
                {
                    case "Green": screenTypeComboBox.SelectedIndex = (int)ScreenTypes.Green; break;
                    case "Blue": screenTypeComboBox.SelectedIndex = (int)ScreenTypes.Blue; break;
                    case "Red": screenTypeComboBox.SelectedIndex = (int)ScreenTypes.Red; break;
                    case "Black": screenTypeComboBox.SelectedIndex = (int)ScreenTypes.Black; break;
                    case "White": screenTypeComboBox.SelectedIndex = (int)ScreenTypes.White; break;
                }
                
                // The color type is looked up by name in colorTypeStrings, with index 0,
                // "Primary", as the default.
                colorTypeComboBox.SelectedIndex = projectFile.GetStringIndex("General/ColorType",colorTypeStrings, 0);
                // Difference keying is stored as a boolean and mapped to combo index 1 when
                // enabled and 0 when disabled.
                if (projectFile.GetValue("General/DifferenceKeyingEnabled",false))
                    diffKeyingComboBox.SelectedIndex = 1;
                else
                    diffKeyingComboBox.SelectedIndex = 0;
                // Maximum is set to the stored frame before Value so that the value can be
                // assigned before any video exists. OpenProjectVideo later raises the maximum to
                // the video's total frame count.
                diffEmptyFrameNumberUserControl.Maximum = projectFile.GetValue("General/FirstEmptyFrame", 1M);
                diffEmptyFrameNumberUserControl.Value = projectFile.GetValue("General/FirstEmptyFrame", 1M);
                diffFramesNumberUserControl.Value = projectFile.GetValue("General/NumberOfEmptyFrames", 1M);
                // The blur standard deviation for empty frames defaults to 0.
                diffBlurNumberUserControl.Value = projectFile.GetValue("General/EmptyFrameBlurStdDev", 0M);
                hueNumberUserControl.Value = projectFile.GetValue("General/ExactColorHue", 120M);
                // The exact screen color defaults to hue 120 with saturation and lightness 0.5,
                // the same values NewProject uses.
                saturationNumberUserControl.Value = projectFile.GetValue("General/ExactColorSaturation", 0.5M);
                lightnessNumberUserControl.Value = projectFile.GetValue("General/ExactColorLightness", 0.5M);

                // pre key
                preKeyChromaBlurNumberUserControl.Value = (decimal)projectFile.GetValue("PreKey/ChromaBlurStdDev", 0.2);
               

                // rotoscoping
                rotoscopingToolStripButton.Checked = projectFile.GetValue("Rotoscoping/Render", false);

                
                // The preview's current mask is detached before the list is replaced, so it never
                // refers to a mask from the previous project.
                previewUserControl.CurrentRotoMask = null;
                rotoMasks = new List<RotoMask>();
                rotoMasksListViewEx.Items.Clear();

                // hasKeyFrames is set once any mask loads keyframes with control points; it later
                // switches the roto toolbar into edit mode.
                bool hasKeyFrames = false;

                // The XPath is built under the document root, so masks are found only at
                // Root/Rotoscoping/RotoMask.
                XmlNodeList rotoMaskNodes = projectFile.XmlDocument.SelectNodes(projectFile.Root + "/Rotoscoping/RotoMask");
                foreach (XmlNode rotoMaskNode in rotoMaskNodes)
                {
                    // One RotoMask and one list view row are added per XML node, so a row's
                    // position matches its mask's index in rotoMasks. Columns are Index, Name,
                    // Mode, Type, Interpolation, blur and expansion.
                    rotoMasks.Add(new RotoMask());
                    ListViewItem lvi = new ListViewItem(projectFile.GetValueFromNode(rotoMaskNode, "Index", "0"));
                    lvi.SubItems.Add(projectFile.GetValueFromNode(rotoMaskNode, "Name", "Unnamed"));
                    lvi.SubItems.Add(projectFile.GetValueFromNode(rotoMaskNode, "Mode", "Disabled"));
                    lvi.SubItems.Add(projectFile.GetValueFromNode(rotoMaskNode, "Type", "Garbage"));
                    lvi.SubItems.Add(projectFile.GetValueFromNode(rotoMaskNode, "Interpolation", "Hold"));
                    // Blur is capped at 50 and expansion is clamped to the range -50 to 50. For
                    // example, a stored expansion of 80 is shown as 50 and -70 as -50.
                    decimal blurStdDev = projectFile.GetValueFromNodeSupressError(rotoMaskNode, "BlurStdDev", 0.0M);
                    if (blurStdDev > 50) blurStdDev = 50;
                    lvi.SubItems.Add(blurStdDev.ToString());
                    decimal expansion = projectFile.GetValueFromNodeSupressError(rotoMaskNode, "Expansion", 0.0M);
                    if (expansion > 50) expansion = 50;
                    if (expansion < -50) expansion = -50;
                    lvi.SubItems.Add(expansion.ToString());

                    // get the number of control points of the first frame
                    int controlPoints = 0;
                    // First pass: the point count is the highest RotoPoint Index plus one across
                    // all keyframes of this mask. For example, indices 0 to 3 in one keyframe and
                    // 0 to 5 in another give 6.
                    XmlNodeList listOfKeyFrames = rotoMaskNode.SelectNodes("KeyFrame");
                    foreach (XmlNode xmlKeyFrame in listOfKeyFrames)
                    {
                        XmlNodeList listOfRotoPoints = xmlKeyFrame.SelectNodes("RotoPoint");
                        foreach (XmlNode xmlRotoPoint in listOfRotoPoints)
                        {
                            int idx = projectFile.GetValueFromNode(xmlRotoPoint, "Index", 0);
                            if (idx + 1 > controlPoints)
                                controlPoints = idx + 1;
                        }
                    }


                    // The row is added even when the mask has no control points, which keeps rows
                    // and rotoMasks aligned.
                    rotoMasksListViewEx.Items.Add(lvi);

                    // A mask without any RotoPoint nodes keeps only what new RotoMask() creates.
                    if (controlPoints != 0)
                    {
                        
                        // Add the keyframes and rotopoints
                        listOfKeyFrames = rotoMaskNode.SelectNodes("KeyFrame");
                        foreach (XmlNode xmlKeyFrame in listOfKeyFrames)
                        {
                            // Frame and CurveClosed default to 0 and false when a keyframe node
                            // lacks them.
                            int frame = projectFile.GetValueFromNode(xmlKeyFrame, "Frame", 0);
                            bool curveClosed = projectFile.GetValueFromNode(xmlKeyFrame, "CurveClosed", false);

                            // frame 0 is already created by creating the first roto mask
                            // no need to create one for frame 0
                            if (frame > 0)
                                // add rotoframe
                                rotoMasks[rotoMasks.Count - 1].RotoFrames.Add(frame, new RotoFrame());
                            
                            // set the curve closed value
                            rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].CurveClosed = curveClosed;
                            // Records that at least one keyframe with control points was loaded.
                            if (controlPoints > 0)
                                hasKeyFrames = true;


                            // Every keyframe receives the full point count, so RotoPoints[idx]
                            // exists for every index found in the first pass. Points a keyframe
                            // does not list keep their defaults and are not set to Enabled here.
                            for (int i = 0; i < controlPoints; i++)
                                // add rotopoint
                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints.Add(new RotoPoint());
                            
                            // read the data from the xml and set into the rotopoint
                            XmlNodeList listOfRotoPoints = xmlKeyFrame.SelectNodes("RotoPoint");
                            foreach (XmlNode xmlRotoPoint in listOfRotoPoints)
                            {
                                // Each listed point gets its position and both bezier handle
                                // positions, with 0 as the default for each, and is marked
                                // Enabled.
                                int idx = projectFile.GetValueFromNode(xmlRotoPoint, "Index", 0);
                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].X = projectFile.GetValueFromNode(xmlRotoPoint, "X", 0);
                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].Y = projectFile.GetValueFromNode(xmlRotoPoint, "Y", 0);

                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].B1X = projectFile.GetValueFromNode(xmlRotoPoint, "B1X", 0);
                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].B1Y = projectFile.GetValueFromNode(xmlRotoPoint, "B1Y", 0);

                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].B2X = projectFile.GetValueFromNode(xmlRotoPoint, "B2X", 0);
                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].B2Y = projectFile.GetValueFromNode(xmlRotoPoint, "B2Y", 0);

                                rotoMasks[rotoMasks.Count - 1].RotoFrames[frame].RotoPoints[idx].Enabled = true;
                            }
                            
                        }
                    }
                }

                // After a load with masks, the first mask becomes current and its row the only
                // selected one; otherwise the selection and current mask are cleared.
                if (rotoMasks != null && rotoMasks.Count > 0)
                {
                    previewUserControl.CurrentRotoMask = rotoMasks[0];
                    rotoMasksListViewEx.SelectedItems.Clear();
                    rotoMasksListViewEx.Items[0].Selected = true;
                }
                else
                {
                    rotoMasksListViewEx.SelectedItems.Clear();
                    previewUserControl.CurrentRotoMask = null;
                }

                // When keyframes were loaded, the edit tool is selected and the other two tools
                // are unchecked.
                if (hasKeyFrames)
                {
                    editRotoToolStripButton.CheckState = CheckState.Checked;
                    drawRotoToolStripButton.CheckState = CheckState.Unchecked;
                    moveRotoToolStripButton.CheckState = CheckState.Unchecked;

                    // The tab selection handler is re-run for the current tab so that it reacts to
                    // the new tool state.
                    MainTabControlSelected(this, new TabControlEventArgs(
                        mainTabControl.SelectedTab, mainTabControl.SelectedIndex,
                        TabControlAction.Selected));
                }

                // Refreshes the roto mask property UI from the rebuilt list and selection.
                UpdateRotoMaskProperties();

               

                
                // matte settings

                // colordifference 
                keyerModuleColorDifference.ReadXML(projectFile, "ColorDifferenceMatte");
                // Each keyer module reads its own section of the project file, and its toolbar
                // button mirrors the module's KeyerEnabled flag.
                colDiffMatteToolStripButton.Checked = keyerModuleColorDifference.KeyerEnabled;

                // detail 
                keyerModuleDetail.ReadXML(projectFile, "DetailMatte");
                // The detail module is read the same way, from the "DetailMatte" section.
                detailMatteToolStripButton.Checked = keyerModuleDetail.KeyerEnabled;

                // hue matte
                keyerModuleHue.ReadXML(projectFile, "HueMatte");
                // The hue module reads from "HueMatte".
                hueMatteToolStripButton.Checked = keyerModuleHue.KeyerEnabled;

                // shadow
                keyerModuleShadow.ReadXML(projectFile, "ShadowMatte");
                // The shadow module reads from "ShadowMatte".
                shadowMatteToolStripButton.Checked = keyerModuleShadow.KeyerEnabled;

                // highlight
                keyerModuleHighLight.ReadXML(projectFile, "HighlightMatte");
                // The highlight module reads from "HighlightMatte".
                highLightMatteToolStripButton.Checked = keyerModuleHighLight.KeyerEnabled;


                // spill suppression
                spillSuppressionToolStripButton.Checked = projectFile.GetValue("SpillSuppression/Render", false);
                // The spill algorithm is looked up by name, defaulting to index 0, and the spill
                // level defaults to 100.
                spillSuppressionTypeComboBox.SelectedIndex = projectFile.GetStringIndex("SpillSuppression/Algorithm", spillAlgoStrings, 0);
                spillSuppressionLevelNumberUserControl.Value = projectFile.GetValue("SpillSuppression/Level", 100M);

                // output settings
                outputChannelsComboBox.SelectedIndex = projectFile.GetStringIndex("Output/ImageChannels", outputImageChannelsStrings, 0);
                // The output channels and output type are both stored as names and default to the
                // first entry of their lists.
                outputTypeComboBox.SelectedIndex = projectFile.GetStringIndex("Output/Type", outputTypeStrings, 0);

                // As with the empty-frame control, Maximum is raised to the stored value first so
                // it can be assigned; both are reconciled with the video length below.
                decimal newFromFrame = projectFile.GetValue("Output/RenderFromFrame", 1M);
                outputFromFrameNumberUserControl.Maximum = newFromFrame;
                outputFromFrameNumberUserControl.Value = newFromFrame;

                // A stored value of -1, which is also the default, means no end frame was chosen.
                // maxToFrame and toFrame stay at 1 when no video loads.
                decimal newToFrame = projectFile.GetValue("Output/RenderToFrame", -1M);
                decimal maxToFrame = 1;
                decimal toFrame = 1;

                // 8 x 8 is the placeholder size. OpenProjectVideo replaces it with the video's
                // dimensions.
                outputWidthNumberUserControl.Value = projectFile.GetValue("Output/Width", 8M);
                outputHeightNumberUserControl.Value = projectFile.GetValue("Output/Height", 8M);


                // open background
                ClearProjectVideo();

                // ClearProjectVideo has released the previous project video; the background video
                // is then opened with the settings read above, and the project video follows.
                keyer.OpenBackgroundVideo(backgroundVideoForm.FileName, backgroundVideoForm.UseAviSynth, backgroundVideoForm.DeinterlaceAlgorithm, optionsForm.FreeImageJpg); 
                
                // open video        
                if (tempVideoFileName != "")
                    OpenProjectVideo(tempVideoFileName, inputFrameServer == InputFrameServer.AviSynth, false);

                // set some user contorls that depend on the frames in the video
                if (keyer.Frames.VideoLoaded)
                {
                    // For example, a 250-frame video with a stored end frame of -1 gives 250 as
                    // the end frame, while a stored 120 keeps 120.
                    maxToFrame = keyer.Frames.TotalFrames;

                    // if toframe is not set, set the default --last frame
                    if (newToFrame == -1)
                        toFrame = keyer.Frames.TotalFrames;
                    else
                        toFrame = newToFrame;
                }

                // set the new values for from frame and to frame --when the video has been loaded!
                outputFromFrameNumberUserControl.Maximum = maxToFrame;

                // A start frame beyond the video length is reset to 1. For example, a stored 300
                // with a 250-frame video becomes 1.
                if (outputFromFrameNumberUserControl.Value > maxToFrame)
                    outputFromFrameNumberUserControl.Value = 1;

                // The end frame maximum is set before its value, so the chosen end frame fits the
                // loaded length.
                outputToFrameNumberUserControl.Maximum = maxToFrame;
                outputToFrameNumberUserControl.Value = toFrame;
                
                // The project is added to the recent list only after every step above succeeded.
                mru.AddFile(fileName);

                return true;
            }
            catch (Exception ex)
            {
                // hide progress bar
                calculationToolStripProgressBar.Visible = false;
                // The message shows the full exception text, and returning false tells the caller
                // the project did not open.
                MessageBox.Show("The following exception was thrown:" + ex, "An error occured while opening project!");
                return false;
            }
        }

        // Opens a video
        private void OpenProjectVideo(string fileName, bool useAviSynth, bool newVideo)
        {
            // check if the file exists -sometimes the project is copied to different drive
            // this should then still work
            if (!File.Exists(fileName))
            {
                // create the name from the project file name path + the video file name
                fileName = Path.GetDirectoryName(projectFileName) + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
            }
            else
            { fileName = Path.GetFullPath(fileName); }

            
            // open the actual video and place it in the preview window
            if (keyer.OpenVideo(fileName, useAviSynth, optionsForm.FreeImageJpg))
            {
                // process winforms messages
                Application.DoEvents();

                // initialize the keyer
                keyer.Initialize();

                // pause thread
                keyer.CalculationThreadSuspended = true;

                // set frame numbers
                frameNumberTrackBar.Maximum = keyer.Frames.TotalFrames;
                // The track bar is 1-based: it runs from 1 to TotalFrames and starts at the first
                // frame.
                frameNumberTrackBar.Value = 1; 

                // The frame server's detected screen color replaces the selection only for a newly
                // chosen video with the auto option on, and it is used directly as the combo
                // index.
                if (newVideo && optionsForm.AutoScreenColor)
                {
                    screenTypeComboBox.SelectedIndex = keyer.Frames.ScreenColor;
                }


                // Combo indices follow generalScreenTypeStrings: Green, Blue, Red, Black, White.
                // Any other index leaves keyer.Screen unchanged.
                switch (screenTypeComboBox.SelectedIndex)
                {
                    case 0: keyer.Screen = ScreenTypes.Green; break;
                    case 1: keyer.Screen = ScreenTypes.Blue; break;
                    case 2: keyer.Screen = ScreenTypes.Red; break;
                    case 3: keyer.Screen = ScreenTypes.Black; break;
                    case 4: keyer.Screen = ScreenTypes.White; break;
                }

                // The combo indices for deinterlacing and the chroma blur value are passed to the
                // keyer unchanged.
                keyer.DeinterlaceAlgorithm = deinterlacingComboBox.SelectedIndex;
                keyer.ChromaBlurAmount = (float)preKeyChromaBlurNumberUserControl.Value;
                
                
                // update the frame rate in the ui

                decimal frameRate = (decimal)(long)(1000 * keyer.Frames.FrameRate) / 1000;
                // frameRate is truncated to three decimals: 29.97002997 gives 29970.03, cut to
                // 29970, giving 29.97. It replaces the UI rate only for a new video and only when
                // it is above 0 and below 100.
                if (newVideo && frameRate < 100 && frameRate > 0)
                {
                    inputFrameRateNumericUpDown.Value = frameRate;
                    // The timer interval is recomputed from the updated rate in the same way
                    // OpenProjectXml does.
                    videoPlayTimer.Interval = (int)(1000 / inputFrameRateNumericUpDown.Value);

                }

                // The keyer takes the rotoscoping state from the toolbar button.
                keyer.RotoscopingEnabled = rotoscopingToolStripButton.Checked;

                // spill suppression
                keyer.SpillSuppressionLevel = (float)spillSuppressionLevelNumberUserControl.Value;
                // The spill suppression on/off state and algorithm index come from the controls
                // loaded earlier.
                keyer.RenderSpillSuppression = spillSuppressionToolStripButton.Checked;
                keyer.SpillSuppressionType = spillSuppressionTypeComboBox.SelectedIndex;


                // output
                keyer.OutputChannels = outputChannelsComboBox.SelectedIndex;
                // The output settings passed here are UI indices, not file formats.
                keyer.OutputTypeGUIIndex = outputTypeComboBox.SelectedIndex;
                

                // The highest frame the user can preview, 
                outputFromFrameNumberUserControl.Maximum = keyer.Frames.TotalFrames;
                // The start, end and empty-frame controls are all capped at the video's frame
                // count.
                outputToFrameNumberUserControl.Maximum = keyer.Frames.TotalFrames;
                diffEmptyFrameNumberUserControl.Maximum = keyer.Frames.TotalFrames;


                // if the video is new
                if (newVideo)
                {
                    //render from set to the first frame
                    outputFromFrameNumberUserControl.Value = 1;

                    // render to is st to totalFrame
                    outputToFrameNumberUserControl.Value = keyer.Frames.TotalFrames;

                }
                       
                // These flags make the keyer render the background and recompute the empty frames
                // used by difference keying on its next pass.
                keyer.RenderBackground = true;
                keyer.ReCalculateEmptyFrames = true;
                
                // resume thread
                keyer.CalculationThreadSuspended = false;

                // The roto mask property UI is refreshed against the newly opened video.
                UpdateRotoMaskProperties();
                
                // show frame (this will also updated the preview window) 
                keyer.ShowFrame(1);
                // Frame 1 is shown and the calculation is waited on before the steps below read
                // the frame dimensions and refresh the preview.
                keyer.WaitForCalculationThreadToFinish();


                // Auto aspect runs only for a newly chosen video. It starts from Square, then
                // matches known sizes: 720x576 gives PAL DV and 25 fps, 720x480 gives NTSC DV and
                // 29.970 fps, and 1440x1080 gives HDV 1080 with the default frame rate.
                if (newVideo && optionsForm.AutoAspect)
                {
                    previewPixelAspectComboBox.SelectedIndex = 0;
                    int width = keyer.Frames.Width;
                    int height = keyer.Frames.Height;
                    decimal guessedFrameRate = inputFrameRateNumericUpDown.Value;

                    // The three size checks are independent ifs; a frame matches at most one of
                    // them.
                    if (width == 720 && height == 576)
                    {
                        previewPixelAspectComboBox.SelectedIndex = 1;
                        guessedFrameRate = 25;
                    }
                    if (width == 720 && height == 480)
                    {
                        previewPixelAspectComboBox.SelectedIndex = 3;
                        guessedFrameRate = 29.970M;
                    }
                    if (width == 1440 && height == 1080)
                    {
                        previewPixelAspectComboBox.SelectedIndex = 5;
                        guessedFrameRate = optionsForm.NumericDefaultFrameRate;
                    }

                    // if opening an image sequence
                    if (keyer.Frames is FrameServerImageSequence)
                    {
                        // The guessed rate is applied only for image sequences; for other sources
                        // the rate taken from the video above is kept.
                        inputFrameRateNumericUpDown.Value = guessedFrameRate;
                        videoPlayTimer.Interval = (int)(1000 / inputFrameRateNumericUpDown.Value);
                    }
                }
                   
                // if there is a new video, or the output width and height is still on the initialized value set
                // width and height to the default video width
                // BUT if the user has a specific width and height in mind that only nags.
                // Input width and height is not saved in the project ! --so unless the user used
                // non default dimensions, it is the default dimensions of the video.
                if (newVideo || (outputWidthNumberUserControl.Value == 8 && outputHeightNumberUserControl.Value == 8))
                {
                    // Replaces the output size for a new video, or when it still holds the 8 x 8
                    // placeholder from NewProject or a project without stored dimensions.
                    outputWidthNumberUserControl.Value = keyer.Frames.Width;
                    outputHeightNumberUserControl.Value = keyer.Frames.Height;
                }

                // Clears the preview selection, redraws it with the new frame and centers the
                // zoom.
                previewUserControl.ClearSelected();
                UpdatePreviewControl();
                previewUserControl.ZoomCenter();

                // Saving an image sequence becomes possible once a video is open.
                saveImageSequenceToolStripMenuItem.Enabled = true;
                
                // now update the project
                ProjectChanged = true;

                // remember video name
                videoFileNameLabel.Text = fileName;

                // remember frame server
                if (useAviSynth)
                    inputFrameServer = InputFrameServer.AviSynth;
                else
                    inputFrameServer = InputFrameServer.Internal;

                // The frame server label is refreshed from the field just updated.
                UpdateInputFrameServerText();
                
                // update the DPI if new video
                if (newVideo)
                    inputDPINumberUserControl.Value = (decimal)keyer.Frames.ImageBitmap.HorizontalResolution;

            }
            else
            {
                // If the keyer cannot open the video, all project video state is cleared.
                ClearProjectVideo();
            }
   
            
            
        }

        // create a new project
        private void NewProject()
        {
            // Any running calculation finishes first, and the thread stays suspended while
            // defaults are applied until it is resumed near the end of this method.
            keyer.WaitForCalculationThreadToFinish();

            keyer.CalculationThreadSuspended = true;


            // Zoom index 5 is "100%"; this differs from the default of 2 that OpenProjectXml uses
            // when no zoom is stored.
            previewZoomFactorComboBox.SelectedIndex = 5;
            previewPixelAspectComboBox.SelectedIndex = 0;
            // The preview background starts on the medium checkerboard.
            previewBackgroundComboBox.SelectedIndex = (int)PreviewBackgrounds.CheckerMedium;

            // Each background color is set on both its panel and the keyer, as OpenProjectXml
            // does.
            previewColor1Panel.BackColor = Color.Gray;
            keyer.PreviewColor1 = Color.Gray;

            previewColor2Panel.BackColor = Color.White;
            keyer.PreviewColor2 = Color.White;

            // The background video settings are emptied here, and the keyer's background frame
            // server is cleared further down.
            backgroundVideoForm.FileName = string.Empty;
            backgroundVideoForm.UseAviSynth = false;
            backgroundVideoForm.DeinterlaceAlgorithm = 0;


            // The preview starts on the final result, without the alpha channel view.
            finalResultToolStripMenuItem.Checked = true;
            alphaChannelToolStripButton.Checked = false;

            // The screen type resets to green.
            screenTypeComboBox.SelectedIndex = (int)ScreenTypes.Green;

            colorTypeComboBox.SelectedIndex = 0;
            // The exact color defaults match those OpenProjectXml uses when values are missing.
            hueNumberUserControl.Value = 120;
            lightnessNumberUserControl.Value = 0.5M;
            saturationNumberUserControl.Value = 0.5M;

            // Difference keying starts disabled, using three empty frames from frame 1 with no
            // blur.
            diffKeyingComboBox.SelectedIndex = 0;
            diffEmptyFrameNumberUserControl.Value = 1;
            diffFramesNumberUserControl.Value = 3;
            diffBlurNumberUserControl.Value = 0;

            // Deinterlacing starts off, with chroma blur at 0.2.
            deinterlacingComboBox.SelectedIndex = 0;
            preKeyChromaBlurNumberUserControl.Value = 0.2M;

            inputFrameRateNumericUpDown.Value = optionsForm.NumericDefaultFrameRate;
            // The frame rate resets to the options default, and the timer interval is derived from
            // it.
            videoPlayTimer.Interval = (int)(1000 / inputFrameRateNumericUpDown.Value);

            // Rotoscoping is disabled in the keyer and in the toolbar.
            keyer.RotoscopingEnabled = false;
            rotoscopingToolStripButton.Checked = false;


            // Each keyer module is reset and its toolbar button unchecked.
            keyerModuleColorDifference.SetDefaults();
            colDiffMatteToolStripButton.Checked = false;

            keyerModuleDetail.SetDefaults();
            detailMatteToolStripButton.Checked = false;

            keyerModuleHue.SetDefaults();
            hueMatteToolStripButton.Checked = false;

            keyerModuleShadow.SetDefaults();
            shadowMatteToolStripButton.Checked = false;

            keyerModuleHighLight.SetDefaults();
            highLightMatteToolStripButton.Checked = false;

            // Spill suppression starts off, at level 100 with the first algorithm.
            spillSuppressionToolStripButton.Checked = false;
            spillSuppressionLevelNumberUserControl.Value = 100;
            spillSuppressionTypeComboBox.SelectedIndex = 0;

            // RGB + Alpha
            outputChannelsComboBox.SelectedIndex = 0;
            // The output type starts as AVISingle.
            outputTypeComboBox.SelectedIndex = (int)OutputTypes.AVISingle;

            // The frame range collapses to 1..1 until a video supplies TotalFrames.
            outputFromFrameNumberUserControl.Value = 1;
            outputFromFrameNumberUserControl.Maximum = 1;
            outputToFrameNumberUserControl.Value = 1;
            outputToFrameNumberUserControl.Maximum = 1;
            // The 8 x 8 placeholder lets OpenProjectVideo tell that no output size has been chosen
            // yet.
            outputWidthNumberUserControl.Value = 8;
            outputHeightNumberUserControl.Value = 8;
            
            // The keyer is told to render the background again.
            keyer.RenderBackground = true;

            // Calls the preview mode click handler directly so the final result mode is applied as
            // if the menu item had been clicked.
            PreviewModeToolStripMenuItemClick(finalResultToolStripMenuItem, new EventArgs());

            // The current mask is detached before the list is replaced, and the property UI is
            // refreshed before the rows are cleared.
            previewUserControl.CurrentRotoMask = null;
            rotoMasks = new List<RotoMask>();
            UpdateRotoMaskProperties();
            rotoMasksListViewEx.Items.Clear();


            // ClearProjectVideo restores the suspension state it found, so the keyer stays
            // suspended here until it is resumed below.
            ClearProjectVideo();
            
            // With no video and no background source, the project is back to its empty state.
            inputFrameServer = InputFrameServer.NoVideo;
            keyer.ClearBackgroundFrameServer();
            
            // DPI resets to 72.
            inputDPINumberUserControl.Value = 72;

            keyer.CalculationThreadSuspended = false;

            // A fresh project counts as unchanged, so OkToDiscardProject will not prompt until the
            // user edits something.
            projectSaved = false;
            ProjectChanged = false;

            // The title and the frame server label are refreshed last, after the flags above.
            UpdateFormHeader();
            UpdateInputFrameServerText();
            
        }

        // clears everything related to a project video
        private void ClearProjectVideo()
        {
            // The previous suspension state is remembered and restored at the end, so a caller
            // that had already suspended the thread, such as NewProject, keeps it suspended.
            bool wasSuspended = keyer.CalculationThreadSuspended;
            keyer.CalculationThreadSuspended = true;
            // clear the frame server
            keyer.ClearFrameServer();

            // clear preview user control
            previewUserControl.PreviewBitmap = null;
            // Forces the emptied preview to repaint immediately.
            previewUserControl.Update();

            // set frame numbers
            frameNumberTrackBar.Maximum = 1;
            // The track bar collapses to the single position 1.
            frameNumberTrackBar.Value = 1;

            // hide the calculation progress bar
            calculationToolStripProgressBar.Visible = false;
            // The status bar fields for frame number, dimensions and keyframe are cleared or
            // disabled.
            frameNumberToolStripStatusLabel.Text = "";
            dimensionsToolStripStatusLabel.Text = "";
            keyFrameToolStripStatusLabel.Enabled = false;

            // clear statusbar text
            videoFileNameLabel.Text = "";

            // Restores exactly the state read at the start rather than resuming unconditionally.
            keyer.CalculationThreadSuspended = wasSuspended;

        }
        
        // diaply save box if needed and return if no cancel button in box is pressed
        private bool OkToDiscardProject()
        {
            // An unchanged project can always be discarded without asking.
            if (!ProjectChanged)
                return true;
            
            // Project Changed. Ask the user if changes have to be saved
            DialogResult result = System.Windows.Forms.MessageBox.Show("Save project?", "There are unsaved changes?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            // Cancel keeps the current project.
            if (result == DialogResult.Cancel)
                return false;
            
            // After Yes, a ProjectChanged flag that is still true after SaveProject is taken as an
            // unsuccessful save, so the project is not discarded.
            if (result == DialogResult.Yes)
            {
                SaveProject();
                if (ProjectChanged)
                    return false;
            }
            
            // Reached after No, or after a save that cleared ProjectChanged.
            return true;
        }
        #endregion // SAVE / READ SETTINGS

    }
}
