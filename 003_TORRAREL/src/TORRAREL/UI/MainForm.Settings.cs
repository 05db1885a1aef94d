using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Encryption;
using TORRAREL.Domain.License;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Models.Scan;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Domain.Reporting;
using TORRAREL.Domain.Update;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Helpers;
using TORRAREL.Shared.Logging;
using TORRAREL.UI.Dialogs;
using TORRAREL.UI.Extensions;
using TORRAREL.UI.Properties;
using TORRAREL.UI.Services;
using TORRAREL.UI.Tasks;
using DALMEVIA.WebContent;

namespace TORRAREL.UI
{
    /// <summary>
    /// The main window's licence, settings, update, support, real-time, notification and tray,
    /// supervisor, debug and web content parts, and the window's own border and dragging.
    /// </summary>
    public partial class MainForm
    {
        private const string LicenseKeyPlaceholder = "XXXX-XXXX-XXXX-XXXX";
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;

        private UpdateHandler updateHandler;
        private LicenseHandler licenseHandler;
        private RTHandler rtHandler;
        private DialogRealtime dialogRealtime;
        private bool isRealtimeEnabled;
        private bool isInstallationReported;

        /// <summary>
        /// Set while InitSettings fills the controls, so their change handlers save nothing.
        /// </summary>
        private bool isLoadingSettings;

        /// <summary>
        /// The notice shown in the bar, and the last one shown as a tray balloon.
        /// </summary>
        private NotifyMsg barNotification;
        private NotifyMsg trayNotification;

        private readonly List<string> languageCodes = new List<string>();
        private string licenseActDescFormat;
        private string licenseInfoDescFormat;

        /// <summary>
        /// Runs once the window is shown: fills the settings, licence and update pages and starts
        /// the background tasks with their result sinks.
        /// </summary>
        private void InitSettings()
        {
            LoadSettingsPages();

            Notifier.Init(Notifier_NotificationListChanged);

            rtHandler = new RTHandler(sdkManager);
            rtHandler.RTDetection += RTHandler_RTDetection;
            SetRealtime(true);

            licenseHandler = new LicenseHandler();
            licenseHandler.LicenseCheckCompleted += LicenseHandler_LicenseCheckCompleted;
            licenseHandler.OnProxyAuthenticationRequired += CmdParamHandler.OnProxyAuthRequired;

            updateHandler = new UpdateHandler();
            updateHandler.ProxyAuthRequired = CmdParamHandler.OnProxyAuthRequired;
            updateHandler.UpdateAvailable += UpdateHandler_UpdateAvailable;
            updateHandler.UpdateNotAvailable += UpdateHandler_UpdateNotAvailable;
            updateHandler.UpdateFailed += UpdateHandler_UpdateFailed;

            BackgroundWorker.AddWork(new ConfigPullTask(ConfigService_ConfigPullCompleted, CmdParamHandler.OnProxyAuthRequired, updateHandler).Run);
            BackgroundWorker.AddWork(new LicenseCheckTask(LicenseHandler_LicenseCheckCompleted, CmdParamHandler.OnProxyAuthRequired).Run);
            BackgroundWorker.AddWork(new ConnectionCheckTask().Run);
            BackgroundWorker.Start();
        }

        /// <summary>
        /// SafeUpdateUI for the services' sinks, which their threads may still raise once the window
        /// is closed: then there is nothing left to update.
        /// </summary>
        private void UpdateUI(Action<MainForm> call)
        {
            try
            {
                if (!IsDisposed && IsHandleCreated)
                    this.SafeUpdateUI(call);
            }
            catch (InvalidOperationException) when (IsDisposed || !IsHandleCreated)
            {
            }
        }

        /// <summary>
        /// Fills the settings, about, update, licence, supervisor and debug controls from Registry.
        /// </summary>
        private void LoadSettingsPages()
        {
            isLoadingSettings = true;
            try
            {
                ToolStripShow.Text = string.Format(ToolStripShow.Text, RebrandManager.BrandInfo.ProductName);
                CheckBoxSettingsDisplayPromo.Text = string.Format(CheckBoxSettingsDisplayPromo.Text, RebrandManager.BrandInfo.ProductName);

                // General
                languageCodes.Clear();
                ComboSettingsLanguage.Items.Clear();
                var languages = translator.GetAvailableLanguages();
                var defaultLanguage = translator.GetDefaultLanguage();
                if (!languages.ContainsKey(defaultLanguage.Key))
                    languages.Add(defaultLanguage.Key, defaultLanguage.Value);
                foreach (var language in languages)
                {
                    languageCodes.Add(language.Key);
                    ComboSettingsLanguage.Items.Add(language.Value);
                }
                ComboSettingsLanguage.SelectedIndex = languageCodes.IndexOf(translator.ActiveLanguageCode);

                ComboBoxSettingsTheme.Items.Clear();
                ComboBoxSettingsTheme.Items.Add(translator.Translate("Light"));
                ComboBoxSettingsTheme.Items.Add(translator.Translate("Dark"));
                ComboBoxSettingsTheme.SelectedIndex = Registry.App.Settings.Theme ? 1 : 0;

                CheckBoxSettingsDisplayTrayNot.Checked = Registry.App.Settings.TrayNotifications ?? CheckBoxSettingsDisplayTrayNot.Checked;
                CheckBoxSettingsDisplayPromo.Checked = Registry.App.Settings.DisplayPromos ?? CheckBoxSettingsDisplayPromo.Checked;
                CheckBoxSettingsAutoLaunch.Checked = Registry.App.Settings.AutoLaunch ?? CheckBoxSettingsAutoLaunch.Checked;

                // Scan
                ComboDefaultScanAction.Items.Clear();
                ComboDefaultScanAction.Items.Add(translator.Translate("Quarantine"));
                ComboDefaultScanAction.Items.Add(translator.Translate("Delete"));
                ComboDefaultScanAction.SelectedIndex = Math.Min(Math.Max(Registry.App.Settings.ScanAction, 0), ComboDefaultScanAction.Items.Count - 1);
                CheckBoxSettingsAutoUpload.Checked = Registry.App.Settings.AutoUpload;
                CheckBoxScanAtStartup.Checked = Registry.App.Settings.ScanAtStartup ?? CheckBoxScanAtStartup.Checked;

                // About
                LabelAboutTitle.Text = RebrandManager.BrandInfo.FullProductName;
                LabelAboutTitleVer.Text = translator.Translate("Version {0}", Utils.GetVersionString());
                LabelAboutDescription.Text = translator.Translate(RebrandManager.BrandInfo.AboutDescription ?? string.Empty);
                PicBoxAbout.Image = RebrandManager.Design.AboutImage;
                LinkAboutUrl.Text = RebrandManager.BrandInfo.WebsiteUrl;

                // Update
                LabelUpdateCurrVerVal.Text = Utils.GetVersionString();
                LabelUpdateLatestVerVal.Text = Registry.App.Update.LatestVersion ?? Utils.GetVersionString();

                // Licence: the designer texts carry a "{0}" for the day count.
                licenseActDescFormat = LabelLicenseActivationDesc.Text;
                licenseInfoDescFormat = LabelLicenseInfoDesc.Text;
                FillLicensePages();

                // Supervisor: SAC is written by the installer; without it the restriction cannot be
                // read or changed.
                try
                {
                    MonoController.Init();
                    CheckBoxSettingsSupervisorOpt.Checked = MonoController.IsEnb();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Supervisor settings cannot be read.");
                    CheckBoxSettingsSupervisorOpt.Enabled = false;
                    GroupSettingsSvSetCreds.Enabled = false;
                }

                CheckBoxDebugMode.Checked = Registry.App.DebugMode;
                HideNotificationBar();
            }
            finally
            {
                isLoadingSettings = false;
            }
        }

        #region Pages

        private void ShowSettingsPage(TabPage page)
        {
            TabContainer.SelectedTab = TabSettings;
            TabContainerSettings.SelectedTab = page;
        }

        private void ShowLicensePage()
        {
            TabContainer.SelectedTab = Registry.App.License.Key.IsNullOrEmpty() ? TabLicenseActivation : TabLicenseDetails;
        }

        private void LabelVersion_Click(object sender, EventArgs e)
        {
            if (Registry.App.DebugMode)
            {
                TabContainer.SelectedTab = TabDebug;
                return;
            }

            ShowSettingsPage(TabSettingsAbout);
        }

        private void PicBoxSettingsButton_Click(object sender, EventArgs e)
        {
            ShowSettingsPage(TabSettingsGeneral);
        }

        private void ButtonSettingsAdvanced_Click(object sender, EventArgs e)
        {
            TabContainerSettings.SelectedTab = TabSettingsAdvanced;
        }

        private void ButtonSettingsGeneral_Click(object sender, EventArgs e)
        {
            TabContainerSettings.SelectedTab = TabSettingsGeneral;
        }

        private void ButtonSettingsAbout_Click(object sender, EventArgs e)
        {
            TabContainerSettings.SelectedTab = TabSettingsAbout;
        }

        private void ButtonSettingsUpdates_Click(object sender, EventArgs e)
        {
            TabContainerSettings.SelectedTab = TabSettingsUpdate;
        }

        private void ButtonSettingsScan_Click(object sender, EventArgs e)
        {
            TabContainerSettings.SelectedTab = TabSettingsScan;
        }

        private void ButtonSupport_Click(object sender, EventArgs e)
        {
            TabContainer.SelectedTab = TabSupport;
        }

        private void PicBoxBrandLogo_Click(object sender, EventArgs e)
        {
            Utils.OpenURL(RebrandManager.BrandInfo.WebsiteUrl);
        }

        private void LinkAboutUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.OpenURL(LinkAboutUrl.Text);
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion

        #region Licence

        private void ButtonLicense_Click(object sender, EventArgs e)
        {
            ShowLicensePage();
        }

        private void LabelLicense_Click(object sender, EventArgs e)
        {
            ShowLicensePage();
        }

        private void ButtonLicenseActivateNew_Click(object sender, EventArgs e)
        {
            TabContainer.SelectedTab = TabLicenseActivation;
        }

        private void PicBoxLicensePaste_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText())
            {
                TextLicenseKey.Text = Clipboard.GetText().Trim();
            }
        }

        private void LabelLicenseActGuide_Click(object sender, EventArgs e)
        {
            Utils.OpenURL(RebrandManager.BrandInfo.ActivationGuideUrl);
        }

        private void ButtonLicenseActivationPurchase_Click(object sender, EventArgs e)
        {
            OpenBuyNow();
        }

        private void ButtonLicenseInfoPurchase_Click(object sender, EventArgs e)
        {
            OpenBuyNow();
        }

        /// <summary>
        /// Opens the shop and wakes LicenseCheckTask, which then checks with the purchase interval.
        /// </summary>
        private void OpenBuyNow()
        {
            Utils.OpenURL(URLBuilder.BuildCloudQueryUrl(RebrandManager.BrandInfo.BuyNowUrl));
            PuchaseChecker.Publish();
        }

        /// <summary>
        /// The placeholder and an empty key are refused before any request; a key is checked on a
        /// worker thread while the loader shows.
        /// </summary>
        private void ButtonLicenseActivate_Click(object sender, EventArgs e)
        {
            var key = TextLicenseKey.Text.Trim();

            if (key.IsNullOrEmpty() || key == LicenseKeyPlaceholder)
            {
                ShowMessage(Resources.MsgTitleWarning, "Please enter your license key.", MsgType.Warning);
                return;
            }

            PicBoxLicenseCheckLoader.Visible = true;
            ButtonLicenseActivate.Enabled = false;

            new Thread(() =>
            {
                try
                {
                    licenseHandler.CheckLicense(key, PurchaseType.None, LicenseActInitiator.User);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occurred while activating license.");
                    LicenseHandler_LicenseCheckCompleted(this, new LicenseCheckResultArgs { ActionBy = LicenseActInitiator.User });
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Result sink of both the Activate button and LicenseCheckTask. A known key is stored in
        /// Registry.App.License; a refusal is told to the user who asked for it.
        /// </summary>
        private void LicenseHandler_LicenseCheckCompleted(object sender, LicenseCheckResultArgs e)
        {
            UpdateUI(form =>
            {
                PicBoxLicenseCheckLoader.Visible = false;
                ButtonLicenseActivate.Enabled = true;

                var result = e.LicenseResult;
                if (!e.IsSucessful || result == null)
                {
                    if (e.ActionBy == LicenseActInitiator.User)
                        ShowMessage(Resources.MsgTitleError, "License could not be checked. Please check your connection and try again.", MsgType.Error);
                    return;
                }

                Logger.Info("License check result: {0}", result);

                if (result.Status == LicenseState.Activated || result.Status == LicenseState.Expired)
                {
                    Registry.App.License.Key = result.Key;
                    Registry.App.License.IsTrial = result.Type == LicenseType.Trial;
                    Registry.App.License.RemainingDays = result.RemainingDays;
                    Registry.App.License.ExpirationDateTicks = result.ExpirationDateTicks;
                    Registry.App.License.Type = (int)result.Type;
                    Registry.Save();

                    if (e.ActionBy == LicenseActInitiator.User)
                        TabContainer.SelectedTab = TabLicenseDetails;
                }
                else if (e.ActionBy == LicenseActInitiator.User)
                {
                    ShowMessage(Resources.MsgTitleError, translator.Translate("The license key could not be activated. License status: {0}", result.Status), MsgType.Error);
                }

                FillLicensePages();
            });
        }

        /// <summary>
        /// Shows the stored licence on the home tile and both licence pages, and adds the notice
        /// LicenseUiRules gives for it. Without a key the product runs as a trial.
        /// </summary>
        private void FillLicensePages()
        {
            var key = Registry.App.License.Key;
            var isTrial = key.IsNullOrEmpty() || Registry.App.License.IsTrial;
            var type = isTrial ? LicenseType.Trial : (LicenseType)Registry.App.License.Type;
            var isRecurring = type == LicenseType.Recurring;
            var remainingDays = Registry.App.License.RemainingDays ?? Registry.App.Cloud.DefaultTrialPeriod;
            var state = remainingDays > 0 ? LicenseState.Activated : LicenseState.Expired;
            var ticks = Registry.App.License.ExpirationDateTicks;
            var expirationDate = ticks.HasValue && ticks.Value > 0 ? new DateTime(ticks.Value).ToShortDateString() : "-";
            var period = Registry.App.Cloud.DefaultTrialPeriod;

            string tileText, infoText, widgetText;
            if (isRecurring)
            {
                tileText = Resources.LcnActRecurring;
                infoText = Resources.LcnInfoRecurring;
                widgetText = Resources.LicenseWidgetRecurring;
            }
            else if (isTrial)
            {
                tileText = state == LicenseState.Expired ? translator.Translate(Resources.LcnActTrialExp, period, expirationDate) : translator.Translate(Resources.LcnActTrialRmn, remainingDays);
                infoText = state == LicenseState.Expired ? translator.Translate(Resources.LcnInfoTrialExp, period, expirationDate) : translator.Translate(Resources.LcnInfoTrialRmn, remainingDays);
                widgetText = state == LicenseState.Expired ? translator.Translate(Resources.LicenseWidgetTrialExp, period, expirationDate) : Resources.LicenseWidgetTrial;
            }
            else
            {
                tileText = state == LicenseState.Expired ? translator.Translate(Resources.LcnActExp, expirationDate) : translator.Translate(Resources.LcnActRmn, remainingDays);
                infoText = state == LicenseState.Expired ? translator.Translate(Resources.LcnInfoExp, expirationDate) : translator.Translate(Resources.LcnInfoRmn, remainingDays);
                widgetText = translator.Translate(Resources.LicenseWidgetPremiumExp, expirationDate);
            }

            LabelLicense.Text = translator.Translate(tileText);
            LabelLicenseActivationDesc.Text = isTrial && state != LicenseState.Expired ? SafeFormat(licenseActDescFormat, remainingDays) : translator.Translate(widgetText);
            LabelLicenseInfoDesc.Text = isTrial ? translator.Translate(widgetText) : SafeFormat(licenseInfoDescFormat, remainingDays);

            LabelLicenseKeyVal.Text = key.IsNullOrEmpty() ? "-" : key;
            LabelLicenseTypeVal.Text = translator.Translate(type.ToString());
            LabelLicenseStatusVal.Text = translator.Translate(infoText);
            LabelLicenseRemainingVal.Text = isRecurring ? "-" : remainingDays.ToString();
            LabelLicenseExpDateVal.Text = expirationDate;
            PictureLicenseStatus.Image = state == LicenseState.Expired ? Resources.imgError : Resources.imgSuccess;

            var notification = LicenseUiRules.GetNotificationType(state, remainingDays, isTrial, isRecurring);
            foreach (var licenseNotification in new[] { NotifyType.LicenseRemaining, NotifyType.LicenseExpired, NotifyType.TrialFinished, NotifyType.TrialRemaining, NotifyType.TrialLicense })
            {
                if (licenseNotification != notification)
                    Notifier.Remove(licenseNotification);
            }
            if (notification != NotifyType.None)
                Notifier.Add(notification);
        }

        private static string SafeFormat(string format, params object[] args)
        {
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format;
            }
        }

        private void LabelLicenseInfo_Paint(object sender, PaintEventArgs e)
        {
            // Each cell of the licence table gets a bottom rule.
            var label = (Label)sender;
            using (var pen = new System.Drawing.Pen(RebrandManager.Design.LightBorderColor))
            {
                e.Graphics.DrawLine(pen, 0, label.Height - 1, label.Width, label.Height - 1);
            }
        }

        #endregion

        #region Settings

        private void SaveSetting(Action save)
        {
            if (isLoadingSettings)
                return;

            save();
            Registry.Save();
        }

        private void CheckBoxSettingsAutoUpload_CheckedChanged(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.Settings.AutoUpload = CheckBoxSettingsAutoUpload.Checked);
        }

        private void ComboDefaultScanAction_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.Settings.ScanAction = ComboDefaultScanAction.SelectedIndex);
        }

        private void CheckBoxScanAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.Settings.ScanAtStartup = CheckBoxScanAtStartup.Checked);
        }

        private void CheckBoxSettingsAutoLaunch_CheckedChanged(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.Settings.AutoLaunch = CheckBoxSettingsAutoLaunch.Checked);
        }

        private void CheckBoxSettingsDisplayPromo_CheckedChanged(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.Settings.DisplayPromos = CheckBoxSettingsDisplayPromo.Checked);
        }

        private void CheckBoxSettingsDisplayTrayNot_CheckedChanged(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.Settings.TrayNotifications = CheckBoxSettingsDisplayTrayNot.Checked);
        }

        /// <summary>
        /// The theme is read while the windows are built, so the UI restarts through the theme
        /// switch.
        /// </summary>
        private void ComboBoxSettingsTheme_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var darkMode = ComboBoxSettingsTheme.SelectedIndex == 1;
            if (darkMode == Registry.App.Settings.Theme)
                return;

            Registry.App.Settings.Theme = darkMode;
            Registry.Save();
            RestartUI(CmdParamHandler.PARAM_THEME);
        }

        /// <summary>
        /// Texts are translated while the windows are built, so the UI restarts through the
        /// language switch.
        /// </summary>
        private void ComboSettingsLanguage_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (ComboSettingsLanguage.SelectedIndex < 0)
                return;

            var languageCode = languageCodes[ComboSettingsLanguage.SelectedIndex];
            if (languageCode == translator.ActiveLanguageCode)
                return;

            if (translator.SetLanguage(languageCode))
                RestartUI(CmdParamHandler.PARAM_LANGUAGE);
        }

        /// <summary>
        /// Starts a new UI with the given switch and ends this one.
        /// </summary>
        private void RestartUI(string parameter)
        {
            Logger.Info("Restarting UI with {0}", parameter);
            TrayIcon.Visible = false;
            Utils.RunProcess(Path.Combine(TORRAREL.Shared.Constants.App.BaseDirectoryPath, "TORRAREL.exe"), parameter);
            Application.Exit();
        }

        #endregion

        #region Update

        private void ConfigService_ConfigPullCompleted(object sender, EventArgs e)
        {
            // The installer starts the program with the post-install switch once it is done; the
            // installation is reported once, after the first pull has stored the stats address.
            if (CmdParamHandler.HasCmdLineArg(CmdParamHandler.PARAM_POSTINSTALL) && !isInstallationReported)
            {
                isInstallationReported = true;
                RunInBackground("sending installation stats", () => new CloudTelemetryService(CmdParamHandler.OnProxyAuthRequired).SendInstallationStats());
            }

            UpdateUI(form =>
            {
                LabelUpdateLatestVerVal.Text = Registry.App.Update.LatestVersion ?? Utils.GetVersionString();
                LabelUpdateLastVal.Text = DateTime.Now.ToString();
                scanService.SetSDKSettings(BuildSDKSettings());
                FillLicensePages();
            });
        }

        private void UpdateHandler_UpdateAvailable(object sender, UpdateAvailableArgs e)
        {
            UpdateUI(form =>
            {
                ShowUpdateState(translator.Translate("A new version is available"), true);
                Notifier.Remove(NotifyType.UpdateFailed);
                Notifier.Add(NotifyType.UpdateAvailable);
            });
        }

        private void UpdateHandler_UpdateNotAvailable(object sender, EventArgs e)
        {
            UpdateUI(form =>
            {
                ShowUpdateState(translator.Translate("Up to date"), false);
                Notifier.Remove(NotifyType.UpdateAvailable);
                Notifier.Remove(NotifyType.UpdateFailed);
            });
        }

        private void UpdateHandler_UpdateFailed(object sender, UpdateFailedArgs e)
        {
            UpdateUI(form =>
            {
                ShowUpdateState(translator.Translate(e.IsVerificationError ? "Update failed: the update file could not be verified" : "Update failed"), false);
                Notifier.Remove(NotifyType.UpdateAvailable);
                Notifier.Add(NotifyType.UpdateFailed);
            });
        }

        private void ShowUpdateState(string status, bool canUpdate)
        {
            PicBoxUpdateLoader.Visible = false;
            LabelUpdateCheck.Visible = false;
            LabelUpdateCurrVerVal.Text = Utils.GetVersionString();
            LabelUpdateLatestVerVal.Text = Registry.App.Update.LatestVersion ?? Utils.GetVersionString();
            LabelUpdateStatusVal.Text = status;
            LabelUpdateLastVal.Text = DateTime.Now.ToString();
            ButtonUpdate.Enabled = canUpdate;
        }

        /// <summary>
        /// Runs the downloaded setup as the user asked; a non-zero exit code is a failed update.
        /// </summary>
        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ButtonUpdate.Enabled = false;
            PicBoxUpdateLoader.Visible = true;

            new Thread(() =>
            {
                var exitCode = updateHandler.Update(true);
                UpdateUI(form =>
                {
                    PicBoxUpdateLoader.Visible = false;
                    if (exitCode != 0)
                    {
                        UpdateHandler_UpdateFailed(this, new UpdateFailedArgs());
                        return;
                    }

                    ShowMessage(Resources.MsgTitleAppUpdated, Resources.MsgUpdateSuccess, MsgType.Success);
                });
            }) { IsBackground = true }.Start();
        }

        #endregion

        #region Support

        private void ButtonSupportAttachment_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    TextSupportAttachment.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Checks the form, turns it into the feedback fields SupportService reads and sends them
        /// on a worker thread.
        /// </summary>
        private void ButtonSupportSend_Click(object sender, EventArgs e)
        {
            var name = TextSupportName.Text.Trim();
            var email = TextSupportEmail.Text.Trim();
            var message = TextSupportMessage.Text.Trim();

            string error = null;
            if (name.IsNullOrEmpty())
                error = "Please enter your name.";
            else if (email.IsNullOrEmpty())
                error = "Please enter a valid email address.";
            else if (email != TextSupportConfirmEmail.Text.Trim())
                error = "Email addresses do not match.";
            else if (message.IsNullOrEmpty())
                error = "Please enter your message.";

            if (error != null)
            {
                ShowMessage(Resources.MsgTitleWarning, error, MsgType.Warning);
                return;
            }

            var includeAttachment = CheckBoxSupportAttachment.Checked;
            var model = new SupportModel
            {
                Email = email,
                Name = name,
                Phone = TextSupportPhone.Text.Trim(),
                AttachedFileName = includeAttachment ? TextSupportAttachment.Text : null,
                Message = message,
                IncludeScanReport = includeAttachment,
                ProductName = RebrandManager.BrandInfo.FullProductName,
                VersionString = Utils.GetVersionString(),
                PartnerId = RebrandManager.Global.PartnerId,
                IsInstalled = true,
                IsLicensed = !Registry.App.License.Key.IsNullOrEmpty() && !Registry.App.License.IsTrial,
                LicenseKey = Registry.App.License.Key,
                LicenseStatus = LabelLicenseStatusVal.Text,
                Remaining = Registry.App.License.RemainingDays ?? 0,
                OperationSystem = Utils.GetOSVersion(),
                IsRealTimeActivated = isRealtimeEnabled,
                AnyDetection = scanService.AnyDetection
            };
            var feedbackData = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(model));

            Registry.App.User.Email = email;
            Registry.Save();

            ButtonSupportSend.Enabled = false;
            Notifier.Add(NotifyType.FeedbackSending);

            new Thread(() =>
            {
                var sent = false;
                try
                {
                    sent = new SupportService(CmdParamHandler.OnProxyAuthRequired, feedbackData, includeAttachment ? 1 : 0).Send();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occurred while sending feedback.");
                }

                UpdateUI(form =>
                {
                    ButtonSupportSend.Enabled = true;
                    Notifier.Remove(NotifyType.FeedbackSending);
                    if (!sent)
                    {
                        ShowMessage(Resources.MsgTitleError, Resources.MsgFeedbackFailed, MsgType.Error);
                        return;
                    }

                    TextSupportMessage.Text = string.Empty;
                    TextSupportAttachment.Text = string.Empty;
                    Notifier.Add(NotifyType.FeedbackSent);
                });
            }) { IsBackground = true }.Start();
        }

        #endregion

        #region Real-time

        private void ButtonRealtime_Click(object sender, EventArgs e)
        {
            SetRealtime(!isRealtimeEnabled);
        }

        private void LabelRealtime_Click(object sender, EventArgs e)
        {
            SetRealtime(!isRealtimeEnabled);
        }

        private void SetRealtime(bool enable)
        {
            if (enable)
            {
                isRealtimeEnabled = rtHandler.Enable();
            }
            else
            {
                rtHandler.Disable();
                isRealtimeEnabled = false;
            }

            LabelRealtime.Text = translator.Translate(isRealtimeEnabled ? "Enabled" : "Disabled");
            LabelRealtime.BackColor = isRealtimeEnabled ? ButtonRealtime.BackColor : TORRAREL.Shared.Constants.UI.TORRARELColorPalette.RED;

            if (isRealtimeEnabled)
            {
                Notifier.Remove(NotifyType.RealTimeOff);
                Notifier.Add(NotifyType.ProtectionStarted, false);
            }
            else
            {
                Notifier.Add(NotifyType.RealTimeOff);
            }
        }

        /// <summary>
        /// Raised on the engine's thread for each file the real-time watch blocks.
        /// </summary>
        private void RTHandler_RTDetection(object sender, Detection detection)
        {
            UpdateUI(form => ShowRealtimeDialog(detection.DetectionName, detection.FilePath));
            Notifier.Add(NotifyType.Detection, false);

            var report = new RealtimeReport();
            report.DetectionObjects.Add(rtHandler.CreateScanReportDetectionObject(detection));
            RunInBackground("sending real-time detection stats", () => new CloudTelemetryService(CmdParamHandler.OnProxyAuthRequired).SendRTDetectionStats(report));
        }

        private void ShowRealtimeDialog(string name, string path)
        {
            if (dialogRealtime == null || dialogRealtime.IsDisposed)
            {
                dialogRealtime = new DialogRealtime();
                dialogRealtime.GoToQuarantine += (s, e) =>
                {
                    ShowMe();
                    ButtonQuarantine_Click(s, EventArgs.Empty);
                };
            }

            dialogRealtime.SetDetectionProps(name, path);
            dialogRealtime.Show();
        }

        #endregion

        #region Notifications and tray

        private void Notifier_NotificationListChanged(object sender, NotifyListModifiedArgs e)
        {
            UpdateUI(form =>
            {
                if (e.Action == NotifyListModifiedAct.Add)
                {
                    var notification = NotificationManager.Handle(e.Notification, Notifier.Notifications.Count);
                    if (notification.ShownInBar)
                        ShowNotificationBar(notification);
                    if (notification.ShowInTray && CheckBoxSettingsDisplayTrayNot.Checked)
                        ShowTrayNotification(notification);
                    return;
                }

                if (barNotification == null || barNotification.NotificationType != e.Notification)
                    return;

                // The bar falls back to the newest notice still listed that belongs there.
                HideNotificationBar();
                var notifications = Notifier.Notifications;
                for (var i = notifications.Count - 1; i >= 0; i--)
                {
                    var remaining = NotificationManager.Handle(notifications[i], notifications.Count);
                    if (remaining.ShownInBar)
                    {
                        ShowNotificationBar(remaining);
                        break;
                    }
                }
            });
        }

        private string NotificationText(NotifyMsg notification)
        {
            return translator.Translate(notification.Message, notification.MessageParams ?? new object[0]);
        }

        private void ShowNotificationBar(NotifyMsg notification)
        {
            barNotification = notification;
            LabelNotificationBar.BackColor = notification.BarBackColor;
            LabelNotificationMessage.BackColor = notification.BarBackColor;
            LabelNotificationMessage.ForeColor = notification.BarForeColor;
            LabelNotificationRemove.BackColor = notification.BarBackColor;
            LabelNotificationRemove.ForeColor = notification.BarForeColor;
            PicBoxNotifyIcon.BackColor = notification.BarBackColor;
            PicBoxNotifyIcon.Image = notification.BarIcon;
            LabelNotificationMessage.Text = NotificationText(notification);

            LabelNotificationBar.Visible = true;
            LabelNotificationMessage.Visible = true;
            LabelNotificationRemove.Visible = true;
            PicBoxNotifyIcon.Visible = true;
        }

        private void HideNotificationBar()
        {
            barNotification = null;
            LabelNotificationBar.Visible = false;
            LabelNotificationMessage.Visible = false;
            LabelNotificationRemove.Visible = false;
            PicBoxNotifyIcon.Visible = false;
        }

        private void ShowTrayNotification(NotifyMsg notification)
        {
            trayNotification = notification;
            var icon = notification.MessageType == MsgType.Error ? ToolTipIcon.Error
                : notification.MessageType == MsgType.Warning ? ToolTipIcon.Warning : ToolTipIcon.Info;
            TrayIcon.ShowBalloonTip(5000, RebrandManager.BrandInfo.ProductName, NotificationText(notification), icon);
        }

        /// <summary>
        /// Clicking a notice opens what it is about.
        /// </summary>
        private void ActOnNotification(NotifyMsg notification)
        {
            if (notification == null)
                return;

            switch (notification.NotificationType)
            {
                case NotifyType.UpdateAvailable:
                case NotifyType.UpdateFailed:
                case NotifyType.UpdateSucceeded:
                    ShowSettingsPage(TabSettingsUpdate);
                    break;
                case NotifyType.LicenseRemaining:
                case NotifyType.LicenseExpired:
                case NotifyType.TrialFinished:
                case NotifyType.TrialRemaining:
                case NotifyType.TrialLicense:
                    ShowLicensePage();
                    break;
                case NotifyType.ProxyAuthenticationRequired:
                    CmdParamHandler.OnProxyAuthRequired();
                    break;
                case NotifyType.RealTimeOff:
                    TabContainer.SelectedTab = TabHome;
                    break;
                case NotifyType.Detection:
                    ButtonQuarantine_Click(this, EventArgs.Empty);
                    break;
                case NotifyType.ScanCompleted:
                    ButtonReports_Click(this, EventArgs.Empty);
                    break;
            }
        }

        private void LabelNotificationBar_Click(object sender, EventArgs e)
        {
            ActOnNotification(barNotification);
        }

        private void LabelNotificationMessage_Click(object sender, EventArgs e)
        {
            ActOnNotification(barNotification);
        }

        private void PicBoxNotifyIcon_Click(object sender, EventArgs e)
        {
            ActOnNotification(barNotification);
        }

        private void LabelNotificationRemove_Click(object sender, EventArgs e)
        {
            if (barNotification == null)
                return;

            Notifier.Remove(barNotification.NotificationType);
        }

        private void LabelNotificationRemove_MouseHover(object sender, EventArgs e)
        {
            LabelNotificationRemove.Font = new System.Drawing.Font(LabelNotificationRemove.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
        }

        private void LabelNotificationRemove_MouseLeave(object sender, EventArgs e)
        {
            LabelNotificationRemove.Font = new System.Drawing.Font(LabelNotificationRemove.Font, System.Drawing.FontStyle.Bold);
        }

        private void TrayIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            ShowMe();
            ActOnNotification(trayNotification);
        }

        private void TrayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ShowMe();
        }

        private void ToolStripShow_Click(object sender, EventArgs e)
        {
            ShowMe();
        }

        private void ToolStripSettings_Click(object sender, EventArgs e)
        {
            ShowMe();
            ShowSettingsPage(TabSettingsGeneral);
        }

        private void ToolStripAbout_Click(object sender, EventArgs e)
        {
            ShowMe();
            ShowSettingsPage(TabSettingsAbout);
        }

        /// <summary>
        /// Ends the program; a running scan is stopped only when the user agrees.
        /// </summary>
        private void ToolStripExit_Click(object sender, EventArgs e)
        {
            if (scanService.IsThereOnGoingScan
                && ShowMessage(Resources.MsgTitleAreYouSure, Resources.MsgAppClose, MsgType.Warning, MessageBoxButtonPair.YesNo) != DialogResult.OK)
            {
                return;
            }

            TrayIcon.Visible = false;
            Application.Exit();
        }

        /// <summary>
        /// The window's close button only hides it; the program keeps running in the tray.
        /// </summary>
        private void ButtonExit_Click(object sender, EventArgs e)
        {
            Hide();
            Notifier.Add(NotifyType.AppRunning, false);
        }

        private void ButtonMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void DragWindow(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Win32.ReleaseCapture();
                Win32.SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        private void LabelTabTitle_MouseDown(object sender, MouseEventArgs e)
        {
            DragWindow(e);
        }

        private void LabelBrandName_MouseDown(object sender, MouseEventArgs e)
        {
            DragWindow(e);
        }

        private void Form_MouseDown(object sender, MouseEventArgs e)
        {
            DragWindow(e);
        }

        private void Form_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, RebrandManager.Design.BorderColor, ButtonBorderStyle.Solid);
        }

        private DialogResult ShowMessage(string title, string text, MsgType type, MessageBoxButtonPair buttons = MessageBoxButtonPair.OK)
        {
            using (var dialog = new DialogMessageBox(title, text, type, buttons, true))
            {
                return dialog.ShowDialog(this);
            }
        }

        #endregion

        #region Supervisor

        /// <summary>
        /// Turning the restriction on needs nothing; turning it off needs the supervisor's
        /// credentials.
        /// </summary>
        private void CheckBoxSettingsSupervisorOpt_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoadingSettings)
                return;

            MonoController.Init();
            if (CheckBoxSettingsSupervisorOpt.Checked)
            {
                MonoController.EnbSv();
            }
            else
            {
                using (var dialog = new DialogAuthentication())
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        isLoadingSettings = true;
                        CheckBoxSettingsSupervisorOpt.Checked = true;
                        isLoadingSettings = false;
                        return;
                    }
                }

                MonoController.DsbSv();
            }

            MonoController.Init();
        }

        /// <summary>
        /// Saves new supervisor credentials with the checks DialogSetSuperCreds makes.
        /// </summary>
        private void ButtonSettingsSvCrdsSave_Click(object sender, EventArgs e)
        {
            if (TextSettingsSvUsername.Text.IsNullOrEmpty() || TextSettingsSvPassword.Text.IsNullOrEmpty())
            {
                ShowMessage(Resources.MsgTitleWarning, "Username or password cannot be empty", MsgType.Warning);
                return;
            }

            if (TextSettingsSvPassword.Text != TextSettingsSvPasswordConf.Text)
            {
                ShowMessage(Resources.MsgTitleWarning, "Password and password confirmation do not match", MsgType.Warning);
                return;
            }

            MonoController.Init();
            MonoController.StSv($"{TextSettingsSvUsername.Text}:{TextSettingsSvPassword.Text}");
            MonoController.Init();
            Logger.Info("Supervisor credentials has ben set.");

            TextSettingsSvPassword.Text = string.Empty;
            TextSettingsSvPasswordConf.Text = string.Empty;
        }

        #endregion

        #region Debug page

        private void ButtonDebugSupervisor_Click(object sender, EventArgs e)
        {
            using (var dialog = new DialogSetSuperCreds())
            {
                dialog.ShowDialog(this);
            }
        }

        private void ButtonDebugLicense_Click(object sender, EventArgs e)
        {
            Registry.App.Cloud.LicenceManagerURL = TextDebugLicense.Text.Trim();
            Registry.Save();
        }

        private void ButtonDebugConfigUrl_Click(object sender, EventArgs e)
        {
            var stagingUrl = TextDebugSettingsStag.Text.Trim();
            new Thread(() =>
            {
                var configService = new ConfigService { ProxyAuthRequired = CmdParamHandler.OnProxyAuthRequired };
                configService.ConfigPullCompleted += ConfigService_ConfigPullCompleted;
                if (configService.PullFromStaging(out var model, stagingUrl) && model.Update != null)
                    updateHandler.CheckUpdate(model.Update);
            }) { IsBackground = true }.Start();
        }

        private void ButtonDebugRTDialog_Click(object sender, EventArgs e)
        {
            ShowRealtimeDialog("EICAR-Test-File", Path.Combine(RebrandManager.Paths.LocalAppDataPath, "eicar.com"));
        }

        private void ButtonDebugProxyDialog_Click(object sender, EventArgs e)
        {
            using (var dialog = new DialogProxyAuth())
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Checks an update from the URL and MD5 typed here instead of the cloud's, as the latest
        /// version the cloud announced.
        /// </summary>
        private void ButtonDebugStartUpdateSim_Click(object sender, EventArgs e)
        {
            var update = new Domain.Models.Update
            {
                LatestVersion = Registry.App.Update.LatestVersion,
                SetupUrl = TextDebugSimulateUpdate.Text.Trim(),
                SetupToken = TextDebugUpdateMD5.Text.Trim(),
                Forced = CheckBoxDebugForceUpdate.Checked,
                Params = Registry.App.Update.Params
            };

            PicBoxUpdateLoader.Visible = true;
            new Thread(() => updateHandler.CheckUpdate(update)) { IsBackground = true }.Start();
        }

        private void ButtonDebugEndUpdateSim_Click(object sender, EventArgs e)
        {
            updateHandler.CleanTempUpdateFiles();
            ShowUpdateState("-", false);
            Notifier.Remove(NotifyType.UpdateAvailable);
            Notifier.Remove(NotifyType.UpdateFailed);
        }

        private void CheckBoxDebugMode_CheckedChanged(object sender, EventArgs e)
        {
            SaveSetting(() => Registry.App.DebugMode = CheckBoxDebugMode.Checked);
        }

        private async void ButtonDebugWebViewer_Click(object sender, EventArgs e)
        {
            using (var dialog = new DialogWebView(new Uri(TextDebugWebBrowserTestUrl.Text.Trim()), RebrandManager.BrandInfo.FullProductName))
            {
                await dialog.ShowAsync();
            }
        }

        private async void ButtonDebugWebContent_Click(object sender, EventArgs e)
        {
            var result = await WebContentService.ShowAsync(new WebContentOptions
            {
                Url = new Uri(TextDebugWebContentUrl.Text.Trim()),
                Owner = Handle,
                Debug = true
            });
            Logger.Info("Web content closed. Outcome: {0} Action: {1} Data: {2}", result.Outcome, result.Action, result.DataJson);
        }

        private void ButtonDebugPostScan_Click(object sender, EventArgs e)
        {
            TabContainer.SelectedTab = TabScanPost;
        }

        private void ButtonDebugDumpReg_Click(object sender, EventArgs e)
        {
            new EvidenceCollector(RebrandManager.Paths.LocalAppDataPath, RebrandManager.Paths.LogFilePath, TORRAREL.Shared.Constants.Sdk.TracerPath, RebrandManager.Paths.ReportFilesDir).ExportApplicationRegistry();
        }

        /// <summary>
        /// Throws on purpose: the program's global handler shows the error report dialog.
        /// </summary>
        private void ButtonDebugCrash_Click(object sender, EventArgs e)
        {
            throw new InvalidOperationException("Crash test from the debug page.");
        }

        #endregion
    }
}
