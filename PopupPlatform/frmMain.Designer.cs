namespace PopupPlatform {
    public partial class frmMain : PopupPlatform.RectangularShapedForm {
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mnuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gettingStartedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIconEnabled = new System.Windows.Forms.NotifyIcon(this.components);
			this.iconList = new System.Windows.Forms.ImageList(this.components);
			this.notifyIconDisabled = new System.Windows.Forms.NotifyIcon(this.components);
            this.lblMessage = new System.Windows.Forms.Label();
            this.timerNavStatus = new System.Windows.Forms.Timer(this.components);
            this.timerHideNavProg = new System.Windows.Forms.Timer(this.components);
            this.ToolTipDefault = new System.Windows.Forms.ToolTip(this.components);
            this.pnlNorth = new PopupControls.FlickerFreePanel();
            this.lblProductName = new System.Windows.Forms.Label();
            this.btnMinimize = new PopupControls.MultistateIconButton();
            this.btnClose = new PopupControls.MultistateIconButton();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.btnSearch = new PopupControls.MultistateIconButton();
            this.btnMainMenu = new PopupControls.MultistateIconButton();
            this.btnPinning = new PopupControls.MultistateIconButton();
            this.txtSearch = new PopupControls.AutoCompleteTextBox.AutoCompleteTextBox();
            this.pnlLeftNavigation = new PopupControls.FlickerFreePanel();
            this.btnPrevious = new PopupControls.MultistateIconButton();
            this.btnNext = new PopupControls.MultistateIconButton();
            this.pnlNWFill1 = new System.Windows.Forms.Panel();
            this.pnlNWFill2 = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.btnRestore = new PopupControls.MultistateIconButton();
            this.pnlResizeTop = new PopupControls.FlickerFreePanel();
            this.pnlNorthWest = new PopupControls.FlickerFreePanel();
            this.pnlResizeNW = new PopupControls.FlickerFreePanel();
            this.pnlMoveTopLeft = new PopupControls.FlickerFreePanel();
            this.pnlResizeLeftA = new PopupControls.FlickerFreePanel();
            this.pnlNorthEast = new PopupControls.FlickerFreePanel();
            this.pnlMoveTopRight = new PopupControls.FlickerFreePanel();
            this.pnlResizeNE = new System.Windows.Forms.Panel();
            this.pnlResizeRightA = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlSouth = new PopupControls.FlickerFreePanel();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.pnlResizeBottom = new PopupControls.FlickerFreePanel();
            this.pnlSouthEast = new PopupControls.FlickerFreePanel();
            this.pnlResizeSE = new PopupControls.FlickerFreePanel();
            this.pnlMoveBottomRight = new PopupControls.FlickerFreePanel();
            this.pnlResizeRightC = new PopupControls.FlickerFreePanel();
            this.pnlSouthWest = new PopupControls.FlickerFreePanel();
            this.pnlMoveBottomLeft = new PopupControls.FlickerFreePanel();
            this.pnlResizeSW = new PopupControls.FlickerFreePanel();
            this.pnlResizeLeftC = new PopupControls.FlickerFreePanel();
            this.pnlWest = new PopupControls.FlickerFreePanel();
            this.pnlResizeLeftB = new PopupControls.FlickerFreePanel();
            this.pnlEast = new PopupControls.FlickerFreePanel();
            this.pnlResizeRightB = new PopupControls.FlickerFreePanel();
            this.pnlMain = new PopupControls.FlickerFreePanel();
            this.pnlBrowser = new PopupControls.FlickerFreePanel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.pnlNavigating = new PopupControls.FlickerFreePanel();
            this.lblDoneNav = new System.Windows.Forms.Label();
            this.lblNavigating = new System.Windows.Forms.Label();
            this.progBarNavigating = new System.Windows.Forms.ProgressBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openInBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tmrUpdateProgress = new System.Windows.Forms.Timer(this.components);
            this.mnuMain.SuspendLayout();
            this.pnlNorth.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.pnlLeftNavigation.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.pnlNorthWest.SuspendLayout();
            this.pnlResizeNW.SuspendLayout();
            this.pnlNorthEast.SuspendLayout();
            this.pnlSouth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.pnlSouthEast.SuspendLayout();
            this.pnlSouthWest.SuspendLayout();
            this.pnlWest.SuspendLayout();
            this.pnlEast.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlBrowser.SuspendLayout();
            this.pnlNavigating.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.toolStripMenuItem2,
            this.restoreToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.gettingStartedToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.ShowImageMargin = false;
            resources.ApplyResources(this.mnuMain, "mnuMain");
            this.mnuMain.Opening += new System.ComponentModel.CancelEventHandler(this.mnuMain_Opening);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // restoreToolStripMenuItem
            // 
            resources.ApplyResources(this.restoreToolStripMenuItem, "restoreToolStripMenuItem");
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // gettingStartedToolStripMenuItem
            // 
            this.gettingStartedToolStripMenuItem.Name = "gettingStartedToolStripMenuItem";
            resources.ApplyResources(this.gettingStartedToolStripMenuItem, "gettingStartedToolStripMenuItem");
            this.gettingStartedToolStripMenuItem.Click += new System.EventHandler(this.gettingStartedToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // notifyIconEnabled
            // 
			this.notifyIconEnabled.ContextMenuStrip = this.mnuMain;
			resources.ApplyResources(this.notifyIconEnabled, "notifyIconEnabled");
			this.notifyIconEnabled.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconEnabled_MouseDoubleClick);
			// 
			// iconList
			// 
			this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconList.ImageStream")));
			this.iconList.TransparentColor = System.Drawing.Color.Transparent;
			this.iconList.Images.SetKeyName(0, "popIke-always-on-top.png");
			this.iconList.Images.SetKeyName(1, "popIke-not-always-on-top.png");
			// 
			// notifyIconDisabled
			// 
			this.notifyIconDisabled.ContextMenuStrip = this.mnuMain;
			resources.ApplyResources(this.notifyIconDisabled, "notifyIconDisabled");
			this.notifyIconDisabled.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconDisabled_MouseDoubleClick);
			// 
			// lblMessage
			// 
			resources.ApplyResources(this.lblMessage, "lblMessage");
			this.lblMessage.BackColor = System.Drawing.Color.White;
			this.lblMessage.Name = "lblMessage";
			// 
			// timerNavStatus
			// 
			this.timerNavStatus.Interval = 200;
			this.timerNavStatus.Tick += new System.EventHandler(this.timerNavStatus_Tick);
			// 
			// timerHideNavProg
			// 
			this.timerHideNavProg.Interval = 700;
			this.timerHideNavProg.Tick += new System.EventHandler(this.timerHideNavProg_Tick);
			// 
			// pnlNorth
			// 
			resources.ApplyResources(this.pnlNorth, "pnlNorth");
			this.pnlNorth.Controls.Add(this.lblProductName);
			this.pnlNorth.Controls.Add(this.btnMinimize);
			this.pnlNorth.Controls.Add(this.btnClose);
			this.pnlNorth.Controls.Add(this.pnlSearch);
			this.pnlNorth.Controls.Add(this.pnlLeftNavigation);
			this.pnlNorth.Controls.Add(this.pnlNWFill1);
			this.pnlNorth.Controls.Add(this.pnlNWFill2);
			this.pnlNorth.Controls.Add(this.pnlTitle);
			this.pnlNorth.Controls.Add(this.pnlResizeTop);
			this.pnlNorth.Controls.Add(this.pnlNorthWest);
			this.pnlNorth.Controls.Add(this.pnlNorthEast);
			this.pnlNorth.Name = "pnlNorth";
			this.pnlNorth.Tag = "peWindowMove";
			this.pnlNorth.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlNorth.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlNorth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlNorth.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// lblProductName
			// 
			resources.ApplyResources(this.lblProductName, "lblProductName");
			this.lblProductName.BackColor = System.Drawing.Color.Transparent;
			this.lblProductName.ForeColor = System.Drawing.Color.White;
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Tag = "peWindowMove";
			this.lblProductName.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.lblProductName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.lblProductName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.lblProductName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// btnMinimize
			// 
			resources.ApplyResources(this.btnMinimize, "btnMinimize");
			this.btnMinimize.BackColor = System.Drawing.Color.Transparent;
			this.btnMinimize.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnMinimize.ButtonImage")));
			this.btnMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnMinimize.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnMinimize.DropDownMenu = null;
			this.btnMinimize.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnMinimize.FlatAppearance.BorderSize = 0;
			this.btnMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnMinimize.ImageDisabled = null;
			this.btnMinimize.ImageMouseHover = ((System.Drawing.Image)(resources.GetObject("btnMinimize.ImageMouseHover")));
			this.btnMinimize.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnMinimize.ImagePressed")));
			this.btnMinimize.Name = "btnMinimize";
			this.btnMinimize.StretchImage = false;
			this.btnMinimize.UseVisualStyleBackColor = false;
			this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.BackColor = System.Drawing.Color.Transparent;
			this.btnClose.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnClose.ButtonImage")));
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.DropDownMenu = null;
			this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnClose.FlatAppearance.BorderSize = 0;
			this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnClose.ImageDisabled = null;
			this.btnClose.ImageMouseHover = ((System.Drawing.Image)(resources.GetObject("btnClose.ImageMouseHover")));
			this.btnClose.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnClose.ImagePressed")));
			this.btnClose.Name = "btnClose";
			this.btnClose.StretchImage = false;
			this.btnClose.TabStop = false;
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pnlSearch
			// 
			resources.ApplyResources(this.pnlSearch, "pnlSearch");
			this.pnlSearch.BackColor = System.Drawing.Color.Transparent;
			this.pnlSearch.Controls.Add(this.btnSearch);
			this.pnlSearch.Controls.Add(this.btnMainMenu);
			this.pnlSearch.Controls.Add(this.btnPinning);
			this.pnlSearch.Controls.Add(this.txtSearch);
			this.pnlSearch.Name = "pnlSearch";
			// 
			// btnSearch
			// 
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.BackColor = System.Drawing.Color.Transparent;
			this.btnSearch.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnSearch.ButtonImage")));
			this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSearch.DropDownMenu = null;
			this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnSearch.FlatAppearance.BorderSize = 0;
			this.btnSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnSearch.ImageDisabled = null;
			this.btnSearch.ImageMouseHover = ((System.Drawing.Image)(resources.GetObject("btnSearch.ImageMouseHover")));
			this.btnSearch.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnSearch.ImagePressed")));
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.StretchImage = false;
			this.btnSearch.UseVisualStyleBackColor = false;
			this.btnSearch.Click += new System.EventHandler(this.AutoCompleteTextSearch);
			// 
			// btnMainMenu
			// 
			resources.ApplyResources(this.btnMainMenu, "btnMainMenu");
			this.btnMainMenu.BackColor = System.Drawing.Color.Transparent;
			this.btnMainMenu.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnMainMenu.ButtonImage")));
			this.btnMainMenu.ContextMenuStrip = this.mnuMain;
			this.btnMainMenu.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnMainMenu.DropDownMenu = this.mnuMain;
			this.btnMainMenu.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnMainMenu.FlatAppearance.BorderSize = 0;
			this.btnMainMenu.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnMainMenu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnMainMenu.ImageDisabled = null;
			this.btnMainMenu.ImageMouseHover = ((System.Drawing.Image)(resources.GetObject("btnMainMenu.ImageMouseHover")));
			this.btnMainMenu.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnMainMenu.ImagePressed")));
			this.btnMainMenu.Name = "btnMainMenu";
			this.btnMainMenu.StretchImage = false;
			this.btnMainMenu.UseVisualStyleBackColor = false;
			this.btnMainMenu.AfterMenuOpen += new PopupControls.MultistateIconButton.NotifyEvent(this.btnMainMenu_AfterMenuOpen);
			this.btnMainMenu.BeforeMenuOpen += new PopupControls.MultistateIconButton.NotifyEvent(this.btnMainMenu_BeforeMenuOpen);
			// 
			// btnPinning
			// 
			resources.ApplyResources(this.btnPinning, "btnPinning");
			this.btnPinning.BackColor = System.Drawing.Color.Transparent;
			this.btnPinning.ButtonImage = null;
			this.btnPinning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPinning.DropDownMenu = null;
			this.btnPinning.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnPinning.FlatAppearance.BorderSize = 0;
			this.btnPinning.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnPinning.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnPinning.ImageDisabled = null;
			this.btnPinning.ImageMouseHover = null;
			this.btnPinning.ImagePressed = null;
			this.btnPinning.Name = "btnPinning";
			this.btnPinning.StretchImage = false;
			this.btnPinning.UseVisualStyleBackColor = false;
			this.btnPinning.Click += new System.EventHandler(this.btnPinning_Click);
			// 
			// txtSearch
			// 
			resources.ApplyResources(this.txtSearch, "txtSearch");
			this.txtSearch.DisablePopup = false;
			this.txtSearch.MaxSearchResult = 20;
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.OnItemsReload = null;
			this.txtSearch.PopupItemAltBackColor = System.Drawing.Color.White;
			this.txtSearch.PopupItemAltBackColorGradientEnd = System.Drawing.Color.White;
			this.txtSearch.PopupItemBackColor = System.Drawing.Color.White;
			this.txtSearch.PopupItemBackColorGradientEnd = System.Drawing.Color.White;
			this.txtSearch.PopupOffset = new System.Drawing.Point(0, 0);
			this.txtSearch.PopupSelectedItemColor = System.Drawing.Color.Blue;
			this.txtSearch.PopupSelectedItemColorGradientEnd = System.Drawing.Color.Blue;
			this.txtSearch.PopupWidth = 196;
			this.txtSearch.UpdateItemsInterval = 60;
			this.txtSearch.UsePopupGradientBrushes = false;
			this.txtSearch.UsePopupItemsAltColors = false;
			this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
			this.txtSearch.DragOver += new System.Windows.Forms.DragEventHandler(this.frmMain_DragOver);
			this.txtSearch.OnShowSettingsClicked += new PopupControls.AutoCompleteTextBox.AutoCompleteTextBox.NotifyEvent(this.txtSearch_OnShowSettingsClicked);
			this.txtSearch.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMain_DragDrop);
			this.txtSearch.OnPopupActivated += new PopupControls.AutoCompleteTextBox.AutoCompleteTextBox.NotifyEvent(this.txtSearch_OnPopupActivated);
			this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
			this.txtSearch.OnItemSelected += new PopupControls.AutoCompleteTextBox.AutoCompleteTextBox.NotifyEvent(this.txtSearch_OnItemSelected);
			this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
			// 
			// pnlLeftNavigation
			// 
			this.pnlLeftNavigation.BackColor = System.Drawing.Color.Transparent;
			this.pnlLeftNavigation.Controls.Add(this.btnPrevious);
			this.pnlLeftNavigation.Controls.Add(this.btnNext);
			resources.ApplyResources(this.pnlLeftNavigation, "pnlLeftNavigation");
			this.pnlLeftNavigation.Name = "pnlLeftNavigation";
			// 
			// btnPrevious
			// 
			this.btnPrevious.BackColor = System.Drawing.Color.Transparent;
			this.btnPrevious.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnPrevious.ButtonImage")));
			this.btnPrevious.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPrevious.DropDownMenu = null;
			this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnPrevious.FlatAppearance.BorderSize = 0;
			this.btnPrevious.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnPrevious, "btnPrevious");
			this.btnPrevious.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btnPrevious.ImageDisabled")));
			this.btnPrevious.ImageMouseHover = ((System.Drawing.Image)(resources.GetObject("btnPrevious.ImageMouseHover")));
			this.btnPrevious.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnPrevious.ImagePressed")));
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.StretchImage = false;
			this.btnPrevious.UseVisualStyleBackColor = false;
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnNext
			// 
			this.btnNext.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnNext.ButtonImage")));
			this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNext.DropDownMenu = null;
			this.btnNext.FlatAppearance.BorderSize = 0;
			this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnNext.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btnNext.ImageDisabled")));
			this.btnNext.ImageMouseHover = ((System.Drawing.Image)(resources.GetObject("btnNext.ImageMouseHover")));
			this.btnNext.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnNext.ImagePressed")));
			this.btnNext.Name = "btnNext";
			this.btnNext.StretchImage = false;
			this.btnNext.UseVisualStyleBackColor = false;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// pnlNWFill1
			// 
			this.pnlNWFill1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pnlNWFill1, "pnlNWFill1");
			this.pnlNWFill1.Name = "pnlNWFill1";
			// 
			// pnlNWFill2
			// 
			this.pnlNWFill2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlNWFill2, "pnlNWFill2");
			this.pnlNWFill2.Name = "pnlNWFill2";
			// 
			// pnlTitle
			// 
			this.pnlTitle.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlTitle, "pnlTitle");
			this.pnlTitle.Controls.Add(this.btnRestore);
			this.pnlTitle.ForeColor = System.Drawing.Color.CornflowerBlue;
			this.pnlTitle.Name = "pnlTitle";
			this.pnlTitle.Tag = "peWindowMove";
			this.pnlTitle.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// btnRestore
			// 
			resources.ApplyResources(this.btnRestore, "btnRestore");
			this.btnRestore.BackColor = System.Drawing.Color.Transparent;
			this.btnRestore.ButtonImage = null;
			this.btnRestore.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnRestore.DropDownMenu = null;
			this.btnRestore.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnRestore.FlatAppearance.BorderSize = 0;
			this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnRestore.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("btnRestore.ImageDisabled")));
			this.btnRestore.ImageMouseHover = null;
			this.btnRestore.ImagePressed = null;
			this.btnRestore.Name = "btnRestore";
			this.btnRestore.StretchImage = false;
			this.btnRestore.UseVisualStyleBackColor = false;
			// 
			// pnlResizeTop
			// 
			resources.ApplyResources(this.pnlResizeTop, "pnlResizeTop");
			this.pnlResizeTop.BackColor = System.Drawing.Color.Transparent;
			this.pnlResizeTop.Name = "pnlResizeTop";
			this.pnlResizeTop.Tag = "peResizeTop";
			this.pnlResizeTop.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlNorthWest
			// 
			this.pnlNorthWest.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlNorthWest, "pnlNorthWest");
			this.pnlNorthWest.Controls.Add(this.pnlResizeNW);
			this.pnlNorthWest.Controls.Add(this.pnlResizeLeftA);
			this.pnlNorthWest.Name = "pnlNorthWest";
			this.pnlNorthWest.Tag = "peWindowMove";
			this.pnlNorthWest.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlNorthWest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlNorthWest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlNorthWest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeNW
			// 
			this.pnlResizeNW.BackColor = System.Drawing.Color.Transparent;
			this.pnlResizeNW.Controls.Add(this.pnlMoveTopLeft);
			resources.ApplyResources(this.pnlResizeNW, "pnlResizeNW");
			this.pnlResizeNW.Name = "pnlResizeNW";
			this.pnlResizeNW.Tag = "peResizeTopLeft";
			this.pnlResizeNW.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeNW.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeNW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeNW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlMoveTopLeft
			// 
			this.pnlMoveTopLeft.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlMoveTopLeft, "pnlMoveTopLeft");
			this.pnlMoveTopLeft.Name = "pnlMoveTopLeft";
			this.pnlMoveTopLeft.Tag = "peWindowMove";
			this.pnlMoveTopLeft.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlMoveTopLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlMoveTopLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlMoveTopLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeLeftA
			// 
			this.pnlResizeLeftA.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeLeftA, "pnlResizeLeftA");
			this.pnlResizeLeftA.Name = "pnlResizeLeftA";
			this.pnlResizeLeftA.Tag = "peResizeLeft";
			this.pnlResizeLeftA.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeLeftA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeLeftA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeLeftA.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlNorthEast
			// 
			resources.ApplyResources(this.pnlNorthEast, "pnlNorthEast");
			this.pnlNorthEast.Controls.Add(this.pnlMoveTopRight);
			this.pnlNorthEast.Controls.Add(this.pnlResizeNE);
			this.pnlNorthEast.Controls.Add(this.pnlResizeRightA);
			this.pnlNorthEast.Name = "pnlNorthEast";
			this.pnlNorthEast.Tag = "peWindowMove";
			this.pnlNorthEast.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlNorthEast.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlNorthEast.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlNorthEast.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlMoveTopRight
			// 
			this.pnlMoveTopRight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlMoveTopRight, "pnlMoveTopRight");
			this.pnlMoveTopRight.Name = "pnlMoveTopRight";
			this.pnlMoveTopRight.Tag = "peWindowMove";
			this.pnlMoveTopRight.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlMoveTopRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlMoveTopRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlMoveTopRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeNE
			// 
			this.pnlResizeNE.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeNE, "pnlResizeNE");
			this.pnlResizeNE.Name = "pnlResizeNE";
			this.pnlResizeNE.Tag = "peResizeTopRight";
			this.pnlResizeNE.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeNE.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeNE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeNE.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeRightA
			// 
			this.pnlResizeRightA.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeRightA, "pnlResizeRightA");
			this.pnlResizeRightA.Name = "pnlResizeRightA";
			this.pnlResizeRightA.Tag = "peResizeRight";
			this.pnlResizeRightA.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeRightA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeRightA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeRightA.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.AutoEllipsis = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.ForeColor = System.Drawing.Color.White;
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Tag = "peWindowMove";
			this.lblTitle.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.lblTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.lblTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlSouth
			// 
			resources.ApplyResources(this.pnlSouth, "pnlSouth");
			this.pnlSouth.Controls.Add(this.pbStatus);
			this.pnlSouth.Controls.Add(this.lblTitle);
			this.pnlSouth.Controls.Add(this.pnlResizeBottom);
			this.pnlSouth.Controls.Add(this.pnlSouthEast);
			this.pnlSouth.Controls.Add(this.pnlSouthWest);
			this.pnlSouth.Name = "pnlSouth";
			this.pnlSouth.Tag = "peWindowMove";
			this.pnlSouth.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlSouth.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlSouth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlSouth.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pbStatus
			// 
			this.pbStatus.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			resources.ApplyResources(this.pbStatus, "pbStatus");
			this.pbStatus.BackColor = System.Drawing.Color.Transparent;
			this.pbStatus.Name = "pbStatus";
			this.pbStatus.TabStop = false;
			// 
			// pnlResizeBottom
			// 
			resources.ApplyResources(this.pnlResizeBottom, "pnlResizeBottom");
			this.pnlResizeBottom.BackColor = System.Drawing.Color.Transparent;
			this.pnlResizeBottom.Name = "pnlResizeBottom";
			this.pnlResizeBottom.Tag = "peResizeBottom";
			this.pnlResizeBottom.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeBottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeBottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlSouthEast
			// 
			this.pnlSouthEast.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlSouthEast, "pnlSouthEast");
			this.pnlSouthEast.Controls.Add(this.pnlResizeSE);
			this.pnlSouthEast.Controls.Add(this.pnlMoveBottomRight);
			this.pnlSouthEast.Controls.Add(this.pnlResizeRightC);
			this.pnlSouthEast.Name = "pnlSouthEast";
			this.pnlSouthEast.Tag = "peWindowMove";
			this.pnlSouthEast.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlSouthEast.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlSouthEast.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlSouthEast.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeSE
			// 
			this.pnlResizeSE.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeSE, "pnlResizeSE");
			this.pnlResizeSE.Name = "pnlResizeSE";
			this.pnlResizeSE.Tag = "peResizeBottomRight";
			this.pnlResizeSE.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeSE.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeSE.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeSE.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlMoveBottomRight
			// 
			this.pnlMoveBottomRight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlMoveBottomRight, "pnlMoveBottomRight");
			this.pnlMoveBottomRight.Name = "pnlMoveBottomRight";
			this.pnlMoveBottomRight.Tag = "peWindowMove";
			this.pnlMoveBottomRight.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlMoveBottomRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlMoveBottomRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlMoveBottomRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeRightC
			// 
			this.pnlResizeRightC.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeRightC, "pnlResizeRightC");
			this.pnlResizeRightC.Name = "pnlResizeRightC";
			this.pnlResizeRightC.Tag = "peResizeRight";
			this.pnlResizeRightC.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeRightC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeRightC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeRightC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlSouthWest
			// 
			resources.ApplyResources(this.pnlSouthWest, "pnlSouthWest");
			this.pnlSouthWest.Controls.Add(this.pnlMoveBottomLeft);
			this.pnlSouthWest.Controls.Add(this.pnlResizeSW);
			this.pnlSouthWest.Controls.Add(this.pnlResizeLeftC);
			this.pnlSouthWest.Name = "pnlSouthWest";
			this.pnlSouthWest.Tag = "peWindowMove";
			this.pnlSouthWest.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlSouthWest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlSouthWest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlSouthWest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlMoveBottomLeft
			// 
			this.pnlMoveBottomLeft.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlMoveBottomLeft, "pnlMoveBottomLeft");
			this.pnlMoveBottomLeft.Name = "pnlMoveBottomLeft";
			this.pnlMoveBottomLeft.Tag = "peWindowMove";
			this.pnlMoveBottomLeft.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlMoveBottomLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlMoveBottomLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlMoveBottomLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeSW
			// 
			this.pnlResizeSW.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeSW, "pnlResizeSW");
			this.pnlResizeSW.Name = "pnlResizeSW";
			this.pnlResizeSW.Tag = "peResizeBottomLeft";
			this.pnlResizeSW.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeSW.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeSW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeSW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeLeftC
			// 
			this.pnlResizeLeftC.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeLeftC, "pnlResizeLeftC");
			this.pnlResizeLeftC.Name = "pnlResizeLeftC";
			this.pnlResizeLeftC.Tag = "peResizeLeft";
			this.pnlResizeLeftC.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeLeftC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeLeftC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeLeftC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlWest
			// 
			resources.ApplyResources(this.pnlWest, "pnlWest");
			this.pnlWest.Controls.Add(this.pnlResizeLeftB);
			this.pnlWest.Name = "pnlWest";
			this.pnlWest.Tag = "peWindowMove";
			this.pnlWest.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlWest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlWest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlWest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlResizeLeftB
			// 
			this.pnlResizeLeftB.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeLeftB, "pnlResizeLeftB");
			this.pnlResizeLeftB.Name = "pnlResizeLeftB";
			this.pnlResizeLeftB.Tag = "peResizeLeft";
			this.pnlResizeLeftB.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeLeftB.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeLeftB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeLeftB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlEast
			// 
			resources.ApplyResources(this.pnlEast, "pnlEast");
			this.pnlEast.Controls.Add(this.pnlResizeRightB);
			this.pnlEast.Name = "pnlEast";
			// 
			// pnlResizeRightB
			// 
			this.pnlResizeRightB.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pnlResizeRightB, "pnlResizeRightB");
			this.pnlResizeRightB.Name = "pnlResizeRightB";
			this.pnlResizeRightB.Tag = "peResizeRight";
			this.pnlResizeRightB.MouseLeave += new System.EventHandler(this.pnl_MouseLeave);
			this.pnlResizeRightB.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseMove);
			this.pnlResizeRightB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
			this.pnlResizeRightB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseUp);
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.White;
			this.pnlMain.Controls.Add(this.pnlBrowser);
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			// 
			// pnlBrowser
			// 
			this.pnlBrowser.BackColor = System.Drawing.Color.White;
			this.pnlBrowser.Controls.Add(this.webBrowser1);
			this.pnlBrowser.Controls.Add(this.pnlNavigating);
			resources.ApplyResources(this.pnlBrowser, "pnlBrowser");
			this.pnlBrowser.ForeColor = System.Drawing.Color.White;
			this.pnlBrowser.Name = "pnlBrowser";
			// 
			// webBrowser1
			// 
			this.webBrowser1.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.webBrowser1, "webBrowser1");
			this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser1.MinimumSize = new System.Drawing.Size(291, 231);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
			this.webBrowser1.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowser1_NewWindow);
			this.webBrowser1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser1_PreviewKeyDown);
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			this.webBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
			// 
			// pnlNavigating
			// 
			resources.ApplyResources(this.pnlNavigating, "pnlNavigating");
			this.pnlNavigating.BackColor = System.Drawing.Color.White;
			this.pnlNavigating.Controls.Add(this.lblDoneNav);
			this.pnlNavigating.Controls.Add(this.lblNavigating);
			this.pnlNavigating.Controls.Add(this.progBarNavigating);
			this.pnlNavigating.Name = "pnlNavigating";
			// 
			// lblDoneNav
			// 
			resources.ApplyResources(this.lblDoneNav, "lblDoneNav");
			this.lblDoneNav.Name = "lblDoneNav";
			// 
			// lblNavigating
			// 
			resources.ApplyResources(this.lblNavigating, "lblNavigating");
			this.lblNavigating.Name = "lblNavigating";
			// 
			// progBarNavigating
			// 
			resources.ApplyResources(this.progBarNavigating, "progBarNavigating");
			this.progBarNavigating.Maximum = 15;
			this.progBarNavigating.Name = "progBarNavigating";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.BackColor = System.Drawing.SystemColors.Menu;
			this.contextMenuStrip1.DropShadowEnabled = false;
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openInBToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.ShowImageMargin = false;
			// 
			// openInBToolStripMenuItem
			// 
			resources.ApplyResources(this.openInBToolStripMenuItem, "openInBToolStripMenuItem");
			this.openInBToolStripMenuItem.ForeColor = System.Drawing.SystemColors.MenuText;
			this.openInBToolStripMenuItem.Name = "openInBToolStripMenuItem";
			this.openInBToolStripMenuItem.Click += new System.EventHandler(this.openInBToolStripMenuItem_Click);
			// 
			// tmrUpdateProgress
			// 
			this.tmrUpdateProgress.Interval = 500;
			this.tmrUpdateProgress.Tick += new System.EventHandler(this.tmrUpdateProgress_Tick);
			// 
			// frmMain
			// 
			this.AllowDrop = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.CancelButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pnlEast);
			this.Controls.Add(this.pnlWest);
			this.Controls.Add(this.pnlSouth);
			this.Controls.Add(this.pnlNorth);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "frmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.TopMost = true;
			this.Deactivate += new System.EventHandler(this.frmMain_Deactivate);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmMain_DragDrop);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.frmMain_DragOver);
			this.mnuMain.ResumeLayout(false);
			this.pnlNorth.ResumeLayout(false);
			this.pnlNorth.PerformLayout();
			this.pnlSearch.ResumeLayout(false);
			this.pnlSearch.PerformLayout();
			this.pnlLeftNavigation.ResumeLayout(false);
			this.pnlTitle.ResumeLayout(false);
			this.pnlNorthWest.ResumeLayout(false);
			this.pnlResizeNW.ResumeLayout(false);
			this.pnlNorthEast.ResumeLayout(false);
			this.pnlSouth.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
			this.pnlSouthEast.ResumeLayout(false);
			this.pnlSouthWest.ResumeLayout(false);
			this.pnlWest.ResumeLayout(false);
			this.pnlEast.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.pnlBrowser.ResumeLayout(false);
			this.pnlNavigating.ResumeLayout(false);
			this.pnlNavigating.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ContextMenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ImageList iconList;
        private System.Windows.Forms.NotifyIcon notifyIconDisabled;
        private System.Windows.Forms.Timer timerNavStatus;
        private System.Windows.Forms.Timer timerHideNavProg;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ToolTip ToolTipDefault;
        private PopupControls.MultistateIconButton btnMinimize;
        private PopupControls.MultistateIconButton btnMainMenu;
        private PopupControls.MultistateIconButton btnPinning;
        private PopupControls.MultistateIconButton btnClose;
        private PopupControls.MultistateIconButton btnRestore;
        private PopupControls.FlickerFreePanel pnlNorth;
        private PopupControls.FlickerFreePanel pnlNorthEast;
        private PopupControls.FlickerFreePanel pnlNorthWest;
        private PopupControls.FlickerFreePanel pnlSouth;
        private PopupControls.FlickerFreePanel pnlSouthWest;
        private PopupControls.FlickerFreePanel pnlSouthEast;
        private PopupControls.FlickerFreePanel pnlWest;
        private PopupControls.FlickerFreePanel pnlEast;
        private PopupControls.FlickerFreePanel pnlResizeNW;
        private System.Windows.Forms.Panel pnlResizeNE;
        private System.Windows.Forms.ToolTip toolTip1;
        private PopupControls.FlickerFreePanel pnlResizeSE;
        private PopupControls.FlickerFreePanel pnlResizeSW;
        private PopupControls.FlickerFreePanel pnlResizeTop;
        private PopupControls.FlickerFreePanel pnlResizeLeftA;
        private PopupControls.FlickerFreePanel pnlResizeLeftC;
        private PopupControls.FlickerFreePanel pnlResizeLeftB;
        private System.Windows.Forms.Panel pnlResizeRightA;
        private PopupControls.FlickerFreePanel pnlResizeRightC;
        private PopupControls.FlickerFreePanel pnlResizeRightB;
        private PopupControls.FlickerFreePanel pnlResizeBottom;
        private PopupControls.FlickerFreePanel pnlMoveTopLeft;
        private PopupControls.FlickerFreePanel pnlMoveBottomRight;
        private PopupControls.FlickerFreePanel pnlMoveBottomLeft;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pbStatus;
        private PopupControls.FlickerFreePanel pnlMain;
        private PopupControls.FlickerFreePanel pnlBrowser;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private PopupControls.FlickerFreePanel pnlNavigating;
        private System.Windows.Forms.Label lblDoneNav;
        private System.Windows.Forms.Label lblNavigating;
        private System.Windows.Forms.ProgressBar progBarNavigating;
        private System.Windows.Forms.Panel pnlSearch;
        private PopupControls.AutoCompleteTextBox.AutoCompleteTextBox txtSearch;
        private System.Windows.Forms.ToolStripMenuItem gettingStartedToolStripMenuItem;
        private PopupControls.FlickerFreePanel pnlMoveTopRight;
		private System.Windows.Forms.NotifyIcon notifyIconEnabled;
		private System.Windows.Forms.Timer tmrUpdateProgress;
		private System.Windows.Forms.Panel pnlTitle;
		private System.Windows.Forms.Panel pnlNWFill2;
		private System.Windows.Forms.Panel pnlNWFill1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem openInBToolStripMenuItem;
        private PopupControls.FlickerFreePanel pnlLeftNavigation;
        private PopupControls.MultistateIconButton btnPrevious;
        private PopupControls.MultistateIconButton btnNext;
        private PopupControls.MultistateIconButton btnSearch;
        private System.Windows.Forms.Label lblProductName;
    }
}
