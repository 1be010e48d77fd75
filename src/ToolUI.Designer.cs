namespace Havok.Tool {
    partial class ToolUI {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolUI));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openHKXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addHKXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveHKXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.focusSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mayaTrackballModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxTrackballModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModeUpVectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModePosXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModePosYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModePosZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.flyModeNegXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModeNegYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flyModeNegZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firstPersonModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.leftHandedSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.followCamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.camPerspectiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.camBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.editCameraItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.texturesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wireframeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shadowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backfaceCullingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cCWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.edgedFacesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayNormalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayTangentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayBiTangentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.singleLightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.singleLightTrackCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useSceneLightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.oneViewportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.twoViewportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fourViewportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mainToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.navToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripTrackBallButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripFlyModeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripFirstPersonButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripButton focusSelectedToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomSelectedToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.followCamToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.gridToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.sceneLightsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.singleDirLightToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.singleDirLightTrackToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.oneViewportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.twoViewportsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fourViewportsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.showConsoleButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.viewRenderMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_wireframe = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_textured = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_lights = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_cullNone = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_cullCw = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_cullCcw = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_editCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.cm_maxStyleTrackball = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_mayaStyleTrackball = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_flyMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.cm_perspectiveCam = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_frontCam = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_topCam = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_leftCam = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_rightCam = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_backCam = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_FocusOnSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_zoomSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.cm_zoomExtentsAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.mainToolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.mainToolStripContainer.SuspendLayout();
            this.navToolStrip.SuspendLayout();
            this.viewRenderMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // focusSelectedToolStripButton
            // 
            focusSelectedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            focusSelectedToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("focusSelectedToolStripButton.Image")));
            focusSelectedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            focusSelectedToolStripButton.Name = "focusSelectedToolStripButton";
            focusSelectedToolStripButton.Size = new System.Drawing.Size(36, 36);
            focusSelectedToolStripButton.Text = "Focus On Selected";
            focusSelectedToolStripButton.Click += new System.EventHandler(this.focusSelectedToolStripButton_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.AllowItemReorder = true;
            this.mainMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.mainMenu.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(610, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "mainMenu";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openHKXToolStripMenuItem,
            this.addHKXToolStripMenuItem,
            this.saveHKXToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openHKXToolStripMenuItem
            // 
            this.openHKXToolStripMenuItem.Name = "openHKXToolStripMenuItem";
            this.openHKXToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.openHKXToolStripMenuItem.Text = "&Open...";
            this.openHKXToolStripMenuItem.Click += new System.EventHandler(this.openHKXToolStripMenuItem_Click);
            // 
            // addHKXToolStripMenuItem
            // 
            this.addHKXToolStripMenuItem.Name = "addHKXToolStripMenuItem";
            this.addHKXToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.addHKXToolStripMenuItem.Text = "&Add...";
            this.addHKXToolStripMenuItem.Click += new System.EventHandler(this.addHKXToolStripMenuItem_Click);
            // 
            // saveHKXToolStripMenuItem
            // 
            this.saveHKXToolStripMenuItem.Name = "saveHKXToolStripMenuItem";
            this.saveHKXToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.saveHKXToolStripMenuItem.Text = "&Save...";
            this.saveHKXToolStripMenuItem.Click += new System.EventHandler(this.saveHKXToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(59, 20);
            this.toolStripMenuItem1.Text = "Network";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.connectToolStripMenuItem.Text = "Connect...";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.restoreDefaultsToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.aboutToolStripMenuItem.Text = "&About Havok Tools";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // restoreDefaultsToolStripMenuItem
            // 
            this.restoreDefaultsToolStripMenuItem.Name = "restoreDefaultsToolStripMenuItem";
            this.restoreDefaultsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.restoreDefaultsToolStripMenuItem.Text = "Restore Defaults";
            this.restoreDefaultsToolStripMenuItem.Click += new System.EventHandler(this.restoreDefaultsToolStripMenuItem_Click);
            // 
            // cameraToolStripMenuItem
            // 
            this.cameraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewAllToolStripMenuItem,
            this.focusSelectedToolStripMenuItem,
            this.zoomSelectedToolStripMenuItem,
            this.toolStripSeparator1,
            this.mayaTrackballModeToolStripMenuItem,
            this.maxTrackballModeToolStripMenuItem,
            this.flyModeToolStripMenuItem,
            this.flyModeUpVectorToolStripMenuItem,
            this.firstPersonModeToolStripMenuItem,
            this.toolStripSeparator5,
            this.leftHandedSystemToolStripMenuItem,
            this.followCamToolStripMenuItem,
            this.toolStripSeparator10,
            this.camPerspectiveToolStripMenuItem,
            this.camFrontToolStripMenuItem,
            this.camBackToolStripMenuItem,
            this.camLeftToolStripMenuItem,
            this.camRightToolStripMenuItem,
            this.camTopToolStripMenuItem,
            this.camBottomToolStripMenuItem,
            this.toolStripSeparator11,
            this.editCameraItem});
            this.cameraToolStripMenuItem.Name = "cameraToolStripMenuItem";
            this.cameraToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.cameraToolStripMenuItem.Text = "&Camera";
            // 
            // viewAllToolStripMenuItem
            // 
            this.viewAllToolStripMenuItem.Name = "viewAllToolStripMenuItem";
            this.viewAllToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.viewAllToolStripMenuItem.Text = "View &All";
            this.viewAllToolStripMenuItem.Click += new System.EventHandler(this.viewAllToolStripMenuItem_Click);
            // 
            // focusSelectedToolStripMenuItem
            // 
            this.focusSelectedToolStripMenuItem.Name = "focusSelectedToolStripMenuItem";
            this.focusSelectedToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.focusSelectedToolStripMenuItem.Text = "F&ocus Selected ";
            this.focusSelectedToolStripMenuItem.Click += new System.EventHandler(this.focusSelectedToolStripMenuItem_Click);
            // 
            // zoomSelectedToolStripMenuItem
            // 
            this.zoomSelectedToolStripMenuItem.Name = "zoomSelectedToolStripMenuItem";
            this.zoomSelectedToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.zoomSelectedToolStripMenuItem.Text = "Zoom &Selected";
            this.zoomSelectedToolStripMenuItem.Click += new System.EventHandler(this.zoomSelectedToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(201, 6);
            // 
            // mayaTrackballModeToolStripMenuItem
            // 
            this.mayaTrackballModeToolStripMenuItem.Name = "mayaTrackballModeToolStripMenuItem";
            this.mayaTrackballModeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.mayaTrackballModeToolStripMenuItem.Text = "&Maya Trackball Mode";
            this.mayaTrackballModeToolStripMenuItem.Click += new System.EventHandler(this.mayaTrackballModeToolStripMenuItem_Click);
            // 
            // maxTrackballModeToolStripMenuItem
            // 
            this.maxTrackballModeToolStripMenuItem.Checked = true;
            this.maxTrackballModeToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.maxTrackballModeToolStripMenuItem.Name = "maxTrackballModeToolStripMenuItem";
            this.maxTrackballModeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.maxTrackballModeToolStripMenuItem.Text = "&3ds-Max Trackball Mode";
            this.maxTrackballModeToolStripMenuItem.Click += new System.EventHandler(this.maxTrackballModeToolStripMenuItem_Click);
            // 
            // flyModeToolStripMenuItem
            // 
            this.flyModeToolStripMenuItem.CheckOnClick = true;
            this.flyModeToolStripMenuItem.Name = "flyModeToolStripMenuItem";
            this.flyModeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.flyModeToolStripMenuItem.Text = "&Fly Mode";
            this.flyModeToolStripMenuItem.Click += new System.EventHandler(this.flyModeToolStripMenuItem_Click);
            // 
            // flyModeUpVectorToolStripMenuItem
            // 
            this.flyModeUpVectorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flyModePosXToolStripMenuItem,
            this.flyModePosYToolStripMenuItem,
            this.flyModePosZToolStripMenuItem,
            this.toolStripSeparator13,
            this.flyModeNegXToolStripMenuItem,
            this.flyModeNegYToolStripMenuItem,
            this.flyModeNegZToolStripMenuItem});
            this.flyModeUpVectorToolStripMenuItem.Name = "flyModeUpVectorToolStripMenuItem";
            this.flyModeUpVectorToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.flyModeUpVectorToolStripMenuItem.Text = "World Up &Vector";
            // 
            // flyModePosXToolStripMenuItem
            // 
            this.flyModePosXToolStripMenuItem.Name = "flyModePosXToolStripMenuItem";
            this.flyModePosXToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.flyModePosXToolStripMenuItem.Text = "+X";
            this.flyModePosXToolStripMenuItem.Click += new System.EventHandler(this.flyModePosXToolStripMenuItem_Click);
            // 
            // flyModePosYToolStripMenuItem
            // 
            this.flyModePosYToolStripMenuItem.Checked = true;
            this.flyModePosYToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.flyModePosYToolStripMenuItem.Name = "flyModePosYToolStripMenuItem";
            this.flyModePosYToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.flyModePosYToolStripMenuItem.Text = "+Y";
            this.flyModePosYToolStripMenuItem.Click += new System.EventHandler(this.flyModePosYToolStripMenuItem_Click);
            // 
            // flyModePosZToolStripMenuItem
            // 
            this.flyModePosZToolStripMenuItem.Name = "flyModePosZToolStripMenuItem";
            this.flyModePosZToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.flyModePosZToolStripMenuItem.Text = "+Z";
            this.flyModePosZToolStripMenuItem.Click += new System.EventHandler(this.flyModePosZToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(86, 6);
            // 
            // flyModeNegXToolStripMenuItem
            // 
            this.flyModeNegXToolStripMenuItem.Name = "flyModeNegXToolStripMenuItem";
            this.flyModeNegXToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.flyModeNegXToolStripMenuItem.Text = "- X";
            this.flyModeNegXToolStripMenuItem.Click += new System.EventHandler(this.flyModeNegXToolStripMenuItem_Click);
            // 
            // flyModeNegYToolStripMenuItem
            // 
            this.flyModeNegYToolStripMenuItem.Name = "flyModeNegYToolStripMenuItem";
            this.flyModeNegYToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.flyModeNegYToolStripMenuItem.Text = "- Y";
            this.flyModeNegYToolStripMenuItem.Click += new System.EventHandler(this.flyModeNegYToolStripMenuItem_Click);
            // 
            // flyModeNegZToolStripMenuItem
            // 
            this.flyModeNegZToolStripMenuItem.Name = "flyModeNegZToolStripMenuItem";
            this.flyModeNegZToolStripMenuItem.Size = new System.Drawing.Size(89, 22);
            this.flyModeNegZToolStripMenuItem.Text = "- Z";
            this.flyModeNegZToolStripMenuItem.Click += new System.EventHandler(this.flyModeNegZToolStripMenuItem_Click);
            // 
            // firstPersonModeToolStripMenuItem
            // 
            this.firstPersonModeToolStripMenuItem.Enabled = false;
            this.firstPersonModeToolStripMenuItem.Name = "firstPersonModeToolStripMenuItem";
            this.firstPersonModeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.firstPersonModeToolStripMenuItem.Text = "First &Person Mode";
            this.firstPersonModeToolStripMenuItem.Click += new System.EventHandler(this.firstPersonModeToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(201, 6);
            // 
            // leftHandedSystemToolStripMenuItem
            // 
            this.leftHandedSystemToolStripMenuItem.CheckOnClick = true;
            this.leftHandedSystemToolStripMenuItem.Name = "leftHandedSystemToolStripMenuItem";
            this.leftHandedSystemToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.leftHandedSystemToolStripMenuItem.Text = "&Left Handed System";
            this.leftHandedSystemToolStripMenuItem.Click += new System.EventHandler(this.leftHandedSystemToolStripMenuItem_Click);
            // 
            // followCamToolStripMenuItem
            // 
            this.followCamToolStripMenuItem.CheckOnClick = true;
            this.followCamToolStripMenuItem.Name = "followCamToolStripMenuItem";
            this.followCamToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.followCamToolStripMenuItem.Text = "Tracker (Follo&w) Cam";
            this.followCamToolStripMenuItem.Click += new System.EventHandler(this.followCamToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(201, 6);
            // 
            // camPerspectiveToolStripMenuItem
            // 
            this.camPerspectiveToolStripMenuItem.Name = "camPerspectiveToolStripMenuItem";
            this.camPerspectiveToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camPerspectiveToolStripMenuItem.Text = "Perspective";
            this.camPerspectiveToolStripMenuItem.Click += new System.EventHandler(this.camPerspectiveToolStripMenuItem_Click);
            // 
            // camFrontToolStripMenuItem
            // 
            this.camFrontToolStripMenuItem.Name = "camFrontToolStripMenuItem";
            this.camFrontToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camFrontToolStripMenuItem.Text = "Front";
            this.camFrontToolStripMenuItem.Click += new System.EventHandler(this.camFrontToolStripMenuItem_Click);
            // 
            // camBackToolStripMenuItem
            // 
            this.camBackToolStripMenuItem.Name = "camBackToolStripMenuItem";
            this.camBackToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camBackToolStripMenuItem.Text = "Back";
            this.camBackToolStripMenuItem.Click += new System.EventHandler(this.camBackToolStripMenuItem_Click);
            // 
            // camLeftToolStripMenuItem
            // 
            this.camLeftToolStripMenuItem.Name = "camLeftToolStripMenuItem";
            this.camLeftToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camLeftToolStripMenuItem.Text = "Left";
            this.camLeftToolStripMenuItem.Click += new System.EventHandler(this.camLeftToolStripMenuItem_Click);
            // 
            // camRightToolStripMenuItem
            // 
            this.camRightToolStripMenuItem.Name = "camRightToolStripMenuItem";
            this.camRightToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camRightToolStripMenuItem.Text = "Right";
            this.camRightToolStripMenuItem.Click += new System.EventHandler(this.camRightToolStripMenuItem_Click);
            // 
            // camTopToolStripMenuItem
            // 
            this.camTopToolStripMenuItem.Name = "camTopToolStripMenuItem";
            this.camTopToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camTopToolStripMenuItem.Text = "Top";
            this.camTopToolStripMenuItem.Click += new System.EventHandler(this.camTopToolStripMenuItem_Click);
            // 
            // camBottomToolStripMenuItem
            // 
            this.camBottomToolStripMenuItem.Name = "camBottomToolStripMenuItem";
            this.camBottomToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.camBottomToolStripMenuItem.Text = "Bottom";
            this.camBottomToolStripMenuItem.Click += new System.EventHandler(this.camBottomToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(201, 6);
            // 
            // editCameraItem
            // 
            this.editCameraItem.Name = "editCameraItem";
            this.editCameraItem.Size = new System.Drawing.Size(204, 22);
            this.editCameraItem.Text = "&Edit...";
            this.editCameraItem.Click += new System.EventHandler(this.editCameraItem_Click);
            // 
            // renderToolStripMenuItem
            // 
            this.renderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.texturesToolStripMenuItem,
            this.wireframeToolStripMenuItem,
            this.shadowsToolStripMenuItem,
            this.lightsToolStripMenuItem,
            this.backfaceCullingToolStripMenuItem,
            this.backgroundColorToolStripMenuItem,
            this.edgedFacesToolStripMenuItem,
            this.displayNormalsToolStripMenuItem,
            this.displayTangentsToolStripMenuItem,
            this.displayBiTangentsToolStripMenuItem});
            this.renderToolStripMenuItem.Name = "renderToolStripMenuItem";
            this.renderToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.renderToolStripMenuItem.Text = "&Render";
            // 
            // texturesToolStripMenuItem
            // 
            this.texturesToolStripMenuItem.Checked = true;
            this.texturesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.texturesToolStripMenuItem.Name = "texturesToolStripMenuItem";
            this.texturesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.texturesToolStripMenuItem.Text = "&Textures";
            this.texturesToolStripMenuItem.Click += new System.EventHandler(this.texturesToolStripMenuItem_Click);
            // 
            // wireframeToolStripMenuItem
            // 
            this.wireframeToolStripMenuItem.Name = "wireframeToolStripMenuItem";
            this.wireframeToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.wireframeToolStripMenuItem.Text = "&Wireframe";
            this.wireframeToolStripMenuItem.Click += new System.EventHandler(this.wireframeToolStripMenuItem_Click);
            // 
            // shadowsToolStripMenuItem
            // 
            this.shadowsToolStripMenuItem.Name = "shadowsToolStripMenuItem";
            this.shadowsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.shadowsToolStripMenuItem.Text = "&Shadows";
            this.shadowsToolStripMenuItem.Click += new System.EventHandler(this.shadowsToolStripMenuItem_Click);
            // 
            // lightsToolStripMenuItem
            // 
            this.lightsToolStripMenuItem.Checked = true;
            this.lightsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.lightsToolStripMenuItem.Name = "lightsToolStripMenuItem";
            this.lightsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.lightsToolStripMenuItem.Text = "&Lights";
            this.lightsToolStripMenuItem.Click += new System.EventHandler(this.lightsToolStripMenuItem_Click);
            // 
            // backfaceCullingToolStripMenuItem
            // 
            this.backfaceCullingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem,
            this.cWToolStripMenuItem,
            this.cCWToolStripMenuItem});
            this.backfaceCullingToolStripMenuItem.Name = "backfaceCullingToolStripMenuItem";
            this.backfaceCullingToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.backfaceCullingToolStripMenuItem.Text = "&Backface Culling";
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Checked = true;
            this.noneToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            this.noneToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.noneToolStripMenuItem.Text = "&None";
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // cWToolStripMenuItem
            // 
            this.cWToolStripMenuItem.Name = "cWToolStripMenuItem";
            this.cWToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.cWToolStripMenuItem.Text = "CW";
            this.cWToolStripMenuItem.Click += new System.EventHandler(this.cWToolStripMenuItem_Click);
            // 
            // cCWToolStripMenuItem
            // 
            this.cCWToolStripMenuItem.Name = "cCWToolStripMenuItem";
            this.cCWToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.cCWToolStripMenuItem.Text = "CCW";
            this.cCWToolStripMenuItem.Click += new System.EventHandler(this.cCWToolStripMenuItem_Click);
            // 
            // backgroundColorToolStripMenuItem
            // 
            this.backgroundColorToolStripMenuItem.Name = "backgroundColorToolStripMenuItem";
            this.backgroundColorToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.backgroundColorToolStripMenuItem.Text = "Background &Color";
            this.backgroundColorToolStripMenuItem.Click += new System.EventHandler(this.backgroundColorToolStripMenuItem_Click);
            // 
            // edgedFacesToolStripMenuItem
            // 
            this.edgedFacesToolStripMenuItem.Name = "edgedFacesToolStripMenuItem";
            this.edgedFacesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.edgedFacesToolStripMenuItem.Text = "Edged Faces";
            this.edgedFacesToolStripMenuItem.Click += new System.EventHandler(this.edgedFacesToolStripMenuItem_Click);
            // 
            // displayNormalsToolStripMenuItem
            // 
            this.displayNormalsToolStripMenuItem.Name = "displayNormalsToolStripMenuItem";
            this.displayNormalsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.displayNormalsToolStripMenuItem.Text = "Display Normals";
            this.displayNormalsToolStripMenuItem.Click += new System.EventHandler(this.displayNormalsToolStripMenuItem_Click);
            // 
            // displayTangentsToolStripMenuItem
            // 
            this.displayTangentsToolStripMenuItem.Name = "displayTangentsToolStripMenuItem";
            this.displayTangentsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.displayTangentsToolStripMenuItem.Text = "Display Tangents";
            this.displayTangentsToolStripMenuItem.Click += new System.EventHandler(this.displayTangentsToolStripMenuItem_Click);
            // 
            // displayBiTangentsToolStripMenuItem
            // 
            this.displayBiTangentsToolStripMenuItem.Name = "displayBiTangentsToolStripMenuItem";
            this.displayBiTangentsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.displayBiTangentsToolStripMenuItem.Text = "Display BiTangents";
            this.displayBiTangentsToolStripMenuItem.Click += new System.EventHandler(this.displayBiTangentsToolStripMenuItem_Click);
            // 
            // lightsToolStripMenuItem1
            // 
            this.lightsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.singleLightToolStripMenuItem,
            this.singleLightTrackCameraToolStripMenuItem,
            this.useSceneLightsToolStripMenuItem});
            this.lightsToolStripMenuItem1.Name = "lightsToolStripMenuItem1";
            this.lightsToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.lightsToolStripMenuItem1.Text = "&Lights";
            // 
            // singleLightToolStripMenuItem
            // 
            this.singleLightToolStripMenuItem.CheckOnClick = true;
            this.singleLightToolStripMenuItem.Name = "singleLightToolStripMenuItem";
            this.singleLightToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.singleLightToolStripMenuItem.Text = "Single &Dir";
            this.singleLightToolStripMenuItem.Click += new System.EventHandler(this.singleLightToolStripMenuItem_Click);
            // 
            // singleLightTrackCameraToolStripMenuItem
            // 
            this.singleLightTrackCameraToolStripMenuItem.Checked = true;
            this.singleLightTrackCameraToolStripMenuItem.CheckOnClick = true;
            this.singleLightTrackCameraToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.singleLightTrackCameraToolStripMenuItem.Name = "singleLightTrackCameraToolStripMenuItem";
            this.singleLightTrackCameraToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.singleLightTrackCameraToolStripMenuItem.Text = "Single Dir - &Track Camera";
            this.singleLightTrackCameraToolStripMenuItem.Click += new System.EventHandler(this.singleLightTrackCameraToolStripMenuItem_Click);
            // 
            // useSceneLightsToolStripMenuItem
            // 
            this.useSceneLightsToolStripMenuItem.CheckOnClick = true;
            this.useSceneLightsToolStripMenuItem.Name = "useSceneLightsToolStripMenuItem";
            this.useSceneLightsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.useSceneLightsToolStripMenuItem.Text = "&Use Scene Lights";
            this.useSceneLightsToolStripMenuItem.Click += new System.EventHandler(this.useSceneLightsToolStripMenuItem_Click);
            // 
            // gridToolStripMenuItem
            // 
            this.gridToolStripMenuItem.Name = "gridToolStripMenuItem";
            this.gridToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.gridToolStripMenuItem.Text = "&Grid...";
            this.gridToolStripMenuItem.Click += new System.EventHandler(this.gridToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(153, 6);
            // 
            // oneViewportToolStripMenuItem
            // 
            this.oneViewportToolStripMenuItem.Checked = true;
            this.oneViewportToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.oneViewportToolStripMenuItem.Name = "oneViewportToolStripMenuItem";
            this.oneViewportToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.oneViewportToolStripMenuItem.Text = "&Single Viewport";
            this.oneViewportToolStripMenuItem.Click += new System.EventHandler(this.oneViewportToolStripMenuItem_Click);
            // 
            // twoViewportsToolStripMenuItem
            // 
            this.twoViewportsToolStripMenuItem.Name = "twoViewportsToolStripMenuItem";
            this.twoViewportsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.twoViewportsToolStripMenuItem.Text = "S&plit Viewport ";
            this.twoViewportsToolStripMenuItem.Click += new System.EventHandler(this.twoViewportsToolStripMenuItem_Click);
            // 
            // fourViewportsToolStripMenuItem
            // 
            this.fourViewportsToolStripMenuItem.Name = "fourViewportsToolStripMenuItem";
            this.fourViewportsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.fourViewportsToolStripMenuItem.Text = "Quad Viewport";
            this.fourViewportsToolStripMenuItem.Click += new System.EventHandler(this.fourViewportsToolStripMenuItem_Click);
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 3);
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mainSplitContainer.Panel1.Controls.Add(this.mainToolStripContainer);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.tabControl);
            this.mainSplitContainer.Size = new System.Drawing.Size(939, 546);
            this.mainSplitContainer.SplitterDistance = 610;
            this.mainSplitContainer.TabIndex = 1;
            // 
            // mainToolStripContainer
            // 
            // 
            // mainToolStripContainer.BottomToolStripPanel
            // 
            this.mainToolStripContainer.BottomToolStripPanel.Controls.Add(this.navToolStrip);
            // 
            // mainToolStripContainer.ContentPanel
            // 
            this.mainToolStripContainer.ContentPanel.Size = new System.Drawing.Size(610, 483);
            this.mainToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.mainToolStripContainer.Name = "mainToolStripContainer";
            this.mainToolStripContainer.Size = new System.Drawing.Size(610, 546);
            this.mainToolStripContainer.TabIndex = 2;
            this.mainToolStripContainer.Text = "mainToolStripContainer";
            // 
            // mainToolStripContainer.TopToolStripPanel
            // 
            this.mainToolStripContainer.TopToolStripPanel.Controls.Add(this.mainMenu);
            // 
            // navToolStrip
            // 
            this.navToolStrip.AllowItemReorder = true;
            this.navToolStrip.BackColor = System.Drawing.SystemColors.MenuBar;
            this.navToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.navToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.navToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTrackBallButton,
            this.toolStripFlyModeButton,
            this.toolStripFirstPersonButton,
            this.toolStripSeparator2,
            focusSelectedToolStripButton,
            this.zoomSelectedToolStripButton,
            this.zoomAllToolStripButton,
            this.followCamToolStripButton,
            this.gridToolStripButton,
            this.toolStripSeparator3,
            this.sceneLightsToolStripButton,
            this.singleDirLightToolStripButton,
            this.singleDirLightTrackToolStripButton,
            this.toolStripSeparator6,
            this.oneViewportToolStripButton,
            this.twoViewportsToolStripButton,
            this.fourViewportsToolStripButton,
            this.toolStripSeparator4,
            this.showConsoleButton});
            this.navToolStrip.Location = new System.Drawing.Point(0, 0);
            this.navToolStrip.Name = "navToolStrip";
            this.navToolStrip.Size = new System.Drawing.Size(610, 39);
            this.navToolStrip.Stretch = true;
            this.navToolStrip.TabIndex = 0;
            this.navToolStrip.Text = "navToolStrip";
            // 
            // toolStripTrackBallButton
            // 
            this.toolStripTrackBallButton.Checked = true;
            this.toolStripTrackBallButton.CheckOnClick = true;
            this.toolStripTrackBallButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripTrackBallButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripTrackBallButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripTrackBallButton.Image")));
            this.toolStripTrackBallButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripTrackBallButton.Name = "toolStripTrackBallButton";
            this.toolStripTrackBallButton.Size = new System.Drawing.Size(36, 36);
            this.toolStripTrackBallButton.Text = "Trackball Mode";
            this.toolStripTrackBallButton.Click += new System.EventHandler(this.toolStripTrackBallButton_Click);
            // 
            // toolStripFlyModeButton
            // 
            this.toolStripFlyModeButton.CheckOnClick = true;
            this.toolStripFlyModeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFlyModeButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripFlyModeButton.Image")));
            this.toolStripFlyModeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripFlyModeButton.Name = "toolStripFlyModeButton";
            this.toolStripFlyModeButton.Size = new System.Drawing.Size(36, 36);
            this.toolStripFlyModeButton.Text = "Fly Mode";
            this.toolStripFlyModeButton.Click += new System.EventHandler(this.toolStripFlyModeButton_Click);
            // 
            // toolStripFirstPersonButton
            // 
            this.toolStripFirstPersonButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFirstPersonButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripFirstPersonButton.Image")));
            this.toolStripFirstPersonButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripFirstPersonButton.Name = "toolStripFirstPersonButton";
            this.toolStripFirstPersonButton.Size = new System.Drawing.Size(36, 36);
            this.toolStripFirstPersonButton.Text = "First Person Mode";
            this.toolStripFirstPersonButton.Click += new System.EventHandler(this.toolStripFirstPersonButton_Click);
            this.toolStripFirstPersonButton.EnabledChanged += new System.EventHandler(this.toolStripFirstPersonButton_EnabledChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // zoomSelectedToolStripButton
            // 
            this.zoomSelectedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomSelectedToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomSelectedToolStripButton.Image")));
            this.zoomSelectedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomSelectedToolStripButton.Name = "zoomSelectedToolStripButton";
            this.zoomSelectedToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.zoomSelectedToolStripButton.Text = "Zoom Selected";
            this.zoomSelectedToolStripButton.Click += new System.EventHandler(this.zoomSelectedToolStripButton_Click);
            // 
            // zoomAllToolStripButton
            // 
            this.zoomAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomAllToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomAllToolStripButton.Image")));
            this.zoomAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomAllToolStripButton.Name = "zoomAllToolStripButton";
            this.zoomAllToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.zoomAllToolStripButton.Text = "Zoom All";
            this.zoomAllToolStripButton.Click += new System.EventHandler(this.zoomAllToolStripButton_Click);
            // 
            // followCamToolStripButton
            // 
            this.followCamToolStripButton.BackColor = System.Drawing.SystemColors.MenuBar;
            this.followCamToolStripButton.CheckOnClick = true;
            this.followCamToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.followCamToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("followCamToolStripButton.Image")));
            this.followCamToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.followCamToolStripButton.Name = "followCamToolStripButton";
            this.followCamToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.followCamToolStripButton.Text = "Tracker Camera";
            this.followCamToolStripButton.ToolTipText = "Tracker Camera";
            this.followCamToolStripButton.Click += new System.EventHandler(this.followCamToolStripButton_Click);
            // 
            // gridToolStripButton
            // 
            this.gridToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.gridToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("gridToolStripButton.Image")));
            this.gridToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.gridToolStripButton.Name = "gridToolStripButton";
            this.gridToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.gridToolStripButton.Text = "toolStripButton1";
            this.gridToolStripButton.ToolTipText = "Grid Options";
            this.gridToolStripButton.Click += new System.EventHandler(this.gridToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // sceneLightsToolStripButton
            // 
            this.sceneLightsToolStripButton.CheckOnClick = true;
            this.sceneLightsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sceneLightsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("sceneLightsToolStripButton.Image")));
            this.sceneLightsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sceneLightsToolStripButton.Name = "sceneLightsToolStripButton";
            this.sceneLightsToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.sceneLightsToolStripButton.Text = "Use Imported Scene Lights";
            this.sceneLightsToolStripButton.Click += new System.EventHandler(this.sceneLightsToolStripButton_Click);
            // 
            // singleDirLightToolStripButton
            // 
            this.singleDirLightToolStripButton.CheckOnClick = true;
            this.singleDirLightToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.singleDirLightToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("singleDirLightToolStripButton.Image")));
            this.singleDirLightToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.singleDirLightToolStripButton.Name = "singleDirLightToolStripButton";
            this.singleDirLightToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.singleDirLightToolStripButton.Text = "Single Default Dir Light";
            this.singleDirLightToolStripButton.Click += new System.EventHandler(this.singleDirLightToolStripButton_Click);
            // 
            // singleDirLightTrackToolStripButton
            // 
            this.singleDirLightTrackToolStripButton.Checked = true;
            this.singleDirLightTrackToolStripButton.CheckOnClick = true;
            this.singleDirLightTrackToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.singleDirLightTrackToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.singleDirLightTrackToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("singleDirLightTrackToolStripButton.Image")));
            this.singleDirLightTrackToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.singleDirLightTrackToolStripButton.Name = "singleDirLightTrackToolStripButton";
            this.singleDirLightTrackToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.singleDirLightTrackToolStripButton.Text = "Single Dir Light, Track Camera";
            this.singleDirLightTrackToolStripButton.Click += new System.EventHandler(this.singleDirLightTrackToolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // oneViewportToolStripButton
            // 
            this.oneViewportToolStripButton.Checked = true;
            this.oneViewportToolStripButton.CheckOnClick = true;
            this.oneViewportToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.oneViewportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.oneViewportToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("oneViewportToolStripButton.Image")));
            this.oneViewportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.oneViewportToolStripButton.Name = "oneViewportToolStripButton";
            this.oneViewportToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.oneViewportToolStripButton.Text = "Single Viewport";
            this.oneViewportToolStripButton.Click += new System.EventHandler(this.oneViewportToolStripButton_Click);
            // 
            // twoViewportsToolStripButton
            // 
            this.twoViewportsToolStripButton.CheckOnClick = true;
            this.twoViewportsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.twoViewportsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("twoViewportsToolStripButton.Image")));
            this.twoViewportsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.twoViewportsToolStripButton.Name = "twoViewportsToolStripButton";
            this.twoViewportsToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.twoViewportsToolStripButton.Text = "Two viewports, vertical split";
            this.twoViewportsToolStripButton.Click += new System.EventHandler(this.twoViewportsToolStripButton_Click);
            // 
            // fourViewportsToolStripButton
            // 
            this.fourViewportsToolStripButton.CheckOnClick = true;
            this.fourViewportsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fourViewportsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("fourViewportsToolStripButton.Image")));
            this.fourViewportsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fourViewportsToolStripButton.Name = "fourViewportsToolStripButton";
            this.fourViewportsToolStripButton.Size = new System.Drawing.Size(36, 36);
            this.fourViewportsToolStripButton.Text = "Four viewports";
            this.fourViewportsToolStripButton.Click += new System.EventHandler(this.fourViewportsToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // showConsoleButton
            // 
            this.showConsoleButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showConsoleButton.Image = ((System.Drawing.Image)(resources.GetObject("showConsoleButton.Image")));
            this.showConsoleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showConsoleButton.Name = "showConsoleButton";
            this.showConsoleButton.Size = new System.Drawing.Size(54, 36);
            this.showConsoleButton.Text = "Console";
            this.showConsoleButton.Click += new System.EventHandler(this.showConsoleButton_Click);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(325, 546);
            this.tabControl.TabIndex = 0;
            // 
            // viewRenderMenuStrip
            // 
            this.viewRenderMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cameraToolStripMenuItem,
            this.renderToolStripMenuItem,
            this.lightsToolStripMenuItem1,
            this.gridToolStripMenuItem,
            this.toolStripSeparator7,
            this.oneViewportToolStripMenuItem,
            this.twoViewportsToolStripMenuItem,
            this.fourViewportsToolStripMenuItem});
            this.viewRenderMenuStrip.Name = "viewRenderMenuStrip";
            this.viewRenderMenuStrip.Size = new System.Drawing.Size(157, 164);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_wireframe
            // 
            this.cm_wireframe.Name = "cm_wireframe";
            this.cm_wireframe.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_textured
            // 
            this.cm_textured.Name = "cm_textured";
            this.cm_textured.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_lights
            // 
            this.cm_lights.Name = "cm_lights";
            this.cm_lights.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_cullNone
            // 
            this.cm_cullNone.Name = "cm_cullNone";
            this.cm_cullNone.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_cullCw
            // 
            this.cm_cullCw.Name = "cm_cullCw";
            this.cm_cullCw.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_cullCcw
            // 
            this.cm_cullCcw.Name = "cm_cullCcw";
            this.cm_cullCcw.Size = new System.Drawing.Size(32, 19);
            // 
            // cameraToolStripMenuItem1
            // 
            this.cameraToolStripMenuItem1.Name = "cameraToolStripMenuItem1";
            this.cameraToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_editCamera
            // 
            this.cm_editCamera.Name = "cm_editCamera";
            this.cm_editCamera.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 6);
            // 
            // cm_maxStyleTrackball
            // 
            this.cm_maxStyleTrackball.Name = "cm_maxStyleTrackball";
            this.cm_maxStyleTrackball.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_mayaStyleTrackball
            // 
            this.cm_mayaStyleTrackball.Name = "cm_mayaStyleTrackball";
            this.cm_mayaStyleTrackball.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_flyMode
            // 
            this.cm_flyMode.Name = "cm_flyMode";
            this.cm_flyMode.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 6);
            // 
            // cm_perspectiveCam
            // 
            this.cm_perspectiveCam.Name = "cm_perspectiveCam";
            this.cm_perspectiveCam.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_frontCam
            // 
            this.cm_frontCam.Name = "cm_frontCam";
            this.cm_frontCam.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_topCam
            // 
            this.cm_topCam.Name = "cm_topCam";
            this.cm_topCam.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_leftCam
            // 
            this.cm_leftCam.Name = "cm_leftCam";
            this.cm_leftCam.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_rightCam
            // 
            this.cm_rightCam.Name = "cm_rightCam";
            this.cm_rightCam.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_backCam
            // 
            this.cm_backCam.Name = "cm_backCam";
            this.cm_backCam.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_FocusOnSelected
            // 
            this.cm_FocusOnSelected.Name = "cm_FocusOnSelected";
            this.cm_FocusOnSelected.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_zoomSelected
            // 
            this.cm_zoomSelected.Name = "cm_zoomSelected";
            this.cm_zoomSelected.Size = new System.Drawing.Size(32, 19);
            // 
            // cm_zoomExtentsAll
            // 
            this.cm_zoomExtentsAll.Name = "cm_zoomExtentsAll";
            this.cm_zoomExtentsAll.Size = new System.Drawing.Size(32, 19);
            // 
            // ToolUI
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSplitContainer);
            this.Name = "ToolUI";
            this.Size = new System.Drawing.Size(939, 549);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.mainToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.BottomToolStripPanel.PerformLayout();
            this.mainToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.mainToolStripContainer.TopToolStripPanel.PerformLayout();
            this.mainToolStripContainer.ResumeLayout(false);
            this.mainToolStripContainer.PerformLayout();
            this.navToolStrip.ResumeLayout(false);
            this.navToolStrip.PerformLayout();
            this.viewRenderMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
