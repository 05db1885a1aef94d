using System;
using System.Drawing;
using System.Windows.Forms;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Localization;
using TORRAREL.Domain.Rebrands;
using TORRAREL.SDK;
using TORRAREL.Shared.Exceptions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Services;

namespace TORRAREL.UI
{
    /// <summary>
    /// The main window. MainForm.Designer.cs builds its controls; this part holds the
    /// fields, the start-up and the window messages. The handlers of the scan, result, quarantine,
    /// exclusion and report pages are in MainForm.Home.cs, all others in MainForm.Settings.cs.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this is ready when
        /// ApplyLocalization runs.
        /// </summary>
        private readonly ITranslator translator = new Translator(RebrandManager.Paths.LanguageFilesDir);

        private readonly SDKManager sdkManager;
        private readonly ScanService scanService;

        public MainForm()
        {
            InitializeComponent();

            // Apply Rebrands
            Text = RebrandManager.BrandInfo.ProductName;
            Icon = RebrandManager.Design.Icon;
            TrayIcon.Icon = RebrandManager.Design.Icon;
            TrayIcon.Text = RebrandManager.BrandInfo.ProductName;
            LabelBrandName.Text = RebrandManager.BrandInfo.ProductName;
            PicBoxBrandLogo.Image = RebrandManager.Design.BrandBadgeImage;
            BackColor = RebrandManager.Design.FormColor;
            if (RebrandManager.Design.HasBackgroundImage)
                BackgroundImage = RebrandManager.Design.BackgroundImage;
            if (Registry.App.Settings.Theme)
                ApplyTheme(this);
            LabelVersion.Text = Utils.GetVersionString();

            // Designer texts are the lookup keys, so this runs before any code sets a text.
            ApplyLocalization(this);
            ApplyLocalization(TrayIconContextMenu.Items);
            ApplyLocalization(ContextMenuDetectionAction.Items);

            // Init SDK
            sdkManager = SDKManager.Instance;
            sdkManager.Init();
            sdkManager.SetExceptionHandler(new Action<string>((errMsg) =>
            {
                Logger.Fatal(new SDKException(errMsg), "An unexpected error occurred on SDK");
            }));

            scanService = ScanService.GetInstance(sdkManager);

            Logger.Info("Setting SDK settings on startup...");
            scanService.SetSDKSettings(BuildSDKSettings());

            // The kill switch of another instance ends this one; the tray icon is taken away first,
            // on the window's thread.
            InstanceKiller.Register(() => Invoke((MethodInvoker)(() => TrayIcon.Visible = false)));
            // A window manager's close ends the window; the tray icon is taken away as on Exit.
            FormClosed += (s, e) => TrayIcon.Visible = false;
        }

        /// <summary>
        /// Builds the engine settings from the cloud settings and the proxy credentials in Registry.
        /// </summary>
        public static SDK_SETTINGS BuildSDKSettings()
        {
            return ScanSdkSettingsBuilder.Build(
                Registry.App.Cloud.FrontEndBaseURL,
                Registry.App.Cloud.FileUploadURL,
                Registry.App.Cloud.FalsePositiveBaseURL,
                Registry.App.Cloud.MaxFileSizeLimit,
                Registry.App.Cloud.MaxHashRequestPerConsumer,
                Registry.App.Cloud.MaxConcurrentUpload,
                Registry.App.Proxy.UserName,
                Registry.App.Proxy.Password);
        }

        /// <summary>
        /// Another start of the program posts WM_SHOWME, or WM_SCAN after it stored the path to
        /// scan in Registry.App.ShellScanPath.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32.UIMessages.WM_SHOWME)
            {
                ShowMe();
            }
            else if (m.Msg == Win32.UIMessages.WM_SCAN)
            {
                ShowMe();
                StartShellScan(Registry.App.ShellScanPath);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Brings the window back from the tray or the task bar and in front of the others.
        /// </summary>
        private void ShowMe()
        {
            Show();
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
            BringToFront();
        }

        /// <summary>
        /// A start with /MINIMIZE stays in the tray: its first show only makes the window's handle,
        /// which takes the messages of later starts, and runs the work of Shown at once.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && !IsHandleCreated && CmdParamHandler.HasCmdLineArg("/MINIMIZE"))
            {
                CreateHandle();
                Shown -= Form_Shown;
                Form_Shown(this, EventArgs.Empty);
                return;
            }

            base.SetVisibleCore(value);
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            InitHome();
            InitSettings();

            // A first start from the shell's scan entry scans its path at once.
            if (CmdParamHandler.HasCmdLineArg("/SCAN"))
                StartShellScan(CmdParamHandler.GetCmdLineArgValue("/SCAN"));
        }

        /// <summary>
        /// Children are translated before their parent, and each control's current text is the
        /// lookup key, so this expects designer text.
        /// </summary>
        private void ApplyLocalization(Control parentControl)
        {
            foreach (Control c in parentControl.Controls)
            {
                ApplyLocalization(c);
                c.Text = translator.Translate(c.Text);
            }
        }

        private void ApplyLocalization(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripMenuItem menuItem)
                    ApplyLocalization(menuItem.DropDownItems);
                item.Text = translator.Translate(item.Text);
            }
        }

        /// <summary>
        /// With the theme setting on, the designer's light backgrounds take the rebrand's tab colour
        /// and its dark texts the rebrand's text colour, as the dialogs do; coloured tiles, bars and
        /// status texts keep theirs. Buttons take the rebrand's border and mouse-over colours.
        /// </summary>
        private void ApplyTheme(Control parentControl)
        {
            foreach (Control c in parentControl.Controls)
            {
                ApplyTheme(c);
                if (c.BackColor.A == 255 && c.BackColor.GetBrightness() > 0.9f)
                    c.BackColor = RebrandManager.Design.TabBackColor;
                if (c.ForeColor.GetBrightness() < 0.4f)
                    c.ForeColor = RebrandManager.Design.TextColor;
                if (c is Button button && button.BackColor == RebrandManager.Design.TabBackColor)
                {
                    button.FlatAppearance.BorderColor = RebrandManager.Design.LightBorderColor;
                    button.FlatAppearance.MouseOverBackColor = RebrandManager.Design.LightButtonColor;
                }
                if (c is DataGridView grid)
                {
                    grid.BackgroundColor = RebrandManager.Design.TabBackColor;
                    grid.DefaultCellStyle.BackColor = RebrandManager.Design.TabBackColor;
                    grid.DefaultCellStyle.ForeColor = RebrandManager.Design.TextColor;
                    grid.ColumnHeadersDefaultCellStyle.BackColor = RebrandManager.Design.LightButtonColor;
                    grid.ColumnHeadersDefaultCellStyle.ForeColor = RebrandManager.Design.TextColor;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private Label LabelVersion;
        private Label LabelTabTitle;
        private NotifyIcon TrayIcon;
        private ContextMenuStrip TrayIconContextMenu;
        private ToolStripMenuItem ToolStripShow;
        private ToolStripMenuItem ToolStripSettings;
        private ToolStripMenuItem ToolStripAbout;
        private ToolStripMenuItem ToolStripExit;
        private ContextMenuStrip ContextMenuDetectionAction;
        private ToolStripMenuItem ToolStripQuarantine;
        private ToolStripMenuItem ToolStripDelete;
        private ToolStripMenuItem ToolStripExclude;
        private ToolStripMenuItem ToolStripApplyAll;
        private ToolStripMenuItem ToolStripQuarantineAll;
        private ToolStripMenuItem ToolStripDeleteAll;
        private ToolStripMenuItem ToolStripExcludeAll;
        private ToolStripMenuItem ToolStripReportAsFP;
        private ToolStripMenuItem ToolStripMore;
        private ToolStripMenuItem ToolStripOpenFilePath;
        private ToolStripMenuItem toolStripCopy;
        private ToolStripMenuItem ToolStripVirusTotal;
        private Label LabelBrandName;
        private PictureBox PicBoxHomeButton;
        private PictureBox PicBoxSettingsButton;
        private PictureBox PicBoxBrandLogo;
        private Button ButtonExit;
        private Button ButtonMinimize;
        private Components.TabContainer TabContainer;
        private TabPage TabHome;
        private Label ButtonScan;
        private Button ButtonCustomScan;
        private Label LabelRealtime;
        private Panel PanelHome;
        private Label LabelProtectionState;
        private PictureBox PicBoxHomeShield;
        private Label LabelQuarantine;
        private Button ButtonQuarantine;
        private Label LabelLastScan;
        private Button ButtonLastScan;
        private Label LabelExclusions;
        private Button ButtonExclusions;
        private Label LabelNotificationMessage;
        private PictureBox PicBoxNotifyIcon;
        private Label LabelLicense;
        private Label LabelNotificationRemove;
        private Label LabelNotificationBar;
        private Label ButtonRealtime;
        private Label ButtonLicense;
        private TabPage TabScan;
        private Panel PanelScanMain;
        private PictureBox ButtonScanCancel;
        private Button ButtonScanBack;
        private Button ButtonScanApplyAction;
        private PictureBox PicBoxScanGif;
        private ProgressBar ProgressScan;
        private Label LabelScanObjectName;
        private Label LabelScanCaption;
        private Panel PanelScanDetails;
        private PictureBox PicBoxScanCF;
        private Label LabelScanCF;
        private Label LabelScanDuration;
        private Label LabelScanDurationTag;
        private PictureBox PicBoxScanSFS;
        private PictureBox PicBoxScanSSI;
        private PictureBox PicBoxScanSM;
        private PictureBox PicBoxScanCfU;
        private Label LabelScanSFS;
        private Label LabelScanSSI;
        private Label LabelScanSM;
        private Label LabelScanCfU;
        private Label LabelScanDetected;
        private Label LabelScanTotal;
        private Label LabelScanTotalCount;
        private Label LabelScanDetectedCount;
        private Panel PanelScanDetection;
        private TabPage TabSettings;
        private Button ButtonSettingsAdvanced;
        private Button ButtonSettingsGeneral;
        private Button ButtonSettingsAbout;
        private Button ButtonSettingsUpdates;
        private Button ButtonSettingsScan;
        private Components.TabContainer TabContainerSettings;
        private TabPage TabSettingsScan;
        private Label LabelSettingsAutoUpload;
        private CheckBox CheckBoxSettingsAutoUpload;
        private ComboBox ComboDefaultScanAction;
        private Label LabelDefaultScanAction;
        private Label LabelScanAtStartup;
        private CheckBox CheckBoxScanAtStartup;
        private TabPage TabSettingsUpdate;
        private Label LabelUpdateLastTag;
        private Label LabelUpdateLastVal;
        private Label LabelUpdateCheck;
        private PictureBox PicBoxUpdateLoader;
        private Label LabelUpdateLatestVerVal;
        private Label LabelUpdateLatestVerTag;
        private Label LabelUpdateStatusTag;
        private Label LabelUpdateStatusVal;
        private Label LabelUpdateTag;
        private Label LabelUpdateCurrVerVal;
        private Label LabelUpdateCurrVerTag;
        private Button ButtonUpdate;
        private TabPage TabSettingsAbout;
        private Label LabelAboutTitleVer;
        private LinkLabel LinkAboutUrl;
        private Label LabelAboutDescription;
        private PictureBox PicBoxAbout;
        private Label LabelAboutTitle;
        private TabPage TabSettingsGeneral;
        private ComboBox ComboBoxSettingsTheme;
        private Label LabelSettingsTheme;
        private Label LabelSettingsAutoLaunch;
        private CheckBox CheckBoxSettingsAutoLaunch;
        private CheckBox CheckBoxSettingsDisplayPromo;
        private Label LabelSettingsDisplayTrayNot;
        private CheckBox CheckBoxSettingsDisplayTrayNot;
        private ComboBox ComboSettingsLanguage;
        private Label LabelSettingsLanguage;
        private TabPage TabSettingsAdvanced;
        private GroupBox GroupSettingsSvSetCreds;
        private Label LabelSettingsSvUsername;
        private TextBox TextSettingsSvPasswordConf;
        private Label LabelSettingsSvPassword;
        private Button ButtonSettingsSvCrdsSave;
        private Label LabelSettingsSvPasswordConf;
        private TextBox TextSettingsSvUsername;
        private TextBox TextSettingsSvPassword;
        private Label LabelSettingsSupervisorOpt;
        private CheckBox CheckBoxSettingsSupervisorOpt;
        private TabPage TabQuarantine;
        private Button ButtonQuarantineReportAsSafe;
        private Button ButtonQuarantineSelectAll;
        private Button ButtonQuarantineDelete;
        private Button ButtonQuarantineRestore;
        private DataGridView GridQuarantine;
        private DataGridViewTextBoxColumn GridQuarantinePath;
        private DataGridViewTextBoxColumn GridQuarantineDetection;
        private DataGridViewTextBoxColumn GridQuarantineDateTime;
        private TabPage TabLicenseDetails;
        private TableLayoutPanel PanelLicenseInfo;
        private Label LabelLicenseKeyTag;
        private Label LabelLicenseTypeVal;
        private Label LabelLicenseStatusTag;
        private Label LabelLicenseTypeTag;
        private Label LabelLicenseRemainingVal;
        private Label LabelLicenseRemainingTag;
        private Label LabelLicenseExpDateTag;
        private Label LabelLicenseExpDateVal;
        private Label LabelLicenseActDateVal;
        private Label LabelLicenseKeyVal;
        private Label LabelLicenseActDateTag;
        private Label LabelLicenseStatusVal;
        private PictureBox PictureLicenseStatus;
        private Button ButtonLicenseActivateNew;
        private Label LabelLicenseInfoDesc;
        private Button ButtonLicenseInfoPurchase;
        private Label LabelLicenseAdTitle;
        private TabPage TabReports;
        private Button ButtonReportSelectAll;
        private Button ButtonReportsDelete;
        private Button ButtonReportsOpen;
        private DataGridView GridReports;
        private DataGridViewTextBoxColumn GridReportsDateTime;
        private DataGridViewTextBoxColumn GridReportsType;
        private DataGridViewTextBoxColumn GridReportsResult;
        private TabPage TabSupport;
        private TextBox TextSupportConfirmEmail;
        private Label LabelSupportConfirmEmail;
        private TextBox TextSupportPhone;
        private Label LabelSupportPhone;
        private TextBox TextSupportName;
        private Label LabelSupportName;
        private Button ButtonSupportSend;
        private Label LabelSupportMessage;
        private CheckBox CheckBoxSupportAttachment;
        private TextBox TextSupportMessage;
        private Button ButtonSupportAttachment;
        private TextBox TextSupportAttachment;
        private Label LabelSupportAttachment;
        private TextBox TextSupportEmail;
        private Label LabelSupportEmail;
        private TabPage TabLicenseActivation;
        private PictureBox PicBoxLicensePaste;
        private Label LabelLicenseActGuide;
        private PictureBox PicBoxLicenseCheckLoader;
        private Label LabelLicenseActivationDesc;
        private Label LabelLicenseNoActKeyTitle;
        private Label LabelLicenseActDivider;
        private Label LabelLicenseFieldDesc;
        private Label LabelLicenseActTitle;
        private Button ButtonLicenseActivate;
        private TextBox TextLicenseKey;
        private Button ButtonLicenseActivationPurchase;
        private TabPage TabExclusions;
        private Button ButtonExclusionsSelectAll;
        private Button ButtonExclusionsDelete;
        private Button ButtonExclusionsAdd;
        private DataGridView GridExclusions;
        private DataGridViewTextBoxColumn GridExclusionsLocation;
        private TabPage TabDebug;
        private TabControl TabContainerDebug;
        private TabPage TabDebugMain;
        private Button ButtonDebugSupervisor;
        private Button ButtonDebugLicense;
        private Label LabelDebugLicense;
        private TextBox TextDebugLicense;
        private Button ButtonDebugConfigUrl;
        private Label LabelDebugSettingsStag;
        private TextBox TextDebugSettingsStag;
        private Button ButtonDebugRTDialog;
        private Button ButtonDebugProxyDialog;
        private Button ButtonDebugEndUpdateSim;
        private Label LabelDebugUpdateMD5;
        private TextBox TextDebugUpdateMD5;
        private CheckBox CheckBoxDebugForceUpdate;
        private Label LabelDebugSimulateUpdate;
        private TextBox TextDebugSimulateUpdate;
        private Button ButtonDebugStartUpdateSim;
        private CheckBox CheckBoxDebugMode;
        private Label LabelDebugWebBrowserTestUrl;
        private TextBox TextDebugWebBrowserTestUrl;
        private Button ButtonWebViewTest;
        private Label LabelDebugWebContentUrl;
        private TextBox TextDebugWebContentUrl;
        private Button ButtonDebugWebContent;
        private Button ButtonDebugPostScan;
        private Button ButtonDebugDumpReg;
        private Button ButtonDebugCrash;
        private TabPage TabScanPost;
        private Button ButtonScanPostReboot;
        private Button ButtonScanPostBack;
        private Label LabelScanPostText;
        private Label LabelScanPostTitle;
        private PictureBox PicBoxScanPost;
        private Button ButtonSupport;
    }
}
