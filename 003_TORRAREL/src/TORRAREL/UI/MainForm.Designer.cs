using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORRAREL.UI {
    public partial class MainForm : System.Windows.Forms.Form {
        /// <summary>
        /// Builds the whole main window in one pass: it creates every control, sets its properties,
        /// nests it in its parent and wires its events. Designer tools read and rewrite this
        /// method, so keep hand edits to plain property assignments.
        /// </summary>
        private void InitializeComponent () { 
            // Components added to this container are disposed with it. The tray icon and both
            // context menus are created against it so they go away with the form.
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            // Three separate cell styles are created, one default style for each grid, so changing
            // one grid's style leaves the other two alone.
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.LabelVersion = new System.Windows.Forms.Label();
            this.LabelTabTitle = new System.Windows.Forms.Label();
            // The tray icon belongs to the components container, not to Controls. It therefore has
            // no place in the window layout and lives as long as the form is not disposed.
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.TrayIconContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripShow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripExit = new System.Windows.Forms.ToolStripMenuItem();
            // The detection action menu is not attached to any control here. It only appears when
            // code shows it explicitly.
            this.ContextMenuDetectionAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripQuarantine = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripExclude = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripApplyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripQuarantineAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripExcludeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripReportAsFP = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMore = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripOpenFilePath = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripVirusTotal = new System.Windows.Forms.ToolStripMenuItem();
            this.LabelBrandName = new System.Windows.Forms.Label();
            this.PicBoxHomeButton = new System.Windows.Forms.PictureBox();
            this.PicBoxSettingsButton = new System.Windows.Forms.PictureBox();
            this.PicBoxBrandLogo = new System.Windows.Forms.PictureBox();
            this.ButtonExit = new System.Windows.Forms.Button();
            this.ButtonMinimize = new System.Windows.Forms.Button();
            // TabContainer is a custom tab control. It is used as a page switcher whose tab strip
            // is hidden further down.
            this.TabContainer = new TORRAREL.UI.Components.TabContainer();
            this.TabHome = new System.Windows.Forms.TabPage();
            // ButtonScan is a Label styled as a button. It takes no keyboard focus, so it reacts
            // to mouse clicks only.
            this.ButtonScan = new System.Windows.Forms.Label();
            this.ButtonCustomScan = new System.Windows.Forms.Button();
            this.LabelRealtime = new System.Windows.Forms.Label();
            this.PanelHome = new System.Windows.Forms.Panel();
            this.LabelProtectionState = new System.Windows.Forms.Label();
            this.PicBoxHomeShield = new System.Windows.Forms.PictureBox();
            this.LabelQuarantine = new System.Windows.Forms.Label();
            this.ButtonQuarantine = new System.Windows.Forms.Button();
            this.LabelLastScan = new System.Windows.Forms.Label();
            this.ButtonLastScan = new System.Windows.Forms.Button();
            this.LabelExclusions = new System.Windows.Forms.Label();
            this.ButtonExclusions = new System.Windows.Forms.Button();
            this.LabelNotificationMessage = new System.Windows.Forms.Label();
            this.PicBoxNotifyIcon = new System.Windows.Forms.PictureBox();
            this.LabelLicense = new System.Windows.Forms.Label();
            this.LabelNotificationRemove = new System.Windows.Forms.Label();
            this.LabelNotificationBar = new System.Windows.Forms.Label();
            // ButtonRealtime and ButtonLicense are also Labels dressed as tiles, with the same
            // mouse-only behaviour as ButtonScan.
            this.ButtonRealtime = new System.Windows.Forms.Label();
            this.ButtonLicense = new System.Windows.Forms.Label();
            this.TabScan = new System.Windows.Forms.TabPage();
            this.PanelScanMain = new System.Windows.Forms.Panel();
            // ButtonScanCancel is a PictureBox used as a clickable stop icon. It has no button
            // semantics, so it gets no keyboard activation.
            this.ButtonScanCancel = new System.Windows.Forms.PictureBox();
            this.ButtonScanBack = new System.Windows.Forms.Button();
            this.ButtonScanApplyAction = new System.Windows.Forms.Button();
            this.PicBoxScanGif = new System.Windows.Forms.PictureBox();
            this.ProgressScan = new System.Windows.Forms.ProgressBar();
            this.LabelScanObjectName = new System.Windows.Forms.Label();
            this.LabelScanCaption = new System.Windows.Forms.Label();
            this.PanelScanDetails = new System.Windows.Forms.Panel();
            this.PicBoxScanCF = new System.Windows.Forms.PictureBox();
            this.LabelScanCF = new System.Windows.Forms.Label();
            this.LabelScanDuration = new System.Windows.Forms.Label();
            this.LabelScanDurationTag = new System.Windows.Forms.Label();
            this.PicBoxScanSFS = new System.Windows.Forms.PictureBox();
            this.PicBoxScanSSI = new System.Windows.Forms.PictureBox();
            this.PicBoxScanSM = new System.Windows.Forms.PictureBox();
            this.PicBoxScanCfU = new System.Windows.Forms.PictureBox();
            this.LabelScanSFS = new System.Windows.Forms.Label();
            this.LabelScanSSI = new System.Windows.Forms.Label();
            this.LabelScanSM = new System.Windows.Forms.Label();
            this.LabelScanCfU = new System.Windows.Forms.Label();
            this.LabelScanDetected = new System.Windows.Forms.Label();
            this.LabelScanTotal = new System.Windows.Forms.Label();
            this.LabelScanTotalCount = new System.Windows.Forms.Label();
            this.LabelScanDetectedCount = new System.Windows.Forms.Label();
            this.PanelScanDetection = new System.Windows.Forms.Panel();
            this.TabSettings = new System.Windows.Forms.TabPage();
            this.ButtonSettingsAdvanced = new System.Windows.Forms.Button();
            this.ButtonSettingsGeneral = new System.Windows.Forms.Button();
            this.ButtonSettingsAbout = new System.Windows.Forms.Button();
            this.ButtonSettingsUpdates = new System.Windows.Forms.Button();
            this.ButtonSettingsScan = new System.Windows.Forms.Button();
            this.TabContainerSettings = new TORRAREL.UI.Components.TabContainer();
            this.TabSettingsScan = new System.Windows.Forms.TabPage();
            this.LabelSettingsAutoUpload = new System.Windows.Forms.Label();
            this.CheckBoxSettingsAutoUpload = new System.Windows.Forms.CheckBox();
            this.ComboDefaultScanAction = new System.Windows.Forms.ComboBox();
            this.LabelDefaultScanAction = new System.Windows.Forms.Label();
            this.LabelScanAtStartup = new System.Windows.Forms.Label();
            this.CheckBoxScanAtStartup = new System.Windows.Forms.CheckBox();
            this.TabSettingsUpdate = new System.Windows.Forms.TabPage();
            this.LabelUpdateLastTag = new System.Windows.Forms.Label();
            this.LabelUpdateLastVal = new System.Windows.Forms.Label();
            this.LabelUpdateCheck = new System.Windows.Forms.Label();
            this.PicBoxUpdateLoader = new System.Windows.Forms.PictureBox();
            this.LabelUpdateLatestVerVal = new System.Windows.Forms.Label();
            this.LabelUpdateLatestVerTag = new System.Windows.Forms.Label();
            this.LabelUpdateStatusTag = new System.Windows.Forms.Label();
            this.LabelUpdateStatusVal = new System.Windows.Forms.Label();
            this.LabelUpdateTag = new System.Windows.Forms.Label();
            this.LabelUpdateCurrVerVal = new System.Windows.Forms.Label();
            this.LabelUpdateCurrVerTag = new System.Windows.Forms.Label();
            this.ButtonUpdate = new System.Windows.Forms.Button();
            this.TabSettingsAbout = new System.Windows.Forms.TabPage();
            this.LabelAboutTitleVer = new System.Windows.Forms.Label();
            this.LinkAboutUrl = new System.Windows.Forms.LinkLabel();
            this.LabelAboutDescription = new System.Windows.Forms.Label();
            this.PicBoxAbout = new System.Windows.Forms.PictureBox();
            this.LabelAboutTitle = new System.Windows.Forms.Label();
            this.TabSettingsGeneral = new System.Windows.Forms.TabPage();
            this.ComboBoxSettingsTheme = new System.Windows.Forms.ComboBox();
            this.LabelSettingsTheme = new System.Windows.Forms.Label();
            this.LabelSettingsAutoLaunch = new System.Windows.Forms.Label();
            this.CheckBoxSettingsAutoLaunch = new System.Windows.Forms.CheckBox();
            this.CheckBoxSettingsDisplayPromo = new System.Windows.Forms.CheckBox();
            this.LabelSettingsDisplayTrayNot = new System.Windows.Forms.Label();
            this.CheckBoxSettingsDisplayTrayNot = new System.Windows.Forms.CheckBox();
            this.ComboSettingsLanguage = new System.Windows.Forms.ComboBox();
            this.LabelSettingsLanguage = new System.Windows.Forms.Label();
            this.TabSettingsAdvanced = new System.Windows.Forms.TabPage();
            this.GroupSettingsSvSetCreds = new System.Windows.Forms.GroupBox();
            this.LabelSettingsSvUsername = new System.Windows.Forms.Label();
            this.TextSettingsSvPasswordConf = new System.Windows.Forms.TextBox();
            this.LabelSettingsSvPassword = new System.Windows.Forms.Label();
            this.ButtonSettingsSvCrdsSave = new System.Windows.Forms.Button();
            this.LabelSettingsSvPasswordConf = new System.Windows.Forms.Label();
            this.TextSettingsSvUsername = new System.Windows.Forms.TextBox();
            this.TextSettingsSvPassword = new System.Windows.Forms.TextBox();
            this.LabelSettingsSupervisorOpt = new System.Windows.Forms.Label();
            this.CheckBoxSettingsSupervisorOpt = new System.Windows.Forms.CheckBox();
            this.TabQuarantine = new System.Windows.Forms.TabPage();
            this.ButtonQuarantineReportAsSafe = new System.Windows.Forms.Button();
            this.ButtonQuarantineSelectAll = new System.Windows.Forms.Button();
            this.ButtonQuarantineDelete = new System.Windows.Forms.Button();
            this.ButtonQuarantineRestore = new System.Windows.Forms.Button();
            this.GridQuarantine = new System.Windows.Forms.DataGridView();
            this.GridQuarantinePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridQuarantineDetection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridQuarantineDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TabLicenseDetails = new System.Windows.Forms.TabPage();
            this.PanelLicenseInfo = new System.Windows.Forms.TableLayoutPanel();
            this.LabelLicenseKeyTag = new System.Windows.Forms.Label();
            this.LabelLicenseTypeVal = new System.Windows.Forms.Label();
            this.LabelLicenseStatusTag = new System.Windows.Forms.Label();
            this.LabelLicenseTypeTag = new System.Windows.Forms.Label();
            this.LabelLicenseRemainingVal = new System.Windows.Forms.Label();
            this.LabelLicenseRemainingTag = new System.Windows.Forms.Label();
            this.LabelLicenseExpDateTag = new System.Windows.Forms.Label();
            this.LabelLicenseExpDateVal = new System.Windows.Forms.Label();
            this.LabelLicenseActDateVal = new System.Windows.Forms.Label();
            this.LabelLicenseKeyVal = new System.Windows.Forms.Label();
            this.LabelLicenseActDateTag = new System.Windows.Forms.Label();
            this.LabelLicenseStatusVal = new System.Windows.Forms.Label();
            this.PictureLicenseStatus = new System.Windows.Forms.PictureBox();
            this.ButtonLicenseActivateNew = new System.Windows.Forms.Button();
            this.LabelLicenseInfoDesc = new System.Windows.Forms.Label();
            this.ButtonLicenseInfoPurchase = new System.Windows.Forms.Button();
            this.LabelLicenseAdTitle = new System.Windows.Forms.Label();
            this.TabReports = new System.Windows.Forms.TabPage();
            this.ButtonReportSelectAll = new System.Windows.Forms.Button();
            this.ButtonReportsDelete = new System.Windows.Forms.Button();
            this.ButtonReportsOpen = new System.Windows.Forms.Button();
            this.GridReports = new System.Windows.Forms.DataGridView();
            this.GridReportsDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridReportsType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GridReportsResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TabSupport = new System.Windows.Forms.TabPage();
            this.TextSupportConfirmEmail = new System.Windows.Forms.TextBox();
            this.LabelSupportConfirmEmail = new System.Windows.Forms.Label();
            this.TextSupportPhone = new System.Windows.Forms.TextBox();
            this.LabelSupportPhone = new System.Windows.Forms.Label();
            this.TextSupportName = new System.Windows.Forms.TextBox();
            this.LabelSupportName = new System.Windows.Forms.Label();
            this.ButtonSupportSend = new System.Windows.Forms.Button();
            this.LabelSupportMessage = new System.Windows.Forms.Label();
            this.CheckBoxSupportAttachment = new System.Windows.Forms.CheckBox();
            this.TextSupportMessage = new System.Windows.Forms.TextBox();
            this.ButtonSupportAttachment = new System.Windows.Forms.Button();
            this.TextSupportAttachment = new System.Windows.Forms.TextBox();
            this.LabelSupportAttachment = new System.Windows.Forms.Label();
            this.TextSupportEmail = new System.Windows.Forms.TextBox();
            this.LabelSupportEmail = new System.Windows.Forms.Label();
            this.TabLicenseActivation = new System.Windows.Forms.TabPage();
            this.PicBoxLicensePaste = new System.Windows.Forms.PictureBox();
            this.LabelLicenseActGuide = new System.Windows.Forms.Label();
            this.PicBoxLicenseCheckLoader = new System.Windows.Forms.PictureBox();
            this.LabelLicenseActivationDesc = new System.Windows.Forms.Label();
            this.LabelLicenseNoActKeyTitle = new System.Windows.Forms.Label();
            this.LabelLicenseActDivider = new System.Windows.Forms.Label();
            this.LabelLicenseFieldDesc = new System.Windows.Forms.Label();
            this.LabelLicenseActTitle = new System.Windows.Forms.Label();
            this.ButtonLicenseActivate = new System.Windows.Forms.Button();
            this.TextLicenseKey = new System.Windows.Forms.TextBox();
            this.ButtonLicenseActivationPurchase = new System.Windows.Forms.Button();
            this.TabExclusions = new System.Windows.Forms.TabPage();
            this.ButtonExclusionsSelectAll = new System.Windows.Forms.Button();
            this.ButtonExclusionsDelete = new System.Windows.Forms.Button();
            this.ButtonExclusionsAdd = new System.Windows.Forms.Button();
            this.GridExclusions = new System.Windows.Forms.DataGridView();
            this.GridExclusionsLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TabDebug = new System.Windows.Forms.TabPage();
            this.TabContainerDebug = new System.Windows.Forms.TabControl();
            this.TabDebugMain = new System.Windows.Forms.TabPage();
            this.ButtonDebugSupervisor = new System.Windows.Forms.Button();
            this.ButtonDebugLicense = new System.Windows.Forms.Button();
            this.LabelDebugLicense = new System.Windows.Forms.Label();
            this.TextDebugLicense = new System.Windows.Forms.TextBox();
            this.ButtonDebugConfigUrl = new System.Windows.Forms.Button();
            this.LabelDebugSettingsStag = new System.Windows.Forms.Label();
            this.TextDebugSettingsStag = new System.Windows.Forms.TextBox();
            this.ButtonDebugRTDialog = new System.Windows.Forms.Button();
            this.ButtonDebugProxyDialog = new System.Windows.Forms.Button();
            this.ButtonDebugEndUpdateSim = new System.Windows.Forms.Button();
            this.LabelDebugUpdateMD5 = new System.Windows.Forms.Label();
            this.TextDebugUpdateMD5 = new System.Windows.Forms.TextBox();
            this.CheckBoxDebugForceUpdate = new System.Windows.Forms.CheckBox();
            this.LabelDebugSimulateUpdate = new System.Windows.Forms.Label();
            this.TextDebugSimulateUpdate = new System.Windows.Forms.TextBox();
            this.ButtonDebugStartUpdateSim = new System.Windows.Forms.Button();
            this.CheckBoxDebugMode = new System.Windows.Forms.CheckBox();
            this.LabelDebugWebBrowserTestUrl = new System.Windows.Forms.Label();
            this.TextDebugWebBrowserTestUrl = new System.Windows.Forms.TextBox();
            this.ButtonWebViewTest = new System.Windows.Forms.Button();
            this.LabelDebugWebContentUrl = new System.Windows.Forms.Label();
            this.TextDebugWebContentUrl = new System.Windows.Forms.TextBox();
            this.ButtonDebugWebContent = new System.Windows.Forms.Button();
            this.ButtonDebugPostScan = new System.Windows.Forms.Button();
            this.ButtonDebugDumpReg = new System.Windows.Forms.Button();
            this.ButtonDebugCrash = new System.Windows.Forms.Button();
            this.TabScanPost = new System.Windows.Forms.TabPage();
            this.ButtonScanPostReboot = new System.Windows.Forms.Button();
            this.ButtonScanPostBack = new System.Windows.Forms.Button();
            this.LabelScanPostText = new System.Windows.Forms.Label();
            this.LabelScanPostTitle = new System.Windows.Forms.Label();
            this.PicBoxScanPost = new System.Windows.Forms.PictureBox();
            this.ButtonSupport = new System.Windows.Forms.Button();
            // Layout is suspended on every container and BeginInit is called on every PictureBox
            // and grid before any property is set. This stops each assignment from triggering its
            // own relayout or image or column work. Every suspend and BeginInit here has a
            // matching ResumeLayout or EndInit at the end of the method. Leaving one out keeps
            // that control frozen or half-initialised.
            this.TrayIconContextMenu.SuspendLayout();
            this.ContextMenuDetectionAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxHomeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSettingsButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxBrandLogo)).BeginInit();
            this.TabContainer.SuspendLayout();
            this.TabHome.SuspendLayout();
            this.PanelHome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxHomeShield)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxNotifyIcon)).BeginInit();
            this.TabScan.SuspendLayout();
            this.PanelScanMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonScanCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanGif)).BeginInit();
            this.PanelScanDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanCF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanSFS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanSSI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanSM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanCfU)).BeginInit();
            this.TabSettings.SuspendLayout();
            this.TabContainerSettings.SuspendLayout();
            this.TabSettingsScan.SuspendLayout();
            this.TabSettingsUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxUpdateLoader)).BeginInit();
            this.TabSettingsAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxAbout)).BeginInit();
            this.TabSettingsGeneral.SuspendLayout();
            this.TabSettingsAdvanced.SuspendLayout();
            this.GroupSettingsSvSetCreds.SuspendLayout();
            this.TabQuarantine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridQuarantine)).BeginInit();
            this.TabLicenseDetails.SuspendLayout();
            this.PanelLicenseInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLicenseStatus)).BeginInit();
            this.TabReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridReports)).BeginInit();
            this.TabSupport.SuspendLayout();
            this.TabLicenseActivation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLicensePaste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLicenseCheckLoader)).BeginInit();
            this.TabExclusions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridExclusions)).BeginInit();
            this.TabDebug.SuspendLayout();
            this.TabContainerDebug.SuspendLayout();
            this.TabDebugMain.SuspendLayout();
            this.TabScanPost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanPost)).BeginInit();
            // The form itself is suspended last and resumed last, so its children settle before
            // the form lays them out.
            this.SuspendLayout();

            // LabelVersion
            this.LabelVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelVersion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelVersion.Font = new System.Drawing.Font("Lato", 8.5F, System.Drawing.FontStyle.Bold);
            this.LabelVersion.ForeColor = System.Drawing.Color.FromArgb(128, 134, 145);
            this.LabelVersion.Location = new System.Drawing.Point(689, 499);
            this.LabelVersion.Name = "LabelVersion";
            this.LabelVersion.Size = new System.Drawing.Size(106, 13);
            this.LabelVersion.TabIndex = 19;
            // This literal is only the design-time text. Whatever assigns LabelVersion.Text at run
            // time replaces it.
            this.LabelVersion.Text = "4.0.0";
            this.LabelVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // The version label is clickable. Its hand cursor advertises the LabelVersion_Click
            // handler.
            this.LabelVersion.Click += new System.EventHandler (this.LabelVersion_Click);

            // LabelTabTitle
            this.LabelTabTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.LabelTabTitle.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelTabTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelTabTitle.Location = new System.Drawing.Point(20, 44);
            this.LabelTabTitle.Name = "LabelTabTitle";
            this.LabelTabTitle.Size = new System.Drawing.Size(770, 13);
            this.LabelTabTitle.TabIndex = 20;
            this.LabelTabTitle.Text = "LabelTabTitle";
            this.LabelTabTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // The form has no system title bar (see FormBorderStyle.None below). MouseDown on the
            // header labels is wired to handlers, the same as on the form itself, so clicks on the
            // header reach code rather than being lost to the labels.
            this.LabelTabTitle.MouseDown += new System.Windows.Forms.MouseEventHandler (this.LabelTabTitle_MouseDown);

            // TrayIcon
            this.TrayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // The balloon title and the tooltip text are fixed strings. Tooltip text on a
            // NotifyIcon is limited to 63 characters by the platform, so a longer name would throw
            // when assigned.
            this.TrayIcon.BalloonTipTitle = "Brightguard Security";
            this.TrayIcon.ContextMenuStrip = this.TrayIconContextMenu;
            this.TrayIcon.Text = "Brightguard Security";
            // The tray icon becomes visible as soon as this method runs, before the form is ever
            // shown. It also stays in the tray if the window is hidden.
            this.TrayIcon.Visible = true;
            this.TrayIcon.BalloonTipClicked += new System.EventHandler (this.TrayIcon_BalloonTipClicked);
            // MouseClick on the tray icon is handled separately from the context menu. The menu
            // still opens on right-click through ContextMenuStrip.
            this.TrayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler (this.TrayIcon_MouseClick);

            // TrayIconContextMenu
            this.TrayIconContextMenu.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.ToolStripShow,
                this.ToolStripSettings,
                this.ToolStripAbout,
                this.ToolStripExit});
            this.TrayIconContextMenu.Name = "TrayIconContextMenu";
            // The menu size is the designer's snapshot. ContextMenuStrip recalculates its size
            // from the items when it opens, so this value does not limit the item count.
            this.TrayIconContextMenu.Size = new System.Drawing.Size(121, 92);

            // ToolStripShow
            this.ToolStripShow.Name = "ToolStripShow";
            this.ToolStripShow.Size = new System.Drawing.Size(120, 22);
            // "{0}" is a composite-format placeholder. The text must be passed through
            // String.Format before display, otherwise the braces show literally.
            this.ToolStripShow.Text = "Show {0}";
            this.ToolStripShow.Click += new System.EventHandler (this.ToolStripShow_Click);

            // ToolStripSettings
            this.ToolStripSettings.Name = "ToolStripSettings";
            this.ToolStripSettings.Size = new System.Drawing.Size(120, 22);
            this.ToolStripSettings.Text = "Settings";
            this.ToolStripSettings.Click += new System.EventHandler (this.ToolStripSettings_Click);

            // ToolStripAbout
            this.ToolStripAbout.Name = "ToolStripAbout";
            this.ToolStripAbout.Size = new System.Drawing.Size(120, 22);
            this.ToolStripAbout.Text = "About";
            this.ToolStripAbout.Click += new System.EventHandler (this.ToolStripAbout_Click);

            // ToolStripExit
            this.ToolStripExit.Name = "ToolStripExit";
            this.ToolStripExit.Size = new System.Drawing.Size(120, 22);
            this.ToolStripExit.Text = "Exit";
            this.ToolStripExit.Click += new System.EventHandler (this.ToolStripExit_Click);

            // ContextMenuDetectionAction
            this.ContextMenuDetectionAction.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.ToolStripQuarantine,
                this.ToolStripDelete,
                this.ToolStripExclude,
                this.ToolStripApplyAll,
                this.ToolStripReportAsFP,
                this.ToolStripMore});
            this.ContextMenuDetectionAction.Name = "TrayIconContextMenu";
            this.ContextMenuDetectionAction.Size = new System.Drawing.Size(149, 136);

            // ToolStripQuarantine
            this.ToolStripQuarantine.Name = "ToolStripQuarantine";
            this.ToolStripQuarantine.Size = new System.Drawing.Size(148, 22);
            this.ToolStripQuarantine.Text = "Quarantine";
            this.ToolStripQuarantine.Click += new System.EventHandler (this.ToolStripQuarantine_Click);

            // ToolStripDelete
            this.ToolStripDelete.Name = "ToolStripDelete";
            this.ToolStripDelete.Size = new System.Drawing.Size(148, 22);
            this.ToolStripDelete.Text = "Delete";
            this.ToolStripDelete.Click += new System.EventHandler (this.ToolStripDelete_Click);

            // ToolStripExclude
            this.ToolStripExclude.Name = "ToolStripExclude";
            this.ToolStripExclude.Size = new System.Drawing.Size(148, 22);
            this.ToolStripExclude.Text = "Exclude";
            this.ToolStripExclude.Click += new System.EventHandler (this.ToolStripExclude_Click);

            // ToolStripApplyAll
            this.ToolStripApplyAll.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.ToolStripQuarantineAll,
                this.ToolStripDeleteAll,
                this.ToolStripExcludeAll});
            this.ToolStripApplyAll.Name = "ToolStripApplyAll";
            this.ToolStripApplyAll.Size = new System.Drawing.Size(148, 22);
            // The child items reuse the single-item captions ("Quarantine", "Delete", "Exclude").
            // The meaning "for all" comes only from the parent caption.
            this.ToolStripApplyAll.Text = "Apply to all";

            // ToolStripQuarantineAll
            this.ToolStripQuarantineAll.Name = "ToolStripQuarantineAll";
            this.ToolStripQuarantineAll.Size = new System.Drawing.Size(133, 22);
            this.ToolStripQuarantineAll.Text = "Quarantine";
            this.ToolStripQuarantineAll.Click += new System.EventHandler (this.ToolStripQuarantineAll_Click);

            // ToolStripDeleteAll
            this.ToolStripDeleteAll.Name = "ToolStripDeleteAll";
            this.ToolStripDeleteAll.Size = new System.Drawing.Size(133, 22);
            this.ToolStripDeleteAll.Text = "Delete";
            this.ToolStripDeleteAll.Click += new System.EventHandler (this.ToolStripDeleteAll_Click);

            // ToolStripExcludeAll
            this.ToolStripExcludeAll.Name = "ToolStripExcludeAll";
            this.ToolStripExcludeAll.Size = new System.Drawing.Size(133, 22);
            this.ToolStripExcludeAll.Text = "Exclude";
            this.ToolStripExcludeAll.Click += new System.EventHandler (this.ToolStripExcludeAll_Click);

            // ToolStripReportAsFP
            this.ToolStripReportAsFP.Name = "ToolStripReportAsFP";
            this.ToolStripReportAsFP.Size = new System.Drawing.Size(148, 22);
            this.ToolStripReportAsFP.Text = "Report as Safe";
            this.ToolStripReportAsFP.Click += new System.EventHandler (this.ToolStripReportAsFP_Click);

            // ToolStripMore
            this.ToolStripMore.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {
                this.ToolStripOpenFilePath,
                this.toolStripCopy,
                this.ToolStripVirusTotal});
            this.ToolStripMore.Name = "ToolStripMore";
            this.ToolStripMore.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMore.Text = "More";

            // ToolStripOpenFilePath
            this.ToolStripOpenFilePath.Name = "ToolStripOpenFilePath";
            this.ToolStripOpenFilePath.Size = new System.Drawing.Size(173, 22);
            this.ToolStripOpenFilePath.Text = "Open File Location";
            this.ToolStripOpenFilePath.Click += new System.EventHandler (this.ToolStripOpenFilePath_Click);
            
            // toolStripCopy
            this.toolStripCopy.Name = "toolStripCopy";
            this.toolStripCopy.Size = new System.Drawing.Size(173, 22);
            this.toolStripCopy.Text = "Copy Details";
            this.toolStripCopy.Click += new System.EventHandler (this.toolStripCopy_Click);

            // ToolStripVirusTotal
            this.ToolStripVirusTotal.Name = "ToolStripVirusTotal";
            this.ToolStripVirusTotal.Size = new System.Drawing.Size(173, 22);
            this.ToolStripVirusTotal.Text = "VirusTotal";
            this.ToolStripVirusTotal.Click += new System.EventHandler (this.ToolStripVirusTotal_Click);

            // LabelBrandName
            this.LabelBrandName.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelBrandName.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelBrandName.Location = new System.Drawing.Point(20, 9);
            this.LabelBrandName.Name = "LabelBrandName";
            this.LabelBrandName.Size = new System.Drawing.Size(770, 24);
            this.LabelBrandName.TabIndex = 61;
            this.LabelBrandName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // The brand name also gets MouseDown, so the full header width responds like the title
            // label.
            this.LabelBrandName.MouseDown += new System.Windows.Forms.MouseEventHandler (this.LabelBrandName_MouseDown);

            // PicBoxHomeButton
            this.PicBoxHomeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            // Home and Settings icons sit at y=30 in the header band above the page area, which
            // starts at y=60.
            this.PicBoxHomeButton.Image = global::TORRAREL.UI.Properties.Resources.imgHome;
            this.PicBoxHomeButton.Location = new System.Drawing.Point(20, 30);
            this.PicBoxHomeButton.Name = "PicBoxHomeButton";
            this.PicBoxHomeButton.Size = new System.Drawing.Size(28, 24);
            this.PicBoxHomeButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxHomeButton.TabIndex = 62;
            this.PicBoxHomeButton.TabStop = false;
            this.PicBoxHomeButton.Click += new System.EventHandler (this.PicBoxHomeButton_Click);

            // PicBoxSettingsButton
            this.PicBoxSettingsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PicBoxSettingsButton.Image = global::TORRAREL.UI.Properties.Resources.imgSettings;
            this.PicBoxSettingsButton.Location = new System.Drawing.Point(52, 30);
            this.PicBoxSettingsButton.Name = "PicBoxSettingsButton";
            this.PicBoxSettingsButton.Size = new System.Drawing.Size(24, 24);
            this.PicBoxSettingsButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxSettingsButton.TabIndex = 63;
            this.PicBoxSettingsButton.TabStop = false;
            this.PicBoxSettingsButton.Click += new System.EventHandler (this.PicBoxSettingsButton_Click);

            // PicBoxBrandLogo
            this.PicBoxBrandLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            // The logo has no Image set here. Like the brand name, it stays empty until code fills
            // it. StretchImage distorts any image that is not 4:1 (200x50).
            this.PicBoxBrandLogo.Location = new System.Drawing.Point(20, 480);
            this.PicBoxBrandLogo.Name = "PicBoxBrandLogo";
            this.PicBoxBrandLogo.Size = new System.Drawing.Size(200, 50);
            this.PicBoxBrandLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PicBoxBrandLogo.TabIndex = 64;
            this.PicBoxBrandLogo.TabStop = false;
            this.PicBoxBrandLogo.Click += new System.EventHandler (this.PicBoxBrandLogo_Click);

            // ButtonExit
            this.ButtonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            // Flat style with a zero border leaves only the glyph and a WhiteSmoke hover fill.
            // This is the window's own close control, since the system caption is removed.
            this.ButtonExit.FlatAppearance.BorderSize = 0;
            this.ButtonExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Exit at x=780 plus width 25 ends at 805, inside the 810 px client width with 5 px to
            // spare.
            this.ButtonExit.Location = new System.Drawing.Point(780, 5);
            this.ButtonExit.Name = "ButtonExit";
            this.ButtonExit.Size = new System.Drawing.Size(25, 25);
            this.ButtonExit.TabIndex = 65;
            this.ButtonExit.Text = "X";
            this.ButtonExit.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ButtonExit.UseVisualStyleBackColor = true;
            this.ButtonExit.Click += new System.EventHandler (this.ButtonExit_Click);

            // ButtonMinimize
            this.ButtonMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonMinimize.FlatAppearance.BorderSize = 0;
            this.ButtonMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonMinimize.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Minimize sits directly left of Exit: 755 + 25 = 780, so the two buttons touch.
            this.ButtonMinimize.Location = new System.Drawing.Point(755, 5);
            this.ButtonMinimize.Name = "ButtonMinimize";
            this.ButtonMinimize.Size = new System.Drawing.Size(25, 25);
            this.ButtonMinimize.TabIndex = 66;
            this.ButtonMinimize.Text = "-";
            this.ButtonMinimize.UseVisualStyleBackColor = true;
            this.ButtonMinimize.Click += new System.EventHandler (this.ButtonMinimize_Click);

            // TabContainer
            this.TabContainer.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.TabContainer.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            // The order of these Add calls fixes each page's index in TabContainer: Home 0, Scan
            // 1, Settings 2, Quarantine 3, LicenseDetails 4, Reports 5, Support 6,
            // LicenseActivation 7, Exclusions 8, Debug 9, ScanPost 10. Code that selects pages by
            // index depends on this order, so insert new pages at the end.
            this.TabContainer.Controls.Add (this.TabHome);
            this.TabContainer.Controls.Add (this.TabScan);
            this.TabContainer.Controls.Add (this.TabSettings);
            this.TabContainer.Controls.Add (this.TabQuarantine);
            this.TabContainer.Controls.Add (this.TabLicenseDetails);
            this.TabContainer.Controls.Add (this.TabReports);
            this.TabContainer.Controls.Add (this.TabSupport);
            this.TabContainer.Controls.Add (this.TabLicenseActivation);
            this.TabContainer.Controls.Add (this.TabExclusions);
            this.TabContainer.Controls.Add (this.TabDebug);
            this.TabContainer.Controls.Add (this.TabScanPost);
            // An ItemSize height of 1 with Fixed SizeMode and FlatButtons shrinks the tab headers
            // to almost nothing. Pages therefore switch only through code, never by the user
            // clicking tabs.
            this.TabContainer.ItemSize = new System.Drawing.Size(0, 1);
            this.TabContainer.Location = new System.Drawing.Point(20, 60);
            this.TabContainer.Name = "TabContainer";
            // Index 0 is TabHome, so the window opens on the home page.
            this.TabContainer.SelectedIndex = 0;
            // The container is 770x420 at (20, 60), so it ends at y=480, the top edge of the logo
            // and support strip.
            this.TabContainer.Size = new System.Drawing.Size(770, 420);
            this.TabContainer.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.TabContainer.TabIndex = 0;

            // TabHome
            this.TabHome.AllowDrop = true;
            this.TabHome.BackColor = System.Drawing.Color.White;
            this.TabHome.Controls.Add (this.ButtonScan);
            this.TabHome.Controls.Add (this.ButtonCustomScan);
            this.TabHome.Controls.Add (this.LabelRealtime);
            this.TabHome.Controls.Add (this.PanelHome);
            this.TabHome.Controls.Add (this.LabelNotificationMessage);
            this.TabHome.Controls.Add (this.PicBoxNotifyIcon);
            this.TabHome.Controls.Add (this.LabelLicense);
            this.TabHome.Controls.Add (this.LabelNotificationRemove);
            this.TabHome.Controls.Add (this.LabelNotificationBar);
            this.TabHome.Controls.Add (this.ButtonRealtime);
            this.TabHome.Controls.Add (this.ButtonLicense);
            // Each page is placed at (0, 0) at the full container size, because the hidden tab
            // strip takes up no space.
            this.TabHome.Location = new System.Drawing.Point(0, 0);
            this.TabHome.Name = "TabHome";
            this.TabHome.Padding = new System.Windows.Forms.Padding(3);
            this.TabHome.Size = new System.Drawing.Size(770, 420);
            this.TabHome.TabIndex = 0;
            this.TabHome.Text = "TabHome";

            // ButtonScan
            this.ButtonScan.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonScan.Cursor = System.Windows.Forms.Cursors.Hand;
            // Scan Now and the custom-scan tile are both 310x120 in the left column, at y=30 and
            // y=160. The 10 px gap between them matches the gap to the license and realtime tiles
            // at y=290.
            this.ButtonScan.Font = new System.Drawing.Font("Lato", 18F, System.Drawing.FontStyle.Bold);
            this.ButtonScan.ForeColor = System.Drawing.Color.White;
            this.ButtonScan.Image = global::TORRAREL.UI.Properties.Resources.imgScan;
            this.ButtonScan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonScan.Location = new System.Drawing.Point(0, 30);
            this.ButtonScan.Name = "ButtonScan";
            // Top and bottom padding of 10 keep the top-aligned image and the bottom-aligned
            // caption off the tile edges.
            this.ButtonScan.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.ButtonScan.Size = new System.Drawing.Size(310, 120);
            this.ButtonScan.TabIndex = 1;
            this.ButtonScan.Text = "Scan Now";
            this.ButtonScan.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ButtonScan.Click += new System.EventHandler (this.ButtonScan_Click);
            
            // ButtonCustomScan
            this.ButtonCustomScan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonCustomScan.FlatAppearance.BorderSize = 0;
            this.ButtonCustomScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonCustomScan.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.ButtonCustomScan.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonCustomScan.Image = global::TORRAREL.UI.Properties.Resources.imgDragDrop;
            this.ButtonCustomScan.Location = new System.Drawing.Point(0, 160);
            this.ButtonCustomScan.Name = "ButtonCustomScan";
            this.ButtonCustomScan.Size = new System.Drawing.Size(310, 120);
            this.ButtonCustomScan.TabIndex = 2;
            this.ButtonCustomScan.TabStop = false;
            this.ButtonCustomScan.Text = "Choose a folder to scan";
            this.ButtonCustomScan.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ButtonCustomScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ButtonCustomScan.UseVisualStyleBackColor = true;
            this.ButtonCustomScan.Click += new System.EventHandler (this.ButtonCustomScan_Click);
            // The custom-scan button has a Paint handler, so part of its look is drawn in code on
            // top of the flat style set here.
            this.ButtonCustomScan.Paint += new System.Windows.Forms.PaintEventHandler (this.ButtonCustomScan_Paint);

            // LabelRealtime
            this.LabelRealtime.Anchor = System.Windows.Forms.AnchorStyles.None;
            // LabelRealtime sits inside the ButtonRealtime tile (x 160..310, y 290..410) as its
            // status line. It is declared earlier than the tile in TabHome.Controls, so it draws
            // in front of it.
            this.LabelRealtime.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelRealtime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelRealtime.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold);
            this.LabelRealtime.ForeColor = System.Drawing.Color.White;
            this.LabelRealtime.Location = new System.Drawing.Point(162, 350);
            this.LabelRealtime.Name = "LabelRealtime";
            this.LabelRealtime.Size = new System.Drawing.Size(146, 40);
            this.LabelRealtime.TabIndex = 97;
            // "Enabled" is only the design-time status text.
            this.LabelRealtime.Text = "Enabled";
            this.LabelRealtime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelRealtime.Click += new System.EventHandler (this.LabelRealtime_Click);

            // PanelHome
            this.PanelHome.Controls.Add (this.LabelProtectionState);
            this.PanelHome.Controls.Add (this.PicBoxHomeShield);
            this.PanelHome.Controls.Add (this.LabelQuarantine);
            this.PanelHome.Controls.Add (this.ButtonQuarantine);
            this.PanelHome.Controls.Add (this.LabelLastScan);
            this.PanelHome.Controls.Add (this.ButtonLastScan);
            this.PanelHome.Controls.Add (this.LabelExclusions);
            this.PanelHome.Controls.Add (this.ButtonExclusions);
            // PanelHome fills the right side: x from 320 to 770, y from 30 to 410.
            this.PanelHome.Location = new System.Drawing.Point(320, 30);
            this.PanelHome.Name = "PanelHome";
            this.PanelHome.Size = new System.Drawing.Size(450, 380);
            this.PanelHome.TabIndex = 99;
            // PanelHome has a Paint handler, so extra drawing inside it is done in code.
            this.PanelHome.Paint += new System.Windows.Forms.PaintEventHandler (this.PanelHome_Paint);

            // LabelProtectionState
            this.LabelProtectionState.Font = new System.Drawing.Font("Lato", 18F, System.Drawing.FontStyle.Bold);
            // Green text paired with "YOUR PC IS CLEAN" is the default state. Code that changes
            // protection status needs to update both text and colour.
            this.LabelProtectionState.ForeColor = System.Drawing.Color.FromArgb(18, 168, 86);
            this.LabelProtectionState.Location = new System.Drawing.Point(20, 231);
            this.LabelProtectionState.Name = "LabelProtectionState";
            this.LabelProtectionState.Size = new System.Drawing.Size(410, 30);
            this.LabelProtectionState.TabIndex = 107;
            this.LabelProtectionState.Text = "YOUR PC IS CLEAN";
            this.LabelProtectionState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // PicBoxHomeShield
            this.PicBoxHomeShield.Location = new System.Drawing.Point(120, 10);
            this.PicBoxHomeShield.Name = "PicBoxHomeShield";
            this.PicBoxHomeShield.Size = new System.Drawing.Size(213, 220);
            this.PicBoxHomeShield.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxHomeShield.TabIndex = 106;
            this.PicBoxHomeShield.TabStop = false;

            // LabelQuarantine
            this.LabelQuarantine.BackColor = System.Drawing.Color.WhiteSmoke;
            this.LabelQuarantine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelQuarantine.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold);
            this.LabelQuarantine.ForeColor = System.Drawing.Color.Black;
            // The count labels (y=320, 110 px wide) sit inside the 120x80 buttons below them (y
            // 280..360). They were added to PanelHome earlier than their buttons, so they draw on
            // top. Each label also has its own Click handler, because clicks on it do not reach
            // the button beneath.
            this.LabelQuarantine.Location = new System.Drawing.Point(310, 320);
            this.LabelQuarantine.Name = "LabelQuarantine";
            this.LabelQuarantine.Size = new System.Drawing.Size(110, 30);
            this.LabelQuarantine.TabIndex = 105;
            // Quarantine and exclusion counts start at "0" and last scan at "Never" until code
            // fills them.
            this.LabelQuarantine.Text = "0";
            this.LabelQuarantine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelQuarantine.Click += new System.EventHandler (this.LabelQuarantine_Click);
            
            // ButtonQuarantine
            this.ButtonQuarantine.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.ButtonQuarantine.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonQuarantine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonQuarantine.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonQuarantine.FlatAppearance.MouseDownBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonQuarantine.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonQuarantine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonQuarantine.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonQuarantine.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonQuarantine.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonQuarantine.Location = new System.Drawing.Point(305, 280);
            this.ButtonQuarantine.Name = "ButtonQuarantine";
            // Top padding of 10 with top-aligned text keeps the caption in the upper part of the
            // tile, leaving the lower part for the count label laid over it.
            this.ButtonQuarantine.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ButtonQuarantine.Size = new System.Drawing.Size(120, 80);
            this.ButtonQuarantine.TabIndex = 7;
            // TabStop false on these tiles takes them out of keyboard navigation. The home page is
            // mouse-driven.
            this.ButtonQuarantine.TabStop = false;
            this.ButtonQuarantine.Text = "Quarantine";
            this.ButtonQuarantine.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonQuarantine.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ButtonQuarantine.UseVisualStyleBackColor = false;
            this.ButtonQuarantine.Click += new System.EventHandler (this.ButtonQuarantine_Click);

            // LabelLastScan
            this.LabelLastScan.BackColor = System.Drawing.Color.WhiteSmoke;
            this.LabelLastScan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelLastScan.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold);
            this.LabelLastScan.ForeColor = System.Drawing.Color.Black;
            this.LabelLastScan.Location = new System.Drawing.Point(170, 320);
            this.LabelLastScan.Name = "LabelLastScan";
            this.LabelLastScan.Size = new System.Drawing.Size(110, 30);
            this.LabelLastScan.TabIndex = 103;
            this.LabelLastScan.Text = "Never";
            this.LabelLastScan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLastScan.Click += new System.EventHandler (this.LabelLastScan_Click);

            // ButtonLastScan
            this.ButtonLastScan.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.ButtonLastScan.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonLastScan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonLastScan.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonLastScan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonLastScan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonLastScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonLastScan.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonLastScan.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonLastScan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonLastScan.Location = new System.Drawing.Point(165, 280);
            this.ButtonLastScan.Name = "ButtonLastScan";
            this.ButtonLastScan.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ButtonLastScan.Size = new System.Drawing.Size(120, 80);
            this.ButtonLastScan.TabIndex = 6;
            this.ButtonLastScan.TabStop = false;
            this.ButtonLastScan.Text = "Last Scan";
            this.ButtonLastScan.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonLastScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ButtonLastScan.UseVisualStyleBackColor = false;
            // The Last Scan tile is wired to ButtonReports_Click, the same handler as the reports
            // view, not to a handler of its own.
            this.ButtonLastScan.Click += new System.EventHandler (this.ButtonReports_Click);

            // LabelExclusions
            this.LabelExclusions.BackColor = System.Drawing.Color.WhiteSmoke;
            this.LabelExclusions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelExclusions.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold);
            this.LabelExclusions.ForeColor = System.Drawing.Color.Black;
            this.LabelExclusions.Location = new System.Drawing.Point(30, 320);
            this.LabelExclusions.Name = "LabelExclusions";
            this.LabelExclusions.Size = new System.Drawing.Size(110, 30);
            this.LabelExclusions.TabIndex = 101;
            this.LabelExclusions.Text = "0";
            this.LabelExclusions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelExclusions.Click += new System.EventHandler (this.LabelExclusions_Click);
            
            // ButtonExclusions
            this.ButtonExclusions.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.ButtonExclusions.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExclusions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExclusions.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonExclusions.FlatAppearance.MouseDownBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExclusions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonExclusions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExclusions.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonExclusions.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonExclusions.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonExclusions.Location = new System.Drawing.Point(25, 280);
            this.ButtonExclusions.Name = "ButtonExclusions";
            this.ButtonExclusions.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ButtonExclusions.Size = new System.Drawing.Size(120, 80);
            this.ButtonExclusions.TabIndex = 5;
            this.ButtonExclusions.TabStop = false;
            this.ButtonExclusions.Text = "Exclusion List";
            this.ButtonExclusions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonExclusions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ButtonExclusions.UseVisualStyleBackColor = false;
            this.ButtonExclusions.Click += new System.EventHandler (this.ButtonExclusions_Click);

            // LabelNotificationMessage
            this.LabelNotificationMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top)); 
            this.LabelNotificationMessage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelNotificationMessage.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelNotificationMessage.Location = new System.Drawing.Point(30, 2);
            this.LabelNotificationMessage.Name = "LabelNotificationMessage";
            this.LabelNotificationMessage.Size = new System.Drawing.Size(700, 21);
            this.LabelNotificationMessage.TabIndex = 43;
            // Placeholder text. Code sets the real notification message.
            this.LabelNotificationMessage.Text = "LabelNotificationMessage";
            this.LabelNotificationMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelNotificationMessage.Click += new System.EventHandler (this.LabelNotificationMessage_Click);

            // PicBoxNotifyIcon
            this.PicBoxNotifyIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PicBoxNotifyIcon.Location = new System.Drawing.Point(5, 2);
            this.PicBoxNotifyIcon.Name = "PicBoxNotifyIcon";
            this.PicBoxNotifyIcon.Size = new System.Drawing.Size(21, 21);
            this.PicBoxNotifyIcon.TabIndex = 45;
            this.PicBoxNotifyIcon.TabStop = false;
            this.PicBoxNotifyIcon.Click += new System.EventHandler (this.PicBoxNotifyIcon_Click);

            // LabelLicense
            this.LabelLicense.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.LabelLicense.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelLicense.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold);
            this.LabelLicense.ForeColor = System.Drawing.Color.White;
            this.LabelLicense.Location = new System.Drawing.Point(2, 340);
            this.LabelLicense.Name = "LabelLicense";
            this.LabelLicense.Size = new System.Drawing.Size(146, 60);
            this.LabelLicense.TabIndex = 65;
            this.LabelLicense.Text = "Free Trial";
            this.LabelLicense.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicense.Click += new System.EventHandler(this.LabelLicense_Click);

            // LabelNotificationRemove
            this.LabelNotificationRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelNotificationRemove.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelNotificationRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelNotificationRemove.Location = new System.Drawing.Point(738, 2);
            this.LabelNotificationRemove.Name = "LabelNotificationRemove";
            this.LabelNotificationRemove.Size = new System.Drawing.Size(31, 21);
            this.LabelNotificationRemove.TabIndex = 44;
            this.LabelNotificationRemove.Text = "X";
            this.LabelNotificationRemove.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelNotificationRemove.Click += new System.EventHandler (this.LabelNotificationRemove_Click);
            // MouseHover and MouseLeave on the close mark give hover feedback in code, since a
            // Label has no built-in hover state.
            this.LabelNotificationRemove.MouseLeave += new System.EventHandler (this.LabelNotificationRemove_MouseLeave);
            this.LabelNotificationRemove.MouseHover += new System.EventHandler (this.LabelNotificationRemove_MouseHover);

            // LabelNotificationBar
            this.LabelNotificationBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelNotificationBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelNotificationBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.LabelNotificationBar.ForeColor = System.Drawing.Color.Black;
            this.LabelNotificationBar.Location = new System.Drawing.Point(0, 0);
            this.LabelNotificationBar.Name = "LabelNotificationBar";
            this.LabelNotificationBar.Size = new System.Drawing.Size(770, 25);
            this.LabelNotificationBar.TabIndex = 42;
            this.LabelNotificationBar.Click += new System.EventHandler (this.LabelNotificationBar_Click);
            
            // ButtonRealtime
            this.ButtonRealtime.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonRealtime.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonRealtime.Font = new System.Drawing.Font("Lato", 9.75F, System.Drawing.FontStyle.Bold);
            this.ButtonRealtime.ForeColor = System.Drawing.Color.White;
            this.ButtonRealtime.Location = new System.Drawing.Point(160, 290);
            this.ButtonRealtime.Name = "ButtonRealtime";
            // The 28 px top padding pushes the tile caption down. The status label laid over the
            // tile fills the space below it.
            this.ButtonRealtime.Padding = new System.Windows.Forms.Padding(2, 28, 2, 0);
            this.ButtonRealtime.Size = new System.Drawing.Size(150, 120);
            this.ButtonRealtime.TabIndex = 4;
            this.ButtonRealtime.Text = "Realtime Protection";
            this.ButtonRealtime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonRealtime.Click += new System.EventHandler(this.ButtonRealtime_Click);

            // ButtonLicense
            this.ButtonLicense.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonLicense.Font = new System.Drawing.Font("Lato", 9.75F, System.Drawing.FontStyle.Bold);
            this.ButtonLicense.ForeColor = System.Drawing.Color.White;
            this.ButtonLicense.Location = new System.Drawing.Point(0, 290);
            this.ButtonLicense.Name = "ButtonLicense";
            // Same 28 px top padding as the realtime tile, so the two captions line up.
            this.ButtonLicense.Padding = new System.Windows.Forms.Padding(0, 28, 0, 0);
            this.ButtonLicense.Size = new System.Drawing.Size(150, 120);
            this.ButtonLicense.TabIndex = 3;
            this.ButtonLicense.Text = "License";
            this.ButtonLicense.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonLicense.Click += new System.EventHandler(this.ButtonLicense_Click);

            // TabScan
            this.TabScan.BackColor = System.Drawing.Color.White;
            this.TabScan.Controls.Add (this.PanelScanMain);
            this.TabScan.Location = new System.Drawing.Point(0, 0);
            this.TabScan.Name = "TabScan";
            this.TabScan.Padding = new System.Windows.Forms.Padding(3);
            this.TabScan.Size = new System.Drawing.Size(770, 420);
            this.TabScan.TabIndex = 1;
            this.TabScan.Text = "TabScan";

            // PanelScanMain
            this.PanelScanMain.Controls.Add (this.ButtonScanCancel);
            this.PanelScanMain.Controls.Add (this.ButtonScanBack);
            this.PanelScanMain.Controls.Add (this.ButtonScanApplyAction);
            this.PanelScanMain.Controls.Add (this.PicBoxScanGif);
            this.PanelScanMain.Controls.Add (this.ProgressScan);
            this.PanelScanMain.Controls.Add (this.LabelScanObjectName);
            this.PanelScanMain.Controls.Add (this.LabelScanCaption);
            this.PanelScanMain.Controls.Add (this.PanelScanDetails);
            // PanelScanDetection is added after PanelScanDetails, which puts it behind in z-order.
            // The two panels overlap (y 110..400 and 189..400 at the same x and width), so which
            // one shows depends on their Visible state.
            this.PanelScanMain.Controls.Add (this.PanelScanDetection);
            this.PanelScanMain.Location = new System.Drawing.Point(0, 0);
            this.PanelScanMain.Name = "PanelScanMain";
            this.PanelScanMain.Size = new System.Drawing.Size(770, 410);
            this.PanelScanMain.TabIndex = 89;

            // ButtonScanCancel
            this.ButtonScanCancel.BackColor = System.Drawing.Color.White;
            this.ButtonScanCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonScanCancel.Image = global::TORRAREL.UI.Properties.Resources.imgStop;
            this.ButtonScanCancel.Location = new System.Drawing.Point(725, 37);
            this.ButtonScanCancel.Name = "ButtonScanCancel";
            this.ButtonScanCancel.Size = new System.Drawing.Size(30, 30);
            this.ButtonScanCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ButtonScanCancel.TabIndex = 92;
            this.ButtonScanCancel.TabStop = false;
            // The stop icon is hidden at design time. Code must show it while a scan runs.
            this.ButtonScanCancel.Visible = false;
            this.ButtonScanCancel.Click += new System.EventHandler (this.ButtonScanCancel_Click);

            // ButtonScanBack
            this.ButtonScanBack.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            // AutoSize on Back and Apply means the 80x40 size is only a minimum. Longer translated
            // captions widen the buttons, and because they are anchored right they grow toward the
            // left.
            this.ButtonScanBack.AutoSize = true;
            this.ButtonScanBack.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonScanBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonScanBack.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonScanBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonScanBack.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonScanBack.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonScanBack.Location = new System.Drawing.Point(680, 360);
            this.ButtonScanBack.Name = "ButtonScanBack";
            this.ButtonScanBack.Size = new System.Drawing.Size(80, 40);
            this.ButtonScanBack.TabIndex = 62;
            this.ButtonScanBack.Text = "Back";
            this.ButtonScanBack.UseVisualStyleBackColor = false;
            // Back and Apply start hidden and appear only when code shows them, typically after a
            // scan ends.
            this.ButtonScanBack.Visible = false;
            this.ButtonScanBack.Click += new System.EventHandler (this.ButtonScanBack_Click);
            
            // ButtonScanApplyAction
            this.ButtonScanApplyAction.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.ButtonScanApplyAction.AutoSize = true;
            this.ButtonScanApplyAction.BackColor = System.Drawing.Color.FromArgb(18, 168, 86);
            this.ButtonScanApplyAction.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonScanApplyAction.FlatAppearance.BorderSize = 0;
            this.ButtonScanApplyAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonScanApplyAction.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonScanApplyAction.ForeColor = System.Drawing.Color.White;
            this.ButtonScanApplyAction.Location = new System.Drawing.Point(680, 310);
            this.ButtonScanApplyAction.Name = "ButtonScanApplyAction";
            this.ButtonScanApplyAction.Size = new System.Drawing.Size(80, 40);
            this.ButtonScanApplyAction.TabIndex = 92;
            this.ButtonScanApplyAction.Text = "Apply";
            this.ButtonScanApplyAction.UseVisualStyleBackColor = false;
            this.ButtonScanApplyAction.Visible = false;
            this.ButtonScanApplyAction.Click += new System.EventHandler (this.ButtonScanApplyAction_Click);

            // PicBoxScanGif
            this.PicBoxScanGif.Image = global::TORRAREL.UI.Properties.Resources.imgScanAnim;
            this.PicBoxScanGif.Location = new System.Drawing.Point(10, 89);
            this.PicBoxScanGif.Name = "PicBoxScanGif";
            this.PicBoxScanGif.Size = new System.Drawing.Size(750, 100);
            this.PicBoxScanGif.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanGif.TabIndex = 93;
            this.PicBoxScanGif.TabStop = false;

            // ProgressScan
            this.ProgressScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgressScan.BackColor = System.Drawing.Color.White;
            this.ProgressScan.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ProgressScan.Location = new System.Drawing.Point(15, 76);
            this.ProgressScan.Name = "ProgressScan";
            this.ProgressScan.Size = new System.Drawing.Size(740, 5);
            this.ProgressScan.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.ProgressScan.TabIndex = 90;

            // LabelScanObjectName
            this.LabelScanObjectName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            // AutoEllipsis trims long paths with "..." instead of wrapping them, within the 709 px
            // before the stop icon at x=725.
            this.LabelScanObjectName.AutoEllipsis = true;
            this.LabelScanObjectName.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanObjectName.ForeColor = System.Drawing.Color.FromArgb(128, 134, 145);
            this.LabelScanObjectName.Location = new System.Drawing.Point(10, 43);
            this.LabelScanObjectName.Name = "LabelScanObjectName";
            this.LabelScanObjectName.Size = new System.Drawing.Size(709, 30);
            this.LabelScanObjectName.TabIndex = 91;
            // Placeholder path for design view only.
            this.LabelScanObjectName.Text = "c:\\program files (x86)\\...";

            // LabelScanCaption
            this.LabelScanCaption.Font = new System.Drawing.Font("Lato", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanCaption.ForeColor = System.Drawing.Color.FromArgb(67, 72, 89);
            this.LabelScanCaption.Location = new System.Drawing.Point(10, 10);
            this.LabelScanCaption.Name = "LabelScanCaption";
            this.LabelScanCaption.Size = new System.Drawing.Size(750, 30);
            this.LabelScanCaption.TabIndex = 89;
            // The caption starts as "Enumerating...", which is the first phase text shown before
            // any counts exist.
            this.LabelScanCaption.Text = "Enumerating...";

            // PanelScanDetails
            this.PanelScanDetails.Controls.Add (this.PicBoxScanCF);
            this.PanelScanDetails.Controls.Add (this.LabelScanCF);
            this.PanelScanDetails.Controls.Add (this.LabelScanDuration);
            this.PanelScanDetails.Controls.Add (this.LabelScanDurationTag);
            this.PanelScanDetails.Controls.Add (this.PicBoxScanSFS);
            this.PanelScanDetails.Controls.Add (this.PicBoxScanSSI);
            this.PanelScanDetails.Controls.Add (this.PicBoxScanSM);
            this.PanelScanDetails.Controls.Add (this.PicBoxScanCfU);
            this.PanelScanDetails.Controls.Add (this.LabelScanSFS);
            this.PanelScanDetails.Controls.Add (this.LabelScanSSI);
            this.PanelScanDetails.Controls.Add (this.LabelScanSM);
            this.PanelScanDetails.Controls.Add (this.LabelScanCfU);
            this.PanelScanDetails.Controls.Add (this.LabelScanDetected);
            this.PanelScanDetails.Controls.Add (this.LabelScanTotal);
            this.PanelScanDetails.Controls.Add (this.LabelScanTotalCount);
            this.PanelScanDetails.Controls.Add (this.LabelScanDetectedCount);
            this.PanelScanDetails.Location = new System.Drawing.Point(100, 189);
            this.PanelScanDetails.Name = "PanelScanDetails";
            this.PanelScanDetails.Size = new System.Drawing.Size(570, 211);
            this.PanelScanDetails.TabIndex = 94;

            // PicBoxScanCF
            this.PicBoxScanCF.Image = global::TORRAREL.UI.Properties.Resources.imgSpinner;
            this.PicBoxScanCF.Location = new System.Drawing.Point(330, 56);
            this.PicBoxScanCF.Name = "PicBoxScanCF";
            this.PicBoxScanCF.Size = new System.Drawing.Size(20, 20);
            this.PicBoxScanCF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanCF.TabIndex = 91;
            this.PicBoxScanCF.TabStop = false;
            this.PicBoxScanCF.Visible = false;

            // LabelScanCF
            this.LabelScanCF.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            // These phase labels are AutoSize. Their design-time Size is overwritten by the text
            // width when layout resumes.
            this.LabelScanCF.AutoSize = true;
            this.LabelScanCF.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanCF.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.LabelScanCF.Location = new System.Drawing.Point(360, 56);
            this.LabelScanCF.Name = "LabelScanCF";
            this.LabelScanCF.Size = new System.Drawing.Size(113, 18);
            this.LabelScanCF.TabIndex = 90;
            this.LabelScanCF.Text = "Classifying files";
            this.LabelScanCF.Visible = false;

            // LabelScanDuration
            this.LabelScanDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelScanDuration.AutoSize = true;
            this.LabelScanDuration.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanDuration.Location = new System.Drawing.Point(50, 39);
            this.LabelScanDuration.Name = "LabelScanDuration";
            this.LabelScanDuration.Size = new System.Drawing.Size(86, 23);
            this.LabelScanDuration.TabIndex = 88;
            // The duration label starts at "00:00:00", the hours:minutes:seconds layout that the
            // duration text is shown in.
            this.LabelScanDuration.Text = "00:00:00";

            // LabelScanDurationTag
            this.LabelScanDurationTag.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelScanDurationTag.AutoSize = true;
            this.LabelScanDurationTag.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanDurationTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelScanDurationTag.Location = new System.Drawing.Point(50, 16);
            this.LabelScanDurationTag.Name = "LabelScanDurationTag";
            this.LabelScanDurationTag.Size = new System.Drawing.Size(105, 18);
            this.LabelScanDurationTag.TabIndex = 89;
            this.LabelScanDurationTag.Text = "Scan Duration";

            // PicBoxScanSFS
            this.PicBoxScanSFS.Image = global::TORRAREL.UI.Properties.Resources.imgSpinner;
            this.PicBoxScanSFS.Location = new System.Drawing.Point(330, 176);
            this.PicBoxScanSFS.Name = "PicBoxScanSFS";
            this.PicBoxScanSFS.Size = new System.Drawing.Size(20, 20);
            this.PicBoxScanSFS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanSFS.TabIndex = 87;
            this.PicBoxScanSFS.TabStop = false;
            this.PicBoxScanSFS.Visible = false;

            // PicBoxScanSSI
            this.PicBoxScanSSI.Image = global::TORRAREL.UI.Properties.Resources.imgSpinner;
            this.PicBoxScanSSI.Location = new System.Drawing.Point(330, 136);
            this.PicBoxScanSSI.Name = "PicBoxScanSSI";
            this.PicBoxScanSSI.Size = new System.Drawing.Size(20, 20);
            this.PicBoxScanSSI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanSSI.TabIndex = 86;
            this.PicBoxScanSSI.TabStop = false;
            this.PicBoxScanSSI.Visible = false;

            // PicBoxScanSM
            this.PicBoxScanSM.Image = global::TORRAREL.UI.Properties.Resources.imgSpinner;
            this.PicBoxScanSM.Location = new System.Drawing.Point(330, 96);
            this.PicBoxScanSM.Name = "PicBoxScanSM";
            this.PicBoxScanSM.Size = new System.Drawing.Size(20, 20);
            this.PicBoxScanSM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanSM.TabIndex = 85;
            this.PicBoxScanSM.TabStop = false;
            this.PicBoxScanSM.Visible = false;

            // PicBoxScanCfU
            this.PicBoxScanCfU.Image = global::TORRAREL.UI.Properties.Resources.imgSpinner;
            this.PicBoxScanCfU.Location = new System.Drawing.Point(330, 16);
            this.PicBoxScanCfU.Name = "PicBoxScanCfU";
            this.PicBoxScanCfU.Size = new System.Drawing.Size(20, 20);
            this.PicBoxScanCfU.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanCfU.TabIndex = 84;
            this.PicBoxScanCfU.TabStop = false;
            this.PicBoxScanCfU.Visible = false;

            // LabelScanSFS
            this.LabelScanSFS.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelScanSFS.AutoSize = true;
            this.LabelScanSFS.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanSFS.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.LabelScanSFS.Location = new System.Drawing.Point(360, 176);
            this.LabelScanSFS.Name = "LabelScanSFS";
            this.LabelScanSFS.Size = new System.Drawing.Size(146, 18);
            this.LabelScanSFS.TabIndex = 83;
            this.LabelScanSFS.Text = "Scanning file system";
            this.LabelScanSFS.Visible = false;

            // LabelScanSSI
            this.LabelScanSSI.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelScanSSI.AutoSize = true;
            this.LabelScanSSI.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanSSI.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.LabelScanSSI.Location = new System.Drawing.Point(360, 136);
            this.LabelScanSSI.Name = "LabelScanSSI";
            this.LabelScanSSI.Size = new System.Drawing.Size(164, 18);
            this.LabelScanSSI.TabIndex = 82;
            this.LabelScanSSI.Text = "Scanning startup items";
            this.LabelScanSSI.Visible = false;

            // LabelScanSM
            this.LabelScanSM.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelScanSM.AutoSize = true;
            this.LabelScanSM.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanSM.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.LabelScanSM.Location = new System.Drawing.Point(360, 96);
            this.LabelScanSM.Name = "LabelScanSM";
            this.LabelScanSM.Size = new System.Drawing.Size(130, 18);
            this.LabelScanSM.TabIndex = 81;
            this.LabelScanSM.Text = "Scanning memory";
            this.LabelScanSM.Visible = false;

            // LabelScanCfU
            this.LabelScanCfU.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.LabelScanCfU.AutoSize = true;
            this.LabelScanCfU.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanCfU.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.LabelScanCfU.Location = new System.Drawing.Point(360, 16);
            this.LabelScanCfU.Name = "LabelScanCfU";
            this.LabelScanCfU.Size = new System.Drawing.Size(152, 18);
            this.LabelScanCfU.TabIndex = 80;
            this.LabelScanCfU.Text = "Checking for updates";
            this.LabelScanCfU.Visible = false;

            // LabelScanDetected
            this.LabelScanDetected.AutoSize = true;
            this.LabelScanDetected.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanDetected.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelScanDetected.Location = new System.Drawing.Point(50, 136);
            this.LabelScanDetected.Name = "LabelScanDetected";
            this.LabelScanDetected.Size = new System.Drawing.Size(83, 18);
            this.LabelScanDetected.TabIndex = 75;
            this.LabelScanDetected.Text = "Detections";

            // LabelScanTotal
            this.LabelScanTotal.AutoSize = true;
            this.LabelScanTotal.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanTotal.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelScanTotal.Location = new System.Drawing.Point(50, 76);
            this.LabelScanTotal.Name = "LabelScanTotal";
            this.LabelScanTotal.Size = new System.Drawing.Size(98, 18);
            this.LabelScanTotal.TabIndex = 74;
            this.LabelScanTotal.Text = "Total Objects";

            // LabelScanTotalCount
            this.LabelScanTotalCount.AutoSize = true;
            this.LabelScanTotalCount.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanTotalCount.ForeColor = System.Drawing.Color.Black;
            this.LabelScanTotalCount.Location = new System.Drawing.Point(50, 99);
            // Zero margin keeps the count directly under its caption.
            this.LabelScanTotalCount.Margin = new System.Windows.Forms.Padding(0);
            this.LabelScanTotalCount.Name = "LabelScanTotalCount";
            this.LabelScanTotalCount.Size = new System.Drawing.Size(21, 23);
            this.LabelScanTotalCount.TabIndex = 76;
            this.LabelScanTotalCount.Text = "0";

            // LabelScanDetectedCount
            this.LabelScanDetectedCount.AutoSize = true;
            this.LabelScanDetectedCount.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The detection count is drawn in the red used for the purchase and activation
            // buttons, to separate it from the neutral total count.
            this.LabelScanDetectedCount.ForeColor = System.Drawing.Color.FromArgb(217, 10, 59);
            this.LabelScanDetectedCount.Location = new System.Drawing.Point(50, 159);
            this.LabelScanDetectedCount.Name = "LabelScanDetectedCount";
            this.LabelScanDetectedCount.Size = new System.Drawing.Size(21, 23);
            this.LabelScanDetectedCount.TabIndex = 77;
            this.LabelScanDetectedCount.Text = "0";

            // PanelScanDetection
            this.PanelScanDetection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left))); 
            // AutoScroll lets the detection list grow beyond 290 px. The panel scrolls instead of
            // pushing controls off the page.
            this.PanelScanDetection.AutoScroll = true;
            this.PanelScanDetection.BackColor = System.Drawing.Color.White;
            this.PanelScanDetection.Location = new System.Drawing.Point(100, 110);
            this.PanelScanDetection.Name = "PanelScanDetection";
            this.PanelScanDetection.Size = new System.Drawing.Size(570, 290);
            this.PanelScanDetection.TabIndex = 41;
           
            // TabSettings
            this.TabSettings.BackColor = System.Drawing.Color.White;
            // The five settings buttons act as the tab strip for TabContainerSettings, whose own
            // headers take no space. They are spaced 130 px apart: General 10, Scan 140, Update
            // 270, Advanced 400, About 530.
            this.TabSettings.Controls.Add (this.ButtonSettingsAdvanced);
            this.TabSettings.Controls.Add (this.ButtonSettingsGeneral);
            this.TabSettings.Controls.Add (this.ButtonSettingsAbout);
            this.TabSettings.Controls.Add (this.ButtonSettingsUpdates);
            this.TabSettings.Controls.Add (this.ButtonSettingsScan);
            // The settings container is added after the buttons, so it is behind them in z-order.
            // It starts at y=50, below the buttons, so they do not overlap.
            this.TabSettings.Controls.Add (this.TabContainerSettings);
            this.TabSettings.Location = new System.Drawing.Point(0, 0);
            this.TabSettings.Name = "TabSettings";
            this.TabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.TabSettings.Size = new System.Drawing.Size(770, 420);
            this.TabSettings.TabIndex = 2;
            this.TabSettings.Text = "TabSettings";

            // ButtonSettingsAdvanced
            this.ButtonSettingsAdvanced.BackColor = System.Drawing.Color.White;
            this.ButtonSettingsAdvanced.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSettingsAdvanced.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonSettingsAdvanced.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSettingsAdvanced.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSettingsAdvanced.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSettingsAdvanced.Location = new System.Drawing.Point(400, 10);
            this.ButtonSettingsAdvanced.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSettingsAdvanced.Name = "ButtonSettingsAdvanced";
            this.ButtonSettingsAdvanced.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonSettingsAdvanced.Size = new System.Drawing.Size(120, 40);
            this.ButtonSettingsAdvanced.TabIndex = 40;
            this.ButtonSettingsAdvanced.TabStop = false;
            this.ButtonSettingsAdvanced.Text = "Advanced";
            this.ButtonSettingsAdvanced.UseVisualStyleBackColor = false;
            this.ButtonSettingsAdvanced.Click += new System.EventHandler (this.ButtonSettingsAdvanced_Click);

            // ButtonSettingsGeneral
            this.ButtonSettingsGeneral.BackColor = System.Drawing.Color.White;
            this.ButtonSettingsGeneral.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSettingsGeneral.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonSettingsGeneral.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSettingsGeneral.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSettingsGeneral.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSettingsGeneral.Location = new System.Drawing.Point(10, 10);
            this.ButtonSettingsGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSettingsGeneral.Name = "ButtonSettingsGeneral";
            this.ButtonSettingsGeneral.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonSettingsGeneral.Size = new System.Drawing.Size(120, 40);
            this.ButtonSettingsGeneral.TabIndex = 39;
            this.ButtonSettingsGeneral.TabStop = false;
            this.ButtonSettingsGeneral.Text = "General";
            this.ButtonSettingsGeneral.UseVisualStyleBackColor = false;
            this.ButtonSettingsGeneral.Click += new System.EventHandler (this.ButtonSettingsGeneral_Click);

            // ButtonSettingsAbout
            this.ButtonSettingsAbout.BackColor = System.Drawing.Color.White;
            this.ButtonSettingsAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSettingsAbout.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonSettingsAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSettingsAbout.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSettingsAbout.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSettingsAbout.Location = new System.Drawing.Point(530, 10);
            this.ButtonSettingsAbout.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSettingsAbout.Name = "ButtonSettingsAbout";
            this.ButtonSettingsAbout.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonSettingsAbout.Size = new System.Drawing.Size(120, 40);
            this.ButtonSettingsAbout.TabIndex = 38;
            this.ButtonSettingsAbout.TabStop = false;
            this.ButtonSettingsAbout.Text = "About";
            this.ButtonSettingsAbout.UseVisualStyleBackColor = false;
            this.ButtonSettingsAbout.Click += new System.EventHandler (this.ButtonSettingsAbout_Click);

            // ButtonSettingsUpdates
            this.ButtonSettingsUpdates.BackColor = System.Drawing.Color.White;
            this.ButtonSettingsUpdates.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSettingsUpdates.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonSettingsUpdates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSettingsUpdates.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSettingsUpdates.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSettingsUpdates.Location = new System.Drawing.Point(270, 10);
            this.ButtonSettingsUpdates.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSettingsUpdates.Name = "ButtonSettingsUpdates";
            this.ButtonSettingsUpdates.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonSettingsUpdates.Size = new System.Drawing.Size(120, 40);
            this.ButtonSettingsUpdates.TabIndex = 36;
            this.ButtonSettingsUpdates.TabStop = false;
            this.ButtonSettingsUpdates.Text = "Update";
            this.ButtonSettingsUpdates.UseVisualStyleBackColor = false;
            this.ButtonSettingsUpdates.Click += new System.EventHandler (this.ButtonSettingsUpdates_Click);

            // ButtonSettingsScan
            this.ButtonSettingsScan.BackColor = System.Drawing.Color.White;
            this.ButtonSettingsScan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSettingsScan.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.ButtonSettingsScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSettingsScan.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSettingsScan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ButtonSettingsScan.Location = new System.Drawing.Point(140, 10);
            this.ButtonSettingsScan.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSettingsScan.Name = "ButtonSettingsScan";
            this.ButtonSettingsScan.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.ButtonSettingsScan.Size = new System.Drawing.Size(120, 40);
            this.ButtonSettingsScan.TabIndex = 33;
            this.ButtonSettingsScan.TabStop = false;
            this.ButtonSettingsScan.Text = "Scan";
            this.ButtonSettingsScan.UseVisualStyleBackColor = false;
            this.ButtonSettingsScan.Click += new System.EventHandler (this.ButtonSettingsScan_Click);
            
            // TabContainerSettings
            this.TabContainerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); 
            this.TabContainerSettings.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            // Page indices in TabContainerSettings: Scan 0, Update 1, About 2, General 3, Advanced
            // 4. This is not the left-to-right order of the buttons, so code must select pages by
            // reference or by this index order.
            this.TabContainerSettings.Controls.Add (this.TabSettingsScan);
            this.TabContainerSettings.Controls.Add (this.TabSettingsUpdate);
            this.TabContainerSettings.Controls.Add (this.TabSettingsAbout);
            this.TabContainerSettings.Controls.Add (this.TabSettingsGeneral);
            this.TabContainerSettings.Controls.Add (this.TabSettingsAdvanced);
            this.TabContainerSettings.Location = new System.Drawing.Point(0, 50);
            this.TabContainerSettings.Name = "TabContainerSettings";
            this.TabContainerSettings.SelectedIndex = 0;
            this.TabContainerSettings.Size = new System.Drawing.Size(770, 370);
            this.TabContainerSettings.TabIndex = 0;

            // TabSettingsScan
            this.TabSettingsScan.BackColor = System.Drawing.Color.White;
            this.TabSettingsScan.Controls.Add (this.LabelSettingsAutoUpload);
            this.TabSettingsScan.Controls.Add (this.CheckBoxSettingsAutoUpload);
            this.TabSettingsScan.Controls.Add (this.ComboDefaultScanAction);
            this.TabSettingsScan.Controls.Add (this.LabelDefaultScanAction);
            this.TabSettingsScan.Controls.Add (this.LabelScanAtStartup);
            this.TabSettingsScan.Controls.Add (this.CheckBoxScanAtStartup);
            this.TabSettingsScan.Location = new System.Drawing.Point(0, 0);
            this.TabSettingsScan.Name = "TabSettingsScan";
            this.TabSettingsScan.Padding = new System.Windows.Forms.Padding(3);
            this.TabSettingsScan.Size = new System.Drawing.Size(770, 370);
            this.TabSettingsScan.TabIndex = 1;

            // LabelSettingsAutoUpload
            this.LabelSettingsAutoUpload.AutoSize = true;
            this.LabelSettingsAutoUpload.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsAutoUpload.Location = new System.Drawing.Point(50, 130);
            this.LabelSettingsAutoUpload.Name = "LabelSettingsAutoUpload";
            this.LabelSettingsAutoUpload.Size = new System.Drawing.Size(339, 13);
            this.LabelSettingsAutoUpload.TabIndex = 50;
            this.LabelSettingsAutoUpload.Text = "Automatically upload unknown objects to the Scan Cloud for analysis";

            // CheckBoxSettingsAutoUpload
            this.CheckBoxSettingsAutoUpload.AutoSize = true;
            // Checked and CheckState are both set before CheckedChanged is attached below. The
            // initial value therefore does not fire the handler during construction.
            this.CheckBoxSettingsAutoUpload.Checked = true;
            this.CheckBoxSettingsAutoUpload.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSettingsAutoUpload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CheckBoxSettingsAutoUpload.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.CheckBoxSettingsAutoUpload.Location = new System.Drawing.Point(32, 110);
            this.CheckBoxSettingsAutoUpload.Name = "CheckBoxSettingsAutoUpload";
            this.CheckBoxSettingsAutoUpload.Size = new System.Drawing.Size(95, 19);
            this.CheckBoxSettingsAutoUpload.TabIndex = 49;
            this.CheckBoxSettingsAutoUpload.Text = "Auto Upload";
            this.CheckBoxSettingsAutoUpload.UseVisualStyleBackColor = true;
            this.CheckBoxSettingsAutoUpload.CheckedChanged += new System.EventHandler (this.CheckBoxSettingsAutoUpload_CheckedChanged);

            // ComboDefaultScanAction
            this.ComboDefaultScanAction.BackColor = System.Drawing.SystemColors.Window;
            this.ComboDefaultScanAction.Cursor = System.Windows.Forms.Cursors.Hand;
            // DropDownList stops free typing, so the selection is always one of the items code
            // adds. No items are added here, so the combo is empty until code fills it.
            this.ComboDefaultScanAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboDefaultScanAction.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ComboDefaultScanAction.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ComboDefaultScanAction.FormattingEnabled = true;
            this.ComboDefaultScanAction.Location = new System.Drawing.Point(30, 55);
            this.ComboDefaultScanAction.Name = "ComboDefaultScanAction";
            this.ComboDefaultScanAction.Size = new System.Drawing.Size(185, 21);
            this.ComboDefaultScanAction.TabIndex = 48;
            // SelectionChangeCommitted fires only on user selection, not when code sets
            // SelectedIndex. Loading saved settings into the combo does not trigger a save.
            this.ComboDefaultScanAction.SelectionChangeCommitted += new System.EventHandler (this.ComboDefaultScanAction_SelectionChangeCommitted);

            // LabelDefaultScanAction
            this.LabelDefaultScanAction.AutoSize = true;
            this.LabelDefaultScanAction.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelDefaultScanAction.Location = new System.Drawing.Point(29, 32);
            this.LabelDefaultScanAction.Name = "LabelDefaultScanAction";
            this.LabelDefaultScanAction.Size = new System.Drawing.Size(113, 15);
            this.LabelDefaultScanAction.TabIndex = 47;
            this.LabelDefaultScanAction.Text = "Default Scan Action";

            // LabelScanAtStartup
            this.LabelScanAtStartup.AutoSize = true;
            this.LabelScanAtStartup.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelScanAtStartup.Location = new System.Drawing.Point(50, 200);
            this.LabelScanAtStartup.Name = "LabelScanAtStartup";
            this.LabelScanAtStartup.Size = new System.Drawing.Size(158, 13);
            this.LabelScanAtStartup.TabIndex = 44;
            this.LabelScanAtStartup.Text = "Scan your PC at system startup";

            // CheckBoxScanAtStartup
            this.CheckBoxScanAtStartup.AutoSize = true;
            this.CheckBoxScanAtStartup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CheckBoxScanAtStartup.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.CheckBoxScanAtStartup.Location = new System.Drawing.Point(32, 180);
            this.CheckBoxScanAtStartup.Name = "CheckBoxScanAtStartup";
            this.CheckBoxScanAtStartup.Size = new System.Drawing.Size(107, 19);
            this.CheckBoxScanAtStartup.TabIndex = 43;
            this.CheckBoxScanAtStartup.Text = "Scan at Startup";
            this.CheckBoxScanAtStartup.UseVisualStyleBackColor = true;
            // This box has no Checked assignment, so it starts unchecked. The other checkboxes on
            // these pages start checked.
            this.CheckBoxScanAtStartup.CheckedChanged += new System.EventHandler (this.CheckBoxScanAtStartup_CheckedChanged);

            // TabSettingsUpdate
            this.TabSettingsUpdate.BackColor = System.Drawing.Color.White;
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateLastTag);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateLastVal);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateCheck);
            this.TabSettingsUpdate.Controls.Add (this.PicBoxUpdateLoader);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateLatestVerVal);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateLatestVerTag);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateStatusTag);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateStatusVal);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateTag);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateCurrVerVal);
            this.TabSettingsUpdate.Controls.Add (this.LabelUpdateCurrVerTag);
            this.TabSettingsUpdate.Controls.Add (this.ButtonUpdate);
            this.TabSettingsUpdate.Location = new System.Drawing.Point(0, 0);
            this.TabSettingsUpdate.Name = "TabSettingsUpdate";
            this.TabSettingsUpdate.Padding = new System.Windows.Forms.Padding(3);
            this.TabSettingsUpdate.Size = new System.Drawing.Size(770, 370);
            this.TabSettingsUpdate.TabIndex = 4;

            // LabelUpdateLastTag
            this.LabelUpdateLastTag.AutoSize = true;
            this.LabelUpdateLastTag.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateLastTag.Location = new System.Drawing.Point(40, 100);
            this.LabelUpdateLastTag.Name = "LabelUpdateLastTag";
            this.LabelUpdateLastTag.Size = new System.Drawing.Size(74, 15);
            this.LabelUpdateLastTag.TabIndex = 48;
            this.LabelUpdateLastTag.Text = "Last Update:";
            
            // LabelUpdateLastVal
            this.LabelUpdateLastVal.AutoSize = true;
            this.LabelUpdateLastVal.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateLastVal.Location = new System.Drawing.Point(175, 100);
            this.LabelUpdateLastVal.Name = "LabelUpdateLastVal";
            this.LabelUpdateLastVal.Size = new System.Drawing.Size(39, 15);
            this.LabelUpdateLastVal.TabIndex = 47;
            this.LabelUpdateLastVal.Text = "Today";

            // LabelUpdateCheck
            this.LabelUpdateCheck.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateCheck.Location = new System.Drawing.Point(70, 200);
            this.LabelUpdateCheck.Name = "LabelUpdateCheck";
            this.LabelUpdateCheck.Size = new System.Drawing.Size(400, 22);
            this.LabelUpdateCheck.TabIndex = 0;
            // The update check text and spinner are visible by default. Code must hide or change
            // them once a check completes.
            this.LabelUpdateCheck.Text = "Checking for updates...";
            this.LabelUpdateCheck.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // PicBoxUpdateLoader
            this.PicBoxUpdateLoader.Image = ((System.Drawing.Image)(resources.GetObject("PicBoxUpdateLoader.Image")));
            this.PicBoxUpdateLoader.Location = new System.Drawing.Point(35, 199);
            this.PicBoxUpdateLoader.Name = "PicBoxUpdateLoader";
            this.PicBoxUpdateLoader.Size = new System.Drawing.Size(24, 24);
            this.PicBoxUpdateLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxUpdateLoader.TabIndex = 1;
            this.PicBoxUpdateLoader.TabStop = false;

            // LabelUpdateLatestVerVal
            this.LabelUpdateLatestVerVal.AutoSize = true;
            this.LabelUpdateLatestVerVal.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateLatestVerVal.Location = new System.Drawing.Point(175, 140);
            this.LabelUpdateLatestVerVal.Name = "LabelUpdateLatestVerVal";
            this.LabelUpdateLatestVerVal.Size = new System.Drawing.Size(34, 15);
            this.LabelUpdateLatestVerVal.TabIndex = 46;
            // Both version labels default to "4.0.0", the same literal as LabelVersion. Code
            // should overwrite all three from one source.
            this.LabelUpdateLatestVerVal.Text = "4.0.0";

            // LabelUpdateLatestVerTag
            this.LabelUpdateLatestVerTag.AutoSize = true;
            this.LabelUpdateLatestVerTag.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateLatestVerTag.Location = new System.Drawing.Point(40, 140);
            this.LabelUpdateLatestVerTag.Name = "LabelUpdateLatestVerTag";
            this.LabelUpdateLatestVerTag.Size = new System.Drawing.Size(86, 15);
            this.LabelUpdateLatestVerTag.TabIndex = 45;
            this.LabelUpdateLatestVerTag.Text = "Latest Version:";

            // LabelUpdateStatusTag
            this.LabelUpdateStatusTag.AutoSize = true;
            this.LabelUpdateStatusTag.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateStatusTag.Location = new System.Drawing.Point(40, 80);
            this.LabelUpdateStatusTag.Name = "LabelUpdateStatusTag";
            this.LabelUpdateStatusTag.Size = new System.Drawing.Size(44, 15);
            this.LabelUpdateStatusTag.TabIndex = 34;
            this.LabelUpdateStatusTag.Text = "Status:";

            // LabelUpdateStatusVal
            this.LabelUpdateStatusVal.AutoSize = true;
            this.LabelUpdateStatusVal.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateStatusVal.Location = new System.Drawing.Point(175, 80);
            this.LabelUpdateStatusVal.Name = "LabelUpdateStatusVal";
            this.LabelUpdateStatusVal.Size = new System.Drawing.Size(63, 15);
            this.LabelUpdateStatusVal.TabIndex = 31;
            this.LabelUpdateStatusVal.Text = "Up to date";

            // LabelUpdateTag
            this.LabelUpdateTag.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelUpdateTag.Location = new System.Drawing.Point(35, 32);
            this.LabelUpdateTag.Name = "LabelUpdateTag";
            this.LabelUpdateTag.Size = new System.Drawing.Size(265, 27);
            this.LabelUpdateTag.TabIndex = 30;
            this.LabelUpdateTag.Text = "Version Information";

            // LabelUpdateCurrVerVal
            this.LabelUpdateCurrVerVal.AutoSize = true;
            this.LabelUpdateCurrVerVal.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateCurrVerVal.Location = new System.Drawing.Point(175, 120);
            this.LabelUpdateCurrVerVal.Name = "LabelUpdateCurrVerVal";
            this.LabelUpdateCurrVerVal.Size = new System.Drawing.Size(34, 15);
            this.LabelUpdateCurrVerVal.TabIndex = 29;
            this.LabelUpdateCurrVerVal.Text = "4.0.0";

            // LabelUpdateCurrVerTag
            this.LabelUpdateCurrVerTag.AutoSize = true;
            this.LabelUpdateCurrVerTag.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelUpdateCurrVerTag.Location = new System.Drawing.Point(40, 120);
            this.LabelUpdateCurrVerTag.Name = "LabelUpdateCurrVerTag";
            this.LabelUpdateCurrVerTag.Size = new System.Drawing.Size(96, 15);
            this.LabelUpdateCurrVerTag.TabIndex = 28;
            this.LabelUpdateCurrVerTag.Text = "Current Version:";

            // ButtonUpdate
            this.ButtonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // Update Now is anchored bottom-right, so it tracks the page's bottom-right corner if
            // the settings page ever resizes.
            this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(18, 168, 86);
            this.ButtonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonUpdate.Enabled = false;
            this.ButtonUpdate.FlatAppearance.BorderSize = 0;
            this.ButtonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonUpdate.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ButtonUpdate.Location = new System.Drawing.Point(625, 192);
            this.ButtonUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.Size = new System.Drawing.Size(125, 37);
            this.ButtonUpdate.TabIndex = 27;
            this.ButtonUpdate.TabStop = false;
            this.ButtonUpdate.Text = "Update Now";
            this.ButtonUpdate.UseVisualStyleBackColor = false;
            this.ButtonUpdate.Click += new System.EventHandler (this.ButtonUpdate_Click);

            // TabSettingsAbout
            this.TabSettingsAbout.BackColor = System.Drawing.Color.White;
            this.TabSettingsAbout.Controls.Add (this.LabelAboutTitleVer);
            this.TabSettingsAbout.Controls.Add (this.LinkAboutUrl);
            this.TabSettingsAbout.Controls.Add (this.LabelAboutDescription);
            this.TabSettingsAbout.Controls.Add (this.PicBoxAbout);
            this.TabSettingsAbout.Controls.Add (this.LabelAboutTitle);
            this.TabSettingsAbout.Location = new System.Drawing.Point(0, 0);
            this.TabSettingsAbout.Name = "TabSettingsAbout";
            this.TabSettingsAbout.Padding = new System.Windows.Forms.Padding(3);
            this.TabSettingsAbout.Size = new System.Drawing.Size(770, 370);
            this.TabSettingsAbout.TabIndex = 11;
            this.TabSettingsAbout.Text = "tabPage1";

            // LabelAboutTitleVer
            this.LabelAboutTitleVer.Font = new System.Drawing.Font("Lato", 14F, System.Drawing.FontStyle.Bold);
            this.LabelAboutTitleVer.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.LabelAboutTitleVer.Location = new System.Drawing.Point(305, 159);
            this.LabelAboutTitleVer.Name = "LabelAboutTitleVer";
            this.LabelAboutTitleVer.Size = new System.Drawing.Size(150, 25);
            this.LabelAboutTitleVer.TabIndex = 4;
            // The about title and version show "-" until code fills them.
            this.LabelAboutTitleVer.Text = "-";
            this.LabelAboutTitleVer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // LinkAboutUrl
            this.LinkAboutUrl.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LinkAboutUrl.Location = new System.Drawing.Point(70, 300);
            this.LinkAboutUrl.Name = "LinkAboutUrl";
            this.LinkAboutUrl.Size = new System.Drawing.Size(620, 30);
            this.LinkAboutUrl.TabIndex = 3;
            this.LinkAboutUrl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // The link label is created with no Text. Its link area is empty until code sets the
            // text, and LinkClicked fires only on a non-empty link area.
            this.LinkAboutUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler (this.LinkAboutUrl_LinkClicked);

            // LabelAboutDescription
            this.LabelAboutDescription.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelAboutDescription.Location = new System.Drawing.Point(70, 178);
            this.LabelAboutDescription.Name = "LabelAboutDescription";
            this.LabelAboutDescription.Size = new System.Drawing.Size(620, 120);
            this.LabelAboutDescription.TabIndex = 2;
            this.LabelAboutDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // PicBoxAbout
            this.PicBoxAbout.Location = new System.Drawing.Point(345, 35);
            this.PicBoxAbout.Name = "PicBoxAbout";
            this.PicBoxAbout.Size = new System.Drawing.Size(70, 70);
            this.PicBoxAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxAbout.TabIndex = 0;
            this.PicBoxAbout.TabStop = false;

            // LabelAboutTitle
            this.LabelAboutTitle.Font = new System.Drawing.Font("Lato", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelAboutTitle.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.LabelAboutTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelAboutTitle.Location = new System.Drawing.Point(70, 117);
            this.LabelAboutTitle.Name = "LabelAboutTitle";
            this.LabelAboutTitle.Size = new System.Drawing.Size(620, 45);
            this.LabelAboutTitle.TabIndex = 1;
            this.LabelAboutTitle.Text = "-";
            this.LabelAboutTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // TabSettingsGeneral
            this.TabSettingsGeneral.BackColor = System.Drawing.Color.White;
            this.TabSettingsGeneral.Controls.Add (this.ComboBoxSettingsTheme);
            this.TabSettingsGeneral.Controls.Add (this.LabelSettingsTheme);
            this.TabSettingsGeneral.Controls.Add (this.LabelSettingsAutoLaunch);
            this.TabSettingsGeneral.Controls.Add (this.CheckBoxSettingsAutoLaunch);
            // The promotional message box is at y=290, below the tray notification row at 230 and
            // its label at 250.
            this.TabSettingsGeneral.Controls.Add (this.CheckBoxSettingsDisplayPromo);
            this.TabSettingsGeneral.Controls.Add (this.LabelSettingsDisplayTrayNot);
            this.TabSettingsGeneral.Controls.Add (this.CheckBoxSettingsDisplayTrayNot);
            this.TabSettingsGeneral.Controls.Add (this.ComboSettingsLanguage);
            this.TabSettingsGeneral.Controls.Add (this.LabelSettingsLanguage);
            // ImeMode NoControl is the inherited default and has no effect on a page without text
            // input.
            this.TabSettingsGeneral.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.TabSettingsGeneral.Location = new System.Drawing.Point(0, 0);
            this.TabSettingsGeneral.Name = "TabSettingsGeneral";
            this.TabSettingsGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.TabSettingsGeneral.Size = new System.Drawing.Size(770, 370);
            this.TabSettingsGeneral.TabIndex = 12;

            // ComboBoxSettingsTheme
            this.ComboBoxSettingsTheme.BackColor = System.Drawing.SystemColors.Window;
            this.ComboBoxSettingsTheme.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ComboBoxSettingsTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSettingsTheme.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ComboBoxSettingsTheme.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ComboBoxSettingsTheme.FormattingEnabled = true;
            this.ComboBoxSettingsTheme.Location = new System.Drawing.Point(30, 122);
            this.ComboBoxSettingsTheme.Name = "ComboBoxSettingsTheme";
            this.ComboBoxSettingsTheme.Size = new System.Drawing.Size(185, 21);
            this.ComboBoxSettingsTheme.TabIndex = 49;
            this.ComboBoxSettingsTheme.SelectionChangeCommitted += new System.EventHandler (this.ComboBoxSettingsTheme_SelectionChangeCommitted);

            // LabelSettingsTheme
            this.LabelSettingsTheme.AutoSize = true;
            this.LabelSettingsTheme.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsTheme.Location = new System.Drawing.Point(29, 100);
            this.LabelSettingsTheme.Name = "LabelSettingsTheme";
            this.LabelSettingsTheme.Size = new System.Drawing.Size(43, 15);
            this.LabelSettingsTheme.TabIndex = 48;
            this.LabelSettingsTheme.Text = "Theme";

            // LabelSettingsAutoLaunch
            this.LabelSettingsAutoLaunch.AutoSize = true;
            this.LabelSettingsAutoLaunch.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsAutoLaunch.Location = new System.Drawing.Point(50, 190);
            this.LabelSettingsAutoLaunch.Name = "LabelSettingsAutoLaunch";
            this.LabelSettingsAutoLaunch.Size = new System.Drawing.Size(197, 13);
            this.LabelSettingsAutoLaunch.TabIndex = 46;
            this.LabelSettingsAutoLaunch.Text = "Automatically launch at system startup";

            // CheckBoxSettingsAutoLaunch
            this.CheckBoxSettingsAutoLaunch.AutoSize = true;
            this.CheckBoxSettingsAutoLaunch.Checked = true;
            this.CheckBoxSettingsAutoLaunch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSettingsAutoLaunch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CheckBoxSettingsAutoLaunch.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.CheckBoxSettingsAutoLaunch.Location = new System.Drawing.Point(32, 170);
            this.CheckBoxSettingsAutoLaunch.Name = "CheckBoxSettingsAutoLaunch";
            this.CheckBoxSettingsAutoLaunch.Size = new System.Drawing.Size(95, 19);
            this.CheckBoxSettingsAutoLaunch.TabIndex = 45;
            this.CheckBoxSettingsAutoLaunch.Text = "Auto Launch";
            this.CheckBoxSettingsAutoLaunch.UseVisualStyleBackColor = true;
            this.CheckBoxSettingsAutoLaunch.CheckedChanged += new System.EventHandler (this.CheckBoxSettingsAutoLaunch_CheckedChanged);
            
            // CheckBoxSettingsDisplayPromo
            this.CheckBoxSettingsDisplayPromo.AutoSize = true;
            this.CheckBoxSettingsDisplayPromo.Checked = true;
            this.CheckBoxSettingsDisplayPromo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSettingsDisplayPromo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CheckBoxSettingsDisplayPromo.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.CheckBoxSettingsDisplayPromo.Location = new System.Drawing.Point(32, 290);
            this.CheckBoxSettingsDisplayPromo.Name = "CheckBoxSettingsDisplayPromo";
            this.CheckBoxSettingsDisplayPromo.Size = new System.Drawing.Size(204, 19);
            this.CheckBoxSettingsDisplayPromo.TabIndex = 40;
            // "{0}" in this caption needs String.Format before display, like the tray menu's Show
            // item.
            this.CheckBoxSettingsDisplayPromo.Text = "Display {0} Promotional Messages";
            this.CheckBoxSettingsDisplayPromo.UseVisualStyleBackColor = true;
            this.CheckBoxSettingsDisplayPromo.CheckedChanged += new System.EventHandler (this.CheckBoxSettingsDisplayPromo_CheckedChanged);

            // LabelSettingsDisplayTrayNot
            this.LabelSettingsDisplayTrayNot.AutoSize = true;
            this.LabelSettingsDisplayTrayNot.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsDisplayTrayNot.Location = new System.Drawing.Point(49, 250);
            this.LabelSettingsDisplayTrayNot.Name = "LabelSettingsDisplayTrayNot";
            this.LabelSettingsDisplayTrayNot.Size = new System.Drawing.Size(349, 13);
            this.LabelSettingsDisplayTrayNot.TabIndex = 39;
            this.LabelSettingsDisplayTrayNot.Text = "Display message balloons in the system tray on the right of the taskbar";

            // CheckBoxSettingsDisplayTrayNot
            this.CheckBoxSettingsDisplayTrayNot.AutoSize = true;
            this.CheckBoxSettingsDisplayTrayNot.Checked = true;
            this.CheckBoxSettingsDisplayTrayNot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSettingsDisplayTrayNot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CheckBoxSettingsDisplayTrayNot.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.CheckBoxSettingsDisplayTrayNot.Location = new System.Drawing.Point(32, 230);
            this.CheckBoxSettingsDisplayTrayNot.Name = "CheckBoxSettingsDisplayTrayNot";
            this.CheckBoxSettingsDisplayTrayNot.Size = new System.Drawing.Size(212, 19);
            this.CheckBoxSettingsDisplayTrayNot.TabIndex = 38;
            this.CheckBoxSettingsDisplayTrayNot.Text = "Display Notification Area Messages";
            this.CheckBoxSettingsDisplayTrayNot.UseVisualStyleBackColor = true;
            this.CheckBoxSettingsDisplayTrayNot.CheckedChanged += new System.EventHandler (this.CheckBoxSettingsDisplayTrayNot_CheckedChanged);

            // ComboSettingsLanguage
            this.ComboSettingsLanguage.BackColor = System.Drawing.SystemColors.Window;
            this.ComboSettingsLanguage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ComboSettingsLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboSettingsLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ComboSettingsLanguage.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ComboSettingsLanguage.FormattingEnabled = true;
            this.ComboSettingsLanguage.Location = new System.Drawing.Point(30, 55);
            this.ComboSettingsLanguage.Name = "ComboSettingsLanguage";
            this.ComboSettingsLanguage.Size = new System.Drawing.Size(185, 21);
            this.ComboSettingsLanguage.TabIndex = 3;
            this.ComboSettingsLanguage.SelectionChangeCommitted += new System.EventHandler (this.ComboSettingsLanguage_SelectionChangeCommitted);

            // LabelSettingsLanguage
            this.LabelSettingsLanguage.AutoSize = true;
            this.LabelSettingsLanguage.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsLanguage.Location = new System.Drawing.Point(29, 32);
            this.LabelSettingsLanguage.Name = "LabelSettingsLanguage";
            this.LabelSettingsLanguage.Size = new System.Drawing.Size(98, 15);
            this.LabelSettingsLanguage.TabIndex = 2;
            this.LabelSettingsLanguage.Text = "Display Language";

            // TabSettingsAdvanced
            this.TabSettingsAdvanced.BackColor = System.Drawing.Color.White;
            this.TabSettingsAdvanced.Controls.Add (this.GroupSettingsSvSetCreds);
            this.TabSettingsAdvanced.Controls.Add (this.LabelSettingsSupervisorOpt);
            this.TabSettingsAdvanced.Controls.Add (this.CheckBoxSettingsSupervisorOpt);
            this.TabSettingsAdvanced.Location = new System.Drawing.Point(0, 0);
            this.TabSettingsAdvanced.Name = "TabSettingsAdvanced";
            this.TabSettingsAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.TabSettingsAdvanced.Size = new System.Drawing.Size(770, 370);
            this.TabSettingsAdvanced.TabIndex = 13;
            this.TabSettingsAdvanced.Text = "tabPage1";

            // GroupSettingsSvSetCreds
            this.GroupSettingsSvSetCreds.Controls.Add (this.LabelSettingsSvUsername);
            this.GroupSettingsSvSetCreds.Controls.Add (this.TextSettingsSvPasswordConf);
            this.GroupSettingsSvSetCreds.Controls.Add (this.LabelSettingsSvPassword);
            this.GroupSettingsSvSetCreds.Controls.Add (this.ButtonSettingsSvCrdsSave);
            this.GroupSettingsSvSetCreds.Controls.Add (this.LabelSettingsSvPasswordConf);
            this.GroupSettingsSvSetCreds.Controls.Add (this.TextSettingsSvUsername);
            this.GroupSettingsSvSetCreds.Controls.Add (this.TextSettingsSvPassword);
            // The credentials group sits at y 90..260, below the supervisor checkbox and its
            // description at y 32..65.
            this.GroupSettingsSvSetCreds.Location = new System.Drawing.Point(50, 90);
            this.GroupSettingsSvSetCreds.Name = "GroupSettingsSvSetCreds";
            this.GroupSettingsSvSetCreds.Size = new System.Drawing.Size(340, 170);
            this.GroupSettingsSvSetCreds.TabIndex = 50;
            this.GroupSettingsSvSetCreds.TabStop = false;
            this.GroupSettingsSvSetCreds.Text = "Set Credentials";

            // LabelSettingsSvUsername
            this.LabelSettingsSvUsername.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsSvUsername.ForeColor = System.Drawing.Color.Black;
            this.LabelSettingsSvUsername.Location = new System.Drawing.Point(20, 30);
            this.LabelSettingsSvUsername.Name = "LabelSettingsSvUsername";
            this.LabelSettingsSvUsername.Size = new System.Drawing.Size(85, 20);
            this.LabelSettingsSvUsername.TabIndex = 42;
            this.LabelSettingsSvUsername.Text = "Username";
            this.LabelSettingsSvUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // TextSettingsSvPasswordConf
            this.TextSettingsSvPasswordConf.Location = new System.Drawing.Point(130, 90);
            this.TextSettingsSvPasswordConf.Name = "TextSettingsSvPasswordConf";
            // Both password boxes mask input with the same bullet character. The confirmation box
            // comes first in this group's Controls list, but its tab index (49) puts it after the
            // password box (45).
            this.TextSettingsSvPasswordConf.PasswordChar = '•';
            this.TextSettingsSvPasswordConf.Size = new System.Drawing.Size(190, 20);
            this.TextSettingsSvPasswordConf.TabIndex = 49;

            // LabelSettingsSvPassword
            this.LabelSettingsSvPassword.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsSvPassword.ForeColor = System.Drawing.Color.Black;
            this.LabelSettingsSvPassword.Location = new System.Drawing.Point(20, 60);
            this.LabelSettingsSvPassword.Name = "LabelSettingsSvPassword";
            this.LabelSettingsSvPassword.Size = new System.Drawing.Size(85, 20);
            this.LabelSettingsSvPassword.TabIndex = 43;
            this.LabelSettingsSvPassword.Text = "Password";
            this.LabelSettingsSvPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            // ButtonSettingsSvCrdsSave
            this.ButtonSettingsSvCrdsSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonSettingsSvCrdsSave.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonSettingsSvCrdsSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSettingsSvCrdsSave.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonSettingsSvCrdsSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonSettingsSvCrdsSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSettingsSvCrdsSave.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSettingsSvCrdsSave.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonSettingsSvCrdsSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonSettingsSvCrdsSave.Location = new System.Drawing.Point(220, 120);
            this.ButtonSettingsSvCrdsSave.Name = "ButtonSettingsSvCrdsSave";
            this.ButtonSettingsSvCrdsSave.Size = new System.Drawing.Size(100, 30);
            this.ButtonSettingsSvCrdsSave.TabIndex = 47;
            this.ButtonSettingsSvCrdsSave.TabStop = false;
            this.ButtonSettingsSvCrdsSave.Text = "Save";
            // UseMnemonic false means an "&" in the caption is shown literally, not used as an
            // access key.
            this.ButtonSettingsSvCrdsSave.UseMnemonic = false;
            this.ButtonSettingsSvCrdsSave.UseVisualStyleBackColor = false;
            this.ButtonSettingsSvCrdsSave.Click += new System.EventHandler (this.ButtonSettingsSvCrdsSave_Click);

            // LabelSettingsSvPasswordConf
            this.LabelSettingsSvPasswordConf.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsSvPasswordConf.ForeColor = System.Drawing.Color.Black;
            this.LabelSettingsSvPasswordConf.Location = new System.Drawing.Point(20, 90);
            this.LabelSettingsSvPasswordConf.Name = "LabelSettingsSvPasswordConf";
            this.LabelSettingsSvPasswordConf.Size = new System.Drawing.Size(120, 20);
            this.LabelSettingsSvPasswordConf.TabIndex = 48;
            this.LabelSettingsSvPasswordConf.Text = "Confirm Password";
            this.LabelSettingsSvPasswordConf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // TextSettingsSvUsername
            this.TextSettingsSvUsername.Location = new System.Drawing.Point(130, 30);
            this.TextSettingsSvUsername.Name = "TextSettingsSvUsername";
            this.TextSettingsSvUsername.Size = new System.Drawing.Size(190, 20);
            this.TextSettingsSvUsername.TabIndex = 44;

            // TextSettingsSvPassword
            this.TextSettingsSvPassword.Location = new System.Drawing.Point(130, 60);
            this.TextSettingsSvPassword.Name = "TextSettingsSvPassword";
            this.TextSettingsSvPassword.PasswordChar = '•';
            this.TextSettingsSvPassword.Size = new System.Drawing.Size(190, 20);
            this.TextSettingsSvPassword.TabIndex = 45;

            // LabelSettingsSupervisorOpt
            this.LabelSettingsSupervisorOpt.AutoSize = true;
            this.LabelSettingsSupervisorOpt.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.LabelSettingsSupervisorOpt.Location = new System.Drawing.Point(49, 52);
            this.LabelSettingsSupervisorOpt.Name = "LabelSettingsSupervisorOpt";
            this.LabelSettingsSupervisorOpt.Size = new System.Drawing.Size(345, 13);
            this.LabelSettingsSupervisorOpt.TabIndex = 41;
            this.LabelSettingsSupervisorOpt.Text = "Supervisor restriction protects sensitive application data and settings";

            // CheckBoxSettingsSupervisorOpt
            this.CheckBoxSettingsSupervisorOpt.AutoSize = true;
            // Supervisor restrictions start checked. As with the other checkboxes, the handler
            // attached below does not see this initial value.
            this.CheckBoxSettingsSupervisorOpt.Checked = true;
            this.CheckBoxSettingsSupervisorOpt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSettingsSupervisorOpt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CheckBoxSettingsSupervisorOpt.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold);
            this.CheckBoxSettingsSupervisorOpt.Location = new System.Drawing.Point(32, 32);
            this.CheckBoxSettingsSupervisorOpt.Name = "CheckBoxSettingsSupervisorOpt";
            this.CheckBoxSettingsSupervisorOpt.Size = new System.Drawing.Size(184, 19);
            this.CheckBoxSettingsSupervisorOpt.TabIndex = 40;
            this.CheckBoxSettingsSupervisorOpt.Text = "Enable supervisor restrictions";
            this.CheckBoxSettingsSupervisorOpt.UseVisualStyleBackColor = true;
            this.CheckBoxSettingsSupervisorOpt.CheckedChanged += new System.EventHandler (this.CheckBoxSettingsSupervisorOpt_CheckedChanged);
            
            // TabQuarantine
            this.TabQuarantine.BackColor = System.Drawing.Color.White;
            // Toolbar buttons in TabQuarantine run left to right as Restore 0, Delete 95, Report
            // as Safe 180, Select All 310. Their order in Controls does not match, so only
            // Location decides placement.
            this.TabQuarantine.Controls.Add (this.ButtonQuarantineReportAsSafe);
            this.TabQuarantine.Controls.Add (this.ButtonQuarantineSelectAll);
            this.TabQuarantine.Controls.Add (this.ButtonQuarantineDelete);
            this.TabQuarantine.Controls.Add (this.ButtonQuarantineRestore);
            this.TabQuarantine.Controls.Add (this.GridQuarantine);
            this.TabQuarantine.Cursor = System.Windows.Forms.Cursors.Default;
            this.TabQuarantine.Location = new System.Drawing.Point(0, 0);
            this.TabQuarantine.Name = "TabQuarantine";
            this.TabQuarantine.Padding = new System.Windows.Forms.Padding(3);
            this.TabQuarantine.Size = new System.Drawing.Size(770, 420);
            this.TabQuarantine.TabIndex = 3;
            this.TabQuarantine.Text = "TabQuarantine";

            // ButtonQuarantineReportAsSafe
            this.ButtonQuarantineReportAsSafe.AutoSize = true;
            this.ButtonQuarantineReportAsSafe.BackColor = System.Drawing.Color.White;
            this.ButtonQuarantineReportAsSafe.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonQuarantineReportAsSafe.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonQuarantineReportAsSafe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonQuarantineReportAsSafe.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonQuarantineReportAsSafe.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonQuarantineReportAsSafe.Image = global::TORRAREL.UI.Properties.Resources.imgSafe;
            this.ButtonQuarantineReportAsSafe.Location = new System.Drawing.Point(180, 5);
            this.ButtonQuarantineReportAsSafe.Name = "ButtonQuarantineReportAsSafe";
            this.ButtonQuarantineReportAsSafe.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonQuarantineReportAsSafe.Size = new System.Drawing.Size(125, 25);
            this.ButtonQuarantineReportAsSafe.TabIndex = 7;
            this.ButtonQuarantineReportAsSafe.Text = "Report as Safe";
            this.ButtonQuarantineReportAsSafe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonQuarantineReportAsSafe.UseVisualStyleBackColor = false;
            this.ButtonQuarantineReportAsSafe.Click += new System.EventHandler (this.ButtonQuarantineReportAsSafe_Click);

            // ButtonQuarantineSelectAll
            this.ButtonQuarantineSelectAll.AutoSize = true;
            this.ButtonQuarantineSelectAll.BackColor = System.Drawing.Color.White;
            this.ButtonQuarantineSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonQuarantineSelectAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonQuarantineSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonQuarantineSelectAll.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonQuarantineSelectAll.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonQuarantineSelectAll.Image = global::TORRAREL.UI.Properties.Resources.imgSelect;
            this.ButtonQuarantineSelectAll.Location = new System.Drawing.Point(310, 5);
            this.ButtonQuarantineSelectAll.Name = "ButtonQuarantineSelectAll";
            this.ButtonQuarantineSelectAll.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonQuarantineSelectAll.Size = new System.Drawing.Size(95, 25);
            this.ButtonQuarantineSelectAll.TabIndex = 6;
            this.ButtonQuarantineSelectAll.Text = "Select All";
            this.ButtonQuarantineSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonQuarantineSelectAll.UseVisualStyleBackColor = false;
            this.ButtonQuarantineSelectAll.Click += new System.EventHandler (this.ButtonQuarantineSelectAll_Click);
            
            // ButtonQuarantineDelete
            this.ButtonQuarantineDelete.AutoSize = true;
            this.ButtonQuarantineDelete.BackColor = System.Drawing.Color.White;
            this.ButtonQuarantineDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonQuarantineDelete.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonQuarantineDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonQuarantineDelete.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonQuarantineDelete.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonQuarantineDelete.Image = global::TORRAREL.UI.Properties.Resources.imgDelete;
            this.ButtonQuarantineDelete.Location = new System.Drawing.Point(95, 5);
            this.ButtonQuarantineDelete.Name = "ButtonQuarantineDelete";
            this.ButtonQuarantineDelete.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonQuarantineDelete.Size = new System.Drawing.Size(80, 25);
            this.ButtonQuarantineDelete.TabIndex = 5;
            this.ButtonQuarantineDelete.Text = "Delete";
            this.ButtonQuarantineDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonQuarantineDelete.UseVisualStyleBackColor = false;
            this.ButtonQuarantineDelete.Click += new System.EventHandler (this.ButtonQuarantineDelete_Click);

            // ButtonQuarantineRestore
            this.ButtonQuarantineRestore.AutoSize = true;
            this.ButtonQuarantineRestore.BackColor = System.Drawing.Color.White;
            this.ButtonQuarantineRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonQuarantineRestore.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonQuarantineRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonQuarantineRestore.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonQuarantineRestore.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonQuarantineRestore.Image = global::TORRAREL.UI.Properties.Resources.imgRestore;
            this.ButtonQuarantineRestore.Location = new System.Drawing.Point(0, 5);
            this.ButtonQuarantineRestore.Name = "ButtonQuarantineRestore";
            this.ButtonQuarantineRestore.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonQuarantineRestore.Size = new System.Drawing.Size(90, 25);
            this.ButtonQuarantineRestore.TabIndex = 4;
            this.ButtonQuarantineRestore.Text = "Restore";
            this.ButtonQuarantineRestore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonQuarantineRestore.UseVisualStyleBackColor = false;
            this.ButtonQuarantineRestore.Click += new System.EventHandler (this.ButtonQuarantineRestore_Click);
            
            // GridQuarantine
            this.GridQuarantine.AllowUserToAddRows = false;
            this.GridQuarantine.AllowUserToDeleteRows = false;
            this.GridQuarantine.AllowUserToResizeColumns = false;
            this.GridQuarantine.AllowUserToResizeRows = false;
            this.GridQuarantine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            // Each grid starts at y=35 below its 25 px toolbar at y=5 and fills the remaining 385
            // px of the 420 px page.
            this.GridQuarantine.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.GridQuarantine.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridQuarantine.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.GridQuarantine.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridQuarantine.Columns.AddRange (new System.Windows.Forms.DataGridViewColumn[] {
                this.GridQuarantinePath,
                this.GridQuarantineDetection,
                this.GridQuarantineDateTime});
            this.GridQuarantine.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            // The selection colour is fixed rather than taken from system colours, so selected
            // rows look the same under any Windows theme. Selection text is forced to black to
            // stay readable on the light fill.
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(205, 232, 255);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            // WrapMode False keeps long paths on one line, cut at the cell edge.
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridQuarantine.DefaultCellStyle = dataGridViewCellStyle1;
            this.GridQuarantine.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.GridQuarantine.Location = new System.Drawing.Point(0, 35);
            this.GridQuarantine.Name = "GridQuarantine";
            this.GridQuarantine.ReadOnly = true;
            this.GridQuarantine.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.GridQuarantine.RowHeadersVisible = false;
            this.GridQuarantine.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridQuarantine.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridQuarantine.Size = new System.Drawing.Size(770, 385);
            this.GridQuarantine.TabIndex = 3;

            // GridQuarantinePath
            this.GridQuarantinePath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // Fill columns share the width in proportion to FillWeight. With weights 153.46, 89.83
            // and 59.02 (sum 302.32), a 770 px grid gives about 391 px to Path, 229 to Detection
            // and 150 to Date and Time.
            this.GridQuarantinePath.FillWeight = 153.4604F;
            this.GridQuarantinePath.HeaderText = "Path";
            this.GridQuarantinePath.Name = "GridQuarantinePath";
            this.GridQuarantinePath.ReadOnly = true;
            // Resizable True on the columns has no effect, because AllowUserToResizeColumns is
            // false on the grid.
            this.GridQuarantinePath.Resizable = System.Windows.Forms.DataGridViewTriState.True;

            // GridQuarantineDetection
            this.GridQuarantineDetection.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GridQuarantineDetection.FillWeight = 89.83178F;
            this.GridQuarantineDetection.HeaderText = "Detection";
            this.GridQuarantineDetection.Name = "GridQuarantineDetection";
            this.GridQuarantineDetection.ReadOnly = true;
            this.GridQuarantineDetection.Resizable = System.Windows.Forms.DataGridViewTriState.True;

            // GridQuarantineDateTime
            this.GridQuarantineDateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GridQuarantineDateTime.FillWeight = 59.02485F;
            this.GridQuarantineDateTime.HeaderText = "Date and Time";
            this.GridQuarantineDateTime.Name = "GridQuarantineDateTime";
            this.GridQuarantineDateTime.ReadOnly = true;
            this.GridQuarantineDateTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;

            // TabLicenseDetails
            this.TabLicenseDetails.BackColor = System.Drawing.Color.White;
            this.TabLicenseDetails.Controls.Add (this.PanelLicenseInfo);
            this.TabLicenseDetails.Controls.Add (this.PictureLicenseStatus);
            this.TabLicenseDetails.Controls.Add (this.ButtonLicenseActivateNew);
            this.TabLicenseDetails.Controls.Add (this.LabelLicenseInfoDesc);
            this.TabLicenseDetails.Controls.Add (this.ButtonLicenseInfoPurchase);
            this.TabLicenseDetails.Controls.Add (this.LabelLicenseAdTitle);
            this.TabLicenseDetails.Location = new System.Drawing.Point(0, 0);
            this.TabLicenseDetails.Name = "TabLicenseDetails";
            this.TabLicenseDetails.Padding = new System.Windows.Forms.Padding(3);
            this.TabLicenseDetails.Size = new System.Drawing.Size(770, 420);
            this.TabLicenseDetails.TabIndex = 4;
            this.TabLicenseDetails.Text = "TabLicense";

            // PanelLicenseInfo
            this.PanelLicenseInfo.ColumnCount = 2;
            this.PanelLicenseInfo.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle());
            this.PanelLicenseInfo.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle());
            // Controls are placed by explicit (column, row) cells, so the order of these Add calls
            // does not affect the layout.
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseKeyTag, 0, 0);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseTypeVal, 1, 2);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseStatusTag, 0, 1);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseTypeTag, 0, 2);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseRemainingVal, 1, 3);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseRemainingTag, 0, 3);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseExpDateTag, 0, 5);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseExpDateVal, 1, 5);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseActDateVal, 1, 4);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseKeyVal, 1, 0);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseActDateTag, 0, 4);
            this.PanelLicenseInfo.Controls.Add (this.LabelLicenseStatusVal, 1, 1);
            this.PanelLicenseInfo.Location = new System.Drawing.Point(245, 25);
            this.PanelLicenseInfo.Name = "PanelLicenseInfo";
            this.PanelLicenseInfo.RowCount = 6;
            this.PanelLicenseInfo.RowStyles.Add (new System.Windows.Forms.RowStyle());
            this.PanelLicenseInfo.RowStyles.Add (new System.Windows.Forms.RowStyle());
            this.PanelLicenseInfo.RowStyles.Add (new System.Windows.Forms.RowStyle());
            this.PanelLicenseInfo.RowStyles.Add (new System.Windows.Forms.RowStyle());
            this.PanelLicenseInfo.RowStyles.Add (new System.Windows.Forms.RowStyle());
            this.PanelLicenseInfo.RowStyles.Add (new System.Windows.Forms.RowStyle());
            this.PanelLicenseInfo.Size = new System.Drawing.Size(520, 223);
            this.PanelLicenseInfo.TabIndex = 54;

            // LabelLicenseKeyTag
            this.LabelLicenseKeyTag.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseKeyTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicenseKeyTag.Location = new System.Drawing.Point(3, 0);
            this.LabelLicenseKeyTag.Name = "LabelLicenseKeyTag";
            this.LabelLicenseKeyTag.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.LabelLicenseKeyTag.Size = new System.Drawing.Size(215, 36);
            this.LabelLicenseKeyTag.TabIndex = 38;
            this.LabelLicenseKeyTag.Text = "License Key";
            this.LabelLicenseKeyTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Every tag and value label shares LabelLicenseInfo_Paint, so the per-cell drawing is
            // done in one place.
            this.LabelLicenseKeyTag.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseTypeVal
            this.LabelLicenseTypeVal.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseTypeVal.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseTypeVal.Location = new System.Drawing.Point(224, 72);
            this.LabelLicenseTypeVal.Name = "LabelLicenseTypeVal";
            this.LabelLicenseTypeVal.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.LabelLicenseTypeVal.Size = new System.Drawing.Size(290, 36);
            this.LabelLicenseTypeVal.TabIndex = 51;
            // All license values show "-" until code fills them.
            this.LabelLicenseTypeVal.Text = "-";
            this.LabelLicenseTypeVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicenseTypeVal.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseStatusTag
            this.LabelLicenseStatusTag.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseStatusTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicenseStatusTag.Location = new System.Drawing.Point(3, 36);
            this.LabelLicenseStatusTag.Name = "LabelLicenseStatusTag";
            this.LabelLicenseStatusTag.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.LabelLicenseStatusTag.Size = new System.Drawing.Size(215, 36);
            this.LabelLicenseStatusTag.TabIndex = 46;
            this.LabelLicenseStatusTag.Text = "Status";
            this.LabelLicenseStatusTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelLicenseStatusTag.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseTypeTag
            this.LabelLicenseTypeTag.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseTypeTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicenseTypeTag.Location = new System.Drawing.Point(3, 72);
            this.LabelLicenseTypeTag.Name = "LabelLicenseTypeTag";
            this.LabelLicenseTypeTag.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.LabelLicenseTypeTag.Size = new System.Drawing.Size(215, 36);
            this.LabelLicenseTypeTag.TabIndex = 50;
            this.LabelLicenseTypeTag.Text = "Type";
            this.LabelLicenseTypeTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelLicenseTypeTag.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseRemainingVal
            this.LabelLicenseRemainingVal.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseRemainingVal.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseRemainingVal.Location = new System.Drawing.Point(224, 108);
            this.LabelLicenseRemainingVal.Name = "LabelLicenseRemainingVal";
            this.LabelLicenseRemainingVal.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.LabelLicenseRemainingVal.Size = new System.Drawing.Size(290, 36);
            this.LabelLicenseRemainingVal.TabIndex = 49;
            this.LabelLicenseRemainingVal.Text = "-";
            this.LabelLicenseRemainingVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicenseRemainingVal.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseRemainingTag
            this.LabelLicenseRemainingTag.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseRemainingTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicenseRemainingTag.Location = new System.Drawing.Point(3, 108);
            this.LabelLicenseRemainingTag.Name = "LabelLicenseRemainingTag";
            this.LabelLicenseRemainingTag.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.LabelLicenseRemainingTag.Size = new System.Drawing.Size(215, 36);
            this.LabelLicenseRemainingTag.TabIndex = 48;
            this.LabelLicenseRemainingTag.Text = "Remaining";
            this.LabelLicenseRemainingTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelLicenseRemainingTag.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseExpDateTag
            this.LabelLicenseExpDateTag.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseExpDateTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicenseExpDateTag.Location = new System.Drawing.Point(3, 180);
            this.LabelLicenseExpDateTag.Name = "LabelLicenseExpDateTag";
            this.LabelLicenseExpDateTag.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.LabelLicenseExpDateTag.Size = new System.Drawing.Size(215, 36);
            this.LabelLicenseExpDateTag.TabIndex = 42;
            this.LabelLicenseExpDateTag.Text = "Expiration Date";
            this.LabelLicenseExpDateTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelLicenseExpDateTag.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseExpDateVal
            this.LabelLicenseExpDateVal.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseExpDateVal.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseExpDateVal.Location = new System.Drawing.Point(224, 180);
            this.LabelLicenseExpDateVal.Name = "LabelLicenseExpDateVal";
            this.LabelLicenseExpDateVal.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.LabelLicenseExpDateVal.Size = new System.Drawing.Size(290, 36);
            this.LabelLicenseExpDateVal.TabIndex = 43;
            this.LabelLicenseExpDateVal.Text = "-";
            this.LabelLicenseExpDateVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicenseExpDateVal.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseActDateVal
            this.LabelLicenseActDateVal.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseActDateVal.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseActDateVal.Location = new System.Drawing.Point(224, 144);
            this.LabelLicenseActDateVal.Name = "LabelLicenseActDateVal";
            this.LabelLicenseActDateVal.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.LabelLicenseActDateVal.Size = new System.Drawing.Size(290, 36);
            this.LabelLicenseActDateVal.TabIndex = 41;
            this.LabelLicenseActDateVal.Text = "-";
            this.LabelLicenseActDateVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicenseActDateVal.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseKeyVal
            this.LabelLicenseKeyVal.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseKeyVal.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseKeyVal.Location = new System.Drawing.Point(224, 0);
            this.LabelLicenseKeyVal.Name = "LabelLicenseKeyVal";
            this.LabelLicenseKeyVal.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.LabelLicenseKeyVal.Size = new System.Drawing.Size(290, 36);
            this.LabelLicenseKeyVal.TabIndex = 39;
            this.LabelLicenseKeyVal.Text = "-";
            this.LabelLicenseKeyVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicenseKeyVal.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseActDateTag
            this.LabelLicenseActDateTag.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseActDateTag.ForeColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.LabelLicenseActDateTag.Location = new System.Drawing.Point(3, 144);
            this.LabelLicenseActDateTag.Name = "LabelLicenseActDateTag";
            this.LabelLicenseActDateTag.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.LabelLicenseActDateTag.Size = new System.Drawing.Size(215, 36);
            this.LabelLicenseActDateTag.TabIndex = 40;
            this.LabelLicenseActDateTag.Text = "Activation Date";
            this.LabelLicenseActDateTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelLicenseActDateTag.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // LabelLicenseStatusVal
            this.LabelLicenseStatusVal.Font = new System.Drawing.Font("Lato", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseStatusVal.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseStatusVal.Location = new System.Drawing.Point(224, 36);
            this.LabelLicenseStatusVal.Name = "LabelLicenseStatusVal";
            this.LabelLicenseStatusVal.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.LabelLicenseStatusVal.Size = new System.Drawing.Size(290, 36);
            this.LabelLicenseStatusVal.TabIndex = 47;
            this.LabelLicenseStatusVal.Text = "-";
            this.LabelLicenseStatusVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabelLicenseStatusVal.Paint += new System.Windows.Forms.PaintEventHandler (this.LabelLicenseInfo_Paint);

            // PictureLicenseStatus
            this.PictureLicenseStatus.Image = global::TORRAREL.UI.Properties.Resources.imgLicensePic;
            this.PictureLicenseStatus.Location = new System.Drawing.Point(40, 35);
            this.PictureLicenseStatus.Name = "PictureLicenseStatus";
            this.PictureLicenseStatus.Size = new System.Drawing.Size(155, 150);
            this.PictureLicenseStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureLicenseStatus.TabIndex = 53;
            this.PictureLicenseStatus.TabStop = false;

            // ButtonLicenseActivateNew
            this.ButtonLicenseActivateNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // AutoSize lets the two red buttons widen for longer captions. Being anchored
            // bottom-right, they grow leftward toward each other: Activate at 480 and Buy at 640.
            this.ButtonLicenseActivateNew.AutoSize = true;
            this.ButtonLicenseActivateNew.BackColor = System.Drawing.Color.FromArgb(217, 10, 59);
            this.ButtonLicenseActivateNew.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonLicenseActivateNew.FlatAppearance.BorderSize = 0;
            this.ButtonLicenseActivateNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonLicenseActivateNew.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonLicenseActivateNew.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ButtonLicenseActivateNew.Image = global::TORRAREL.UI.Properties.Resources.imgLicense;
            this.ButtonLicenseActivateNew.Location = new System.Drawing.Point(480, 365);
            this.ButtonLicenseActivateNew.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonLicenseActivateNew.Name = "ButtonLicenseActivateNew";
            this.ButtonLicenseActivateNew.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ButtonLicenseActivateNew.Size = new System.Drawing.Size(150, 40);
            this.ButtonLicenseActivateNew.TabIndex = 45;
            this.ButtonLicenseActivateNew.TabStop = false;
            this.ButtonLicenseActivateNew.Text = "Activate License";
            this.ButtonLicenseActivateNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonLicenseActivateNew.UseVisualStyleBackColor = false;
            this.ButtonLicenseActivateNew.Click += new System.EventHandler (this.ButtonLicenseActivateNew_Click);

            // LabelLicenseInfoDesc
            this.LabelLicenseInfoDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelLicenseInfoDesc.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseInfoDesc.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.LabelLicenseInfoDesc.Location = new System.Drawing.Point(25, 300);
            this.LabelLicenseInfoDesc.Name = "LabelLicenseInfoDesc";
            this.LabelLicenseInfoDesc.Size = new System.Drawing.Size(560, 55);
            this.LabelLicenseInfoDesc.TabIndex = 35;
            // "{0}" is filled with a day count by code. The text contains an explicit CRLF line
            // break.
            this.LabelLicenseInfoDesc.Text = "Your current license will expire in {0} days.\r\nYou can renew your license or acti" +
                "vate a new one to stay protected.";
            this.LabelLicenseInfoDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // ButtonLicenseInfoPurchase
            this.ButtonLicenseInfoPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonLicenseInfoPurchase.AutoSize = true;
            this.ButtonLicenseInfoPurchase.BackColor = System.Drawing.Color.FromArgb(217, 10, 59);
            this.ButtonLicenseInfoPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonLicenseInfoPurchase.FlatAppearance.BorderSize = 0;
            this.ButtonLicenseInfoPurchase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonLicenseInfoPurchase.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonLicenseInfoPurchase.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ButtonLicenseInfoPurchase.Image = global::TORRAREL.UI.Properties.Resources.imgCart;
            this.ButtonLicenseInfoPurchase.Location = new System.Drawing.Point(640, 365);
            this.ButtonLicenseInfoPurchase.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonLicenseInfoPurchase.Name = "ButtonLicenseInfoPurchase";
            this.ButtonLicenseInfoPurchase.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.ButtonLicenseInfoPurchase.Size = new System.Drawing.Size(120, 40);
            this.ButtonLicenseInfoPurchase.TabIndex = 36;
            this.ButtonLicenseInfoPurchase.TabStop = false;
            this.ButtonLicenseInfoPurchase.Text = "Buy Now";
            this.ButtonLicenseInfoPurchase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonLicenseInfoPurchase.UseVisualStyleBackColor = false;
            this.ButtonLicenseInfoPurchase.Click += new System.EventHandler (this.ButtonLicenseInfoPurchase_Click);

            // LabelLicenseAdTitle
            this.LabelLicenseAdTitle.Font = new System.Drawing.Font("Lato", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLicenseAdTitle.ForeColor = System.Drawing.Color.Black;
            this.LabelLicenseAdTitle.Location = new System.Drawing.Point(1, 255);
            this.LabelLicenseAdTitle.Name = "LabelLicenseAdTitle";
            // The ad title label is 155 px tall and sits at y 255..410, behind the description and
            // buttons. Those were added earlier to TabLicenseDetails, so they draw in front of it.
            this.LabelLicenseAdTitle.Padding = new System.Windows.Forms.Padding(20, 15, 0, 0);
            this.LabelLicenseAdTitle.Size = new System.Drawing.Size(764, 155);
            this.LabelLicenseAdTitle.TabIndex = 34;
            this.LabelLicenseAdTitle.Text = "Renew your license";

            // TabReports
            this.TabReports.BackColor = System.Drawing.Color.White;
            this.TabReports.Controls.Add (this.ButtonReportSelectAll);
            this.TabReports.Controls.Add (this.ButtonReportsDelete);
            this.TabReports.Controls.Add (this.ButtonReportsOpen);
            this.TabReports.Controls.Add (this.GridReports);
            this.TabReports.Location = new System.Drawing.Point(0, 0);
            this.TabReports.Name = "TabReports";
            this.TabReports.Padding = new System.Windows.Forms.Padding(3);
            this.TabReports.Size = new System.Drawing.Size(770, 420);
            this.TabReports.TabIndex = 5;
            this.TabReports.Text = "TabReports";

            // ButtonReportSelectAll
            this.ButtonReportSelectAll.AutoSize = true;
            this.ButtonReportSelectAll.BackColor = System.Drawing.Color.White;
            this.ButtonReportSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReportSelectAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonReportSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonReportSelectAll.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonReportSelectAll.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonReportSelectAll.Image = global::TORRAREL.UI.Properties.Resources.imgSelect;
            this.ButtonReportSelectAll.Location = new System.Drawing.Point(205, 5);
            this.ButtonReportSelectAll.Name = "ButtonReportSelectAll";
            this.ButtonReportSelectAll.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonReportSelectAll.Size = new System.Drawing.Size(95, 25);
            this.ButtonReportSelectAll.TabIndex = 10;
            this.ButtonReportSelectAll.Text = "Select All";
            this.ButtonReportSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonReportSelectAll.UseVisualStyleBackColor = false;
            this.ButtonReportSelectAll.Click += new System.EventHandler (this.ButtonReportSelectAll_Click);

            // ButtonReportsDelete
            this.ButtonReportsDelete.AutoSize = true;
            this.ButtonReportsDelete.BackColor = System.Drawing.Color.White;
            this.ButtonReportsDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReportsDelete.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonReportsDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonReportsDelete.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonReportsDelete.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonReportsDelete.Image = global::TORRAREL.UI.Properties.Resources.imgDelete;
            this.ButtonReportsDelete.Location = new System.Drawing.Point(120, 5);
            this.ButtonReportsDelete.Name = "ButtonReportsDelete";
            this.ButtonReportsDelete.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonReportsDelete.Size = new System.Drawing.Size(80, 25);
            this.ButtonReportsDelete.TabIndex = 9;
            this.ButtonReportsDelete.Text = "Delete";
            this.ButtonReportsDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonReportsDelete.UseVisualStyleBackColor = false;
            this.ButtonReportsDelete.Click += new System.EventHandler (this.ButtonReportsDelete_Click);

            // ButtonReportsOpen
            this.ButtonReportsOpen.AutoSize = true;
            this.ButtonReportsOpen.BackColor = System.Drawing.Color.White;
            this.ButtonReportsOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonReportsOpen.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonReportsOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonReportsOpen.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonReportsOpen.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonReportsOpen.Image = global::TORRAREL.UI.Properties.Resources.imgOpen;
            this.ButtonReportsOpen.Location = new System.Drawing.Point(0, 5);
            this.ButtonReportsOpen.Name = "ButtonReportsOpen";
            this.ButtonReportsOpen.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonReportsOpen.Size = new System.Drawing.Size(115, 25);
            this.ButtonReportsOpen.TabIndex = 8;
            this.ButtonReportsOpen.Text = "Open Report";
            this.ButtonReportsOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonReportsOpen.UseVisualStyleBackColor = false;
            this.ButtonReportsOpen.Click += new System.EventHandler (this.ButtonReportsOpen_Click);
            
            // GridReports
            this.GridReports.AllowUserToAddRows = false;
            this.GridReports.AllowUserToDeleteRows = false;
            this.GridReports.AllowUserToResizeColumns = false;
            this.GridReports.AllowUserToResizeRows = false;
            this.GridReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GridReports.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.GridReports.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridReports.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.GridReports.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridReports.Columns.AddRange (new System.Windows.Forms.DataGridViewColumn[] {
                this.GridReportsDateTime,
                this.GridReportsType,
                this.GridReportsResult});
            this.GridReports.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(205, 232, 255);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridReports.DefaultCellStyle = dataGridViewCellStyle2;
            this.GridReports.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.GridReports.Location = new System.Drawing.Point(0, 35);
            this.GridReports.Margin = new System.Windows.Forms.Padding(0);
            this.GridReports.Name = "GridReports";
            this.GridReports.ReadOnly = true;
            this.GridReports.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.GridReports.RowHeadersVisible = false;
            this.GridReports.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridReports.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridReports.Size = new System.Drawing.Size(770, 385);
            this.GridReports.TabIndex = 5;
            // Only the reports grid reacts to double-click. This is presumably the shortcut for
            // Open Report, but the handler decides what happens.
            this.GridReports.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler (this.GridReports_CellDoubleClick);

            // GridReportsDateTime
            this.GridReportsDateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // The report columns have no FillWeight set, so all three keep the default weight and
            // split the width equally (about 257 px each at 770 px).
            this.GridReportsDateTime.HeaderText = "Date and Time";
            this.GridReportsDateTime.Name = "GridReportsDateTime";
            this.GridReportsDateTime.ReadOnly = true;

            // GridReportsType
            this.GridReportsType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GridReportsType.HeaderText = "Type";
            this.GridReportsType.Name = "GridReportsType";
            this.GridReportsType.ReadOnly = true;

            // GridReportsResult
            this.GridReportsResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GridReportsResult.HeaderText = "Result";
            this.GridReportsResult.Name = "GridReportsResult";
            this.GridReportsResult.ReadOnly = true;

            // TabSupport
            this.TabSupport.BackColor = System.Drawing.Color.White;
            this.TabSupport.Controls.Add (this.TextSupportConfirmEmail);
            this.TabSupport.Controls.Add (this.LabelSupportConfirmEmail);
            this.TabSupport.Controls.Add (this.TextSupportPhone);
            this.TabSupport.Controls.Add (this.LabelSupportPhone);
            this.TabSupport.Controls.Add (this.TextSupportName);
            this.TabSupport.Controls.Add (this.LabelSupportName);
            this.TabSupport.Controls.Add (this.ButtonSupportSend);
            this.TabSupport.Controls.Add (this.LabelSupportMessage);
            this.TabSupport.Controls.Add (this.CheckBoxSupportAttachment);
            this.TabSupport.Controls.Add (this.TextSupportMessage);
            this.TabSupport.Controls.Add (this.ButtonSupportAttachment);
            this.TabSupport.Controls.Add (this.TextSupportAttachment);
            this.TabSupport.Controls.Add (this.LabelSupportAttachment);
            this.TabSupport.Controls.Add (this.TextSupportEmail);
            this.TabSupport.Controls.Add (this.LabelSupportEmail);
            // Setting the font on the support page makes it the inherited default. Every child
            // here also sets its own font.
            this.TabSupport.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.TabSupport.Location = new System.Drawing.Point(0, 0);
            this.TabSupport.Name = "TabSupport";
            this.TabSupport.Padding = new System.Windows.Forms.Padding(3);
            this.TabSupport.Size = new System.Drawing.Size(770, 420);
            this.TabSupport.TabIndex = 6;
            this.TabSupport.Text = "tabPage1";

            // TextSupportConfirmEmail
            this.TextSupportConfirmEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 8.999999F is effectively 9 pt. The odd value comes from a stored float and renders
            // the same as 9F.
            this.TextSupportConfirmEmail.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextSupportConfirmEmail.Location = new System.Drawing.Point(210, 65);
            // Multiline on these single-value boxes lets the 25 px height apply. A single-line
            // TextBox takes its height from the font. A side effect is that Enter inserts a line
            // break into the field.
            this.TextSupportConfirmEmail.Multiline = true;
            this.TextSupportConfirmEmail.Name = "TextSupportConfirmEmail";
            this.TextSupportConfirmEmail.Size = new System.Drawing.Size(440, 25);
            this.TextSupportConfirmEmail.TabIndex = 2;

            // LabelSupportConfirmEmail
            this.LabelSupportConfirmEmail.AutoSize = true;
            this.LabelSupportConfirmEmail.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSupportConfirmEmail.Location = new System.Drawing.Point(50, 70);
            this.LabelSupportConfirmEmail.Name = "LabelSupportConfirmEmail";
            this.LabelSupportConfirmEmail.Size = new System.Drawing.Size(82, 15);
            this.LabelSupportConfirmEmail.TabIndex = 37;
            this.LabelSupportConfirmEmail.Text = "Confirm Email";

            // TextSupportPhone
            this.TextSupportPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextSupportPhone.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextSupportPhone.Location = new System.Drawing.Point(210, 135);
            this.TextSupportPhone.Multiline = true;
            this.TextSupportPhone.Name = "TextSupportPhone";
            this.TextSupportPhone.Size = new System.Drawing.Size(440, 25);
            this.TextSupportPhone.TabIndex = 4;

            // LabelSupportPhone
            this.LabelSupportPhone.AutoSize = true;
            this.LabelSupportPhone.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSupportPhone.Location = new System.Drawing.Point(50, 140);
            this.LabelSupportPhone.Name = "LabelSupportPhone";
            this.LabelSupportPhone.Size = new System.Drawing.Size(42, 15);
            this.LabelSupportPhone.TabIndex = 35;
            this.LabelSupportPhone.Text = "Phone";

            // TextSupportName
            this.TextSupportName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextSupportName.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextSupportName.Location = new System.Drawing.Point(210, 100);
            this.TextSupportName.Multiline = true;
            this.TextSupportName.Name = "TextSupportName";
            this.TextSupportName.Size = new System.Drawing.Size(440, 25);
            this.TextSupportName.TabIndex = 3;

            // LabelSupportName
            this.LabelSupportName.AutoSize = true;
            this.LabelSupportName.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSupportName.Location = new System.Drawing.Point(50, 105);
            this.LabelSupportName.Name = "LabelSupportName";
            this.LabelSupportName.Size = new System.Drawing.Size(109, 15);
            this.LabelSupportName.TabIndex = 33;
            this.LabelSupportName.Text = "Name and Surname";

            // ButtonSupportSend
            this.ButtonSupportSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonSupportSend.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonSupportSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSupportSend.FlatAppearance.BorderSize = 0;
            this.ButtonSupportSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSupportSend.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonSupportSend.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ButtonSupportSend.Location = new System.Drawing.Point(640, 370);
            this.ButtonSupportSend.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSupportSend.Name = "ButtonSupportSend";
            this.ButtonSupportSend.Size = new System.Drawing.Size(110, 33);
            this.ButtonSupportSend.TabIndex = 32;
            this.ButtonSupportSend.TabStop = false;
            this.ButtonSupportSend.Text = "Send";
            this.ButtonSupportSend.UseVisualStyleBackColor = false;
            this.ButtonSupportSend.Click += new System.EventHandler (this.ButtonSupportSend_Click);

            // LabelSupportMessage
            this.LabelSupportMessage.AutoSize = true;
            this.LabelSupportMessage.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSupportMessage.Location = new System.Drawing.Point(50, 210);
            this.LabelSupportMessage.Name = "LabelSupportMessage";
            this.LabelSupportMessage.Size = new System.Drawing.Size(52, 15);
            this.LabelSupportMessage.TabIndex = 31;
            this.LabelSupportMessage.Text = "Message";

            // CheckBoxSupportAttachment
            this.CheckBoxSupportAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckBoxSupportAttachment.AutoSize = true;
            // The attachment checkbox starts checked, and nothing is wired to its CheckedChanged.
            // Code reads its state when sending.
            this.CheckBoxSupportAttachment.Checked = true;
            this.CheckBoxSupportAttachment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxSupportAttachment.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.CheckBoxSupportAttachment.Location = new System.Drawing.Point(210, 370);
            this.CheckBoxSupportAttachment.Name = "CheckBoxSupportAttachment";
            this.CheckBoxSupportAttachment.Size = new System.Drawing.Size(256, 17);
            this.CheckBoxSupportAttachment.TabIndex = 29;
            this.CheckBoxSupportAttachment.Text = "Attach latest scan report and error information";
            this.CheckBoxSupportAttachment.UseVisualStyleBackColor = true;

            // TextSupportMessage
            this.TextSupportMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextSupportMessage.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextSupportMessage.Location = new System.Drawing.Point(210, 205);
            this.TextSupportMessage.Multiline = true;
            this.TextSupportMessage.Name = "TextSupportMessage";
            this.TextSupportMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextSupportMessage.Size = new System.Drawing.Size(440, 145);
            this.TextSupportMessage.TabIndex = 5;

            // ButtonSupportAttachment
            this.ButtonSupportAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonSupportAttachment.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonSupportAttachment.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSupportAttachment.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.ButtonSupportAttachment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSupportAttachment.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonSupportAttachment.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonSupportAttachment.Image = global::TORRAREL.UI.Properties.Resources.imgOpen;
            this.ButtonSupportAttachment.Location = new System.Drawing.Point(601, 170);
            this.ButtonSupportAttachment.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonSupportAttachment.Name = "ButtonSupportAttachment";
            this.ButtonSupportAttachment.Size = new System.Drawing.Size(49, 25);
            this.ButtonSupportAttachment.TabIndex = 27;
            this.ButtonSupportAttachment.TabStop = false;
            this.ButtonSupportAttachment.UseVisualStyleBackColor = false;
            this.ButtonSupportAttachment.Click += new System.EventHandler (this.ButtonSupportAttachment_Click);

            // TextSupportAttachment
            this.TextSupportAttachment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            // The attachment path box is disabled and read-only. It changes only through
            // ButtonSupportAttachment, never by typing.
            this.TextSupportAttachment.Enabled = false;
            this.TextSupportAttachment.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextSupportAttachment.Location = new System.Drawing.Point(210, 170);
            this.TextSupportAttachment.Multiline = true;
            this.TextSupportAttachment.Name = "TextSupportAttachment";
            this.TextSupportAttachment.ReadOnly = true;
            // The path box is 395 px wide and ends at 605, leaving 4 px under the 49 px browse
            // button at 601. The button is added earlier to Controls, so it draws over the
            // overlap.
            this.TextSupportAttachment.Size = new System.Drawing.Size(395, 25);
            this.TextSupportAttachment.TabIndex = 7;

            // LabelSupportAttachment
            this.LabelSupportAttachment.AutoSize = true;
            this.LabelSupportAttachment.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSupportAttachment.Location = new System.Drawing.Point(50, 175);
            this.LabelSupportAttachment.Name = "LabelSupportAttachment";
            this.LabelSupportAttachment.Size = new System.Drawing.Size(73, 15);
            this.LabelSupportAttachment.TabIndex = 6;
            this.LabelSupportAttachment.Text = "Attachment";

            // TextSupportEmail
            this.TextSupportEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextSupportEmail.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextSupportEmail.Location = new System.Drawing.Point(210, 30);
            this.TextSupportEmail.Multiline = true;
            this.TextSupportEmail.Name = "TextSupportEmail";
            this.TextSupportEmail.Size = new System.Drawing.Size(440, 25);
            this.TextSupportEmail.TabIndex = 1;

            // LabelSupportEmail
            this.LabelSupportEmail.AutoSize = true;
            this.LabelSupportEmail.Font = new System.Drawing.Font("Lato", 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSupportEmail.Location = new System.Drawing.Point(50, 35);
            this.LabelSupportEmail.Name = "LabelSupportEmail";
            this.LabelSupportEmail.Size = new System.Drawing.Size(36, 15);
            this.LabelSupportEmail.TabIndex = 2;
            this.LabelSupportEmail.Text = "Email";

            // TabLicenseActivation
            this.TabLicenseActivation.BackColor = System.Drawing.Color.White;
            this.TabLicenseActivation.Controls.Add (this.PicBoxLicensePaste);
            this.TabLicenseActivation.Controls.Add (this.LabelLicenseActGuide);
            this.TabLicenseActivation.Controls.Add (this.PicBoxLicenseCheckLoader);
            this.TabLicenseActivation.Controls.Add (this.LabelLicenseActivationDesc);
            this.TabLicenseActivation.Controls.Add (this.LabelLicenseNoActKeyTitle);
            this.TabLicenseActivation.Controls.Add (this.LabelLicenseActDivider);
            this.TabLicenseActivation.Controls.Add (this.LabelLicenseFieldDesc);
            this.TabLicenseActivation.Controls.Add (this.LabelLicenseActTitle);
            this.TabLicenseActivation.Controls.Add (this.ButtonLicenseActivate);
            this.TabLicenseActivation.Controls.Add (this.TextLicenseKey);
            this.TabLicenseActivation.Controls.Add (this.ButtonLicenseActivationPurchase);
            this.TabLicenseActivation.Location = new System.Drawing.Point(0, 0);
            this.TabLicenseActivation.Name = "TabLicenseActivation";
            this.TabLicenseActivation.Padding = new System.Windows.Forms.Padding(3);
            this.TabLicenseActivation.Size = new System.Drawing.Size(770, 420);
            this.TabLicenseActivation.TabIndex = 7;
            this.TabLicenseActivation.Text = "TabLicenseAct";

            // PicBoxLicensePaste
            this.PicBoxLicensePaste.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PicBoxLicensePaste.Image = global::TORRAREL.UI.Properties.Resources.imgPaste;
            this.PicBoxLicensePaste.Location = new System.Drawing.Point(350, 76);
            this.PicBoxLicensePaste.Name = "PicBoxLicensePaste";
            this.PicBoxLicensePaste.Size = new System.Drawing.Size(20, 20);
            this.PicBoxLicensePaste.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxLicensePaste.TabIndex = 46;
            this.PicBoxLicensePaste.TabStop = false;
            this.PicBoxLicensePaste.Click += new System.EventHandler (this.PicBoxLicensePaste_Click);

            // LabelLicenseActGuide
            this.LabelLicenseActGuide.AutoSize = true;
            this.LabelLicenseActGuide.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelLicenseActGuide.Font = new System.Drawing.Font("Lato", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.LabelLicenseActGuide.ForeColor = System.Drawing.Color.Navy;
            this.LabelLicenseActGuide.Location = new System.Drawing.Point(30, 170);
            this.LabelLicenseActGuide.Name = "LabelLicenseActGuide";
            this.LabelLicenseActGuide.Size = new System.Drawing.Size(179, 15);
            this.LabelLicenseActGuide.TabIndex = 45;
            this.LabelLicenseActGuide.Text = "How can I activate a new license?";
            this.LabelLicenseActGuide.Click += new System.EventHandler (this.LabelLicenseActGuide_Click);

            // PicBoxLicenseCheckLoader
            this.PicBoxLicenseCheckLoader.Image = ((System.Drawing.Image)(resources.GetObject("PicBoxLicenseCheckLoader.Image")));
            this.PicBoxLicenseCheckLoader.Location = new System.Drawing.Point(180, 205);
            this.PicBoxLicenseCheckLoader.Name = "PicBoxLicenseCheckLoader";
            this.PicBoxLicenseCheckLoader.Size = new System.Drawing.Size(30, 32);
            this.PicBoxLicenseCheckLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxLicenseCheckLoader.TabIndex = 44;
            this.PicBoxLicenseCheckLoader.TabStop = false;
            // The license check spinner starts hidden and sits just right of the Activate button,
            // to be shown while activation is in progress.
            this.PicBoxLicenseCheckLoader.Visible = false;

            // LabelLicenseActivationDesc
            this.LabelLicenseActivationDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelLicenseActivationDesc.Font = new System.Drawing.Font("Lato", 9.75F, System.Drawing.FontStyle.Bold);
            this.LabelLicenseActivationDesc.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelLicenseActivationDesc.Location = new System.Drawing.Point(410, 70);
            this.LabelLicenseActivationDesc.Name = "LabelLicenseActivationDesc";
            this.LabelLicenseActivationDesc.Size = new System.Drawing.Size(350, 90);
            this.LabelLicenseActivationDesc.TabIndex = 41;
            this.LabelLicenseActivationDesc.Text = "Your trial period will expire in {0} days.\r\nIf you do not have an activation key," +
                " you can click Buy Now button to purchase one and stay safe with {1}.";

            // LabelLicenseNoActKeyTitle
            this.LabelLicenseNoActKeyTitle.AutoSize = true;
            this.LabelLicenseNoActKeyTitle.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold);
            this.LabelLicenseNoActKeyTitle.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelLicenseNoActKeyTitle.Location = new System.Drawing.Point(410, 30);
            this.LabelLicenseNoActKeyTitle.Name = "LabelLicenseNoActKeyTitle";
            this.LabelLicenseNoActKeyTitle.Size = new System.Drawing.Size(210, 23);
            this.LabelLicenseNoActKeyTitle.TabIndex = 40;
            this.LabelLicenseNoActKeyTitle.Text = "Need an activation key?";

            // LabelLicenseActDivider
            this.LabelLicenseActDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelLicenseActDivider.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.LabelLicenseActDivider.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.LabelLicenseActDivider.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.LabelLicenseActDivider.Location = new System.Drawing.Point(387, 30);
            this.LabelLicenseActDivider.Name = "LabelLicenseActDivider";
            // A 1 px wide label with matching back and fore colours is drawn as a plain vertical
            // divider between the activation and purchase halves.
            this.LabelLicenseActDivider.Size = new System.Drawing.Size(1, 360);
            this.LabelLicenseActDivider.TabIndex = 39;

            // LabelLicenseFieldDesc
            this.LabelLicenseFieldDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelLicenseFieldDesc.Font = new System.Drawing.Font("Lato", 9.75F, System.Drawing.FontStyle.Bold);
            this.LabelLicenseFieldDesc.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelLicenseFieldDesc.Location = new System.Drawing.Point(30, 120);
            this.LabelLicenseFieldDesc.Name = "LabelLicenseFieldDesc";
            this.LabelLicenseFieldDesc.Size = new System.Drawing.Size(330, 40);
            this.LabelLicenseFieldDesc.TabIndex = 38;
            this.LabelLicenseFieldDesc.Text = "You can copy your entire license key, paste into the field above and click Activ" +
                "ate Now button.\r\nIf your license key contains dashes (-), include them as well.";

            // LabelLicenseActTitle
            this.LabelLicenseActTitle.AutoSize = true;
            this.LabelLicenseActTitle.Font = new System.Drawing.Font("Lato", 14.25F, System.Drawing.FontStyle.Bold);
            this.LabelLicenseActTitle.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.LabelLicenseActTitle.Location = new System.Drawing.Point(30, 30);
            this.LabelLicenseActTitle.Name = "LabelLicenseActTitle";
            this.LabelLicenseActTitle.Size = new System.Drawing.Size(148, 23);
            this.LabelLicenseActTitle.TabIndex = 36;
            this.LabelLicenseActTitle.Text = "Activate License";

            // ButtonLicenseActivate
            this.ButtonLicenseActivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonLicenseActivate.BackColor = System.Drawing.Color.FromArgb(2, 91, 125);
            this.ButtonLicenseActivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonLicenseActivate.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonLicenseActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonLicenseActivate.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonLicenseActivate.ForeColor = System.Drawing.Color.White;
            this.ButtonLicenseActivate.Image = global::TORRAREL.UI.Properties.Resources.imgShieldSm;
            this.ButtonLicenseActivate.Location = new System.Drawing.Point(32, 200);
            this.ButtonLicenseActivate.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonLicenseActivate.Name = "ButtonLicenseActivate";
            this.ButtonLicenseActivate.Size = new System.Drawing.Size(128, 40);
            this.ButtonLicenseActivate.TabIndex = 29;
            this.ButtonLicenseActivate.TabStop = false;
            this.ButtonLicenseActivate.Text = "Activate";
            this.ButtonLicenseActivate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonLicenseActivate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonLicenseActivate.UseVisualStyleBackColor = false;
            this.ButtonLicenseActivate.Click += new System.EventHandler (this.ButtonLicenseActivate_Click);

            // TextLicenseKey
            this.TextLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            // Upper casing is applied to typed and pasted text alike. Keys are therefore always
            // read in capitals, whatever case the user typed.
            this.TextLicenseKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextLicenseKey.Font = new System.Drawing.Font("Lato", 16F, System.Drawing.FontStyle.Bold);
            this.TextLicenseKey.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextLicenseKey.Location = new System.Drawing.Point(30, 70);
            this.TextLicenseKey.Name = "TextLicenseKey";
            this.TextLicenseKey.Size = new System.Drawing.Size(310, 33);
            this.TextLicenseKey.TabIndex = 28;
            // This placeholder is real Text, not a cue banner. Code reading the field sees
            // "XXXX-XXXX-XXXX-XXXX" until the user replaces it.
            this.TextLicenseKey.Text = "XXXX-XXXX-XXXX-XXXX";

            // ButtonLicenseActivationPurchase
            this.ButtonLicenseActivationPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonLicenseActivationPurchase.AutoSize = true;
            this.ButtonLicenseActivationPurchase.BackColor = System.Drawing.Color.FromArgb(217, 10, 59);
            this.ButtonLicenseActivationPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonLicenseActivationPurchase.FlatAppearance.BorderSize = 0;
            this.ButtonLicenseActivationPurchase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonLicenseActivationPurchase.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonLicenseActivationPurchase.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ButtonLicenseActivationPurchase.Image = global::TORRAREL.UI.Properties.Resources.imgCart;
            this.ButtonLicenseActivationPurchase.Location = new System.Drawing.Point(620, 200);
            this.ButtonLicenseActivationPurchase.Margin = new System.Windows.Forms.Padding(0);
            this.ButtonLicenseActivationPurchase.Name = "ButtonLicenseActivationPurchase";
            this.ButtonLicenseActivationPurchase.Size = new System.Drawing.Size(128, 40);
            this.ButtonLicenseActivationPurchase.TabIndex = 42;
            this.ButtonLicenseActivationPurchase.TabStop = false;
            this.ButtonLicenseActivationPurchase.Text = "Buy Now";
            this.ButtonLicenseActivationPurchase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ButtonLicenseActivationPurchase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonLicenseActivationPurchase.UseVisualStyleBackColor = false;
            this.ButtonLicenseActivationPurchase.Click += new System.EventHandler (this.ButtonLicenseActivationPurchase_Click);

            // TabExclusions
            this.TabExclusions.BackColor = System.Drawing.Color.White;
            this.TabExclusions.Controls.Add (this.ButtonExclusionsSelectAll);
            this.TabExclusions.Controls.Add (this.ButtonExclusionsDelete);
            this.TabExclusions.Controls.Add (this.ButtonExclusionsAdd);
            this.TabExclusions.Controls.Add (this.GridExclusions);
            this.TabExclusions.Location = new System.Drawing.Point(0, 0);
            this.TabExclusions.Name = "TabExclusions";
            // TabExclusions has no Padding set, unlike the other pages. Its controls are
            // positioned from (0, 0) all the same.
            this.TabExclusions.Size = new System.Drawing.Size(770, 420);
            this.TabExclusions.TabIndex = 8;
            this.TabExclusions.Text = "tabPage1";

            // ButtonExclusionsSelectAll
            this.ButtonExclusionsSelectAll.AutoSize = true;
            this.ButtonExclusionsSelectAll.BackColor = System.Drawing.Color.White;
            this.ButtonExclusionsSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExclusionsSelectAll.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonExclusionsSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExclusionsSelectAll.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonExclusionsSelectAll.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonExclusionsSelectAll.Image = global::TORRAREL.UI.Properties.Resources.imgSelect;
            this.ButtonExclusionsSelectAll.Location = new System.Drawing.Point(165, 5);
            this.ButtonExclusionsSelectAll.Name = "ButtonExclusionsSelectAll";
            this.ButtonExclusionsSelectAll.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonExclusionsSelectAll.Size = new System.Drawing.Size(95, 25);
            this.ButtonExclusionsSelectAll.TabIndex = 14;
            this.ButtonExclusionsSelectAll.Text = "Select All";
            this.ButtonExclusionsSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonExclusionsSelectAll.UseVisualStyleBackColor = false;
            this.ButtonExclusionsSelectAll.Click += new System.EventHandler (this.ButtonExclusionsSelectAll_Click);
            
            // ButtonExclusionsDelete
            this.ButtonExclusionsDelete.AutoSize = true;
            this.ButtonExclusionsDelete.BackColor = System.Drawing.Color.White;
            this.ButtonExclusionsDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExclusionsDelete.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonExclusionsDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExclusionsDelete.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonExclusionsDelete.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.ButtonExclusionsDelete.Image = global::TORRAREL.UI.Properties.Resources.imgDelete;
            this.ButtonExclusionsDelete.Location = new System.Drawing.Point(80, 5);
            this.ButtonExclusionsDelete.Name = "ButtonExclusionsDelete";
            this.ButtonExclusionsDelete.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonExclusionsDelete.Size = new System.Drawing.Size(80, 25);
            this.ButtonExclusionsDelete.TabIndex = 13;
            this.ButtonExclusionsDelete.Text = "Delete";
            this.ButtonExclusionsDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonExclusionsDelete.UseVisualStyleBackColor = false;
            this.ButtonExclusionsDelete.Click += new System.EventHandler (this.ButtonExclusionsDelete_Click);

            // ButtonExclusionsAdd
            this.ButtonExclusionsAdd.AutoSize = true;
            this.ButtonExclusionsAdd.BackColor = System.Drawing.Color.White;
            this.ButtonExclusionsAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonExclusionsAdd.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonExclusionsAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonExclusionsAdd.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonExclusionsAdd.ForeColor = System.Drawing.Color.DarkSlateGray;
            // The Add icon comes from the form's resource file by key, not from the shared
            // Resources class.
            this.ButtonExclusionsAdd.Image = ((System.Drawing.Image)(resources.GetObject("ButtonExclusionsAdd.Image")));
            this.ButtonExclusionsAdd.Location = new System.Drawing.Point(0, 5);
            this.ButtonExclusionsAdd.Name = "ButtonExclusionsAdd";
            this.ButtonExclusionsAdd.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.ButtonExclusionsAdd.Size = new System.Drawing.Size(75, 25);
            this.ButtonExclusionsAdd.TabIndex = 12;
            this.ButtonExclusionsAdd.Text = "Add";
            this.ButtonExclusionsAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ButtonExclusionsAdd.UseVisualStyleBackColor = false;
            this.ButtonExclusionsAdd.Click += new System.EventHandler (this.ButtonExclusionsAdd_Click);
            
            // GridExclusions
            this.GridExclusions.AllowUserToAddRows = false;
            this.GridExclusions.AllowUserToDeleteRows = false;
            this.GridExclusions.AllowUserToResizeColumns = false;
            this.GridExclusions.AllowUserToResizeRows = false;
            this.GridExclusions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.GridExclusions.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.GridExclusions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridExclusions.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.GridExclusions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridExclusions.Columns.AddRange (new System.Windows.Forms.DataGridViewColumn[] {
                this.GridExclusionsLocation});
            this.GridExclusions.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(205, 232, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridExclusions.DefaultCellStyle = dataGridViewCellStyle3;
            this.GridExclusions.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.GridExclusions.Location = new System.Drawing.Point(0, 35);
            this.GridExclusions.Margin = new System.Windows.Forms.Padding(0);
            this.GridExclusions.Name = "GridExclusions";
            this.GridExclusions.ReadOnly = true;
            this.GridExclusions.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.GridExclusions.RowHeadersVisible = false;
            this.GridExclusions.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GridExclusions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridExclusions.Size = new System.Drawing.Size(770, 385);
            this.GridExclusions.TabIndex = 11;

            // GridExclusionsLocation
            this.GridExclusionsLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GridExclusionsLocation.HeaderText = "Location";
            this.GridExclusionsLocation.Name = "GridExclusionsLocation";
            this.GridExclusionsLocation.ReadOnly = true;
            this.GridExclusionsLocation.Resizable = System.Windows.Forms.DataGridViewTriState.True;

            // TabDebug
            this.TabDebug.BackColor = System.Drawing.Color.White;
            this.TabDebug.Controls.Add (this.TabContainerDebug);
            this.TabDebug.Location = new System.Drawing.Point(0, 0);
            this.TabDebug.Name = "TabDebug";
            this.TabDebug.Padding = new System.Windows.Forms.Padding(3);
            this.TabDebug.Size = new System.Drawing.Size(770, 420);
            this.TabDebug.TabIndex = 9;
            this.TabDebug.Text = "tabPage1";

            // TabContainerDebug
            this.TabContainerDebug.Controls.Add (this.TabDebugMain);
            this.TabContainerDebug.Location = new System.Drawing.Point(0, 0);
            this.TabContainerDebug.Name = "TabContainerDebug";
            this.TabContainerDebug.SelectedIndex = 0;
            this.TabContainerDebug.Size = new System.Drawing.Size(770, 420);
            this.TabContainerDebug.TabIndex = 61;

            // TabDebugMain
            this.TabDebugMain.BackColor = System.Drawing.Color.White;
            this.TabDebugMain.Controls.Add (this.ButtonDebugSupervisor);
            this.TabDebugMain.Controls.Add (this.ButtonDebugLicense);
            this.TabDebugMain.Controls.Add (this.LabelDebugLicense);
            this.TabDebugMain.Controls.Add (this.TextDebugLicense);
            this.TabDebugMain.Controls.Add (this.ButtonDebugConfigUrl);
            this.TabDebugMain.Controls.Add (this.LabelDebugSettingsStag);
            this.TabDebugMain.Controls.Add (this.TextDebugSettingsStag);
            this.TabDebugMain.Controls.Add (this.ButtonDebugRTDialog);
            this.TabDebugMain.Controls.Add (this.ButtonDebugProxyDialog);
            this.TabDebugMain.Controls.Add (this.ButtonDebugEndUpdateSim);
            this.TabDebugMain.Controls.Add (this.LabelDebugUpdateMD5);
            this.TabDebugMain.Controls.Add (this.TextDebugUpdateMD5);
            this.TabDebugMain.Controls.Add (this.CheckBoxDebugForceUpdate);
            this.TabDebugMain.Controls.Add (this.LabelDebugSimulateUpdate);
            this.TabDebugMain.Controls.Add (this.TextDebugSimulateUpdate);
            this.TabDebugMain.Controls.Add (this.ButtonDebugStartUpdateSim);
            this.TabDebugMain.Controls.Add (this.CheckBoxDebugMode);
            this.TabDebugMain.Controls.Add (this.LabelDebugWebBrowserTestUrl);
            this.TabDebugMain.Controls.Add (this.TextDebugWebBrowserTestUrl);
            this.TabDebugMain.Controls.Add (this.ButtonWebViewTest);
            this.TabDebugMain.Controls.Add (this.LabelDebugWebContentUrl);
            this.TabDebugMain.Controls.Add (this.TextDebugWebContentUrl);
            this.TabDebugMain.Controls.Add (this.ButtonDebugWebContent);
            this.TabDebugMain.Controls.Add (this.ButtonDebugPostScan);
            this.TabDebugMain.Controls.Add (this.ButtonDebugDumpReg);
            this.TabDebugMain.Controls.Add (this.ButtonDebugCrash);
            // The debug main page's size and offset are what the standard tab control reserves for
            // its border and header row.
            this.TabDebugMain.Location = new System.Drawing.Point(4, 22);
            this.TabDebugMain.Name = "TabDebugMain";
            this.TabDebugMain.Padding = new System.Windows.Forms.Padding(3);
            this.TabDebugMain.Size = new System.Drawing.Size(762, 394);
            this.TabDebugMain.TabIndex = 2;
            this.TabDebugMain.Text = "Main";

            // ButtonDebugSupervisor
            this.ButtonDebugSupervisor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugSupervisor.Location = new System.Drawing.Point(400, 30);
            this.ButtonDebugSupervisor.Name = "ButtonDebugSupervisor";
            this.ButtonDebugSupervisor.Size = new System.Drawing.Size(85, 30);
            this.ButtonDebugSupervisor.TabIndex = 78;
            this.ButtonDebugSupervisor.Text = "Supervisor";
            this.ButtonDebugSupervisor.UseVisualStyleBackColor = true;
            this.ButtonDebugSupervisor.Click += new System.EventHandler (this.ButtonDebugSupervisor_Click);

            // ButtonDebugLicense
            this.ButtonDebugLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugLicense.FlatAppearance.BorderSize = 2;
            this.ButtonDebugLicense.Location = new System.Drawing.Point(550, 250);
            this.ButtonDebugLicense.Name = "ButtonDebugLicense";
            this.ButtonDebugLicense.Size = new System.Drawing.Size(90, 21);
            this.ButtonDebugLicense.TabIndex = 77;
            this.ButtonDebugLicense.Text = "Override";
            this.ButtonDebugLicense.UseVisualStyleBackColor = true;
            this.ButtonDebugLicense.Click += new System.EventHandler (this.ButtonDebugLicense_Click);

            // LabelDebugLicense
            this.LabelDebugLicense.AutoSize = true;
            this.LabelDebugLicense.Location = new System.Drawing.Point(30, 255);
            this.LabelDebugLicense.Name = "LabelDebugLicense";
            this.LabelDebugLicense.Size = new System.Drawing.Size(95, 13);
            this.LabelDebugLicense.TabIndex = 76;
            this.LabelDebugLicense.Text = "License Manager :";
            
            // TextDebugLicense
            this.TextDebugLicense.Location = new System.Drawing.Point(140, 250);
            this.TextDebugLicense.Name = "TextDebugLicense";
            this.TextDebugLicense.Size = new System.Drawing.Size(410, 20);
            this.TextDebugLicense.TabIndex = 75;
            
            // ButtonDebugConfigUrl
            this.ButtonDebugConfigUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugConfigUrl.FlatAppearance.BorderSize = 2;
            this.ButtonDebugConfigUrl.Location = new System.Drawing.Point(550, 210);
            this.ButtonDebugConfigUrl.Name = "ButtonDebugConfigUrl";
            this.ButtonDebugConfigUrl.Size = new System.Drawing.Size(90, 20);
            this.ButtonDebugConfigUrl.TabIndex = 74;
            this.ButtonDebugConfigUrl.Text = "Override";
            this.ButtonDebugConfigUrl.UseVisualStyleBackColor = true;
            this.ButtonDebugConfigUrl.Click += new System.EventHandler (this.ButtonDebugConfigUrl_Click);

            // LabelDebugSettingsStag
            this.LabelDebugSettingsStag.AutoSize = true;
            this.LabelDebugSettingsStag.Location = new System.Drawing.Point(30, 215);
            this.LabelDebugSettingsStag.Name = "LabelDebugSettingsStag";
            this.LabelDebugSettingsStag.Size = new System.Drawing.Size(90, 13);
            this.LabelDebugSettingsStag.TabIndex = 73;
            this.LabelDebugSettingsStag.Text = "Settings Staging :";
            
            // TextDebugSettingsStag
            this.TextDebugSettingsStag.Location = new System.Drawing.Point(140, 210);
            this.TextDebugSettingsStag.Name = "TextDebugSettingsStag";
            this.TextDebugSettingsStag.Size = new System.Drawing.Size(410, 20);
            this.TextDebugSettingsStag.TabIndex = 72;
            
            // ButtonDebugRTDialog
            this.ButtonDebugRTDialog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugRTDialog.Location = new System.Drawing.Point(500, 30);
            this.ButtonDebugRTDialog.Name = "ButtonDebugRTDialog";
            this.ButtonDebugRTDialog.Size = new System.Drawing.Size(95, 30);
            this.ButtonDebugRTDialog.TabIndex = 71;
            this.ButtonDebugRTDialog.Text = "Realtime Dialog";
            this.ButtonDebugRTDialog.UseVisualStyleBackColor = true;
            this.ButtonDebugRTDialog.Click += new System.EventHandler (this.ButtonDebugRTDialog_Click);
            
            // ButtonDebugProxyDialog
            this.ButtonDebugProxyDialog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugProxyDialog.Location = new System.Drawing.Point(300, 30);
            this.ButtonDebugProxyDialog.Name = "ButtonDebugProxyDialog";
            this.ButtonDebugProxyDialog.Size = new System.Drawing.Size(85, 30);
            this.ButtonDebugProxyDialog.TabIndex = 70;
            this.ButtonDebugProxyDialog.Text = "Proxy Dialog";
            this.ButtonDebugProxyDialog.UseVisualStyleBackColor = true;
            this.ButtonDebugProxyDialog.Click += new System.EventHandler (this.ButtonDebugProxyDialog_Click);

            // ButtonDebugEndUpdateSim
            this.ButtonDebugEndUpdateSim.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugEndUpdateSim.Location = new System.Drawing.Point(550, 170);
            this.ButtonDebugEndUpdateSim.Name = "ButtonDebugEndUpdateSim";
            this.ButtonDebugEndUpdateSim.Size = new System.Drawing.Size(90, 20);
            this.ButtonDebugEndUpdateSim.TabIndex = 69;
            this.ButtonDebugEndUpdateSim.Text = "End Simulation";
            this.ButtonDebugEndUpdateSim.UseVisualStyleBackColor = true;
            this.ButtonDebugEndUpdateSim.Click += new System.EventHandler (this.ButtonDebugEndUpdateSim_Click);

            // LabelDebugUpdateMD5
            this.LabelDebugUpdateMD5.AutoSize = true;
            this.LabelDebugUpdateMD5.Location = new System.Drawing.Point(30, 175);
            this.LabelDebugUpdateMD5.Name = "LabelDebugUpdateMD5";
            this.LabelDebugUpdateMD5.Size = new System.Drawing.Size(36, 13);
            this.LabelDebugUpdateMD5.TabIndex = 68;
            this.LabelDebugUpdateMD5.Text = "MD5 :";
            
            // TextDebugUpdateMD5
            this.TextDebugUpdateMD5.Location = new System.Drawing.Point(140, 170);
            this.TextDebugUpdateMD5.Name = "TextDebugUpdateMD5";
            this.TextDebugUpdateMD5.Size = new System.Drawing.Size(210, 20);
            this.TextDebugUpdateMD5.TabIndex = 67;
            
            // CheckBoxDebugForceUpdate
            this.CheckBoxDebugForceUpdate.AutoSize = true;
            this.CheckBoxDebugForceUpdate.Location = new System.Drawing.Point(360, 172);
            this.CheckBoxDebugForceUpdate.Name = "CheckBoxDebugForceUpdate";
            this.CheckBoxDebugForceUpdate.Size = new System.Drawing.Size(91, 17);
            this.CheckBoxDebugForceUpdate.TabIndex = 66;
            this.CheckBoxDebugForceUpdate.Text = "Force Update";
            // Force Update has no handler. It is only read by code, presumably when a simulated
            // update starts.
            this.CheckBoxDebugForceUpdate.UseVisualStyleBackColor = true;
            
            // LabelDebugSimulateUpdate
            this.LabelDebugSimulateUpdate.AutoSize = true;
            this.LabelDebugSimulateUpdate.Location = new System.Drawing.Point(30, 135);
            this.LabelDebugSimulateUpdate.Name = "LabelDebugSimulateUpdate";
            this.LabelDebugSimulateUpdate.Size = new System.Drawing.Size(73, 13);
            this.LabelDebugSimulateUpdate.TabIndex = 65;
            this.LabelDebugSimulateUpdate.Text = "Update URL :";
            
            // TextDebugSimulateUpdate
            this.TextDebugSimulateUpdate.Location = new System.Drawing.Point(140, 130);
            this.TextDebugSimulateUpdate.Name = "TextDebugSimulateUpdate";
            this.TextDebugSimulateUpdate.Size = new System.Drawing.Size(500, 20);
            this.TextDebugSimulateUpdate.TabIndex = 64;
            
            // ButtonDebugStartUpdateSim
            this.ButtonDebugStartUpdateSim.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugStartUpdateSim.Location = new System.Drawing.Point(450, 170);
            this.ButtonDebugStartUpdateSim.Name = "ButtonDebugStartUpdateSim";
            this.ButtonDebugStartUpdateSim.Size = new System.Drawing.Size(100, 20);
            this.ButtonDebugStartUpdateSim.TabIndex = 63;
            this.ButtonDebugStartUpdateSim.Text = "Simulate Update";
            this.ButtonDebugStartUpdateSim.UseVisualStyleBackColor = true;
            this.ButtonDebugStartUpdateSim.Click += new System.EventHandler (this.ButtonDebugStartUpdateSim_Click);
            
            // CheckBoxDebugMode
            this.CheckBoxDebugMode.AutoSize = true;
            this.CheckBoxDebugMode.Location = new System.Drawing.Point(610, 40);
            this.CheckBoxDebugMode.Name = "CheckBoxDebugMode";
            this.CheckBoxDebugMode.Size = new System.Drawing.Size(85, 17);
            this.CheckBoxDebugMode.TabIndex = 62;
            this.CheckBoxDebugMode.Text = "DebugMode";
            this.CheckBoxDebugMode.UseVisualStyleBackColor = true;
            this.CheckBoxDebugMode.CheckedChanged += new System.EventHandler (this.CheckBoxDebugMode_CheckedChanged);
            
            // LabelDebugWebBrowserTestUrl
            this.LabelDebugWebBrowserTestUrl.AutoSize = true;
            this.LabelDebugWebBrowserTestUrl.Location = new System.Drawing.Point(30, 95);
            this.LabelDebugWebBrowserTestUrl.Name = "LabelDebugWebBrowserTestUrl";
            this.LabelDebugWebBrowserTestUrl.Size = new System.Drawing.Size(102, 13);
            this.LabelDebugWebBrowserTestUrl.TabIndex = 37;
            this.LabelDebugWebBrowserTestUrl.Text = "Web Browser URL :";
            
            // TextDebugWebBrowserTestUrl
            this.TextDebugWebBrowserTestUrl.Location = new System.Drawing.Point(140, 90);
            this.TextDebugWebBrowserTestUrl.Name = "TextDebugWebBrowserTestUrl";
            this.TextDebugWebBrowserTestUrl.Size = new System.Drawing.Size(410, 20);
            this.TextDebugWebBrowserTestUrl.TabIndex = 36;
            // The default debug URLs are prefilled text. The buttons beside them read whatever the
            // box holds when clicked.
            this.TextDebugWebBrowserTestUrl.Text = "https://brightguard.example/security-survey/";
            
            // ButtonWebViewTest
            this.ButtonWebViewTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonWebViewTest.Location = new System.Drawing.Point(550, 90);
            this.ButtonWebViewTest.Name = "ButtonWebViewTest";
            this.ButtonWebViewTest.Size = new System.Drawing.Size(90, 20);
            this.ButtonWebViewTest.TabIndex = 35;
            this.ButtonWebViewTest.Text = "Launch";
            this.ButtonWebViewTest.UseVisualStyleBackColor = true;
            // This button's name (ButtonWebViewTest) and its handler's name
            // (ButtonDebugWebViewer_Click) differ. Search by both when tracing it.
            this.ButtonWebViewTest.Click += new System.EventHandler (this.ButtonDebugWebViewer_Click);
            
            // LabelDebugWebContentUrl
            this.LabelDebugWebContentUrl.AutoSize = true;
            this.LabelDebugWebContentUrl.Location = new System.Drawing.Point(30, 125);
            this.LabelDebugWebContentUrl.Name = "LabelDebugWebContentUrl";
            this.LabelDebugWebContentUrl.Size = new System.Drawing.Size(102, 13);
            this.LabelDebugWebContentUrl.TabIndex = 79;
            this.LabelDebugWebContentUrl.Text = "Web Content URL :";

            // TextDebugWebContentUrl
            this.TextDebugWebContentUrl.Location = new System.Drawing.Point(140, 120);
            this.TextDebugWebContentUrl.Name = "TextDebugWebContentUrl";
            this.TextDebugWebContentUrl.Size = new System.Drawing.Size(410, 20);
            this.TextDebugWebContentUrl.TabIndex = 80;
            this.TextDebugWebContentUrl.Text = "https://example.com/";

            // ButtonDebugWebContent
            this.ButtonDebugWebContent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugWebContent.Location = new System.Drawing.Point(550, 120);
            this.ButtonDebugWebContent.Name = "ButtonDebugWebContent";
            this.ButtonDebugWebContent.Size = new System.Drawing.Size(90, 20);
            this.ButtonDebugWebContent.TabIndex = 81;
            this.ButtonDebugWebContent.Text = "WebContent";
            this.ButtonDebugWebContent.UseVisualStyleBackColor = true;
            this.ButtonDebugWebContent.Click += new System.EventHandler (this.ButtonDebugWebContent_Click);

            // ButtonDebugPostScan
            this.ButtonDebugPostScan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugPostScan.Location = new System.Drawing.Point(215, 30);
            this.ButtonDebugPostScan.Name = "ButtonDebugPostScan";
            this.ButtonDebugPostScan.Size = new System.Drawing.Size(75, 30);
            this.ButtonDebugPostScan.TabIndex = 34;
            this.ButtonDebugPostScan.Text = "Post Scan";
            this.ButtonDebugPostScan.UseVisualStyleBackColor = true;
            this.ButtonDebugPostScan.Click += new System.EventHandler (this.ButtonDebugPostScan_Click);
            
            // ButtonDebugDumpReg
            this.ButtonDebugDumpReg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugDumpReg.Location = new System.Drawing.Point(115, 30);
            this.ButtonDebugDumpReg.Name = "ButtonDebugDumpReg";
            this.ButtonDebugDumpReg.Size = new System.Drawing.Size(90, 30);
            this.ButtonDebugDumpReg.TabIndex = 33;
            this.ButtonDebugDumpReg.Text = "Export Registry";
            this.ButtonDebugDumpReg.UseVisualStyleBackColor = true;
            this.ButtonDebugDumpReg.Click += new System.EventHandler (this.ButtonDebugDumpReg_Click);
            
            // ButtonDebugCrash
            this.ButtonDebugCrash.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonDebugCrash.Location = new System.Drawing.Point(30, 30);
            this.ButtonDebugCrash.Name = "ButtonDebugCrash";
            this.ButtonDebugCrash.Size = new System.Drawing.Size(75, 30);
            this.ButtonDebugCrash.TabIndex = 32;
            this.ButtonDebugCrash.Text = "Crash";
            this.ButtonDebugCrash.UseVisualStyleBackColor = true;
            this.ButtonDebugCrash.Click += new System.EventHandler (this.ButtonDebugCrash_Click);

            // TabScanPost
            this.TabScanPost.BackColor = System.Drawing.Color.White;
            this.TabScanPost.Controls.Add (this.ButtonScanPostReboot);
            this.TabScanPost.Controls.Add (this.ButtonScanPostBack);
            this.TabScanPost.Controls.Add (this.LabelScanPostText);
            this.TabScanPost.Controls.Add (this.LabelScanPostTitle);
            this.TabScanPost.Controls.Add (this.PicBoxScanPost);
            this.TabScanPost.Location = new System.Drawing.Point(0, 0);
            this.TabScanPost.Name = "TabScanPost";
            this.TabScanPost.Padding = new System.Windows.Forms.Padding(3);
            this.TabScanPost.Size = new System.Drawing.Size(770, 420);
            this.TabScanPost.TabIndex = 13;
            this.TabScanPost.Text = "tabPage1";

            // ButtonScanPostReboot
            this.ButtonScanPostReboot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonScanPostReboot.AutoSize = true;
            this.ButtonScanPostReboot.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonScanPostReboot.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonScanPostReboot.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonScanPostReboot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonScanPostReboot.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonScanPostReboot.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonScanPostReboot.Location = new System.Drawing.Point(540, 370);
            this.ButtonScanPostReboot.Name = "ButtonScanPostReboot";
            this.ButtonScanPostReboot.Size = new System.Drawing.Size(100, 35);
            this.ButtonScanPostReboot.TabIndex = 97;
            this.ButtonScanPostReboot.TabStop = false;
            this.ButtonScanPostReboot.Text = "Reboot Now";
            this.ButtonScanPostReboot.UseVisualStyleBackColor = false;
            // Reboot Now starts hidden. Code shows it only when the finished scan calls for a
            // restart.
            this.ButtonScanPostReboot.Visible = false;
            this.ButtonScanPostReboot.Click += new System.EventHandler (this.ButtonScanPostReboot_Click);

            // ButtonScanPostBack
            this.ButtonScanPostBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonScanPostBack.AutoSize = true;
            this.ButtonScanPostBack.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonScanPostBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonScanPostBack.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonScanPostBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonScanPostBack.Font = new System.Drawing.Font("Lato", 8.25F, System.Drawing.FontStyle.Bold);
            this.ButtonScanPostBack.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonScanPostBack.Location = new System.Drawing.Point(650, 370);
            this.ButtonScanPostBack.Name = "ButtonScanPostBack";
            this.ButtonScanPostBack.Size = new System.Drawing.Size(100, 35);
            this.ButtonScanPostBack.TabIndex = 96;
            this.ButtonScanPostBack.TabStop = false;
            this.ButtonScanPostBack.Text = "Back to Home";
            this.ButtonScanPostBack.UseVisualStyleBackColor = false;
            this.ButtonScanPostBack.Click += new System.EventHandler (this.ButtonScanPostBack_Click);

            // LabelScanPostText
            this.LabelScanPostText.Font = new System.Drawing.Font("Lato", 11.25F, System.Drawing.FontStyle.Bold);
            this.LabelScanPostText.ForeColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.LabelScanPostText.Location = new System.Drawing.Point(40, 220);
            this.LabelScanPostText.Name = "LabelScanPostText";
            this.LabelScanPostText.Size = new System.Drawing.Size(690, 120);
            this.LabelScanPostText.TabIndex = 2;
            // "{0}" takes the product name through String.Format. The text has explicit CRLF
            // breaks, and its three lines fit the 120 px high centred label.
            this.LabelScanPostText.Text = "{0} Real-time Protection keeps you safe against threats in wild.\r\n" +
                "The smartest and the most powerful protection powered with our Neural engine.\r\n" +
                "Crafted carefully, to keep you safe.";
            this.LabelScanPostText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // LabelScanPostTitle
            this.LabelScanPostTitle.Font = new System.Drawing.Font("Lato", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScanPostTitle.ForeColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.LabelScanPostTitle.Location = new System.Drawing.Point(40, 174);
            this.LabelScanPostTitle.Name = "LabelScanPostTitle";
            this.LabelScanPostTitle.Size = new System.Drawing.Size(690, 30);
            this.LabelScanPostTitle.TabIndex = 1;
            this.LabelScanPostTitle.Text = "You are protected";
            this.LabelScanPostTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // PicBoxScanPost
            this.PicBoxScanPost.Image = global::TORRAREL.UI.Properties.Resources.imgPostScan;
            this.PicBoxScanPost.Location = new System.Drawing.Point(330, 40);
            this.PicBoxScanPost.Name = "PicBoxScanPost";
            this.PicBoxScanPost.Size = new System.Drawing.Size(110, 110);
            this.PicBoxScanPost.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PicBoxScanPost.TabIndex = 0;
            this.PicBoxScanPost.TabStop = false;
            
            // ButtonSupport
            this.ButtonSupport.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None)); 
            this.ButtonSupport.BackColor = System.Drawing.Color.White;
            this.ButtonSupport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonSupport.FlatAppearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.ButtonSupport.FlatAppearance.BorderSize = 0;
            this.ButtonSupport.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.ButtonSupport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonSupport.Font = new System.Drawing.Font("Lato", 9.75F, System.Drawing.FontStyle.Bold);
            this.ButtonSupport.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
            this.ButtonSupport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonSupport.Location = new System.Drawing.Point(340, 490);
            this.ButtonSupport.Name = "ButtonSupport";
            this.ButtonSupport.Size = new System.Drawing.Size(130, 30);
            this.ButtonSupport.TabIndex = 8;
            this.ButtonSupport.TabStop = false;
            this.ButtonSupport.Text = "Support";
            // UseMnemonic false here too, so an "&" in a translated caption is shown as-is.
            this.ButtonSupport.UseMnemonic = false;
            this.ButtonSupport.UseVisualStyleBackColor = false;
            this.ButtonSupport.Click += new System.EventHandler (this.ButtonSupport_Click);

            this.AllowDrop = true;
            // Font-based autoscaling against 6x13 scales positions and sizes when the system font
            // differs. The minimum and maximum sizes below are also scaled.
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            // 810x540 gives a 20 px margin on each side of the 770 px page area: 20 + 770 + 20.
            this.ClientSize = new System.Drawing.Size(810, 540);
            // The top-level Add order sets z-order. The buttons added first draw in front, and the
            // header labels added last draw behind the icons and buttons that overlap them.
            this.Controls.Add (this.ButtonMinimize);
            this.Controls.Add (this.ButtonExit);
            this.Controls.Add (this.PicBoxBrandLogo);
            this.Controls.Add (this.PicBoxSettingsButton);
            this.Controls.Add (this.PicBoxHomeButton);
            this.Controls.Add (this.LabelVersion);
            this.Controls.Add (this.TabContainer);
            this.Controls.Add (this.ButtonSupport);
            this.Controls.Add (this.LabelBrandName);
            this.Controls.Add (this.LabelTabTitle);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            // With no border or caption, the window has no system move, minimise or close. The
            // header MouseDown handlers and the Exit and Minimize buttons stand in for them.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            // KeyPreview sends key presses to Form_KeyDown before the focused child gets them.
            // Form-wide shortcuts therefore work from any page.
            this.KeyPreview = true;
            // Equal minimum and maximum sizes lock the window at 810x540, so none of the anchors
            // above ever come into play through user resizing.
            this.MaximumSize = new System.Drawing.Size(810, 540);
            this.MinimumSize = new System.Drawing.Size(810, 540);
            this.Name = "Form";
            this.Text = "t";
            // Shown fires once, after the first display. Work that needs the window on screen
            // belongs there, not in the constructor.
            this.Shown += new System.EventHandler (this.Form_Shown);
            // The form paints part of itself in Form_Paint, most likely a border or edge, since
            // the system frame is gone.
            this.Paint += new System.Windows.Forms.PaintEventHandler (this.Form_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler (this.Form_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler (this.Form_MouseDown);
            // Resuming with false skips an immediate layout pass. The following PerformLayout
            // calls lay out only the containers whose AutoSize children need it.
            this.TrayIconContextMenu.ResumeLayout (false);
            this.ContextMenuDetectionAction.ResumeLayout (false);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxHomeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxSettingsButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxBrandLogo)).EndInit();
            this.TabContainer.ResumeLayout(false);
            this.TabHome.ResumeLayout(false);
            this.PanelHome.ResumeLayout (false);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxHomeShield)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxNotifyIcon)).EndInit();
            this.TabScan.ResumeLayout(false);
            this.PanelScanMain.ResumeLayout (false);
            // PerformLayout after resuming lets AutoSize children, such as Back, Apply and the
            // phase labels, take their real size before first display.
            this.PanelScanMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonScanCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanGif)).EndInit();
            this.PanelScanDetails.ResumeLayout (false);
            this.PanelScanDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanCF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanSFS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanSSI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanSM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanCfU)).EndInit();
            this.TabSettings.ResumeLayout(false);
            this.TabContainerSettings.ResumeLayout(false);
            this.TabSettingsScan.ResumeLayout(false);
            this.TabSettingsScan.PerformLayout();
            this.TabSettingsUpdate.ResumeLayout (false);
            this.TabSettingsUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxUpdateLoader)).EndInit();
            this.TabSettingsAbout.ResumeLayout (false);
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxAbout)).EndInit();
            this.TabSettingsGeneral.ResumeLayout (false);
            this.TabSettingsGeneral.PerformLayout();
            this.TabSettingsAdvanced.ResumeLayout (false);
            this.TabSettingsAdvanced.PerformLayout();
            this.GroupSettingsSvSetCreds.ResumeLayout (false);
            this.GroupSettingsSvSetCreds.PerformLayout();
            this.TabQuarantine.ResumeLayout (false);
            this.TabQuarantine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridQuarantine)).EndInit();
            this.TabLicenseDetails.ResumeLayout (false);
            this.TabLicenseDetails.PerformLayout();
            this.PanelLicenseInfo.ResumeLayout (false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureLicenseStatus)).EndInit();
            this.TabReports.ResumeLayout (false);
            this.TabReports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridReports)).EndInit();
            this.TabSupport.ResumeLayout (false);
            this.TabSupport.PerformLayout();
            this.TabLicenseActivation.ResumeLayout (false);
            this.TabLicenseActivation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLicensePaste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxLicenseCheckLoader)).EndInit();
            this.TabExclusions.ResumeLayout(false);
            this.TabExclusions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridExclusions)).EndInit();
            this.TabDebug.ResumeLayout (false);
            this.TabContainerDebug.ResumeLayout (false);
            this.TabDebugMain.ResumeLayout (false);
            this.TabDebugMain.PerformLayout();
            this.TabScanPost.ResumeLayout (false);
            this.TabScanPost.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxScanPost)).EndInit();
            // The form resumes last without a forced layout. Its first layout happens when it is
            // shown.
            this.ResumeLayout (false);
        }
    }
}
