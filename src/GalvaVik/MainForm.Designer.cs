namespace GalvaVik
{
	partial class MainForm
	{
		#region Windows Forms Designer generated code

		/// <summary>
		/// Creates the controls of the main window. The fields are declared in MainForm.cs and
		/// Dispose is in MainForm.EditMenuAndRotoMasks.cs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveProjectAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.openImageSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importVideoUsingAviSynthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveImageSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.recentProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setOutputRangeStartToCurrentFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setOutputRangeEndToCurrentFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loopOutputRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.resetOutputSizeToVideoSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.emptyFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setEmptyFrameToCurrentFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setLastEmptyFrameToCurrentFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.finalResultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.matteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.resetPreviewToCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rotoscopingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addMaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteMaskToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.addKeyframeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteKeyframeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.goToNextKeyframeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.goToPreviousKeyframeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tutorialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.onlineDocumentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.visitDordaNexWebSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.newProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.openProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveProjectToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.importVideoToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.importAviSynthVideoToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.renderToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.colDiffMatteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.detailMatteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.hueMatteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.shadowMatteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.highLightMatteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.spillSuppressionToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.rotoscopingToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.alphaChannelToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.mainTabControl = new System.Windows.Forms.TabControl();
			this.inputTabPage = new System.Windows.Forms.TabPage();
			this.videoFileGroupBox = new System.Windows.Forms.GroupBox();
			this.videoFileNameLabel = new System.Windows.Forms.Label();
			this.inputInterfaceGroupBox = new System.Windows.Forms.GroupBox();
			this.inputFrameServerTextBox = new System.Windows.Forms.TextBox();
			this.deinterlacingGroupBox = new System.Windows.Forms.GroupBox();
			this.deinterlacingComboBox = new System.Windows.Forms.ComboBox();
			this.frameRateGroupBox = new System.Windows.Forms.GroupBox();
			this.inputFrameRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.frameRateContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.filmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ntscToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.palToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fromVideoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.videoPropertiesGroupBox = new System.Windows.Forms.GroupBox();
			this.inputDPINumberUserControl = new GalvaVik.NumberUserControl();
			this.previewTabPage = new System.Windows.Forms.TabPage();
			this.pixelAspectGroupBox = new System.Windows.Forms.GroupBox();
			this.previewPixelAspectComboBox = new System.Windows.Forms.ComboBox();
			this.backgroundImageGroupBox = new System.Windows.Forms.GroupBox();
			this.previewBackgroundComboBox = new System.Windows.Forms.ComboBox();
			this.loadBackgroundButton = new System.Windows.Forms.Button();
			this.previewColorsGroupBox = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.previewColor1Panel = new System.Windows.Forms.Panel();
			this.backgroundColorLabel = new System.Windows.Forms.Label();
			this.previewColor2Panel = new System.Windows.Forms.Panel();
			this.generalTabPage = new System.Windows.Forms.TabPage();
			this.screenPrimaryColorGroupBox = new System.Windows.Forms.GroupBox();
			this.screenTypeComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.colorTypeComboBox = new System.Windows.Forms.ComboBox();
			this.screenExactColorGroupBox = new System.Windows.Forms.GroupBox();
			this.hueNumberUserControl = new GalvaVik.NumberUserControl();
			this.saturationNumberUserControl = new GalvaVik.NumberUserControl();
			this.lightnessNumberUserControl = new GalvaVik.NumberUserControl();
			this.exactColorPanel = new System.Windows.Forms.Panel();
			this.pickColorButton = new System.Windows.Forms.Button();
			this.DifferenceKeyingGroupBox = new System.Windows.Forms.GroupBox();
			this.diffKeyingComboBox = new System.Windows.Forms.ComboBox();
			this.diffEmptyFrameNumberUserControl = new GalvaVik.NumberUserControl();
			this.diffFramesNumberUserControl = new GalvaVik.NumberUserControl();
			this.diffBlurNumberUserControl = new GalvaVik.NumberUserControl();
			this.preKeyTabPage = new System.Windows.Forms.TabPage();
			this.chromaBlurGroupBox = new System.Windows.Forms.GroupBox();
			this.preKeyChromaBlurNumberUserControl = new GalvaVik.NumberUserControl();
			this.colDiffMatteTabPage = new System.Windows.Forms.TabPage();
			this.keyerModuleColorDifference = new GalvaVik.KeyerModuleColorDifference();
			this.detailMatteTabPage = new System.Windows.Forms.TabPage();
			this.keyerModuleDetail = new GalvaVik.KeyerModuleDetail();
			this.hueMatteTabPage = new System.Windows.Forms.TabPage();
			this.keyerModuleHue = new GalvaVik.KeyerModuleHue();
			this.shadowMatteTabPage = new System.Windows.Forms.TabPage();
			this.keyerModuleShadow = new GalvaVik.KeyerModuleShadow();
			this.highlightMatteTabPage = new System.Windows.Forms.TabPage();
			this.keyerModuleHighLight = new GalvaVik.KeyerModuleHighLight();
			this.spillSuppressionTabPage = new System.Windows.Forms.TabPage();
			this.spillSuppressionTypeGroupBox = new System.Windows.Forms.GroupBox();
			this.spillSuppressionTypeComboBox = new System.Windows.Forms.ComboBox();
			this.spillSuppressionLevelGroupBox = new System.Windows.Forms.GroupBox();
			this.spillSuppressionLevelNumberUserControl = new GalvaVik.NumberUserControl();
			this.rotoTabPage = new System.Windows.Forms.TabPage();
			this.rotoToolStrip = new System.Windows.Forms.ToolStrip();
			this.drawRotoToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.editRotoToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.moveRotoToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.rotoMasksListViewEx = new ListViewEx.ListViewEx();
			this.numberColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.modeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.typeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.interpolationColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.blurColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.expansionColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.rotoNameTextBox = new System.Windows.Forms.TextBox();
			this.rotoModeComboBox = new System.Windows.Forms.ComboBox();
			this.rotoTypeComboBox = new System.Windows.Forms.ComboBox();
			this.rotoInterpolationComboBox = new System.Windows.Forms.ComboBox();
			this.rotoBlurNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.rotoExpansionNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.rotoMasksListViewEXMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.deleteMaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveMaskUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveMaskDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.outputTabPage = new System.Windows.Forms.TabPage();
			this.outputChannelsGroupBox = new System.Windows.Forms.GroupBox();
			this.outputChannelsComboBox = new System.Windows.Forms.ComboBox();
			this.typeGroupBox = new System.Windows.Forms.GroupBox();
			this.outputTypeComboBox = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.outputFromFrameNumberUserControl = new GalvaVik.NumberUserControl();
			this.outputToFrameNumberUserControl = new GalvaVik.NumberUserControl();
			this.outputSizeGroupBox = new System.Windows.Forms.GroupBox();
			this.outputWidthNumberUserControl = new GalvaVik.NumberUserControl();
			this.outputHeightNumberUserControl = new GalvaVik.NumberUserControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.previewUserControl = new GalvaVik.PreviewUserControl();
			this.frameNumberTrackBar = new System.Windows.Forms.TrackBar();
			this.frameNumberLabel = new System.Windows.Forms.Label();
			this.playButton = new System.Windows.Forms.Button();
			this.previewZoomFactorComboBox = new System.Windows.Forms.ComboBox();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.calculationToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.frameNumberToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.dimensionsToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.keyFrameToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.previewModeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.openProjectDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveProjectDialog = new System.Windows.Forms.SaveFileDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.aviSynthOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.videoPlayTimer = new System.Windows.Forms.Timer(this.components);
			this.mainMenuStrip.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.mainTabControl.SuspendLayout();
			this.inputTabPage.SuspendLayout();
			this.videoFileGroupBox.SuspendLayout();
			this.inputInterfaceGroupBox.SuspendLayout();
			this.deinterlacingGroupBox.SuspendLayout();
			this.frameRateGroupBox.SuspendLayout();
			this.frameRateContextMenuStrip.SuspendLayout();
			this.videoPropertiesGroupBox.SuspendLayout();
			this.previewTabPage.SuspendLayout();
			this.pixelAspectGroupBox.SuspendLayout();
			this.backgroundImageGroupBox.SuspendLayout();
			this.previewColorsGroupBox.SuspendLayout();
			this.generalTabPage.SuspendLayout();
			this.screenPrimaryColorGroupBox.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.screenExactColorGroupBox.SuspendLayout();
			this.DifferenceKeyingGroupBox.SuspendLayout();
			this.preKeyTabPage.SuspendLayout();
			this.chromaBlurGroupBox.SuspendLayout();
			this.colDiffMatteTabPage.SuspendLayout();
			this.detailMatteTabPage.SuspendLayout();
			this.hueMatteTabPage.SuspendLayout();
			this.shadowMatteTabPage.SuspendLayout();
			this.highlightMatteTabPage.SuspendLayout();
			this.spillSuppressionTabPage.SuspendLayout();
			this.spillSuppressionTypeGroupBox.SuspendLayout();
			this.spillSuppressionLevelGroupBox.SuspendLayout();
			this.rotoTabPage.SuspendLayout();
			this.rotoToolStrip.SuspendLayout();
			this.rotoMasksListViewEXMenuStrip.SuspendLayout();
			this.outputTabPage.SuspendLayout();
			this.outputChannelsGroupBox.SuspendLayout();
			this.typeGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.outputSizeGroupBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.statusStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputFrameRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rotoBlurNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rotoExpansionNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.frameNumberTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenuStrip
			// 
			this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.editToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.toolsToolStripMenuItem,
				this.helpToolStripMenuItem});
			this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainMenuStrip.Name = "mainMenuStrip";
			this.mainMenuStrip.Size = new System.Drawing.Size(1000, 24);
			this.mainMenuStrip.TabIndex = 0;
			this.mainMenuStrip.Text = "mainMenuStrip";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.newProjectToolStripMenuItem,
				this.openProjectToolStripMenuItem,
				this.saveProjectToolStripMenuItem,
				this.saveProjectAsToolStripMenuItem,
				this.toolStripSeparator1,
				this.openImageSequenceToolStripMenuItem,
				this.importVideoUsingAviSynthToolStripMenuItem,
				this.saveImageSequenceToolStripMenuItem,
				this.toolStripSeparator2,
				this.recentProjectsToolStripMenuItem,
				this.toolStripSeparator12,
				this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 22);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// newProjectToolStripMenuItem
			// 
			this.newProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
			this.newProjectToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.newProjectToolStripMenuItem.Text = "&New";
			this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.NewProjectToolStripMenuItemClick);
			// 
			// openProjectToolStripMenuItem
			// 
			this.openProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.openProjectToolStripMenuItem.Name = "openProjectToolStripMenuItem";
			this.openProjectToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.openProjectToolStripMenuItem.Text = "&Open...";
			this.openProjectToolStripMenuItem.Click += new System.EventHandler(this.OpenProjectToolStripMenuItemClick);
			// 
			// saveProjectToolStripMenuItem
			// 
			this.saveProjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveProjectToolStripMenuItem.Name = "saveProjectToolStripMenuItem";
			this.saveProjectToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.saveProjectToolStripMenuItem.Text = "&Save";
			this.saveProjectToolStripMenuItem.Click += new System.EventHandler(this.SaveProjectToolStripMenuItemClick);
			// 
			// saveProjectAsToolStripMenuItem
			// 
			this.saveProjectAsToolStripMenuItem.Name = "saveProjectAsToolStripMenuItem";
			this.saveProjectAsToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.saveProjectAsToolStripMenuItem.Text = "Save &as...";
			this.saveProjectAsToolStripMenuItem.Click += new System.EventHandler(this.SaveProjectAsToolStripMenuItemClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(237, 6);
			// 
			// openImageSequenceToolStripMenuItem
			// 
			this.openImageSequenceToolStripMenuItem.Name = "openImageSequenceToolStripMenuItem";
			this.openImageSequenceToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.openImageSequenceToolStripMenuItem.Text = "Open &image sequence / video...";
			this.openImageSequenceToolStripMenuItem.Click += new System.EventHandler(this.OpenImageSequenceToolStripMenuItemClick);
			// 
			// importVideoUsingAviSynthToolStripMenuItem
			// 
			this.importVideoUsingAviSynthToolStripMenuItem.Name = "importVideoUsingAviSynthToolStripMenuItem";
			this.importVideoUsingAviSynthToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.importVideoUsingAviSynthToolStripMenuItem.Text = "Import video using Avi&Synth...";
			this.importVideoUsingAviSynthToolStripMenuItem.Click += new System.EventHandler(this.ImportVideoUsingAviSynthToolStripMenuItemClick);
			// 
			// saveImageSequenceToolStripMenuItem
			// 
			this.saveImageSequenceToolStripMenuItem.Enabled = false;
			this.saveImageSequenceToolStripMenuItem.Name = "saveImageSequenceToolStripMenuItem";
			this.saveImageSequenceToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.saveImageSequenceToolStripMenuItem.Text = "Save image se&quence...";
			this.saveImageSequenceToolStripMenuItem.Click += new System.EventHandler(this.RenderToolStripButtonClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(237, 6);
			// 
			// recentProjectsToolStripMenuItem
			// 
			this.recentProjectsToolStripMenuItem.Name = "recentProjectsToolStripMenuItem";
			this.recentProjectsToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.recentProjectsToolStripMenuItem.Text = "&Recent projects";
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(237, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItemClick);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.setOutputRangeStartToCurrentFrameToolStripMenuItem,
				this.setOutputRangeEndToCurrentFrameToolStripMenuItem,
				this.loopOutputRangeToolStripMenuItem,
				this.toolStripSeparator9,
				this.resetOutputSizeToVideoSizeToolStripMenuItem,
				this.toolStripSeparator10,
				this.emptyFrameToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 22);
			this.editToolStripMenuItem.Text = "&Edit";
			// 
			// setOutputRangeStartToCurrentFrameToolStripMenuItem
			// 
			this.setOutputRangeStartToCurrentFrameToolStripMenuItem.Name = "setOutputRangeStartToCurrentFrameToolStripMenuItem";
			this.setOutputRangeStartToCurrentFrameToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
			this.setOutputRangeStartToCurrentFrameToolStripMenuItem.Text = "Set output range &start to current frame";
			this.setOutputRangeStartToCurrentFrameToolStripMenuItem.Click += new System.EventHandler(this.SetStartToCurrentFrameToolStripMenuItemClick);
			// 
			// setOutputRangeEndToCurrentFrameToolStripMenuItem
			// 
			this.setOutputRangeEndToCurrentFrameToolStripMenuItem.Name = "setOutputRangeEndToCurrentFrameToolStripMenuItem";
			this.setOutputRangeEndToCurrentFrameToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
			this.setOutputRangeEndToCurrentFrameToolStripMenuItem.Text = "Set output range &end to current frame";
			this.setOutputRangeEndToCurrentFrameToolStripMenuItem.Click += new System.EventHandler(this.SetEndToCurrentFrameToolStripMenuItemClick);
			// 
			// loopOutputRangeToolStripMenuItem
			// 
			this.loopOutputRangeToolStripMenuItem.CheckOnClick = true;
			this.loopOutputRangeToolStripMenuItem.Name = "loopOutputRangeToolStripMenuItem";
			this.loopOutputRangeToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
			this.loopOutputRangeToolStripMenuItem.Text = "&Loop output range";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(297, 6);
			// 
			// resetOutputSizeToVideoSizeToolStripMenuItem
			// 
			this.resetOutputSizeToVideoSizeToolStripMenuItem.Name = "resetOutputSizeToVideoSizeToolStripMenuItem";
			this.resetOutputSizeToVideoSizeToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
			this.resetOutputSizeToVideoSizeToolStripMenuItem.Text = "&Reset output size to video size";
			this.resetOutputSizeToVideoSizeToolStripMenuItem.Click += new System.EventHandler(this.ResetOutputSizeToVideoSizeToolStripMenuItemClick);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(297, 6);
			// 
			// emptyFrameToolStripMenuItem
			// 
			this.emptyFrameToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.setEmptyFrameToCurrentFrameToolStripMenuItem,
				this.setLastEmptyFrameToCurrentFrameToolStripMenuItem});
			this.emptyFrameToolStripMenuItem.Name = "emptyFrameToolStripMenuItem";
			this.emptyFrameToolStripMenuItem.Size = new System.Drawing.Size(300, 22);
			this.emptyFrameToolStripMenuItem.Text = "Empty &frame";
			// 
			// setEmptyFrameToCurrentFrameToolStripMenuItem
			// 
			this.setEmptyFrameToCurrentFrameToolStripMenuItem.Name = "setEmptyFrameToCurrentFrameToolStripMenuItem";
			this.setEmptyFrameToCurrentFrameToolStripMenuItem.Size = new System.Drawing.Size(290, 22);
			this.setEmptyFrameToCurrentFrameToolStripMenuItem.Text = "Set empty frame to current frame";
			this.setEmptyFrameToCurrentFrameToolStripMenuItem.Click += new System.EventHandler(this.SetEmptyFrameToCurrentFrameToolStripMenuItemClick);
			// 
			// setLastEmptyFrameToCurrentFrameToolStripMenuItem
			// 
			this.setLastEmptyFrameToCurrentFrameToolStripMenuItem.Name = "setLastEmptyFrameToCurrentFrameToolStripMenuItem";
			this.setLastEmptyFrameToCurrentFrameToolStripMenuItem.Size = new System.Drawing.Size(290, 22);
			this.setLastEmptyFrameToCurrentFrameToolStripMenuItem.Text = "Set last empty frame to current frame";
			this.setLastEmptyFrameToCurrentFrameToolStripMenuItem.Click += new System.EventHandler(this.SetLastEmptyFrameToCurrentFrameToolStripMenuItemClick);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.finalResultToolStripMenuItem,
				this.matteToolStripMenuItem,
				this.helperToolStripMenuItem,
				this.toolStripSeparator7,
				this.resetPreviewToCenterToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
			this.viewToolStripMenuItem.Text = "&View";
			// 
			// finalResultToolStripMenuItem
			// 
			this.finalResultToolStripMenuItem.Checked = true;
			this.finalResultToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.finalResultToolStripMenuItem.Name = "finalResultToolStripMenuItem";
			this.finalResultToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
			this.finalResultToolStripMenuItem.Text = "&Final result";
			this.finalResultToolStripMenuItem.Click += new System.EventHandler(this.PreviewModeToolStripMenuItemClick);
			// 
			// matteToolStripMenuItem
			// 
			this.matteToolStripMenuItem.Name = "matteToolStripMenuItem";
			this.matteToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
			this.matteToolStripMenuItem.Text = "&Matte";
			this.matteToolStripMenuItem.Click += new System.EventHandler(this.PreviewModeToolStripMenuItemClick);
			// 
			// helperToolStripMenuItem
			// 
			this.helperToolStripMenuItem.Name = "helperToolStripMenuItem";
			this.helperToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
			this.helperToolStripMenuItem.Text = "&Helper";
			this.helperToolStripMenuItem.Click += new System.EventHandler(this.PreviewModeToolStripMenuItemClick);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(197, 6);
			// 
			// resetPreviewToCenterToolStripMenuItem
			// 
			this.resetPreviewToCenterToolStripMenuItem.Name = "resetPreviewToCenterToolStripMenuItem";
			this.resetPreviewToCenterToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
			this.resetPreviewToCenterToolStripMenuItem.Text = "&Reset preview to center";
			this.resetPreviewToCenterToolStripMenuItem.Click += new System.EventHandler(this.ResetPreviewToCenterToolStripMenuItemClick);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.optionsToolStripMenuItem,
				this.rotoscopingToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 22);
			this.toolsToolStripMenuItem.Text = "&Tools";
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
			this.optionsToolStripMenuItem.Text = "&Options...";
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.OptionsToolStripMenuItemClick);
			// 
			// rotoscopingToolStripMenuItem
			// 
			this.rotoscopingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.addMaskToolStripMenuItem,
				this.deleteMaskToolStripMenuItem1,
				this.toolStripSeparator6,
				this.addKeyframeToolStripMenuItem,
				this.deleteKeyframeToolStripMenuItem,
				this.goToNextKeyframeToolStripMenuItem,
				this.goToPreviousKeyframeToolStripMenuItem});
			this.rotoscopingToolStripMenuItem.Name = "rotoscopingToolStripMenuItem";
			this.rotoscopingToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
			this.rotoscopingToolStripMenuItem.Text = "&Rotoscoping";
			// 
			// addMaskToolStripMenuItem
			// 
			this.addMaskToolStripMenuItem.Name = "addMaskToolStripMenuItem";
			this.addMaskToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.addMaskToolStripMenuItem.Text = "&Add mask";
			this.addMaskToolStripMenuItem.Click += new System.EventHandler(this.AddMaskToolStripMenuItemClick);
			// 
			// deleteMaskToolStripMenuItem1
			// 
			this.deleteMaskToolStripMenuItem1.Name = "deleteMaskToolStripMenuItem1";
			this.deleteMaskToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
			this.deleteMaskToolStripMenuItem1.Text = "&Delete mask";
			this.deleteMaskToolStripMenuItem1.Click += new System.EventHandler(this.DeleteMaskToolStripMenuItemClick);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(217, 6);
			// 
			// addKeyframeToolStripMenuItem
			// 
			this.addKeyframeToolStripMenuItem.Name = "addKeyframeToolStripMenuItem";
			this.addKeyframeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.addKeyframeToolStripMenuItem.Text = "Add &keyframe";
			this.addKeyframeToolStripMenuItem.Click += new System.EventHandler(this.AddKeyframeToolStripMenuItemClick);
			// 
			// deleteKeyframeToolStripMenuItem
			// 
			this.deleteKeyframeToolStripMenuItem.Name = "deleteKeyframeToolStripMenuItem";
			this.deleteKeyframeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.deleteKeyframeToolStripMenuItem.Text = "D&elete keyframe";
			this.deleteKeyframeToolStripMenuItem.Click += new System.EventHandler(this.DeleteKeyframeToolStripMenuItemClick);
			// 
			// goToNextKeyframeToolStripMenuItem
			// 
			this.goToNextKeyframeToolStripMenuItem.Name = "goToNextKeyframeToolStripMenuItem";
			this.goToNextKeyframeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.goToNextKeyframeToolStripMenuItem.Text = "Go to &next keyframe";
			this.goToNextKeyframeToolStripMenuItem.Click += new System.EventHandler(this.GoToNextKeyframeToolStripMenuItemClick);
			// 
			// goToPreviousKeyframeToolStripMenuItem
			// 
			this.goToPreviousKeyframeToolStripMenuItem.Name = "goToPreviousKeyframeToolStripMenuItem";
			this.goToPreviousKeyframeToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.goToPreviousKeyframeToolStripMenuItem.Text = "Go to &previous keyframe";
			this.goToPreviousKeyframeToolStripMenuItem.Click += new System.EventHandler(this.GoToPreviousKeyframeToolStripMenuItemClick);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.contentsToolStripMenuItem,
				this.indexToolStripMenuItem,
				this.searchToolStripMenuItem,
				this.tutorialsToolStripMenuItem,
				this.toolStripSeparator8,
				this.onlineDocumentationToolStripMenuItem,
				this.visitDordaNexWebSiteToolStripMenuItem,
				this.checkForUpdatesToolStripMenuItem,
				this.toolStripSeparator11,
				this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// contentsToolStripMenuItem
			// 
			this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
			this.contentsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.contentsToolStripMenuItem.Text = "&Contents";
			this.contentsToolStripMenuItem.Click += new System.EventHandler(this.ContentsToolStripMenuItemClick);
			// 
			// indexToolStripMenuItem
			// 
			this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
			this.indexToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.indexToolStripMenuItem.Text = "&Index";
			this.indexToolStripMenuItem.Click += new System.EventHandler(this.IndexToolStripMenuItemClick);
			// 
			// searchToolStripMenuItem
			// 
			this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
			this.searchToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.searchToolStripMenuItem.Text = "&Search";
			this.searchToolStripMenuItem.Click += new System.EventHandler(this.SearchToolStripMenuItemClick);
			// 
			// tutorialsToolStripMenuItem
			// 
			this.tutorialsToolStripMenuItem.Name = "tutorialsToolStripMenuItem";
			this.tutorialsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.tutorialsToolStripMenuItem.Text = "&Tutorials";
			this.tutorialsToolStripMenuItem.Click += new System.EventHandler(this.TutorialsToolStripMenuItemClick);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(217, 6);
			// 
			// onlineDocumentationToolStripMenuItem
			// 
			this.onlineDocumentationToolStripMenuItem.Name = "onlineDocumentationToolStripMenuItem";
			this.onlineDocumentationToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.onlineDocumentationToolStripMenuItem.Text = "Online &documentation";
			this.onlineDocumentationToolStripMenuItem.Click += new System.EventHandler(this.OnlineDocumentationToolStripMenuItemClick);
			// 
			// visitDordaNexWebSiteToolStripMenuItem
			// 
			this.visitDordaNexWebSiteToolStripMenuItem.Name = "visitDordaNexWebSiteToolStripMenuItem";
			this.visitDordaNexWebSiteToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.visitDordaNexWebSiteToolStripMenuItem.Text = "&Visit the DordaNex web site";
			this.visitDordaNexWebSiteToolStripMenuItem.Click += new System.EventHandler(this.VisitDordaNexWebSiteToolStripMenuItemClick);
			// 
			// checkForUpdatesToolStripMenuItem
			// 
			this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
			this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.checkForUpdatesToolStripMenuItem.Text = "Check for &updates";
			this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdatesToolStripMenuItemClick);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(217, 6);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.newProjectToolStripButton,
				this.openProjectToolStripButton,
				this.saveProjectToolStripButton,
				this.toolStripSeparator3,
				this.importVideoToolStripButton,
				this.importAviSynthVideoToolStripButton,
				this.renderToolStripButton,
				this.toolStripSeparator4,
				this.toolStripLabel1,
				this.colDiffMatteToolStripButton,
				this.detailMatteToolStripButton,
				this.hueMatteToolStripButton,
				this.shadowMatteToolStripButton,
				this.highLightMatteToolStripButton,
				this.spillSuppressionToolStripButton,
				this.toolStripSeparator5,
				this.rotoscopingToolStripButton,
				this.alphaChannelToolStripButton});
			this.toolStrip1.Location = new System.Drawing.Point(0, 24);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(1000, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// newProjectToolStripButton
			// 
			this.newProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.newProjectToolStripButton.Name = "newProjectToolStripButton";
			this.newProjectToolStripButton.Text = "New";
			this.newProjectToolStripButton.ToolTipText = "New project";
			this.newProjectToolStripButton.Click += new System.EventHandler(this.NewProjectToolStripMenuItemClick);
			// 
			// openProjectToolStripButton
			// 
			this.openProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.openProjectToolStripButton.Name = "openProjectToolStripButton";
			this.openProjectToolStripButton.Text = "Open";
			this.openProjectToolStripButton.ToolTipText = "Open project";
			this.openProjectToolStripButton.Click += new System.EventHandler(this.OpenProjectToolStripMenuItemClick);
			// 
			// saveProjectToolStripButton
			// 
			this.saveProjectToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.saveProjectToolStripButton.Name = "saveProjectToolStripButton";
			this.saveProjectToolStripButton.Text = "Save";
			this.saveProjectToolStripButton.ToolTipText = "Save project";
			this.saveProjectToolStripButton.Click += new System.EventHandler(this.SaveProjectToolStripMenuItemClick);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// importVideoToolStripButton
			// 
			this.importVideoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.importVideoToolStripButton.Name = "importVideoToolStripButton";
			this.importVideoToolStripButton.Text = "Import";
			this.importVideoToolStripButton.ToolTipText = "Import a video or an image sequence";
			this.importVideoToolStripButton.Click += new System.EventHandler(this.OpenImageSequenceToolStripMenuItemClick);
			// 
			// importAviSynthVideoToolStripButton
			// 
			this.importAviSynthVideoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.importAviSynthVideoToolStripButton.Name = "importAviSynthVideoToolStripButton";
			this.importAviSynthVideoToolStripButton.Text = "Import AviSynth";
			this.importAviSynthVideoToolStripButton.ToolTipText = "Import a video using AviSynth";
			this.importAviSynthVideoToolStripButton.Click += new System.EventHandler(this.ImportVideoUsingAviSynthToolStripMenuItemClick);
			// 
			// renderToolStripButton
			// 
			this.renderToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.renderToolStripButton.Name = "renderToolStripButton";
			this.renderToolStripButton.Text = "Render";
			this.renderToolStripButton.ToolTipText = "Render the output";
			this.renderToolStripButton.Click += new System.EventHandler(this.RenderToolStripButtonClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Text = "Mattes:";
			// 
			// colDiffMatteToolStripButton
			// 
			this.colDiffMatteToolStripButton.CheckOnClick = true;
			this.colDiffMatteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.colDiffMatteToolStripButton.Name = "colDiffMatteToolStripButton";
			this.colDiffMatteToolStripButton.Text = "Colour diff.";
			this.colDiffMatteToolStripButton.ToolTipText = "Colour difference matte";
			this.colDiffMatteToolStripButton.Click += new System.EventHandler(this.MatteToolStripButtonClick);
			// 
			// detailMatteToolStripButton
			// 
			this.detailMatteToolStripButton.CheckOnClick = true;
			this.detailMatteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.detailMatteToolStripButton.Name = "detailMatteToolStripButton";
			this.detailMatteToolStripButton.Text = "Detail";
			this.detailMatteToolStripButton.ToolTipText = "Detail matte";
			this.detailMatteToolStripButton.Click += new System.EventHandler(this.MatteToolStripButtonClick);
			// 
			// hueMatteToolStripButton
			// 
			this.hueMatteToolStripButton.CheckOnClick = true;
			this.hueMatteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.hueMatteToolStripButton.Name = "hueMatteToolStripButton";
			this.hueMatteToolStripButton.Text = "Hue";
			this.hueMatteToolStripButton.ToolTipText = "Hue matte";
			this.hueMatteToolStripButton.Click += new System.EventHandler(this.MatteToolStripButtonClick);
			// 
			// shadowMatteToolStripButton
			// 
			this.shadowMatteToolStripButton.CheckOnClick = true;
			this.shadowMatteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.shadowMatteToolStripButton.Name = "shadowMatteToolStripButton";
			this.shadowMatteToolStripButton.Text = "Shadow";
			this.shadowMatteToolStripButton.ToolTipText = "Shadow matte";
			this.shadowMatteToolStripButton.Click += new System.EventHandler(this.MatteToolStripButtonClick);
			// 
			// highLightMatteToolStripButton
			// 
			this.highLightMatteToolStripButton.CheckOnClick = true;
			this.highLightMatteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.highLightMatteToolStripButton.Name = "highLightMatteToolStripButton";
			this.highLightMatteToolStripButton.Text = "Highlight";
			this.highLightMatteToolStripButton.ToolTipText = "Highlight matte";
			this.highLightMatteToolStripButton.Click += new System.EventHandler(this.MatteToolStripButtonClick);
			// 
			// spillSuppressionToolStripButton
			// 
			this.spillSuppressionToolStripButton.CheckOnClick = true;
			this.spillSuppressionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.spillSuppressionToolStripButton.Name = "spillSuppressionToolStripButton";
			this.spillSuppressionToolStripButton.Text = "Spill";
			this.spillSuppressionToolStripButton.ToolTipText = "Spill suppression";
			this.spillSuppressionToolStripButton.Click += new System.EventHandler(this.SpillSuppressionToolStripButtonClick);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// rotoscopingToolStripButton
			// 
			this.rotoscopingToolStripButton.CheckOnClick = true;
			this.rotoscopingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.rotoscopingToolStripButton.Name = "rotoscopingToolStripButton";
			this.rotoscopingToolStripButton.Text = "Roto";
			this.rotoscopingToolStripButton.ToolTipText = "Rotoscoping";
			this.rotoscopingToolStripButton.Click += new System.EventHandler(this.RotoscopingToolStripButtonClick);
			// 
			// alphaChannelToolStripButton
			// 
			this.alphaChannelToolStripButton.CheckOnClick = true;
			this.alphaChannelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.alphaChannelToolStripButton.Name = "alphaChannelToolStripButton";
			this.alphaChannelToolStripButton.Text = "Alpha";
			this.alphaChannelToolStripButton.ToolTipText = "Show the alpha channel";
			this.alphaChannelToolStripButton.Click += new System.EventHandler(this.AlphaChannelToolStripButtonClick);
			// 
			// mainTabControl
			// 
			this.mainTabControl.Controls.Add(this.inputTabPage);
			this.mainTabControl.Controls.Add(this.previewTabPage);
			this.mainTabControl.Controls.Add(this.generalTabPage);
			this.mainTabControl.Controls.Add(this.preKeyTabPage);
			this.mainTabControl.Controls.Add(this.colDiffMatteTabPage);
			this.mainTabControl.Controls.Add(this.detailMatteTabPage);
			this.mainTabControl.Controls.Add(this.hueMatteTabPage);
			this.mainTabControl.Controls.Add(this.shadowMatteTabPage);
			this.mainTabControl.Controls.Add(this.highlightMatteTabPage);
			this.mainTabControl.Controls.Add(this.spillSuppressionTabPage);
			this.mainTabControl.Controls.Add(this.rotoTabPage);
			this.mainTabControl.Controls.Add(this.outputTabPage);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.mainTabControl.Location = new System.Drawing.Point(0, 49);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SelectedIndex = 0;
			this.mainTabControl.Size = new System.Drawing.Size(1000, 200);
			this.mainTabControl.TabIndex = 2;
			this.mainTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.MainTabControlSelected);
			// 
			// inputTabPage
			// 
			this.inputTabPage.Controls.Add(this.videoFileGroupBox);
			this.inputTabPage.Controls.Add(this.inputInterfaceGroupBox);
			this.inputTabPage.Controls.Add(this.deinterlacingGroupBox);
			this.inputTabPage.Controls.Add(this.frameRateGroupBox);
			this.inputTabPage.Controls.Add(this.videoPropertiesGroupBox);
			this.inputTabPage.Location = new System.Drawing.Point(4, 22);
			this.inputTabPage.Name = "inputTabPage";
			this.inputTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.inputTabPage.Size = new System.Drawing.Size(992, 174);
			this.inputTabPage.TabIndex = 0;
			this.inputTabPage.Text = "Input";
			this.inputTabPage.UseVisualStyleBackColor = true;
			// 
			// videoFileGroupBox
			// 
			this.videoFileGroupBox.Controls.Add(this.videoFileNameLabel);
			this.videoFileGroupBox.Location = new System.Drawing.Point(6, 6);
			this.videoFileGroupBox.Name = "videoFileGroupBox";
			this.videoFileGroupBox.Size = new System.Drawing.Size(480, 50);
			this.videoFileGroupBox.TabIndex = 0;
			this.videoFileGroupBox.TabStop = false;
			this.videoFileGroupBox.Text = "Video file";
			// 
			// videoFileNameLabel
			// 
			this.videoFileNameLabel.AutoEllipsis = true;
			this.videoFileNameLabel.Location = new System.Drawing.Point(8, 20);
			this.videoFileNameLabel.Name = "videoFileNameLabel";
			this.videoFileNameLabel.Size = new System.Drawing.Size(464, 20);
			this.videoFileNameLabel.TabIndex = 0;
			// 
			// inputInterfaceGroupBox
			// 
			this.inputInterfaceGroupBox.Controls.Add(this.inputFrameServerTextBox);
			this.inputInterfaceGroupBox.Location = new System.Drawing.Point(6, 62);
			this.inputInterfaceGroupBox.Name = "inputInterfaceGroupBox";
			this.inputInterfaceGroupBox.Size = new System.Drawing.Size(240, 50);
			this.inputInterfaceGroupBox.TabIndex = 1;
			this.inputInterfaceGroupBox.TabStop = false;
			this.inputInterfaceGroupBox.Text = "Frame server";
			// 
			// inputFrameServerTextBox
			// 
			this.inputFrameServerTextBox.Location = new System.Drawing.Point(8, 20);
			this.inputFrameServerTextBox.Name = "inputFrameServerTextBox";
			this.inputFrameServerTextBox.ReadOnly = true;
			this.inputFrameServerTextBox.Size = new System.Drawing.Size(224, 20);
			this.inputFrameServerTextBox.TabIndex = 0;
			this.inputFrameServerTextBox.TabStop = false;
			// 
			// deinterlacingGroupBox
			// 
			this.deinterlacingGroupBox.Controls.Add(this.deinterlacingComboBox);
			this.deinterlacingGroupBox.Location = new System.Drawing.Point(252, 62);
			this.deinterlacingGroupBox.Name = "deinterlacingGroupBox";
			this.deinterlacingGroupBox.Size = new System.Drawing.Size(234, 50);
			this.deinterlacingGroupBox.TabIndex = 2;
			this.deinterlacingGroupBox.TabStop = false;
			this.deinterlacingGroupBox.Text = "Deinterlacing";
			// 
			// deinterlacingComboBox
			// 
			this.deinterlacingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.deinterlacingComboBox.FormattingEnabled = true;
			this.deinterlacingComboBox.Items.AddRange(this.inputDeinterlaceStrings);
			this.deinterlacingComboBox.Location = new System.Drawing.Point(8, 20);
			this.deinterlacingComboBox.Name = "deinterlacingComboBox";
			this.deinterlacingComboBox.Size = new System.Drawing.Size(218, 21);
			this.deinterlacingComboBox.TabIndex = 0;
			this.deinterlacingComboBox.SelectedIndexChanged += new System.EventHandler(this.DeinterlacingComboBoxSelectedIndexChanged);
			// 
			// frameRateGroupBox
			// 
			this.frameRateGroupBox.Controls.Add(this.inputFrameRateNumericUpDown);
			this.frameRateGroupBox.Location = new System.Drawing.Point(492, 6);
			this.frameRateGroupBox.Name = "frameRateGroupBox";
			this.frameRateGroupBox.Size = new System.Drawing.Size(278, 50);
			this.frameRateGroupBox.TabIndex = 3;
			this.frameRateGroupBox.TabStop = false;
			this.frameRateGroupBox.Text = "Frame rate (right-click for presets)";
			// 
			// inputFrameRateNumericUpDown
			// 
			this.inputFrameRateNumericUpDown.ContextMenuStrip = this.frameRateContextMenuStrip;
			this.inputFrameRateNumericUpDown.DecimalPlaces = 3;
			this.inputFrameRateNumericUpDown.Location = new System.Drawing.Point(8, 20);
			this.inputFrameRateNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.inputFrameRateNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.inputFrameRateNumericUpDown.Name = "inputFrameRateNumericUpDown";
			this.inputFrameRateNumericUpDown.Size = new System.Drawing.Size(100, 20);
			this.inputFrameRateNumericUpDown.TabIndex = 0;
			this.inputFrameRateNumericUpDown.Value = new decimal(new int[] { 25, 0, 0, 0 });
			this.inputFrameRateNumericUpDown.ValueChanged += new System.EventHandler(this.InputFrameRateNumericUpDownValueChanged);
			// 
			// frameRateContextMenuStrip
			// 
			this.frameRateContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.filmToolStripMenuItem,
				this.ntscToolStripMenuItem,
				this.palToolStripMenuItem,
				this.fromVideoToolStripMenuItem});
			this.frameRateContextMenuStrip.Name = "frameRateContextMenuStrip";
			this.frameRateContextMenuStrip.Size = new System.Drawing.Size(160, 92);
			// 
			// filmToolStripMenuItem
			// 
			this.filmToolStripMenuItem.Name = "filmToolStripMenuItem";
			this.filmToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.filmToolStripMenuItem.Text = "Film (24)";
			this.filmToolStripMenuItem.Click += new System.EventHandler(this.FilmToolStripMenuItemClick);
			// 
			// ntscToolStripMenuItem
			// 
			this.ntscToolStripMenuItem.Name = "ntscToolStripMenuItem";
			this.ntscToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.ntscToolStripMenuItem.Text = "NTSC (29.970)";
			this.ntscToolStripMenuItem.Click += new System.EventHandler(this.NtscToolStripMenuItemClick);
			// 
			// palToolStripMenuItem
			// 
			this.palToolStripMenuItem.Name = "palToolStripMenuItem";
			this.palToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.palToolStripMenuItem.Text = "PAL (25)";
			this.palToolStripMenuItem.Click += new System.EventHandler(this.PalToolStripMenuItemClick);
			// 
			// fromVideoToolStripMenuItem
			// 
			this.fromVideoToolStripMenuItem.Name = "fromVideoToolStripMenuItem";
			this.fromVideoToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.fromVideoToolStripMenuItem.Text = "From video";
			this.fromVideoToolStripMenuItem.Click += new System.EventHandler(this.FromVideoToolStripMenuItemClick);
			// 
			// videoPropertiesGroupBox
			// 
			this.videoPropertiesGroupBox.Controls.Add(this.inputDPINumberUserControl);
			this.videoPropertiesGroupBox.Location = new System.Drawing.Point(492, 62);
			this.videoPropertiesGroupBox.Name = "videoPropertiesGroupBox";
			this.videoPropertiesGroupBox.Size = new System.Drawing.Size(278, 59);
			this.videoPropertiesGroupBox.TabIndex = 4;
			this.videoPropertiesGroupBox.TabStop = false;
			this.videoPropertiesGroupBox.Text = "Video properties";
			// 
			// inputDPINumberUserControl
			// 
			this.inputDPINumberUserControl.DecimalPlaces = 0;
			this.inputDPINumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.inputDPINumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.inputDPINumberUserControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.inputDPINumberUserControl.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.inputDPINumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.inputDPINumberUserControl.Name = "inputDPINumberUserControl";
			this.inputDPINumberUserControl.NameText = "";
			this.inputDPINumberUserControl.NameTextWidth = 0;
			this.inputDPINumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.inputDPINumberUserControl.TabIndex = 0;
			this.inputDPINumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.inputDPINumberUserControl.UnitText = "DPI";
			this.inputDPINumberUserControl.Value = new decimal(new int[] { 72, 0, 0, 0 });
			this.inputDPINumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.InputDPINumberUserControlNumberChanged);
			// 
			// previewTabPage
			// 
			this.previewTabPage.Controls.Add(this.pixelAspectGroupBox);
			this.previewTabPage.Controls.Add(this.backgroundImageGroupBox);
			this.previewTabPage.Controls.Add(this.previewColorsGroupBox);
			this.previewTabPage.Location = new System.Drawing.Point(4, 22);
			this.previewTabPage.Name = "previewTabPage";
			this.previewTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.previewTabPage.Size = new System.Drawing.Size(992, 174);
			this.previewTabPage.TabIndex = 1;
			this.previewTabPage.Text = "Preview";
			this.previewTabPage.UseVisualStyleBackColor = true;
			// 
			// pixelAspectGroupBox
			// 
			this.pixelAspectGroupBox.Controls.Add(this.previewPixelAspectComboBox);
			this.pixelAspectGroupBox.Location = new System.Drawing.Point(6, 6);
			this.pixelAspectGroupBox.Name = "pixelAspectGroupBox";
			this.pixelAspectGroupBox.Size = new System.Drawing.Size(200, 50);
			this.pixelAspectGroupBox.TabIndex = 0;
			this.pixelAspectGroupBox.TabStop = false;
			this.pixelAspectGroupBox.Text = "Pixel aspect ratio";
			// 
			// previewPixelAspectComboBox
			// 
			this.previewPixelAspectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.previewPixelAspectComboBox.FormattingEnabled = true;
			this.previewPixelAspectComboBox.Items.AddRange(this.previewPixelAspectStrings);
			this.previewPixelAspectComboBox.Location = new System.Drawing.Point(8, 20);
			this.previewPixelAspectComboBox.Name = "previewPixelAspectComboBox";
			this.previewPixelAspectComboBox.Size = new System.Drawing.Size(184, 21);
			this.previewPixelAspectComboBox.TabIndex = 0;
			this.previewPixelAspectComboBox.SelectedIndexChanged += new System.EventHandler(this.PreviewPixelAspectComboBoxSelectedIndexChanged);
			// 
			// backgroundImageGroupBox
			// 
			this.backgroundImageGroupBox.Controls.Add(this.previewBackgroundComboBox);
			this.backgroundImageGroupBox.Controls.Add(this.loadBackgroundButton);
			this.backgroundImageGroupBox.Location = new System.Drawing.Point(212, 6);
			this.backgroundImageGroupBox.Name = "backgroundImageGroupBox";
			this.backgroundImageGroupBox.Size = new System.Drawing.Size(270, 50);
			this.backgroundImageGroupBox.TabIndex = 1;
			this.backgroundImageGroupBox.TabStop = false;
			this.backgroundImageGroupBox.Text = "Background";
			// 
			// previewBackgroundComboBox
			// 
			this.previewBackgroundComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.previewBackgroundComboBox.FormattingEnabled = true;
			this.previewBackgroundComboBox.Items.AddRange(this.previewBackgroundStrings);
			this.previewBackgroundComboBox.Location = new System.Drawing.Point(8, 20);
			this.previewBackgroundComboBox.Name = "previewBackgroundComboBox";
			this.previewBackgroundComboBox.Size = new System.Drawing.Size(150, 21);
			this.previewBackgroundComboBox.TabIndex = 0;
			this.previewBackgroundComboBox.SelectedIndexChanged += new System.EventHandler(this.PreviewBackgroundComboBoxSelectedIndexChanged);
			// 
			// loadBackgroundButton
			// 
			this.loadBackgroundButton.Location = new System.Drawing.Point(164, 18);
			this.loadBackgroundButton.Name = "loadBackgroundButton";
			this.loadBackgroundButton.Size = new System.Drawing.Size(98, 24);
			this.loadBackgroundButton.TabIndex = 1;
			this.loadBackgroundButton.Text = "Load image...";
			this.loadBackgroundButton.UseVisualStyleBackColor = true;
			this.loadBackgroundButton.Click += new System.EventHandler(this.LoadBackgroundButtonClick);
			// 
			// previewColorsGroupBox
			// 
			this.previewColorsGroupBox.Controls.Add(this.label5);
			this.previewColorsGroupBox.Controls.Add(this.previewColor1Panel);
			this.previewColorsGroupBox.Controls.Add(this.backgroundColorLabel);
			this.previewColorsGroupBox.Controls.Add(this.previewColor2Panel);
			this.previewColorsGroupBox.Location = new System.Drawing.Point(488, 6);
			this.previewColorsGroupBox.Name = "previewColorsGroupBox";
			this.previewColorsGroupBox.Size = new System.Drawing.Size(240, 50);
			this.previewColorsGroupBox.TabIndex = 2;
			this.previewColorsGroupBox.TabStop = false;
			this.previewColorsGroupBox.Text = "Background colours";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(52, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "Colour 1";
			// 
			// previewColor1Panel
			// 
			this.previewColor1Panel.BackColor = System.Drawing.Color.Gray;
			this.previewColor1Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewColor1Panel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.previewColor1Panel.Location = new System.Drawing.Point(62, 18);
			this.previewColor1Panel.Name = "previewColor1Panel";
			this.previewColor1Panel.Size = new System.Drawing.Size(50, 24);
			this.previewColor1Panel.TabIndex = 1;
			this.previewColor1Panel.Click += new System.EventHandler(this.PreviewColorPanelClick);
			// 
			// backgroundColorLabel
			// 
			this.backgroundColorLabel.Location = new System.Drawing.Point(124, 23);
			this.backgroundColorLabel.Name = "backgroundColorLabel";
			this.backgroundColorLabel.Size = new System.Drawing.Size(52, 16);
			this.backgroundColorLabel.TabIndex = 2;
			this.backgroundColorLabel.Text = "Colour 2";
			// 
			// previewColor2Panel
			// 
			this.previewColor2Panel.BackColor = System.Drawing.Color.White;
			this.previewColor2Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewColor2Panel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.previewColor2Panel.Location = new System.Drawing.Point(178, 18);
			this.previewColor2Panel.Name = "previewColor2Panel";
			this.previewColor2Panel.Size = new System.Drawing.Size(50, 24);
			this.previewColor2Panel.TabIndex = 3;
			this.previewColor2Panel.Click += new System.EventHandler(this.PreviewColorPanelClick);
			// 
			// generalTabPage
			// 
			this.generalTabPage.Controls.Add(this.screenPrimaryColorGroupBox);
			this.generalTabPage.Controls.Add(this.groupBox2);
			this.generalTabPage.Controls.Add(this.screenExactColorGroupBox);
			this.generalTabPage.Controls.Add(this.DifferenceKeyingGroupBox);
			this.generalTabPage.Location = new System.Drawing.Point(4, 22);
			this.generalTabPage.Name = "generalTabPage";
			this.generalTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.generalTabPage.Size = new System.Drawing.Size(992, 174);
			this.generalTabPage.TabIndex = 2;
			this.generalTabPage.Text = "General";
			this.generalTabPage.UseVisualStyleBackColor = true;
			// 
			// screenPrimaryColorGroupBox
			// 
			this.screenPrimaryColorGroupBox.Controls.Add(this.screenTypeComboBox);
			this.screenPrimaryColorGroupBox.Location = new System.Drawing.Point(6, 6);
			this.screenPrimaryColorGroupBox.Name = "screenPrimaryColorGroupBox";
			this.screenPrimaryColorGroupBox.Size = new System.Drawing.Size(180, 50);
			this.screenPrimaryColorGroupBox.TabIndex = 0;
			this.screenPrimaryColorGroupBox.TabStop = false;
			this.screenPrimaryColorGroupBox.Text = "Screen";
			// 
			// screenTypeComboBox
			// 
			this.screenTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.screenTypeComboBox.FormattingEnabled = true;
			this.screenTypeComboBox.Items.AddRange(this.generalScreenTypeStrings);
			this.screenTypeComboBox.Location = new System.Drawing.Point(8, 20);
			this.screenTypeComboBox.Name = "screenTypeComboBox";
			this.screenTypeComboBox.Size = new System.Drawing.Size(164, 21);
			this.screenTypeComboBox.TabIndex = 0;
			this.screenTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ScreenTypeComboBoxSelectedIndexChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.colorTypeComboBox);
			this.groupBox2.Location = new System.Drawing.Point(6, 62);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(180, 50);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Colour type";
			// 
			// colorTypeComboBox
			// 
			this.colorTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorTypeComboBox.FormattingEnabled = true;
			this.colorTypeComboBox.Items.AddRange(this.colorTypeStrings);
			this.colorTypeComboBox.Location = new System.Drawing.Point(8, 20);
			this.colorTypeComboBox.Name = "colorTypeComboBox";
			this.colorTypeComboBox.Size = new System.Drawing.Size(164, 21);
			this.colorTypeComboBox.TabIndex = 0;
			this.colorTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ColorTypeComboBoxSelectedIndexChanged);
			// 
			// screenExactColorGroupBox
			// 
			this.screenExactColorGroupBox.Controls.Add(this.hueNumberUserControl);
			this.screenExactColorGroupBox.Controls.Add(this.saturationNumberUserControl);
			this.screenExactColorGroupBox.Controls.Add(this.lightnessNumberUserControl);
			this.screenExactColorGroupBox.Controls.Add(this.exactColorPanel);
			this.screenExactColorGroupBox.Controls.Add(this.pickColorButton);
			this.screenExactColorGroupBox.Location = new System.Drawing.Point(192, 6);
			this.screenExactColorGroupBox.Name = "screenExactColorGroupBox";
			this.screenExactColorGroupBox.Size = new System.Drawing.Size(380, 118);
			this.screenExactColorGroupBox.TabIndex = 2;
			this.screenExactColorGroupBox.TabStop = false;
			this.screenExactColorGroupBox.Text = "Exact colour";
			// 
			// hueNumberUserControl
			// 
			this.hueNumberUserControl.DecimalPlaces = 0;
			this.hueNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.hueNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.hueNumberUserControl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.hueNumberUserControl.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
			this.hueNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.hueNumberUserControl.Name = "hueNumberUserControl";
			this.hueNumberUserControl.NameText = "Hue";
			this.hueNumberUserControl.NameTextWidth = 70;
			this.hueNumberUserControl.Size = new System.Drawing.Size(280, 26);
			this.hueNumberUserControl.TabIndex = 0;
			this.hueNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.hueNumberUserControl.UnitText = "degree";
			this.hueNumberUserControl.Value = new decimal(new int[] { 120, 0, 0, 0 });
			this.hueNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.ExactColorNumberUserControlNumberChanged);
			// 
			// saturationNumberUserControl
			// 
			this.saturationNumberUserControl.DecimalPlaces = 2;
			this.saturationNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			this.saturationNumberUserControl.Location = new System.Drawing.Point(6, 51);
			this.saturationNumberUserControl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.saturationNumberUserControl.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.saturationNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.saturationNumberUserControl.Name = "saturationNumberUserControl";
			this.saturationNumberUserControl.NameText = "Saturation";
			this.saturationNumberUserControl.NameTextWidth = 70;
			this.saturationNumberUserControl.Size = new System.Drawing.Size(280, 26);
			this.saturationNumberUserControl.TabIndex = 1;
			this.saturationNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.saturationNumberUserControl.UnitText = "level";
			this.saturationNumberUserControl.Value = new decimal(new int[] { 5, 0, 0, 65536 });
			this.saturationNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.ExactColorNumberUserControlNumberChanged);
			// 
			// lightnessNumberUserControl
			// 
			this.lightnessNumberUserControl.DecimalPlaces = 2;
			this.lightnessNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			this.lightnessNumberUserControl.Location = new System.Drawing.Point(6, 83);
			this.lightnessNumberUserControl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.lightnessNumberUserControl.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.lightnessNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.lightnessNumberUserControl.Name = "lightnessNumberUserControl";
			this.lightnessNumberUserControl.NameText = "Lightness";
			this.lightnessNumberUserControl.NameTextWidth = 70;
			this.lightnessNumberUserControl.Size = new System.Drawing.Size(280, 26);
			this.lightnessNumberUserControl.TabIndex = 2;
			this.lightnessNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.lightnessNumberUserControl.UnitText = "level";
			this.lightnessNumberUserControl.Value = new decimal(new int[] { 5, 0, 0, 65536 });
			this.lightnessNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.ExactColorNumberUserControlNumberChanged);
			// 
			// exactColorPanel
			// 
			this.exactColorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(191)))), ((int)(((byte)(64)))));
			this.exactColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.exactColorPanel.Location = new System.Drawing.Point(292, 19);
			this.exactColorPanel.Name = "exactColorPanel";
			this.exactColorPanel.Size = new System.Drawing.Size(80, 52);
			this.exactColorPanel.TabIndex = 3;
			// 
			// pickColorButton
			// 
			this.pickColorButton.Location = new System.Drawing.Point(292, 83);
			this.pickColorButton.Name = "pickColorButton";
			this.pickColorButton.Size = new System.Drawing.Size(80, 26);
			this.pickColorButton.TabIndex = 4;
			this.pickColorButton.Text = "Pick colour";
			this.pickColorButton.UseVisualStyleBackColor = true;
			this.pickColorButton.Click += new System.EventHandler(this.PickColorButtonClick);
			// 
			// DifferenceKeyingGroupBox
			// 
			this.DifferenceKeyingGroupBox.Controls.Add(this.diffKeyingComboBox);
			this.DifferenceKeyingGroupBox.Controls.Add(this.diffEmptyFrameNumberUserControl);
			this.DifferenceKeyingGroupBox.Controls.Add(this.diffFramesNumberUserControl);
			this.DifferenceKeyingGroupBox.Controls.Add(this.diffBlurNumberUserControl);
			this.DifferenceKeyingGroupBox.Location = new System.Drawing.Point(578, 6);
			this.DifferenceKeyingGroupBox.Name = "DifferenceKeyingGroupBox";
			this.DifferenceKeyingGroupBox.Size = new System.Drawing.Size(400, 148);
			this.DifferenceKeyingGroupBox.TabIndex = 3;
			this.DifferenceKeyingGroupBox.TabStop = false;
			this.DifferenceKeyingGroupBox.Text = "Difference keying";
			// 
			// diffKeyingComboBox
			// 
			this.diffKeyingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.diffKeyingComboBox.FormattingEnabled = true;
			this.diffKeyingComboBox.Items.AddRange(new object[] {
				"Disabled",
				"Enabled"});
			this.diffKeyingComboBox.Location = new System.Drawing.Point(8, 20);
			this.diffKeyingComboBox.Name = "diffKeyingComboBox";
			this.diffKeyingComboBox.Size = new System.Drawing.Size(120, 21);
			this.diffKeyingComboBox.TabIndex = 0;
			this.diffKeyingComboBox.SelectedIndexChanged += new System.EventHandler(this.DiffKeyingComboBoxSelectedIndexChanged);
			// 
			// diffEmptyFrameNumberUserControl
			// 
			this.diffEmptyFrameNumberUserControl.DecimalPlaces = 0;
			this.diffEmptyFrameNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.diffEmptyFrameNumberUserControl.Location = new System.Drawing.Point(6, 51);
			this.diffEmptyFrameNumberUserControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.diffEmptyFrameNumberUserControl.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.diffEmptyFrameNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.diffEmptyFrameNumberUserControl.Name = "diffEmptyFrameNumberUserControl";
			this.diffEmptyFrameNumberUserControl.NameText = "First empty frame";
			this.diffEmptyFrameNumberUserControl.NameTextWidth = 110;
			this.diffEmptyFrameNumberUserControl.Size = new System.Drawing.Size(388, 26);
			this.diffEmptyFrameNumberUserControl.TabIndex = 1;
			this.diffEmptyFrameNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.diffEmptyFrameNumberUserControl.UnitText = "frame";
			this.diffEmptyFrameNumberUserControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.diffEmptyFrameNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.DiffEmptyFrameNumberUserControlNumberChanged);
			// 
			// diffFramesNumberUserControl
			// 
			this.diffFramesNumberUserControl.DecimalPlaces = 0;
			this.diffFramesNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.diffFramesNumberUserControl.Location = new System.Drawing.Point(6, 83);
			this.diffFramesNumberUserControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.diffFramesNumberUserControl.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.diffFramesNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.diffFramesNumberUserControl.Name = "diffFramesNumberUserControl";
			this.diffFramesNumberUserControl.NameText = "Empty frames";
			this.diffFramesNumberUserControl.NameTextWidth = 110;
			this.diffFramesNumberUserControl.Size = new System.Drawing.Size(388, 26);
			this.diffFramesNumberUserControl.TabIndex = 2;
			this.diffFramesNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.diffFramesNumberUserControl.UnitText = "frames";
			this.diffFramesNumberUserControl.Value = new decimal(new int[] { 3, 0, 0, 0 });
			this.diffFramesNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.DiffFramesNumberUserControlNumberChanged);
			// 
			// diffBlurNumberUserControl
			// 
			this.diffBlurNumberUserControl.DecimalPlaces = 2;
			this.diffBlurNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			this.diffBlurNumberUserControl.Location = new System.Drawing.Point(6, 115);
			this.diffBlurNumberUserControl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.diffBlurNumberUserControl.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
			this.diffBlurNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.diffBlurNumberUserControl.Name = "diffBlurNumberUserControl";
			this.diffBlurNumberUserControl.NameText = "Blur";
			this.diffBlurNumberUserControl.NameTextWidth = 110;
			this.diffBlurNumberUserControl.Size = new System.Drawing.Size(388, 26);
			this.diffBlurNumberUserControl.TabIndex = 3;
			this.diffBlurNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.diffBlurNumberUserControl.UnitText = "st.d.";
			this.diffBlurNumberUserControl.Value = new decimal(new int[] { 0, 0, 0, 0 });
			this.diffBlurNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.DiffBlurNumberUserControlNumberChanged);
			// 
			// preKeyTabPage
			// 
			this.preKeyTabPage.Controls.Add(this.chromaBlurGroupBox);
			this.preKeyTabPage.Location = new System.Drawing.Point(4, 22);
			this.preKeyTabPage.Name = "preKeyTabPage";
			this.preKeyTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.preKeyTabPage.Size = new System.Drawing.Size(992, 174);
			this.preKeyTabPage.TabIndex = 3;
			this.preKeyTabPage.Text = "Pre-key";
			this.preKeyTabPage.UseVisualStyleBackColor = true;
			// 
			// chromaBlurGroupBox
			// 
			this.chromaBlurGroupBox.Controls.Add(this.preKeyChromaBlurNumberUserControl);
			this.chromaBlurGroupBox.Location = new System.Drawing.Point(6, 6);
			this.chromaBlurGroupBox.Name = "chromaBlurGroupBox";
			this.chromaBlurGroupBox.Size = new System.Drawing.Size(278, 59);
			this.chromaBlurGroupBox.TabIndex = 0;
			this.chromaBlurGroupBox.TabStop = false;
			this.chromaBlurGroupBox.Text = "Chroma blur";
			// 
			// preKeyChromaBlurNumberUserControl
			// 
			this.preKeyChromaBlurNumberUserControl.DecimalPlaces = 2;
			this.preKeyChromaBlurNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			this.preKeyChromaBlurNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.preKeyChromaBlurNumberUserControl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.preKeyChromaBlurNumberUserControl.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
			this.preKeyChromaBlurNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.preKeyChromaBlurNumberUserControl.Name = "preKeyChromaBlurNumberUserControl";
			this.preKeyChromaBlurNumberUserControl.NameText = "";
			this.preKeyChromaBlurNumberUserControl.NameTextWidth = 0;
			this.preKeyChromaBlurNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.preKeyChromaBlurNumberUserControl.TabIndex = 0;
			this.preKeyChromaBlurNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.preKeyChromaBlurNumberUserControl.UnitText = "st.d.";
			this.preKeyChromaBlurNumberUserControl.Value = new decimal(new int[] { 2, 0, 0, 65536 });
			this.preKeyChromaBlurNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.PreKeyChromaBlurNumberUserControlNumberChanged);
			// 
			// colDiffMatteTabPage
			// 
			this.colDiffMatteTabPage.Controls.Add(this.keyerModuleColorDifference);
			this.colDiffMatteTabPage.Location = new System.Drawing.Point(4, 22);
			this.colDiffMatteTabPage.Name = "colDiffMatteTabPage";
			this.colDiffMatteTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.colDiffMatteTabPage.Size = new System.Drawing.Size(992, 174);
			this.colDiffMatteTabPage.TabIndex = 4;
			this.colDiffMatteTabPage.Text = "Colour difference";
			this.colDiffMatteTabPage.UseVisualStyleBackColor = true;
			// 
			// keyerModuleColorDifference
			// 
			this.keyerModuleColorDifference.Dock = System.Windows.Forms.DockStyle.Fill;
			this.keyerModuleColorDifference.Location = new System.Drawing.Point(3, 3);
			this.keyerModuleColorDifference.Name = "keyerModuleColorDifference";
			this.keyerModuleColorDifference.Size = new System.Drawing.Size(986, 168);
			this.keyerModuleColorDifference.TabIndex = 0;
			// 
			// detailMatteTabPage
			// 
			this.detailMatteTabPage.Controls.Add(this.keyerModuleDetail);
			this.detailMatteTabPage.Location = new System.Drawing.Point(4, 22);
			this.detailMatteTabPage.Name = "detailMatteTabPage";
			this.detailMatteTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.detailMatteTabPage.Size = new System.Drawing.Size(992, 174);
			this.detailMatteTabPage.TabIndex = 5;
			this.detailMatteTabPage.Text = "Detail";
			this.detailMatteTabPage.UseVisualStyleBackColor = true;
			// 
			// keyerModuleDetail
			// 
			this.keyerModuleDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.keyerModuleDetail.Location = new System.Drawing.Point(3, 3);
			this.keyerModuleDetail.Name = "keyerModuleDetail";
			this.keyerModuleDetail.Size = new System.Drawing.Size(986, 168);
			this.keyerModuleDetail.TabIndex = 0;
			// 
			// hueMatteTabPage
			// 
			this.hueMatteTabPage.Controls.Add(this.keyerModuleHue);
			this.hueMatteTabPage.Location = new System.Drawing.Point(4, 22);
			this.hueMatteTabPage.Name = "hueMatteTabPage";
			this.hueMatteTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.hueMatteTabPage.Size = new System.Drawing.Size(992, 174);
			this.hueMatteTabPage.TabIndex = 6;
			this.hueMatteTabPage.Text = "Hue";
			this.hueMatteTabPage.UseVisualStyleBackColor = true;
			// 
			// keyerModuleHue
			// 
			this.keyerModuleHue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.keyerModuleHue.Location = new System.Drawing.Point(3, 3);
			this.keyerModuleHue.Name = "keyerModuleHue";
			this.keyerModuleHue.Size = new System.Drawing.Size(986, 168);
			this.keyerModuleHue.TabIndex = 0;
			// 
			// shadowMatteTabPage
			// 
			this.shadowMatteTabPage.Controls.Add(this.keyerModuleShadow);
			this.shadowMatteTabPage.Location = new System.Drawing.Point(4, 22);
			this.shadowMatteTabPage.Name = "shadowMatteTabPage";
			this.shadowMatteTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.shadowMatteTabPage.Size = new System.Drawing.Size(992, 174);
			this.shadowMatteTabPage.TabIndex = 7;
			this.shadowMatteTabPage.Text = "Shadow";
			this.shadowMatteTabPage.UseVisualStyleBackColor = true;
			// 
			// keyerModuleShadow
			// 
			this.keyerModuleShadow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.keyerModuleShadow.Location = new System.Drawing.Point(3, 3);
			this.keyerModuleShadow.Name = "keyerModuleShadow";
			this.keyerModuleShadow.Size = new System.Drawing.Size(986, 168);
			this.keyerModuleShadow.TabIndex = 0;
			// 
			// highlightMatteTabPage
			// 
			this.highlightMatteTabPage.Controls.Add(this.keyerModuleHighLight);
			this.highlightMatteTabPage.Location = new System.Drawing.Point(4, 22);
			this.highlightMatteTabPage.Name = "highlightMatteTabPage";
			this.highlightMatteTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.highlightMatteTabPage.Size = new System.Drawing.Size(992, 174);
			this.highlightMatteTabPage.TabIndex = 8;
			this.highlightMatteTabPage.Text = "Highlight";
			this.highlightMatteTabPage.UseVisualStyleBackColor = true;
			// 
			// keyerModuleHighLight
			// 
			this.keyerModuleHighLight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.keyerModuleHighLight.Location = new System.Drawing.Point(3, 3);
			this.keyerModuleHighLight.Name = "keyerModuleHighLight";
			this.keyerModuleHighLight.Size = new System.Drawing.Size(986, 168);
			this.keyerModuleHighLight.TabIndex = 0;
			// 
			// spillSuppressionTabPage
			// 
			this.spillSuppressionTabPage.Controls.Add(this.spillSuppressionTypeGroupBox);
			this.spillSuppressionTabPage.Controls.Add(this.spillSuppressionLevelGroupBox);
			this.spillSuppressionTabPage.Location = new System.Drawing.Point(4, 22);
			this.spillSuppressionTabPage.Name = "spillSuppressionTabPage";
			this.spillSuppressionTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.spillSuppressionTabPage.Size = new System.Drawing.Size(992, 174);
			this.spillSuppressionTabPage.TabIndex = 9;
			this.spillSuppressionTabPage.Text = "Spill suppression";
			this.spillSuppressionTabPage.UseVisualStyleBackColor = true;
			// 
			// spillSuppressionTypeGroupBox
			// 
			this.spillSuppressionTypeGroupBox.Controls.Add(this.spillSuppressionTypeComboBox);
			this.spillSuppressionTypeGroupBox.Location = new System.Drawing.Point(6, 6);
			this.spillSuppressionTypeGroupBox.Name = "spillSuppressionTypeGroupBox";
			this.spillSuppressionTypeGroupBox.Size = new System.Drawing.Size(300, 50);
			this.spillSuppressionTypeGroupBox.TabIndex = 0;
			this.spillSuppressionTypeGroupBox.TabStop = false;
			this.spillSuppressionTypeGroupBox.Text = "Algorithm";
			// 
			// spillSuppressionTypeComboBox
			// 
			this.spillSuppressionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.spillSuppressionTypeComboBox.FormattingEnabled = true;
			this.spillSuppressionTypeComboBox.Items.AddRange(this.spillAlgoStrings);
			this.spillSuppressionTypeComboBox.Location = new System.Drawing.Point(8, 20);
			this.spillSuppressionTypeComboBox.Name = "spillSuppressionTypeComboBox";
			this.spillSuppressionTypeComboBox.Size = new System.Drawing.Size(284, 21);
			this.spillSuppressionTypeComboBox.TabIndex = 0;
			this.spillSuppressionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SpillSuppressionTypeComboBoxSelectedIndexChanged);
			// 
			// spillSuppressionLevelGroupBox
			// 
			this.spillSuppressionLevelGroupBox.Controls.Add(this.spillSuppressionLevelNumberUserControl);
			this.spillSuppressionLevelGroupBox.Location = new System.Drawing.Point(312, 6);
			this.spillSuppressionLevelGroupBox.Name = "spillSuppressionLevelGroupBox";
			this.spillSuppressionLevelGroupBox.Size = new System.Drawing.Size(278, 59);
			this.spillSuppressionLevelGroupBox.TabIndex = 1;
			this.spillSuppressionLevelGroupBox.TabStop = false;
			this.spillSuppressionLevelGroupBox.Text = "Level";
			// 
			// spillSuppressionLevelNumberUserControl
			// 
			this.spillSuppressionLevelNumberUserControl.DecimalPlaces = 0;
			this.spillSuppressionLevelNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.spillSuppressionLevelNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.spillSuppressionLevelNumberUserControl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.spillSuppressionLevelNumberUserControl.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.spillSuppressionLevelNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.spillSuppressionLevelNumberUserControl.Name = "spillSuppressionLevelNumberUserControl";
			this.spillSuppressionLevelNumberUserControl.NameText = "";
			this.spillSuppressionLevelNumberUserControl.NameTextWidth = 0;
			this.spillSuppressionLevelNumberUserControl.Size = new System.Drawing.Size(266, 26);
			this.spillSuppressionLevelNumberUserControl.TabIndex = 0;
			this.spillSuppressionLevelNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.spillSuppressionLevelNumberUserControl.UnitText = "%";
			this.spillSuppressionLevelNumberUserControl.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.spillSuppressionLevelNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.SpillSuppressionLevelNumberUserControlNumberChanged);
			// 
			// rotoTabPage
			// 
			this.rotoTabPage.Controls.Add(this.rotoNameTextBox);
			this.rotoTabPage.Controls.Add(this.rotoModeComboBox);
			this.rotoTabPage.Controls.Add(this.rotoTypeComboBox);
			this.rotoTabPage.Controls.Add(this.rotoInterpolationComboBox);
			this.rotoTabPage.Controls.Add(this.rotoBlurNumericUpDown);
			this.rotoTabPage.Controls.Add(this.rotoExpansionNumericUpDown);
			this.rotoTabPage.Controls.Add(this.rotoMasksListViewEx);
			this.rotoTabPage.Controls.Add(this.rotoToolStrip);
			this.rotoTabPage.Location = new System.Drawing.Point(4, 22);
			this.rotoTabPage.Name = "rotoTabPage";
			this.rotoTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.rotoTabPage.Size = new System.Drawing.Size(992, 174);
			this.rotoTabPage.TabIndex = 10;
			this.rotoTabPage.Text = "Roto";
			this.rotoTabPage.UseVisualStyleBackColor = true;
			// 
			// rotoToolStrip
			// 
			this.rotoToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.rotoToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.drawRotoToolStripButton,
				this.editRotoToolStripButton,
				this.moveRotoToolStripButton});
			this.rotoToolStrip.Location = new System.Drawing.Point(3, 3);
			this.rotoToolStrip.Name = "rotoToolStrip";
			this.rotoToolStrip.Size = new System.Drawing.Size(986, 25);
			this.rotoToolStrip.TabIndex = 0;
			this.rotoToolStrip.Text = "rotoToolStrip";
			this.rotoToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.RotoscopingToolStripItemClicked);
			// 
			// drawRotoToolStripButton
			// 
			this.drawRotoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.drawRotoToolStripButton.Name = "drawRotoToolStripButton";
			this.drawRotoToolStripButton.Text = "Draw";
			this.drawRotoToolStripButton.ToolTipText = "Draw a new curve";
			// 
			// editRotoToolStripButton
			// 
			this.editRotoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.editRotoToolStripButton.Name = "editRotoToolStripButton";
			this.editRotoToolStripButton.Text = "Edit";
			this.editRotoToolStripButton.ToolTipText = "Edit points and handles";
			// 
			// moveRotoToolStripButton
			// 
			this.moveRotoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.moveRotoToolStripButton.Name = "moveRotoToolStripButton";
			this.moveRotoToolStripButton.Text = "Move";
			this.moveRotoToolStripButton.ToolTipText = "Move the curve";
			// 
			// rotoMasksListViewEx
			// 
			this.rotoMasksListViewEx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.numberColumnHeader,
				this.nameColumnHeader,
				this.modeColumnHeader,
				this.typeColumnHeader,
				this.interpolationColumnHeader,
				this.blurColumnHeader,
				this.expansionColumnHeader});
			this.rotoMasksListViewEx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rotoMasksListViewEx.FullRowSelect = true;
			this.rotoMasksListViewEx.GridLines = true;
			this.rotoMasksListViewEx.HideSelection = false;
			this.rotoMasksListViewEx.Location = new System.Drawing.Point(3, 28);
			this.rotoMasksListViewEx.MultiSelect = false;
			this.rotoMasksListViewEx.Name = "rotoMasksListViewEx";
			this.rotoMasksListViewEx.Size = new System.Drawing.Size(986, 143);
			this.rotoMasksListViewEx.TabIndex = 1;
			this.rotoMasksListViewEx.UseCompatibleStateImageBehavior = false;
			this.rotoMasksListViewEx.View = System.Windows.Forms.View.Details;
			this.rotoMasksListViewEx.SubItemClicked += new ListViewEx.SubItemEventHandler(this.RotoMasksListViewExSubItemClicked);
			this.rotoMasksListViewEx.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.RotoMasksListViewExItemSelectionChanged);
			this.rotoMasksListViewEx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RotoMasksListViewExMouseDown);
			// 
			// numberColumnHeader
			// 
			this.numberColumnHeader.Text = "#";
			this.numberColumnHeader.Width = 30;
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "Name";
			this.nameColumnHeader.Width = 160;
			// 
			// modeColumnHeader
			// 
			this.modeColumnHeader.Text = "Mode";
			this.modeColumnHeader.Width = 90;
			// 
			// typeColumnHeader
			// 
			this.typeColumnHeader.Text = "Type";
			this.typeColumnHeader.Width = 90;
			// 
			// interpolationColumnHeader
			// 
			this.interpolationColumnHeader.Text = "Interpolation";
			this.interpolationColumnHeader.Width = 90;
			// 
			// blurColumnHeader
			// 
			this.blurColumnHeader.Text = "Blur";
			this.blurColumnHeader.Width = 70;
			// 
			// expansionColumnHeader
			// 
			this.expansionColumnHeader.Text = "Expansion";
			this.expansionColumnHeader.Width = 70;
			// 
			// rotoNameTextBox
			// 
			this.rotoNameTextBox.Location = new System.Drawing.Point(40, 60);
			this.rotoNameTextBox.Name = "rotoNameTextBox";
			this.rotoNameTextBox.Size = new System.Drawing.Size(160, 20);
			this.rotoNameTextBox.TabIndex = 2;
			this.rotoNameTextBox.Visible = false;
			this.rotoNameTextBox.Leave += new System.EventHandler(this.RotoNameTextBoxLeave);
			// 
			// rotoModeComboBox
			// 
			this.rotoModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.rotoModeComboBox.FormattingEnabled = true;
			this.rotoModeComboBox.Items.AddRange(new object[] {
				"Positive",
				"Negative",
				"Disabled"});
			this.rotoModeComboBox.Location = new System.Drawing.Point(200, 60);
			this.rotoModeComboBox.Name = "rotoModeComboBox";
			this.rotoModeComboBox.Size = new System.Drawing.Size(90, 21);
			this.rotoModeComboBox.TabIndex = 3;
			this.rotoModeComboBox.Visible = false;
			this.rotoModeComboBox.Enter += new System.EventHandler(this.RotoModeComboBoxEnter);
			this.rotoModeComboBox.SelectedIndexChanged += new System.EventHandler(this.RotoModeComboBoxSelectedIndexChanged);
			// 
			// rotoTypeComboBox
			// 
			this.rotoTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.rotoTypeComboBox.FormattingEnabled = true;
			this.rotoTypeComboBox.Items.AddRange(new object[] {
				"Garbage",
				"Additive"});
			this.rotoTypeComboBox.Location = new System.Drawing.Point(290, 60);
			this.rotoTypeComboBox.Name = "rotoTypeComboBox";
			this.rotoTypeComboBox.Size = new System.Drawing.Size(90, 21);
			this.rotoTypeComboBox.TabIndex = 3;
			this.rotoTypeComboBox.Visible = false;
			this.rotoTypeComboBox.Enter += new System.EventHandler(this.RotoTypeComboBoxEnter);
			this.rotoTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.RotoTypeComboBoxSelectedIndexChanged);
			// 
			// rotoInterpolationComboBox
			// 
			this.rotoInterpolationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.rotoInterpolationComboBox.FormattingEnabled = true;
			this.rotoInterpolationComboBox.Items.AddRange(new object[] {
				"Hold",
				"Linear"});
			this.rotoInterpolationComboBox.Location = new System.Drawing.Point(380, 60);
			this.rotoInterpolationComboBox.Name = "rotoInterpolationComboBox";
			this.rotoInterpolationComboBox.Size = new System.Drawing.Size(90, 21);
			this.rotoInterpolationComboBox.TabIndex = 3;
			this.rotoInterpolationComboBox.Visible = false;
			this.rotoInterpolationComboBox.Enter += new System.EventHandler(this.RotoInterpolationComboBoxEnter);
			this.rotoInterpolationComboBox.SelectedIndexChanged += new System.EventHandler(this.RotoInterpolationComboBoxSelectedIndexChanged);
			// 
			// rotoBlurNumericUpDown
			// 
			this.rotoBlurNumericUpDown.DecimalPlaces = 2;
			this.rotoBlurNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.rotoBlurNumericUpDown.Location = new System.Drawing.Point(470, 60);
			this.rotoBlurNumericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.rotoBlurNumericUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.rotoBlurNumericUpDown.Name = "rotoBlurNumericUpDown";
			this.rotoBlurNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.rotoBlurNumericUpDown.TabIndex = 6;
			this.rotoBlurNumericUpDown.Visible = false;
			this.rotoBlurNumericUpDown.ValueChanged += new System.EventHandler(this.RotoBlurNumericUpDownValueChanged);
			this.rotoBlurNumericUpDown.Leave += new System.EventHandler(this.RotoBlurNumericUpDownLeave);
			// 
			// rotoExpansionNumericUpDown
			// 
			this.rotoExpansionNumericUpDown.DecimalPlaces = 2;
			this.rotoExpansionNumericUpDown.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.rotoExpansionNumericUpDown.Location = new System.Drawing.Point(540, 60);
			this.rotoExpansionNumericUpDown.Minimum = new decimal(new int[] { 50, 0, 0, -2147483648 });
			this.rotoExpansionNumericUpDown.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.rotoExpansionNumericUpDown.Name = "rotoExpansionNumericUpDown";
			this.rotoExpansionNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.rotoExpansionNumericUpDown.TabIndex = 6;
			this.rotoExpansionNumericUpDown.Visible = false;
			this.rotoExpansionNumericUpDown.ValueChanged += new System.EventHandler(this.RotoExpansionNumericUpDownValueChanged);
			this.rotoExpansionNumericUpDown.Leave += new System.EventHandler(this.RotoExpansionNumericUpDownLeave);
			// 
			// rotoMasksListViewEXMenuStrip
			// 
			this.rotoMasksListViewEXMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.deleteMaskToolStripMenuItem,
				this.moveMaskUpToolStripMenuItem,
				this.moveMaskDownToolStripMenuItem});
			this.rotoMasksListViewEXMenuStrip.Name = "rotoMasksListViewEXMenuStrip";
			this.rotoMasksListViewEXMenuStrip.Size = new System.Drawing.Size(160, 70);
			// 
			// deleteMaskToolStripMenuItem
			// 
			this.deleteMaskToolStripMenuItem.Name = "deleteMaskToolStripMenuItem";
			this.deleteMaskToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.deleteMaskToolStripMenuItem.Text = "&Delete mask";
			this.deleteMaskToolStripMenuItem.Click += new System.EventHandler(this.DeleteMaskToolStripMenuItemClick);
			// 
			// moveMaskUpToolStripMenuItem
			// 
			this.moveMaskUpToolStripMenuItem.Name = "moveMaskUpToolStripMenuItem";
			this.moveMaskUpToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.moveMaskUpToolStripMenuItem.Text = "Move mask &up";
			this.moveMaskUpToolStripMenuItem.Click += new System.EventHandler(this.MoveMaskUpToolStripMenuItemClick);
			// 
			// moveMaskDownToolStripMenuItem
			// 
			this.moveMaskDownToolStripMenuItem.Name = "moveMaskDownToolStripMenuItem";
			this.moveMaskDownToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.moveMaskDownToolStripMenuItem.Text = "Move mask d&own";
			this.moveMaskDownToolStripMenuItem.Click += new System.EventHandler(this.MoveMaskDownToolStripMenuItemClick);
			// 
			// outputTabPage
			// 
			this.outputTabPage.Controls.Add(this.outputChannelsGroupBox);
			this.outputTabPage.Controls.Add(this.typeGroupBox);
			this.outputTabPage.Controls.Add(this.groupBox1);
			this.outputTabPage.Controls.Add(this.outputSizeGroupBox);
			this.outputTabPage.Location = new System.Drawing.Point(4, 22);
			this.outputTabPage.Name = "outputTabPage";
			this.outputTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.outputTabPage.Size = new System.Drawing.Size(992, 174);
			this.outputTabPage.TabIndex = 11;
			this.outputTabPage.Text = "Output";
			this.outputTabPage.UseVisualStyleBackColor = true;
			// 
			// outputChannelsGroupBox
			// 
			this.outputChannelsGroupBox.Controls.Add(this.outputChannelsComboBox);
			this.outputChannelsGroupBox.Location = new System.Drawing.Point(6, 6);
			this.outputChannelsGroupBox.Name = "outputChannelsGroupBox";
			this.outputChannelsGroupBox.Size = new System.Drawing.Size(200, 50);
			this.outputChannelsGroupBox.TabIndex = 0;
			this.outputChannelsGroupBox.TabStop = false;
			this.outputChannelsGroupBox.Text = "Image channels";
			// 
			// outputChannelsComboBox
			// 
			this.outputChannelsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.outputChannelsComboBox.FormattingEnabled = true;
			this.outputChannelsComboBox.Items.AddRange(this.outputImageChannelsStrings);
			this.outputChannelsComboBox.Location = new System.Drawing.Point(8, 20);
			this.outputChannelsComboBox.Name = "outputChannelsComboBox";
			this.outputChannelsComboBox.Size = new System.Drawing.Size(184, 21);
			this.outputChannelsComboBox.TabIndex = 0;
			this.outputChannelsComboBox.SelectedIndexChanged += new System.EventHandler(this.OutputChannelsComboBoxSelectedIndexChanged);
			// 
			// typeGroupBox
			// 
			this.typeGroupBox.Controls.Add(this.outputTypeComboBox);
			this.typeGroupBox.Location = new System.Drawing.Point(6, 62);
			this.typeGroupBox.Name = "typeGroupBox";
			this.typeGroupBox.Size = new System.Drawing.Size(200, 50);
			this.typeGroupBox.TabIndex = 1;
			this.typeGroupBox.TabStop = false;
			this.typeGroupBox.Text = "Type";
			// 
			// outputTypeComboBox
			// 
			this.outputTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.outputTypeComboBox.FormattingEnabled = true;
			this.outputTypeComboBox.Items.AddRange(this.outputTypeStrings);
			this.outputTypeComboBox.Location = new System.Drawing.Point(8, 20);
			this.outputTypeComboBox.Name = "outputTypeComboBox";
			this.outputTypeComboBox.Size = new System.Drawing.Size(184, 21);
			this.outputTypeComboBox.TabIndex = 0;
			this.outputTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OutputTypeComboBoxSelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.outputFromFrameNumberUserControl);
			this.groupBox1.Controls.Add(this.outputToFrameNumberUserControl);
			this.groupBox1.Location = new System.Drawing.Point(212, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 90);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Frame range";
			// 
			// outputFromFrameNumberUserControl
			// 
			this.outputFromFrameNumberUserControl.DecimalPlaces = 0;
			this.outputFromFrameNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputFromFrameNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.outputFromFrameNumberUserControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputFromFrameNumberUserControl.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputFromFrameNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.outputFromFrameNumberUserControl.Name = "outputFromFrameNumberUserControl";
			this.outputFromFrameNumberUserControl.NameText = "From";
			this.outputFromFrameNumberUserControl.NameTextWidth = 50;
			this.outputFromFrameNumberUserControl.Size = new System.Drawing.Size(288, 26);
			this.outputFromFrameNumberUserControl.TabIndex = 0;
			this.outputFromFrameNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.outputFromFrameNumberUserControl.UnitText = "frame";
			this.outputFromFrameNumberUserControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputFromFrameNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.OutputFromFrameNumberUserControlNumberChanged);
			// 
			// outputToFrameNumberUserControl
			// 
			this.outputToFrameNumberUserControl.DecimalPlaces = 0;
			this.outputToFrameNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputToFrameNumberUserControl.Location = new System.Drawing.Point(6, 51);
			this.outputToFrameNumberUserControl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputToFrameNumberUserControl.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputToFrameNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.outputToFrameNumberUserControl.Name = "outputToFrameNumberUserControl";
			this.outputToFrameNumberUserControl.NameText = "To";
			this.outputToFrameNumberUserControl.NameTextWidth = 50;
			this.outputToFrameNumberUserControl.Size = new System.Drawing.Size(288, 26);
			this.outputToFrameNumberUserControl.TabIndex = 1;
			this.outputToFrameNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.outputToFrameNumberUserControl.UnitText = "frame";
			this.outputToFrameNumberUserControl.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputToFrameNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.OutputToFrameNumberUserControlNumberChanged);
			// 
			// outputSizeGroupBox
			// 
			this.outputSizeGroupBox.Controls.Add(this.outputWidthNumberUserControl);
			this.outputSizeGroupBox.Controls.Add(this.outputHeightNumberUserControl);
			this.outputSizeGroupBox.Location = new System.Drawing.Point(518, 6);
			this.outputSizeGroupBox.Name = "outputSizeGroupBox";
			this.outputSizeGroupBox.Size = new System.Drawing.Size(300, 90);
			this.outputSizeGroupBox.TabIndex = 3;
			this.outputSizeGroupBox.TabStop = false;
			this.outputSizeGroupBox.Text = "Size";
			// 
			// outputWidthNumberUserControl
			// 
			this.outputWidthNumberUserControl.DecimalPlaces = 0;
			this.outputWidthNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputWidthNumberUserControl.Location = new System.Drawing.Point(6, 19);
			this.outputWidthNumberUserControl.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
			this.outputWidthNumberUserControl.Maximum = new decimal(new int[] { 8192, 0, 0, 0 });
			this.outputWidthNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.outputWidthNumberUserControl.Name = "outputWidthNumberUserControl";
			this.outputWidthNumberUserControl.NameText = "Width";
			this.outputWidthNumberUserControl.NameTextWidth = 50;
			this.outputWidthNumberUserControl.Size = new System.Drawing.Size(288, 26);
			this.outputWidthNumberUserControl.TabIndex = 0;
			this.outputWidthNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.outputWidthNumberUserControl.UnitText = "pixel";
			this.outputWidthNumberUserControl.Value = new decimal(new int[] { 8, 0, 0, 0 });
			this.outputWidthNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.OutputWidthNumberUserControlNumberChanged);
			// 
			// outputHeightNumberUserControl
			// 
			this.outputHeightNumberUserControl.DecimalPlaces = 0;
			this.outputHeightNumberUserControl.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.outputHeightNumberUserControl.Location = new System.Drawing.Point(6, 51);
			this.outputHeightNumberUserControl.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
			this.outputHeightNumberUserControl.Maximum = new decimal(new int[] { 8192, 0, 0, 0 });
			this.outputHeightNumberUserControl.MinimumSize = new System.Drawing.Size(215, 26);
			this.outputHeightNumberUserControl.Name = "outputHeightNumberUserControl";
			this.outputHeightNumberUserControl.NameText = "Height";
			this.outputHeightNumberUserControl.NameTextWidth = 50;
			this.outputHeightNumberUserControl.Size = new System.Drawing.Size(288, 26);
			this.outputHeightNumberUserControl.TabIndex = 1;
			this.outputHeightNumberUserControl.TextColor = System.Drawing.SystemColors.ControlText;
			this.outputHeightNumberUserControl.UnitText = "pixel";
			this.outputHeightNumberUserControl.Value = new decimal(new int[] { 8, 0, 0, 0 });
			this.outputHeightNumberUserControl.NumberChanged += new GalvaVik.NumberUserControl.NumberChangedHandler(this.OutputHeightNumberUserControlNumberChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.previewUserControl);
			this.panel1.Controls.Add(this.frameNumberTrackBar);
			this.panel1.Controls.Add(this.frameNumberLabel);
			this.panel1.Controls.Add(this.playButton);
			this.panel1.Controls.Add(this.previewZoomFactorComboBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 249);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 34);
			this.panel1.Size = new System.Drawing.Size(1000, 449);
			this.panel1.TabIndex = 3;
			// 
			// previewUserControl
			// 
			this.previewUserControl.AspectRatio = 1F;
			this.previewUserControl.AutoScroll = true;
			this.previewUserControl.BackColor = System.Drawing.SystemColors.Control;
			this.previewUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewUserControl.Location = new System.Drawing.Point(0, 0);
			this.previewUserControl.Name = "previewUserControl";
			this.previewUserControl.Size = new System.Drawing.Size(1000, 415);
			this.previewUserControl.TabIndex = 0;
			this.previewUserControl.ZoomFactor = 1F;
			this.previewUserControl.SpecialKeyPressed += new GalvaVik.PreviewUserControl.SpecialKeyPressedHandler(this.PreviewUserControlSpecialKeyPressed);
			this.previewUserControl.CalculationRequested += new GalvaVik.PreviewUserControl.CalculationRequestedHandler(this.PreviewUserControlCalculationRequested);
			this.previewUserControl.CurveClosed += new GalvaVik.PreviewUserControl.CurveClosedHandler(this.PreviewUserControlCurveClosed);
			this.previewUserControl.CurveChanged += new GalvaVik.PreviewUserControl.CurveChangedHandler(this.PreviewUserControlCurveChanged);
			this.previewUserControl.ZoomChanged += new GalvaVik.PreviewUserControl.ZoomChangedHandler(this.PreviewUserControlZoomChanged);
			// 
			// frameNumberTrackBar
			// 
			this.frameNumberTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.frameNumberTrackBar.AutoSize = false;
			this.frameNumberTrackBar.LargeChange = 10;
			this.frameNumberTrackBar.Location = new System.Drawing.Point(3, 419);
			this.frameNumberTrackBar.Minimum = 1;
			this.frameNumberTrackBar.Maximum = 1;
			this.frameNumberTrackBar.Name = "frameNumberTrackBar";
			this.frameNumberTrackBar.Size = new System.Drawing.Size(690, 26);
			this.frameNumberTrackBar.TabIndex = 1;
			this.frameNumberTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.frameNumberTrackBar.Value = 1;
			this.frameNumberTrackBar.ValueChanged += new System.EventHandler(this.FrameNumberTrackBarValueChanged);
			this.frameNumberTrackBar.Scroll += new System.EventHandler(this.FrameNumberTrackBarScroll);
			// 
			// frameNumberLabel
			// 
			this.frameNumberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.frameNumberLabel.Location = new System.Drawing.Point(696, 419);
			this.frameNumberLabel.Name = "frameNumberLabel";
			this.frameNumberLabel.Size = new System.Drawing.Size(90, 26);
			this.frameNumberLabel.TabIndex = 2;
			this.frameNumberLabel.Text = "1";
			this.frameNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// playButton
			// 
			this.playButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.playButton.Location = new System.Drawing.Point(790, 420);
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(75, 24);
			this.playButton.TabIndex = 3;
			this.playButton.Text = "Play";
			this.playButton.UseVisualStyleBackColor = true;
			this.playButton.Click += new System.EventHandler(this.PlayButtonClick);
			// 
			// previewZoomFactorComboBox
			// 
			this.previewZoomFactorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.previewZoomFactorComboBox.FormattingEnabled = true;
			this.previewZoomFactorComboBox.Items.AddRange(this.previewZoomFactorStrings);
			this.previewZoomFactorComboBox.Location = new System.Drawing.Point(872, 421);
			this.previewZoomFactorComboBox.Name = "previewZoomFactorComboBox";
			this.previewZoomFactorComboBox.Size = new System.Drawing.Size(121, 21);
			this.previewZoomFactorComboBox.TabIndex = 4;
			this.previewZoomFactorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.previewZoomFactorComboBox.SelectedIndexChanged += new System.EventHandler(this.PreviewZoomFactorComboBoxSelectedIndexChanged);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.calculationToolStripProgressBar,
				this.frameNumberToolStripStatusLabel,
				this.dimensionsToolStripStatusLabel,
				this.keyFrameToolStripStatusLabel,
				this.previewModeToolStripStatusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 698);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(1000, 22);
			this.statusStrip.TabIndex = 4;
			this.statusStrip.Text = "statusStrip";
			// 
			// calculationToolStripProgressBar
			// 
			this.calculationToolStripProgressBar.MarqueeAnimationSpeed = 50;
			this.calculationToolStripProgressBar.Name = "calculationToolStripProgressBar";
			this.calculationToolStripProgressBar.Size = new System.Drawing.Size(100, 16);
			this.calculationToolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.calculationToolStripProgressBar.Visible = false;
			// 
			// frameNumberToolStripStatusLabel
			// 
			this.frameNumberToolStripStatusLabel.Name = "frameNumberToolStripStatusLabel";
			this.frameNumberToolStripStatusLabel.Text = "";
			// 
			// dimensionsToolStripStatusLabel
			// 
			this.dimensionsToolStripStatusLabel.Name = "dimensionsToolStripStatusLabel";
			this.dimensionsToolStripStatusLabel.Text = "";
			// 
			// keyFrameToolStripStatusLabel
			// 
			this.keyFrameToolStripStatusLabel.Name = "keyFrameToolStripStatusLabel";
			this.keyFrameToolStripStatusLabel.Enabled = false;
			this.keyFrameToolStripStatusLabel.Text = "Keyframe";
			// 
			// previewModeToolStripStatusLabel
			// 
			this.previewModeToolStripStatusLabel.Name = "previewModeToolStripStatusLabel";
			this.previewModeToolStripStatusLabel.Spring = true;
			this.previewModeToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.previewModeToolStripStatusLabel.Text = "Final result";
			// 
			// openProjectDialog
			// 
			this.openProjectDialog.DefaultExt = "xml";
			this.openProjectDialog.Filter = "GalvaVik project (*.xml)|*.xml";
			this.openProjectDialog.Title = "Open project";
			// 
			// saveProjectDialog
			// 
			this.saveProjectDialog.DefaultExt = "xml";
			this.saveProjectDialog.Filter = "GalvaVik project (*.xml)|*.xml";
			this.saveProjectDialog.Title = "Save project";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Video and image sequences|*.avi;*.png;*.bmp;*.jpg;*.jpeg;*.tga;*.tif;*.tiff;*.psd;*.gif;*.pcx;*.ico;*.jp2|All files|*.*";
			this.openFileDialog.Title = "Import video or image sequence";
			// 
			// aviSynthOpenFileDialog
			// 
			this.aviSynthOpenFileDialog.Filter = "All files|*.*";
			this.aviSynthOpenFileDialog.Title = "Import video using AviSynth";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Title = "Save output";
			// 
			// colorDialog
			// 
			this.colorDialog.FullOpen = true;
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "DordaNex keyer.chm";
			// 
			// videoPlayTimer
			// 
			this.videoPlayTimer.Interval = 40;
			this.videoPlayTimer.Tick += new System.EventHandler(this.VideoPlayTimerTick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1000, 720);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.mainTabControl);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.mainMenuStrip);
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
			this.helpProvider.SetShowHelp(this, true);
			this.KeyPreview = true;
			this.MainMenuStrip = this.mainMenuStrip;
			this.MinimumSize = new System.Drawing.Size(800, 560);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
			this.Text = "DordaNex Keyer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFormKeyDown);
			((System.ComponentModel.ISupportInitialize)(this.inputFrameRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotoBlurNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotoExpansionNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.frameNumberTrackBar)).EndInit();
			this.mainMenuStrip.ResumeLayout(false);
			this.mainMenuStrip.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.mainTabControl.ResumeLayout(false);
			this.inputTabPage.ResumeLayout(false);
			this.inputTabPage.PerformLayout();
			this.videoFileGroupBox.ResumeLayout(false);
			this.inputInterfaceGroupBox.ResumeLayout(false);
			this.deinterlacingGroupBox.ResumeLayout(false);
			this.frameRateGroupBox.ResumeLayout(false);
			this.frameRateContextMenuStrip.ResumeLayout(false);
			this.videoPropertiesGroupBox.ResumeLayout(false);
			this.previewTabPage.ResumeLayout(false);
			this.pixelAspectGroupBox.ResumeLayout(false);
			this.backgroundImageGroupBox.ResumeLayout(false);
			this.previewColorsGroupBox.ResumeLayout(false);
			this.generalTabPage.ResumeLayout(false);
			this.screenPrimaryColorGroupBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.screenExactColorGroupBox.ResumeLayout(false);
			this.DifferenceKeyingGroupBox.ResumeLayout(false);
			this.preKeyTabPage.ResumeLayout(false);
			this.chromaBlurGroupBox.ResumeLayout(false);
			this.colDiffMatteTabPage.ResumeLayout(false);
			this.detailMatteTabPage.ResumeLayout(false);
			this.hueMatteTabPage.ResumeLayout(false);
			this.shadowMatteTabPage.ResumeLayout(false);
			this.highlightMatteTabPage.ResumeLayout(false);
			this.spillSuppressionTabPage.ResumeLayout(false);
			this.spillSuppressionTypeGroupBox.ResumeLayout(false);
			this.spillSuppressionLevelGroupBox.ResumeLayout(false);
			this.rotoTabPage.ResumeLayout(false);
			this.rotoTabPage.PerformLayout();
			this.rotoToolStrip.ResumeLayout(false);
			this.rotoToolStrip.PerformLayout();
			this.rotoMasksListViewEXMenuStrip.ResumeLayout(false);
			this.outputTabPage.ResumeLayout(false);
			this.outputChannelsGroupBox.ResumeLayout(false);
			this.typeGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.outputSizeGroupBox.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
