/*
 * A modal settings dialog that copies values from the Settings.Instance singleton into its
 * controls, lets the user edit text capture, server, appearance and search-class options, and
 * writes the values back. ExecuteDialog fills the combos and builds the search-class checkboxes,
 * then loads the stored values, then shows the form; that order matters because selecting values
 * needs those items and boxes to exist. Radio-button handlers keep the chosen tags in two string
 * fields that ApplySettings saves. The clipboard modifier combo and key box both feed
 * ValidateModifiers, which uses a click-time snapshot and a re-entry flag to undo a modifier
 * choice the key cannot use. OK closes the dialog only when at least one search class is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PopupControls;

namespace PopupPlatform
{
  public class SettingsDlg : System.Windows.Forms.Form
  {
    // Callback procedure that will disable the keyboard and mouse hooks registrations
    // if the dialog considers necessary to temporarily disable them
    public delegate void DisableCaptureProc();
    // Callback procedure that will enable the keyboard and mouse hooks registrations
    public delegate void EnableCaptureProc();

    /// <summary>
    /// Preview opacity, from the track bar value divided by 100.
    /// </summary>
    private double fTransparencySettings;
    /// <summary>
    /// Set by the TextChanged handler shared by the server name, port, user name and password
    /// boxes, and cleared once ShowCurrentSettings has filled them.
    /// </summary>
    private bool fServerConfigWasChanged;
    private bool fFirstModifierToolTipShow = true;
    private SettingsDlg.DisableCaptureProc fDisableCaptureProc;
    private SettingsDlg.EnableCaptureProc fEnableCaptureProc;
    /// <summary>
    /// True only while ValidateModifiers is moving the combo back, so the nested
    /// SelectedIndexChanged call returns at once instead of validating again.
    /// </summary>
    private bool fValidatingModifiers = false;
    /// <summary>
    /// Null until the clipboard modifier combo is first clicked; after that it holds the ComboItem
    /// data selected at click time, or a boxed 0 if nothing was selected.
    /// </summary>
    private object fPreviousSelectedValue;
    /// <summary>
    /// Tag of the checked result-count button, which is saved as InitialResultCount.
    /// </summary>
    private string fSelectedResultCount = String.Empty;
    /// <summary>
    /// Tag of the checked font-size button, which is saved as FontSize.
    /// </summary>
    private string fSelectedFontSize = String.Empty;

    private System.Windows.Forms.TabControl pgcSettings;
    private System.Windows.Forms.TabPage tabServerConfig;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.TabPage tabAppearance;
    private System.Windows.Forms.ColorDialog colorDialog;
    private System.Windows.Forms.ToolTip toolTipOnlyModifiers;
    private System.Windows.Forms.ToolTip toolTipKeyWithModifiers;
    private ContextMenuStrip contextMenuStrip1;
    private Label lblPort;
    private TextBox txtPort;
    private TextBox txtServerName;
    private TextBox txtPassword;
    private Label lblPassword;
    private TextBox txtUserName;
    private Label lblUserName;
    private Label lblServerName;
    private CheckBox chkShowPreview;
    private TrackBar trackBarTransparency;
    private Label label3;
    private GroupBox gbFontSize;
    private RadioButton rbLarge;
    private RadioButton rbMedium;
    private RadioButton rbSmall;
    private RadioButton rbOneHundred;
    private RadioButton rbFifty;
    private RadioButton rbTwenty;
    private CheckBox chkShowWelcome;
    private Label label1;
    private TabPage tabTextCapture;
    private CheckBox chkUseClipboardCapture;
    private CheckBox chkUseMouseCapture;
    private Label lblMouseCapture;
    private Label lblClipboardCapture;
    private Label lblMouseCaptureButton;
    private Label lblMouseCaptureKeys;
    private Button pictMouseDragColor;
    private Label lblHighlightColor;
    private ComboBox cmbKeys;
    private ComboBox cmbMouseButton;
    private Label label4;
    private Label label5;
    private ComboBox cmbClipboardCapture;
    private KeyboardKeyTextBox txtClipboardKey;
    private ToolTip toolTipNoModifiers;
    private GroupBox grpWelcomeScreen;
    private GroupBox grpSearchResults;
    private Label lblInitialDisplay;
    private Panel pnlSearchResultsLine;
    private Panel pnlLine2;
    private TabPage tabSearchClasses;
    private Label label2;
    private Button btnRemoveAllClasses;
    private Button btnSelectAllClasses;
    private GroupBox grpSearchClasses;
    private GroupBox groupBox1;
    private ComboBox cmbLanguages;
    private Label label6;
    private Label label7;
    private CheckBox chkEnableDesktopSSO;
    private GroupBox grpUserCredentials;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Null until createCheckboxesForSearchableClasses runs. ApplySettings and the select-all and
    /// remove-all buttons enumerate it with no null check, so they depend on InitControlValues
    /// having run first.
    /// </summary>
    private Dictionary<String, CheckBox> fSearchClassesControls;

    /// <summary>
    /// Both callbacks are only stored here.
    /// </summary>
    public SettingsDlg(SettingsDlg.DisableCaptureProc disableProc, SettingsDlg.EnableCaptureProc enableProc)
    {
      fDisableCaptureProc = disableProc;
      fEnableCaptureProc = enableProc;

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Must follow InitializeComponent, which creates the tab being removed.
      if (!Settings.Instance.EnableHostConfiguration)
        pgcSettings.TabPages.Remove(tabServerConfig);
    }

    /// <summary>
    /// Read after the dialog closes to learn whether the user edited a server field. Retyping the
    /// same text still counts, because every keystroke raises TextChanged.
    /// </summary>
    public bool ServerConfigWasChanged
    {
      get { return fServerConfigWasChanged; }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDlg));
      this.pgcSettings = new System.Windows.Forms.TabControl();
      this.tabTextCapture = new System.Windows.Forms.TabPage();
      this.pnlLine2 = new System.Windows.Forms.Panel();
      this.txtClipboardKey = new PopupControls.KeyboardKeyTextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.cmbClipboardCapture = new System.Windows.Forms.ComboBox();
      this.cmbMouseButton = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.cmbKeys = new System.Windows.Forms.ComboBox();
      this.pictMouseDragColor = new System.Windows.Forms.Button();
      this.lblHighlightColor = new System.Windows.Forms.Label();
      this.lblMouseCaptureButton = new System.Windows.Forms.Label();
      this.lblMouseCaptureKeys = new System.Windows.Forms.Label();
      this.lblClipboardCapture = new System.Windows.Forms.Label();
      this.lblMouseCapture = new System.Windows.Forms.Label();
      this.chkUseClipboardCapture = new System.Windows.Forms.CheckBox();
      this.chkUseMouseCapture = new System.Windows.Forms.CheckBox();
      this.tabServerConfig = new System.Windows.Forms.TabPage();
      this.grpUserCredentials = new System.Windows.Forms.GroupBox();
      this.txtPassword = new System.Windows.Forms.TextBox();
      this.lblUserName = new System.Windows.Forms.Label();
      this.txtUserName = new System.Windows.Forms.TextBox();
      this.lblPassword = new System.Windows.Forms.Label();
      this.chkEnableDesktopSSO = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.lblPort = new System.Windows.Forms.Label();
      this.txtPort = new System.Windows.Forms.TextBox();
      this.txtServerName = new System.Windows.Forms.TextBox();
      this.lblServerName = new System.Windows.Forms.Label();
      this.tabAppearance = new System.Windows.Forms.TabPage();
      this.grpSearchResults = new System.Windows.Forms.GroupBox();
      this.pnlSearchResultsLine = new System.Windows.Forms.Panel();
      this.rbOneHundred = new System.Windows.Forms.RadioButton();
      this.lblInitialDisplay = new System.Windows.Forms.Label();
      this.rbFifty = new System.Windows.Forms.RadioButton();
      this.rbTwenty = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.cmbLanguages = new System.Windows.Forms.ComboBox();
      this.grpWelcomeScreen = new System.Windows.Forms.GroupBox();
      this.chkShowWelcome = new System.Windows.Forms.CheckBox();
      this.chkShowPreview = new System.Windows.Forms.CheckBox();
      this.label3 = new System.Windows.Forms.Label();
      this.trackBarTransparency = new System.Windows.Forms.TrackBar();
      this.gbFontSize = new System.Windows.Forms.GroupBox();
      this.rbLarge = new System.Windows.Forms.RadioButton();
      this.rbMedium = new System.Windows.Forms.RadioButton();
      this.rbSmall = new System.Windows.Forms.RadioButton();
      this.tabSearchClasses = new System.Windows.Forms.TabPage();
      this.grpSearchClasses = new System.Windows.Forms.GroupBox();
      this.btnRemoveAllClasses = new System.Windows.Forms.Button();
      this.btnSelectAllClasses = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.toolTipOnlyModifiers = new System.Windows.Forms.ToolTip(this.components);
      this.toolTipKeyWithModifiers = new System.Windows.Forms.ToolTip(this.components);
      this.toolTipNoModifiers = new System.Windows.Forms.ToolTip(this.components);
      this.pgcSettings.SuspendLayout();
      this.tabTextCapture.SuspendLayout();
      this.tabServerConfig.SuspendLayout();
      this.grpUserCredentials.SuspendLayout();
      this.tabAppearance.SuspendLayout();
      this.grpSearchResults.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.grpWelcomeScreen.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBarTransparency)).BeginInit();
      this.gbFontSize.SuspendLayout();
      this.tabSearchClasses.SuspendLayout();
      this.SuspendLayout();
      // 
      // pgcSettings
      // 
      this.pgcSettings.Controls.Add(this.tabTextCapture);
      this.pgcSettings.Controls.Add(this.tabServerConfig);
      this.pgcSettings.Controls.Add(this.tabAppearance);
      this.pgcSettings.Controls.Add(this.tabSearchClasses);
      resources.ApplyResources(this.pgcSettings, "pgcSettings");
      this.pgcSettings.Name = "pgcSettings";
      this.pgcSettings.SelectedIndex = 0;
      // 
      // tabTextCapture
      // 
      this.tabTextCapture.Controls.Add(this.pnlLine2);
      this.tabTextCapture.Controls.Add(this.txtClipboardKey);
      this.tabTextCapture.Controls.Add(this.label5);
      this.tabTextCapture.Controls.Add(this.cmbClipboardCapture);
      this.tabTextCapture.Controls.Add(this.cmbMouseButton);
      this.tabTextCapture.Controls.Add(this.label4);
      this.tabTextCapture.Controls.Add(this.cmbKeys);
      this.tabTextCapture.Controls.Add(this.pictMouseDragColor);
      this.tabTextCapture.Controls.Add(this.lblHighlightColor);
      this.tabTextCapture.Controls.Add(this.lblMouseCaptureButton);
      this.tabTextCapture.Controls.Add(this.lblMouseCaptureKeys);
      this.tabTextCapture.Controls.Add(this.lblClipboardCapture);
      this.tabTextCapture.Controls.Add(this.lblMouseCapture);
      this.tabTextCapture.Controls.Add(this.chkUseClipboardCapture);
      this.tabTextCapture.Controls.Add(this.chkUseMouseCapture);
      resources.ApplyResources(this.tabTextCapture, "tabTextCapture");
      this.tabTextCapture.Name = "tabTextCapture";
      this.tabTextCapture.UseVisualStyleBackColor = true;
      // 
      // pnlLine2
      // 
      this.pnlLine2.BackColor = System.Drawing.Color.DarkGray;
      resources.ApplyResources(this.pnlLine2, "pnlLine2");
      this.pnlLine2.Name = "pnlLine2";
      // 
      // txtClipboardKey
      // 
      resources.ApplyResources(this.txtClipboardKey, "txtClipboardKey");
      this.txtClipboardKey.Name = "txtClipboardKey";
      this.txtClipboardKey.SelectedKeyCode = System.Windows.Forms.Keys.None;
      this.txtClipboardKey.TextChanged += new System.EventHandler(this.txtClipboardKey_TextChanged);
      this.txtClipboardKey.Leave += new System.EventHandler(this.txtClipboardKey_Leave);
      this.txtClipboardKey.Enter += new System.EventHandler(this.txtKeyboardKey_Enter);
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // cmbClipboardCapture
      // 
      this.cmbClipboardCapture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbClipboardCapture.FormattingEnabled = true;
      resources.ApplyResources(this.cmbClipboardCapture, "cmbClipboardCapture");
      this.cmbClipboardCapture.Name = "cmbClipboardCapture";
      this.cmbClipboardCapture.SelectedIndexChanged += new System.EventHandler(this.cmbClipboardCapture_SelectedIndexChanged);
      this.cmbClipboardCapture.Leave += new System.EventHandler(this.cmbKeyboardCapture_Leave);
      this.cmbClipboardCapture.Click += new System.EventHandler(this.comboBox_Click);
      // 
      // cmbMouseButton
      // 
      this.cmbMouseButton.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbMouseButton.FormattingEnabled = true;
      resources.ApplyResources(this.cmbMouseButton, "cmbMouseButton");
      this.cmbMouseButton.Name = "cmbMouseButton";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // cmbKeys
      // 
      this.cmbKeys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbKeys.FormattingEnabled = true;
      resources.ApplyResources(this.cmbKeys, "cmbKeys");
      this.cmbKeys.Name = "cmbKeys";
      // 
      // pictMouseDragColor
      // 
      resources.ApplyResources(this.pictMouseDragColor, "pictMouseDragColor");
      this.pictMouseDragColor.Name = "pictMouseDragColor";
      this.pictMouseDragColor.Click += new System.EventHandler(this.pictMouseDragColor_Click);
      // 
      // lblHighlightColor
      // 
      resources.ApplyResources(this.lblHighlightColor, "lblHighlightColor");
      this.lblHighlightColor.Name = "lblHighlightColor";
      // 
      // lblMouseCaptureButton
      // 
      resources.ApplyResources(this.lblMouseCaptureButton, "lblMouseCaptureButton");
      this.lblMouseCaptureButton.Name = "lblMouseCaptureButton";
      // 
      // lblMouseCaptureKeys
      // 
      this.lblMouseCaptureKeys.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      resources.ApplyResources(this.lblMouseCaptureKeys, "lblMouseCaptureKeys");
      this.lblMouseCaptureKeys.Name = "lblMouseCaptureKeys";
      // 
      // lblClipboardCapture
      // 
      resources.ApplyResources(this.lblClipboardCapture, "lblClipboardCapture");
      this.lblClipboardCapture.ForeColor = System.Drawing.Color.Gray;
      this.lblClipboardCapture.Name = "lblClipboardCapture";
      // 
      // lblMouseCapture
      // 
      resources.ApplyResources(this.lblMouseCapture, "lblMouseCapture");
      this.lblMouseCapture.ForeColor = System.Drawing.Color.Gray;
      this.lblMouseCapture.Name = "lblMouseCapture";
      // 
      // chkUseClipboardCapture
      // 
      resources.ApplyResources(this.chkUseClipboardCapture, "chkUseClipboardCapture");
      this.chkUseClipboardCapture.Checked = true;
      this.chkUseClipboardCapture.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkUseClipboardCapture.Name = "chkUseClipboardCapture";
      this.chkUseClipboardCapture.UseVisualStyleBackColor = true;
      this.chkUseClipboardCapture.CheckedChanged += new System.EventHandler(this.chkCaptureClipboard_CheckedChanged);
      // 
      // chkUseMouseCapture
      // 
      resources.ApplyResources(this.chkUseMouseCapture, "chkUseMouseCapture");
      this.chkUseMouseCapture.Checked = true;
      this.chkUseMouseCapture.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkUseMouseCapture.Name = "chkUseMouseCapture";
      this.chkUseMouseCapture.UseVisualStyleBackColor = true;
      this.chkUseMouseCapture.CheckedChanged += new System.EventHandler(this.chkMouseCapture_CheckedChanged);
      // 
      // tabServerConfig
      // 
      this.tabServerConfig.Controls.Add(this.grpUserCredentials);
      this.tabServerConfig.Controls.Add(this.chkEnableDesktopSSO);
      this.tabServerConfig.Controls.Add(this.label1);
      this.tabServerConfig.Controls.Add(this.lblPort);
      this.tabServerConfig.Controls.Add(this.txtPort);
      this.tabServerConfig.Controls.Add(this.txtServerName);
      this.tabServerConfig.Controls.Add(this.lblServerName);
      resources.ApplyResources(this.tabServerConfig, "tabServerConfig");
      this.tabServerConfig.Name = "tabServerConfig";
      this.tabServerConfig.UseVisualStyleBackColor = true;
      this.tabServerConfig.TextChanged += new System.EventHandler(this.txtServerName_TextChanged);
      // 
      // grpUserCredentials
      // 
      this.grpUserCredentials.Controls.Add(this.txtPassword);
      this.grpUserCredentials.Controls.Add(this.lblUserName);
      this.grpUserCredentials.Controls.Add(this.txtUserName);
      this.grpUserCredentials.Controls.Add(this.lblPassword);
      resources.ApplyResources(this.grpUserCredentials, "grpUserCredentials");
      this.grpUserCredentials.Name = "grpUserCredentials";
      this.grpUserCredentials.TabStop = false;
      // 
      // txtPassword
      // 
      resources.ApplyResources(this.txtPassword, "txtPassword");
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.TextChanged += new System.EventHandler(this.txtServerName_TextChanged);
      // 
      // lblUserName
      // 
      resources.ApplyResources(this.lblUserName, "lblUserName");
      this.lblUserName.Name = "lblUserName";
      // 
      // txtUserName
      // 
      resources.ApplyResources(this.txtUserName, "txtUserName");
      this.txtUserName.Name = "txtUserName";
      this.txtUserName.TextChanged += new System.EventHandler(this.txtServerName_TextChanged);
      // 
      // lblPassword
      // 
      resources.ApplyResources(this.lblPassword, "lblPassword");
      this.lblPassword.Name = "lblPassword";
      // 
      // chkEnableDesktopSSO
      // 
      this.chkEnableDesktopSSO.Checked = true;
      this.chkEnableDesktopSSO.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.chkEnableDesktopSSO, "chkEnableDesktopSSO");
      this.chkEnableDesktopSSO.Name = "chkEnableDesktopSSO";
      this.chkEnableDesktopSSO.UseVisualStyleBackColor = true;
      this.chkEnableDesktopSSO.CheckedChanged += new System.EventHandler(this.chkEnableDesktopSSO_CheckedChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // lblPort
      // 
      resources.ApplyResources(this.lblPort, "lblPort");
      this.lblPort.Name = "lblPort";
      // 
      // txtPort
      // 
      resources.ApplyResources(this.txtPort, "txtPort");
      this.txtPort.Name = "txtPort";
      this.txtPort.TextChanged += new System.EventHandler(this.txtServerName_TextChanged);
      // 
      // txtServerName
      // 
      resources.ApplyResources(this.txtServerName, "txtServerName");
      this.txtServerName.Name = "txtServerName";
      this.txtServerName.TextChanged += new System.EventHandler(this.txtServerName_TextChanged);
      // 
      // lblServerName
      // 
      resources.ApplyResources(this.lblServerName, "lblServerName");
      this.lblServerName.Name = "lblServerName";
      // 
      // tabAppearance
      // 
      this.tabAppearance.Controls.Add(this.grpSearchResults);
      this.tabAppearance.Controls.Add(this.groupBox1);
      this.tabAppearance.Controls.Add(this.grpWelcomeScreen);
      this.tabAppearance.Controls.Add(this.chkShowPreview);
      this.tabAppearance.Controls.Add(this.label3);
      this.tabAppearance.Controls.Add(this.trackBarTransparency);
      this.tabAppearance.Controls.Add(this.gbFontSize);
      resources.ApplyResources(this.tabAppearance, "tabAppearance");
      this.tabAppearance.Name = "tabAppearance";
      this.tabAppearance.UseVisualStyleBackColor = true;
      // 
      // grpSearchResults
      // 
      this.grpSearchResults.Controls.Add(this.pnlSearchResultsLine);
      this.grpSearchResults.Controls.Add(this.rbOneHundred);
      this.grpSearchResults.Controls.Add(this.lblInitialDisplay);
      this.grpSearchResults.Controls.Add(this.rbFifty);
      this.grpSearchResults.Controls.Add(this.rbTwenty);
      resources.ApplyResources(this.grpSearchResults, "grpSearchResults");
      this.grpSearchResults.Name = "grpSearchResults";
      this.grpSearchResults.TabStop = false;
      // 
      // pnlSearchResultsLine
      // 
      this.pnlSearchResultsLine.BackColor = System.Drawing.Color.DarkGray;
      resources.ApplyResources(this.pnlSearchResultsLine, "pnlSearchResultsLine");
      this.pnlSearchResultsLine.Name = "pnlSearchResultsLine";
      // 
      // rbOneHundred
      // 
      resources.ApplyResources(this.rbOneHundred, "rbOneHundred");
      this.rbOneHundred.Name = "rbOneHundred";
      this.rbOneHundred.Tag = "100";
      this.rbOneHundred.UseVisualStyleBackColor = true;
      this.rbOneHundred.CheckedChanged += new System.EventHandler(this.rbTwenty_CheckedChanged);
      // 
      // lblInitialDisplay
      // 
      resources.ApplyResources(this.lblInitialDisplay, "lblInitialDisplay");
      this.lblInitialDisplay.Name = "lblInitialDisplay";
      // 
      // rbFifty
      // 
      resources.ApplyResources(this.rbFifty, "rbFifty");
      this.rbFifty.Name = "rbFifty";
      this.rbFifty.Tag = "50";
      this.rbFifty.UseVisualStyleBackColor = true;
      this.rbFifty.CheckedChanged += new System.EventHandler(this.rbTwenty_CheckedChanged);
      // 
      // rbTwenty
      // 
      resources.ApplyResources(this.rbTwenty, "rbTwenty");
      this.rbTwenty.Checked = true;
      this.rbTwenty.Name = "rbTwenty";
      this.rbTwenty.TabStop = true;
      this.rbTwenty.Tag = "20";
      this.rbTwenty.UseVisualStyleBackColor = true;
      this.rbTwenty.CheckedChanged += new System.EventHandler(this.rbTwenty_CheckedChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.cmbLanguages);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // cmbLanguages
      // 
      this.cmbLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbLanguages.FormattingEnabled = true;
      resources.ApplyResources(this.cmbLanguages, "cmbLanguages");
      this.cmbLanguages.Name = "cmbLanguages";
      this.cmbLanguages.Sorted = true;
      // 
      // grpWelcomeScreen
      // 
      this.grpWelcomeScreen.Controls.Add(this.chkShowWelcome);
      resources.ApplyResources(this.grpWelcomeScreen, "grpWelcomeScreen");
      this.grpWelcomeScreen.Name = "grpWelcomeScreen";
      this.grpWelcomeScreen.TabStop = false;
      // 
      // chkShowWelcome
      // 
      resources.ApplyResources(this.chkShowWelcome, "chkShowWelcome");
      this.chkShowWelcome.Checked = true;
      this.chkShowWelcome.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkShowWelcome.Name = "chkShowWelcome";
      this.chkShowWelcome.UseVisualStyleBackColor = true;
      // 
      // chkShowPreview
      // 
      resources.ApplyResources(this.chkShowPreview, "chkShowPreview");
      this.chkShowPreview.Name = "chkShowPreview";
      this.chkShowPreview.UseVisualStyleBackColor = true;
      this.chkShowPreview.CheckedChanged += new System.EventHandler(this.chkShowPreview_CheckedChanged);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // trackBarTransparency
      // 
      this.trackBarTransparency.BackColor = System.Drawing.Color.WhiteSmoke;
      resources.ApplyResources(this.trackBarTransparency, "trackBarTransparency");
      this.trackBarTransparency.Maximum = 100;
      this.trackBarTransparency.Minimum = 15;
      this.trackBarTransparency.Name = "trackBarTransparency";
      this.trackBarTransparency.TickStyle = System.Windows.Forms.TickStyle.None;
      this.trackBarTransparency.Value = 89;
      this.trackBarTransparency.Scroll += new System.EventHandler(this.trackBarTransparency_Scroll);
      // 
      // gbFontSize
      // 
      this.gbFontSize.BackColor = System.Drawing.Color.Transparent;
      this.gbFontSize.Controls.Add(this.rbLarge);
      this.gbFontSize.Controls.Add(this.rbMedium);
      this.gbFontSize.Controls.Add(this.rbSmall);
      resources.ApplyResources(this.gbFontSize, "gbFontSize");
      this.gbFontSize.Name = "gbFontSize";
      this.gbFontSize.TabStop = false;
      // 
      // rbLarge
      // 
      resources.ApplyResources(this.rbLarge, "rbLarge");
      this.rbLarge.Name = "rbLarge";
      this.rbLarge.Tag = "l";
      this.rbLarge.UseVisualStyleBackColor = true;
      this.rbLarge.CheckedChanged += new System.EventHandler(this.rbSmall_CheckedChanged);
      // 
      // rbMedium
      // 
      resources.ApplyResources(this.rbMedium, "rbMedium");
      this.rbMedium.Checked = true;
      this.rbMedium.Name = "rbMedium";
      this.rbMedium.TabStop = true;
      this.rbMedium.Tag = "m";
      this.rbMedium.UseVisualStyleBackColor = true;
      this.rbMedium.CheckedChanged += new System.EventHandler(this.rbSmall_CheckedChanged);
      // 
      // rbSmall
      // 
      resources.ApplyResources(this.rbSmall, "rbSmall");
      this.rbSmall.Name = "rbSmall";
      this.rbSmall.Tag = "s";
      this.rbSmall.UseVisualStyleBackColor = true;
      this.rbSmall.CheckedChanged += new System.EventHandler(this.rbSmall_CheckedChanged);
      // 
      // tabSearchClasses
      // 
      this.tabSearchClasses.Controls.Add(this.grpSearchClasses);
      this.tabSearchClasses.Controls.Add(this.btnRemoveAllClasses);
      this.tabSearchClasses.Controls.Add(this.btnSelectAllClasses);
      this.tabSearchClasses.Controls.Add(this.label2);
      resources.ApplyResources(this.tabSearchClasses, "tabSearchClasses");
      this.tabSearchClasses.Name = "tabSearchClasses";
      this.tabSearchClasses.UseVisualStyleBackColor = true;
      // 
      // grpSearchClasses
      // 
      resources.ApplyResources(this.grpSearchClasses, "grpSearchClasses");
      this.grpSearchClasses.Name = "grpSearchClasses";
      this.grpSearchClasses.TabStop = false;
      // 
      // btnRemoveAllClasses
      // 
      resources.ApplyResources(this.btnRemoveAllClasses, "btnRemoveAllClasses");
      this.btnRemoveAllClasses.Name = "btnRemoveAllClasses";
      this.btnRemoveAllClasses.UseVisualStyleBackColor = true;
      this.btnRemoveAllClasses.Click += new System.EventHandler(this.btnRemoveAllClasses_Click);
      // 
      // btnSelectAllClasses
      // 
      resources.ApplyResources(this.btnSelectAllClasses, "btnSelectAllClasses");
      this.btnSelectAllClasses.Name = "btnSelectAllClasses";
      this.btnSelectAllClasses.UseVisualStyleBackColor = true;
      this.btnSelectAllClasses.Click += new System.EventHandler(this.btnSelectAllClasses_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
      // 
      // btnOk
      // 
      resources.ApplyResources(this.btnOk, "btnOk");
      this.btnOk.Name = "btnOk";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // toolTipOnlyModifiers
      // 
      this.toolTipOnlyModifiers.AutoPopDelay = 5000;
      this.toolTipOnlyModifiers.InitialDelay = 0;
      this.toolTipOnlyModifiers.IsBalloon = true;
      this.toolTipOnlyModifiers.ReshowDelay = 0;
      this.toolTipOnlyModifiers.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      // 
      // toolTipKeyWithModifiers
      // 
      this.toolTipKeyWithModifiers.AutoPopDelay = 7000;
      this.toolTipKeyWithModifiers.InitialDelay = 0;
      this.toolTipKeyWithModifiers.IsBalloon = true;
      this.toolTipKeyWithModifiers.ReshowDelay = 0;
      // 
      // SettingsDlg
      // 
      this.AcceptButton = this.btnOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.pgcSettings);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsDlg";
      this.Deactivate += new System.EventHandler(this.SettingsDlg_Deactivate);
      this.Activated += new System.EventHandler(this.SettingsDlg_Activated);
      this.Move += new System.EventHandler(this.SettingsDlg_Move);
      this.pgcSettings.ResumeLayout(false);
      this.tabTextCapture.ResumeLayout(false);
      this.tabTextCapture.PerformLayout();
      this.tabServerConfig.ResumeLayout(false);
      this.tabServerConfig.PerformLayout();
      this.grpUserCredentials.ResumeLayout(false);
      this.grpUserCredentials.PerformLayout();
      this.tabAppearance.ResumeLayout(false);
      this.tabAppearance.PerformLayout();
      this.grpSearchResults.ResumeLayout(false);
      this.grpSearchResults.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.grpWelcomeScreen.ResumeLayout(false);
      this.grpWelcomeScreen.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.trackBarTransparency)).EndInit();
      this.gbFontSize.ResumeLayout(false);
      this.gbFontSize.PerformLayout();
      this.tabSearchClasses.ResumeLayout(false);
      this.tabSearchClasses.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Matches on ComboItem.Data.Equals, so the boxed type must match too: an int 4 does not equal
    /// a long 4. Every item must be a ComboItem or the cast throws. If nothing matches, the
    /// selection is cleared (-1).
    /// </summary>
    private void SetComboBoxSelItem(ComboBox cmb, object ItemData)
    {
      foreach (object Item in cmb.Items)
      {
        if (((PopupControls.ComboItem)Item).Data.Equals(ItemData))
        {
          // Setting SelectedItem raises SelectedIndexChanged when the selection changes. For the
          // clipboard combo this re-enters ValidateModifiers.
          cmb.SelectedItem = Item;
          return;
        }
      }
      // No item matched, so the combo shows no selection. GetComboSelItem then returns 0 for it.
      cmb.SelectedIndex = -1;
    }

    /// <summary>
    /// Returns a boxed int 0 when nothing is selected. Callers cast the result to the type their
    /// combo stores.
    /// </summary>
    private object GetComboSelItem(ComboBox cmb)
    {
      if (cmb.SelectedItem != null)
      {
        // The boxed value is the one passed to the ComboItem constructor: an int for the modifier
        // and mouse-button combos, a string for the language combo.
        return ((PopupControls.ComboItem)cmb.SelectedItem).Data;
      }
      return 0;
    }

    /// <summary>
    /// Only the clipboard combo has a 0 ("None") item, so only it reaches the check below. With no
    /// modifier the chosen key must pass IsKeyValidWithNoModifiers, or the combo is moved back.
    /// fValidatingModifiers guards against re-entry, because SetComboBoxSelItem raises
    /// SelectedIndexChanged, which calls this method again.
    /// </summary>
    private void ValidateModifiers(System.Windows.Forms.ComboBox cmb, PopupControls.KeyboardKeyTextBox txt, bool showWarning)
    {
      if (fValidatingModifiers)
        return;

      // GetComboSelItem also returns 0 when nothing is selected, so an empty selection is treated
      // like "None".
      if (GetComboSelItem(cmb).Equals(0))
      {
        // Any exception raised by the check or the tooltip calls is swallowed by the empty catch
        // below.
        try
        {
          Keys key = txt.SelectedKeyCode;
          if (!CommonUtils.IsKeyValidWithNoModifiers(key))
          {
            if (showWarning)
            {
              toolTipNoModifiers.IsBalloon = true;
              // The balloon is anchored at the combo's bottom-right corner, since the x and y
              // offsets are the combo's own width and height.
              toolTipNoModifiers.Show(AppStrings.NoModifiersWarning, cmb, cmb.Width, cmb.Height, 10);

              // Title and icon are set only on the first warning. Later warnings keep them because
              // nothing resets them.
              if (fFirstModifierToolTipShow)
              {
                toolTipNoModifiers.ToolTipTitle = AppStrings.InvalidSelection;
                toolTipNoModifiers.ToolTipIcon = ToolTipIcon.Info;
                fFirstModifierToolTipShow = false;
              }

              toolTipNoModifiers.Active = false;
              toolTipNoModifiers.Active = true;
              // The warning stays visible for 3000 ms, unless moving the form or leaving the combo
              // deactivates it first.
              toolTipNoModifiers.Show(AppStrings.NoModifiersWarning, cmb, cmb.Width, cmb.Height, 3000);
            }

            // A change from the combo (showWarning) goes back to the value recorded in
            // comboBox_Click, or to 1 (Alt) before any click. A change from the key box falls
            // back to 1 (Alt).
            fValidatingModifiers = true;
            if (showWarning)
            {
              // For example, with Ctrl (2) selected the user clicks the combo, so 2 is recorded,
              // and then picks None for a key that needs a modifier. The combo goes back to Ctrl.
              // The fallback 1 is boxed as an int, so it matches the int data of the Alt item.
              SetComboBoxSelItem(cmb, fPreviousSelectedValue ?? 1);
            }
            else
            {
              SetComboBoxSelItem(cmb, 1);
            }
            fValidatingModifiers = false;
          }
          else
          {
            // The key is allowed with no modifier, so any earlier warning is turned off.
            toolTipNoModifiers.Active = false;
          }
        }
        catch { };
      }
      else
      {
        // A real modifier is selected, so the no-modifier rule does not apply.
        toolTipNoModifiers.Active = false;
      }
    }

    private void InitControlValues()
    {
      // The data values 1, 2 and 4 are ints. A stored MouseCaptureButton matches an item only if
      // it is one of these, and ApplySettings casts the data back to int.
      cmbMouseButton.Items.Add(new PopupControls.ComboItem(1, CommonUtils.MouseButtonToText(1)));
      cmbMouseButton.Items.Add(new PopupControls.ComboItem(2, CommonUtils.MouseButtonToText(2)));
      cmbMouseButton.Items.Add(new PopupControls.ComboItem(4, CommonUtils.MouseButtonToText(4)));

      // The mouse combo gets no None item, so a mouse capture always has a modifier. The clipboard
      // combo gets the 0 item as well.
      InitModifiersComboData(cmbKeys, false);
      InitModifiersComboData(cmbClipboardCapture, true);
      InitLanguagesComboData();

      // Items here are appended to whatever the combos already hold.
      createCheckboxesForSearchableClasses();
    }

    /// <summary>
    /// The designer sets Sorted on this combo, so the order of these calls does not decide the
    /// order shown. Each item's data is a culture code string, which SetComboBoxSelItem matches
    /// against UILanguageCode by string equality.
    /// </summary>
    private void InitLanguagesComboData()
    {
      cmbLanguages.Items.Add(new PopupControls.ComboItem("en-US", AppStrings.EnglishLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("ar", AppStrings.ArabicLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("he-IL", AppStrings.HebrewLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("fr-FR", AppStrings.FrenchLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("de-DE", AppStrings.GermanLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("es-ES", AppStrings.SpanishLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("it-IT", AppStrings.ItalianLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("pt-BR", AppStrings.BrazilianPortugueseLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("ja-JP", AppStrings.JapaneseLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("ko-KR", AppStrings.KoreanLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("zh-CN", AppStrings.ChineseSimpleLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("zh-TW", AppStrings.ChineseTraditionalLanguage));
      cmbLanguages.Items.Add(new PopupControls.ComboItem("ru-RU", AppStrings.RussianLanguage));
    }

    /// <summary>
    /// Rebuilds the search-class checkboxes inside grpSearchClasses and disposes any earlier set.
    /// An empty display name adds a 10 px gap instead of a box. Each box is placed 23 px below the
    /// last and is 16 px in from the left with 5 px on the right: a 300 px group gives 279 px
    /// boxes. Keys of the dictionary are the class identifiers saved in settings.
    /// </summary>
    private void createCheckboxesForSearchableClasses()
    {
      // Earlier boxes are disposed, which also detaches them from the group, before the dictionary
      // is replaced.
      if (fSearchClassesControls != null)
      {
        foreach (KeyValuePair<string, System.Windows.Forms.CheckBox> pair in fSearchClassesControls)
        {
          pair.Value.Dispose();
        }
      }

      Dictionary<String, String> searchableClasses = BGConsts.GetSearchableClasses();
      fSearchClassesControls = new Dictionary<String, CheckBox>(searchableClasses.Count);

      // Worked example: box, empty name, box. The first box sits at 16 and top becomes 39. The gap
      // moves it to 49, the second box sits at 49, and top ends at 72.
      int top = 16;
      foreach (KeyValuePair<string, String> pair in searchableClasses)
      {
        if (pair.Value == String.Empty)
        {
          top += 10;
        }
        else
        {
          CheckBox chkSearchClass = new System.Windows.Forms.CheckBox();
          chkSearchClass.Text = pair.Value;
          // Setting Parent is what adds the checkbox to the group's Controls, so the group owns
          // its display.
          chkSearchClass.Parent = grpSearchClasses;
          chkSearchClass.Location = new System.Drawing.Point(16, top);
          chkSearchClass.Width = grpSearchClasses.Width - 16 - 5;
          top += 23;

          // The dictionary was created just above, so this test always passes.
          if (fSearchClassesControls != null)
          {
            fSearchClassesControls.Add(pair.Key, chkSearchClass);
          }
        }
      }
    }

    private void ShowCurrentSettings()
    {
      chkUseMouseCapture.Checked = Settings.Instance.MouseCapture;
      // The value is passed boxed as it is, so it matches only if MouseCaptureButton is an int.
      SetComboBoxSelItem(cmbMouseButton, Settings.Instance.MouseCaptureButton);
      SetComboBoxSelItem(cmbKeys, Settings.Instance.MouseCaptureModifiers);
      pictMouseDragColor.BackColor = Settings.Instance.MouseDraggingLineColor;

      chkUseClipboardCapture.Checked = Settings.Instance.CaptureFromClipboard;
      // Setting Text raises TextChanged, which runs ValidateModifiers before the stored modifiers
      // are selected below. Whatever fallback it chooses is then replaced at the last of these
      // lines.
      txtClipboardKey.Text = Settings.Instance.CaptureFromClipboardKeyDesc;
      txtClipboardKey.SelectedKeyCode = Settings.Instance.CaptureFromClipboardKeyCode;
      // The cast to int is needed: a boxed enum would not equal the int data of the combo items,
      // and the selection would be cleared.
      SetComboBoxSelItem(cmbClipboardCapture, (int)Settings.Instance.CaptureFromClipboardModifiers);

      txtServerName.Text = Settings.Instance.ServerName;
      txtPort.Text = Settings.Instance.Port;
      txtUserName.Text = Settings.Instance.UserName;
      txtPassword.Text = Settings.Instance.Password;
      // Filling the boxes raised TextChanged; only the user's edits count as a change.
      fServerConfigWasChanged = false;

      chkShowWelcome.Checked = Settings.Instance.ShowWelcomeScreen;

      // A stored value other than "20", "50" or "100" leaves the designer default checked. The
      // field keeps the stored string until another button is picked.
      fSelectedResultCount = Settings.Instance.InitialResultCount;
      SelectResultCntRadioButton();

      // Same rule as the result count, with the tags "s", "m" and "l".
      fSelectedFontSize = Settings.Instance.FontSize;
      SelectFontSizeRadioButton();

      // Boxes are only checked here, never unchecked, so this relies on freshly created boxes.
      // Stored classes with no matching checkbox are ignored.
      List<String> selectedSearchClasses = Settings.Instance.SelectedSearchClasses;
      // A null list leaves every search class unchecked.
      if (selectedSearchClasses != null)
      {
        CheckBox chkThissSearchClass;
        foreach (String sClass in selectedSearchClasses)
        {
          if (fSearchClassesControls != null &&
              fSearchClassesControls.TryGetValue(sClass, out chkThissSearchClass))
            chkThissSearchClass.Checked = true;
        }
      }

      // A code that is not in the list clears the selection. ApplySettings then keeps the stored
      // code rather than writing a new one.
      SetComboBoxSelItem(cmbLanguages, Settings.Instance.UILanguageCode);

      // This also reloads the SSO checkbox from settings, which shows or hides the credential
      // group.
      UpdateUserCredentialsDisplay();
    }

    /// <summary>
    /// Copies the controls into Settings.Instance and persists it with SaveSettings. A mouse button
    /// must be selected, since its SelectedItem is cast without a check.
    /// </summary>
    public void ApplySettings()
    {
      KeysConverter converter = new KeysConverter();

      Settings.Instance.MouseCapture = chkUseMouseCapture.Checked;
      // A missing selection throws here, because SelectedItem is null.
      Settings.Instance.MouseCaptureButton = (int)((ComboItem)cmbMouseButton.SelectedItem).Data;
      // If nothing is selected, GetComboSelItem returns a boxed int 0, which this cast accepts.
      Settings.Instance.MouseCaptureModifiers = (int)GetComboSelItem(cmbKeys);
      Settings.Instance.MouseDraggingLineColor = pictMouseDragColor.BackColor;

      Settings.Instance.CaptureFromClipboard = chkUseClipboardCapture.Checked;
      Settings.Instance.CaptureFromClipboardKeyDesc = txtClipboardKey.Text;
      // The key code and its display text are saved as a pair. The text box supplies both.
      Settings.Instance.CaptureFromClipboardKeyCode = txtClipboardKey.SelectedKeyCode;
      // GetComboSelItem returns object, so the value is converted to int before the enum cast.
      Settings.Instance.CaptureFromClipboardModifiers = (Settings.FSMODIFIERS)Convert.ToInt32(GetComboSelItem(cmbClipboardCapture));

      Settings.Instance.ServerName = txtServerName.Text;
      Settings.Instance.Port = txtPort.Text;
      Settings.Instance.UserName = txtUserName.Text;
      Settings.Instance.Password = txtPassword.Text;

      // With no language selected the stored code stays.
      Settings.Instance.UILanguageCode = GetComboSelItem(cmbLanguages) as string ?? Settings.Instance.UILanguageCode;

      // The box is saved even when UpdateUserCredentialsDisplay has hidden it.
      Settings.Instance.EnableDesktopSSO = chkEnableDesktopSSO.Checked;

      Settings.Instance.ShowWelcomeScreen = chkShowWelcome.Checked;

      Settings.Instance.InitialResultCount = fSelectedResultCount;

      Settings.Instance.FontSize = fSelectedFontSize;

      List<String> selectedClasses = new List<String>();
      // The saved list follows the dictionary's enumeration order, not the order in which boxes
      // were checked.
      foreach (KeyValuePair<String, CheckBox> pair in fSearchClassesControls)
      {
        if (pair.Value.Checked)
          selectedClasses.Add(pair.Key);
      }
      Settings.Instance.SelectedSearchClasses = selectedClasses;

      // Every value is assigned before this single save, so the save persists the whole dialog at
      // once.
      Settings.Instance.SaveSettings();
    }

    /// <summary>
    /// The credential fields are shown only when desktop SSO is unchecked.
    /// </summary>
    private void UpdateUserCredentialsDisplay()
    {
      // When configuration is disabled the box is hidden, but its Checked value is still loaded
      // and saved.
      chkEnableDesktopSSO.Visible = Settings.Instance.EnableDesktopSSOConfiguration;
      // Assigning a different value raises CheckedChanged, whose handler also updates the
      // credential group.
      chkEnableDesktopSSO.Checked = Settings.Instance.EnableDesktopSSO;
      grpUserCredentials.Visible = !chkEnableDesktopSSO.Checked;      
    }
    
    /// <summary>
    /// InitControlValues must run before ShowCurrentSettings: selection needs the combo items, and
    /// checking search classes needs the checkboxes.
    /// </summary>
    public bool ExecuteDialog(SettingsTabs activePage)
    {
      InitControlValues();
      ShowCurrentSettings();

      // activePage is used as a position in the current tab list. When the server tab has been
      // removed in the constructor, every tab after it moves down one index.
      pgcSettings.SelectedIndex = (int)activePage;

      // This returns true only when btnOk_Click has set DialogResult to OK. Cancel, Escape and
      // closing the window all return false.
      return (ShowDialog() == System.Windows.Forms.DialogResult.OK);
    }

    /// <summary>
    /// The designer sets Checked before attaching this handler, so both combos start enabled. Only
    /// a later change, such as ShowCurrentSettings loading false, disables them.
    /// </summary>
    private void chkMouseCapture_CheckedChanged(object sender, System.EventArgs e)
    {
      cmbKeys.Enabled = chkUseMouseCapture.Checked;
      cmbMouseButton.Enabled = chkUseMouseCapture.Checked;
    }

    /// <summary>
    /// The track bar runs 15 to 100, giving an opacity of 0.15 to 1.0; the default of 89 gives
    /// 0.89.
    /// </summary>
    private void trackBarTransparency_Scroll(object sender, System.EventArgs e)
    {
      fTransparencySettings = (double)trackBarTransparency.Value / 100;
      // Reusing the preview handler makes scrolling change the form's opacity live, but only while
      // the preview box is checked.
      chkShowPreview_CheckedChanged(sender, e);
    }

    private void chkShowPreview_CheckedChanged(object sender, System.EventArgs e)
    {
      // The opacity comes from the value set by the last scroll. Unchecking restores a fully
      // opaque form.
      if (chkShowPreview.Checked)
        this.Opacity = fTransparencySettings;
      else
        this.Opacity = 1;
    }

    private void pictMouseDragColor_Click(object sender, System.EventArgs e)
    {
      // The picker opens on the current color, and the button keeps that color if the picker is
      // cancelled.
      colorDialog.Color = pictMouseDragColor.BackColor;
      if (DialogResult.OK == colorDialog.ShowDialog())
      {
        pictMouseDragColor.BackColor = colorDialog.Color;
      }
    }

    /// <summary>
    /// Hints and the balloon are shown at a fixed screen position and do not follow the form, so
    /// they are hidden when it moves.
    /// </summary>
    private void SettingsDlg_Move(object sender, System.EventArgs e)
    {
      txtClipboardKey.HideAllInputHints();
      toolTipNoModifiers.Active = false;
    }

    private void txtMouseModifiers_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {

    }

    private void txtCaptureAtCaretKeys_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {

    }

    /// <summary>
    /// Shared by the server name, port, user name and password boxes and by the server tab itself.
    /// The handler records that an edit happened, not what changed.
    /// </summary>
    private void txtServerName_TextChanged(object sender, System.EventArgs e)
    {
      fServerConfigWasChanged = true;
    }

    /// <summary>
    /// Shared by the three result-count buttons. Unchecking also raises CheckedChanged, so only the
    /// button now checked records its Tag. Tags must match the cases in SelectResultCntRadioButton.
    /// </summary>
    private void rbTwenty_CheckedChanged(object sender, System.EventArgs e)
    {
      if ((sender as RadioButton).Checked)
      {
        // The Tag values set in the designer are "20", "50" and "100". A button without a Tag
        // would throw here.
        fSelectedResultCount = (sender as RadioButton).Tag.ToString();
      }
    }

    private void SelectResultCntRadioButton()
    {
      // There is no default case, so an unknown stored value leaves the current button checked.
      // Checking a button runs rbTwenty_CheckedChanged, which writes the same tag back.
      switch (fSelectedResultCount)
      {
        case "20": rbTwenty.Checked = true; break;
        case "50": rbFifty.Checked = true; break;
        case "100": rbOneHundred.Checked = true; break;
      }
    }

    private void SelectFontSizeRadioButton()
    {
      // Checking a button here runs rbSmall_CheckedChanged, which writes the same tag back to
      // fSelectedFontSize.
      switch (fSelectedFontSize)
      {
        case "s": rbSmall.Checked = true; break;
        case "m": rbMedium.Checked = true; break;
        case "l": rbLarge.Checked = true; break;
      }
    }

    /// <summary>
    /// Shared by the font-size buttons. The same rule applies with tags "s", "m" and "l".
    /// </summary>
    private void rbSmall_CheckedChanged(object sender, System.EventArgs e)
    {
      if ((sender as RadioButton).Checked)
      {
        fSelectedFontSize = (sender as RadioButton).Tag.ToString();
      }
    }

    private void chkCaptureClipboard_CheckedChanged(object sender, EventArgs e)
    {
      // The designer starts the box checked before attaching this handler, so both controls begin
      // enabled.
      cmbClipboardCapture.Enabled = chkUseClipboardCapture.Checked;
      txtClipboardKey.Enabled = chkUseClipboardCapture.Checked;
    }

    /// <summary>
    /// Values are bit flags, Alt = 1, Ctrl = 2, Shift = 4, and combinations are their OR: Alt+Ctrl
    /// = 1 | 2 = 3, Alt+Ctrl+Shift = 7. The 0 "None" item is added only when containsEmptyString is
    /// true.
    /// </summary>
    private void InitModifiersComboData(System.Windows.Forms.ComboBox combo, bool containsEmptyString)
    {
      if (containsEmptyString)
      {
        combo.Items.Add(new PopupControls.ComboItem(0, AppStrings.None));
      }
      // Items are added singles first and then combinations, so the data values are not in numeric
      // order. SetComboBoxSelItem matches by value, so the order does not affect selection.
      combo.Items.Add(new PopupControls.ComboItem(1, "Alt"));
      combo.Items.Add(new PopupControls.ComboItem(2, "Ctrl"));
      combo.Items.Add(new PopupControls.ComboItem(4, "Shift"));
      combo.Items.Add(new PopupControls.ComboItem(3, "Alt+Ctrl"));
      combo.Items.Add(new PopupControls.ComboItem(5, "Alt+Shift"));
      combo.Items.Add(new PopupControls.ComboItem(6, "Ctrl+Shift"));
      combo.Items.Add(new PopupControls.ComboItem(7, "Alt+Ctrl+Shift"));
    }

    private void SetTextColor(System.Windows.Forms.Control ctl, bool state)
    {
      if (state)
      {
        ctl.ForeColor = System.Drawing.Color.Black;
      }
      else
      {
        ctl.ForeColor = System.Drawing.Color.Gray;
      }
    }

    private void txtKeyboardKey_Enter(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// A blank key box gets back the stored description text.
    /// </summary>
    private void txtClipboardKey_Leave(object sender, System.EventArgs e)
    {
      // Because of Trim, text made only of spaces counts as blank. Only the text is restored here.
      if (txtClipboardKey.Text.Trim().Equals(String.Empty))
      {
        txtClipboardKey.Text = Settings.Instance.CaptureFromClipboardKeyDesc;
      }
    }

    private void txtClipboardKey_TextChanged(object sender, System.EventArgs e)
    {
      // A key change passes showWarning as false, so an invalid key with None selected moves the
      // combo to Alt without a balloon.
      ValidateModifiers(cmbClipboardCapture, txtClipboardKey, false);
    }

    private void cmbClipboardCapture_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // A combo change passes showWarning as true, so an invalid None choice shows the balloon and
      // restores the value recorded on click.
      ValidateModifiers(cmbClipboardCapture, txtClipboardKey, true);
    }

    private void cmbKeyboardCapture_Leave(object sender, System.EventArgs e)
    {
      // Leaving the combo hides any balloon that is still showing.
      toolTipNoModifiers.Active = false;
    }

    /// <summary>
    /// Wired only to the clipboard modifier combo. The sender is cast with as, so another sender
    /// type would pass null to GetComboSelItem.
    /// </summary>
    private void comboBox_Click(object sender, System.EventArgs e)
    {
      // Recorded on Click only, before the user picks a new item, so ValidateModifiers can restore
      // the earlier choice.
      fPreviousSelectedValue = GetComboSelItem(sender as System.Windows.Forms.ComboBox);
    }

    private void SettingsDlg_Activated(object sender, System.EventArgs e)
    {
    }

    private void SettingsDlg_Deactivate(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// btnOk has no designer DialogResult, so the dialog stays open unless this sets OK. At least
    /// one search class must be checked; otherwise the user is sent to that tab.
    /// </summary>
    private void btnOk_Click(object sender, System.EventArgs e)
    {
      bool bChecked = false;
      // The search is stopped at the first checked box, since one checked box is enough to accept.
      if (fSearchClassesControls != null)
      {
        foreach (KeyValuePair<string, System.Windows.Forms.CheckBox> pair in fSearchClassesControls)
        {
          if (pair.Value.Checked)
          {
            bChecked = true;
            break;
          }
        }
      }

      if (!bChecked)
      {
        MessageBox.Show(AppStrings.SelectOneSearchClass, AppStrings.Settings, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

        // The dialog stays open, and the tab holding the empty checklist is brought forward.
        pgcSettings.SelectedTab = tabSearchClasses;

        return;
      }

      // Setting DialogResult on a modal form closes it, and ShowDialog in ExecuteDialog then
      // returns OK.
      this.DialogResult = DialogResult.OK;      
    }

    private void btnRemoveAllClasses_Click(object sender, EventArgs e)
    {
      // This only unchecks the boxes. btnOk_Click will refuse to close until at least one box is
      // checked again.
      foreach (KeyValuePair<string, System.Windows.Forms.CheckBox> pair in fSearchClassesControls)
      {
        pair.Value.Checked = false;
      }
    }

    private void btnSelectAllClasses_Click(object sender, EventArgs e)
    {
      // Every generated box is checked. Gaps left by empty names have no checkbox, so nothing is
      // skipped.
      foreach (KeyValuePair<string, System.Windows.Forms.CheckBox> pair in fSearchClassesControls)
      {
        pair.Value.Checked = true;
      }
    }

    /// <summary>
    /// Writes to Settings.Instance at once rather than in ApplySettings.
    /// UpdateUserCredentialsDisplay then reassigns the same Checked value, which raises no further
    /// CheckedChanged.
    /// </summary>
    private void chkEnableDesktopSSO_CheckedChanged(object sender, EventArgs e)
    {
      // Kept in Settings by ApplySettings, so Cancel leaves the setting as it was.
      grpUserCredentials.Visible = !chkEnableDesktopSSO.Checked;
    }
  }
}
