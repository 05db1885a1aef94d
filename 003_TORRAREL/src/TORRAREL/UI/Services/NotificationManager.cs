/*
 * Turns a notification kind into a ready-to-show NotifyMsg. Handle chooses the text, severity, bar
 * and tray visibility, format parameters and an optional icon for each NotifyType.
 * BuildNotification then picks colors and the bar icon from the severity and copies everything
 * onto a fresh object. Nothing is stored between calls, so each call depends only on its arguments
 * and on the brand and config values read at that moment.
 */
using System.Collections.Generic;
using System.Drawing;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Models;
using TORRAREL.Domain.Notification;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Constants.UI;
using TORRAREL.UI.Properties;

namespace TORRAREL.UI.Services
{
    public static class NotificationManager
    {
        /// <summary>
        /// Defaults: shown in the bar, not in the tray, no icon, no parameters. Types without a
        /// case, including None, return an empty message with MsgType.Unknown.
        /// </summary>
        public static NotifyMsg Handle(NotifyType notification, int notificationCount)
        {
            var showInBar = true;
            var showInTray = false;

            string notifyMsg = string.Empty;
            var notifyMsgType = MsgType.Unknown;

            // Converted to an array at the end even when empty, so messages from Handle carry an
            // empty array rather than null parameters.
            var msgParamsList = new List<string>();
            // Stays null unless the message type is Custom, the only type whose bar icon comes
            // from this variable.
            Bitmap msgIcon = null;


            switch (notification)
            {
                case NotifyType.None:
                    break;

                // NoInternet and ProxyAuthenticationRequired keep the defaults, so they appear
                // only in the bar, as warnings.
                case NotifyType.NoInternet:
                    notifyMsg = "No Internet Connection";
                    notifyMsgType = MsgType.Warning;
                    break;

                case NotifyType.ProxyAuthenticationRequired:
                    notifyMsg = "Proxy Authentication Required";
                    notifyMsgType = MsgType.Warning;
                    break;

                case NotifyType.ConnectingToCloud:
                    notifyMsg = "Connecting to Scan Cloud...";
                    notifyMsgType = MsgType.Custom;
                    // Custom messages carry their own loader icon, because BuildNotification has
                    // no default icon for that type.
                    msgIcon = Resources.imgNotWifiLoader;
                    break;

                // Shown in both bar and tray. The "AntiMalware" entry goes into MessageParams,
                // while the message text itself has no placeholder.
                case NotifyType.UpdateAvailable:
                    notifyMsg = "There is a new version available!";
                    msgParamsList.Add("AntiMalware");
                    notifyMsgType = MsgType.Information;
                    showInTray = true;
                    break;

                case NotifyType.UpdateFailed:
                    notifyMsg = "Update Failed";
                    notifyMsgType = MsgType.Error;
                    break;

                case NotifyType.UpdateSucceeded:
                    // The {0} placeholder is not filled here; the text and the latest version read
                    // from config travel separately as Message and MessageParams.
                    notifyMsg = "You have successfully updated to version {0}";
                    msgParamsList.Add(Registry.App.Update.LatestVersion);
                    notifyMsgType = MsgType.Information;
                    break;

                // AppRunning, RealTimeOff, Detection, ScanCompleted and ProtectionStarted are
                // tray-only: each clears showInBar and sets showInTray.
                case NotifyType.AppRunning:
                    // The product name is read from the current brand at call time, so a rebrand
                    // changes this text with no other edits.
                    notifyMsg = RebrandManager.BrandInfo.FullProductName + " is still running...";
                    notifyMsgType = MsgType.Information;
                    showInBar = false;
                    showInTray = true;
                    break;

                // The license and trial expiry cases keep showInBar and add showInTray, so they
                // appear in both places; their severity is Warning while time remains and Error
                // once it has run out.
                case NotifyType.LicenseRemaining:
                    notifyMsg = "Your license will expire soon. Click here to extend your license.";
                    notifyMsgType = MsgType.Warning;
                    showInTray = true;
                    break;

                case NotifyType.LicenseExpired:
                    notifyMsg = "Your license has expired. Click here to purchase a license.";
                    notifyMsgType = MsgType.Error;
                    showInTray = true;
                    break;

                case NotifyType.RealTimeOff:
                    notifyMsg = "Real Time Protection is disabled";
                    notifyMsgType = MsgType.Warning;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.Detection:
                    notifyMsg = "Potentially harmful software detected";
                    notifyMsgType = MsgType.Warning;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.ScanCompleted:
                    notifyMsg = "Scan completed";
                    notifyMsgType = MsgType.Information;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.ProtectionStarted:
                    notifyMsg = "Protection started";
                    notifyMsgType = MsgType.Information;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.TrialFinished:
                    notifyMsg = "Your trial period has expired. Click here to purchase a license.";
                    notifyMsgType = MsgType.Error;
                    showInTray = true;
                    break;

                case NotifyType.TrialRemaining:
                    notifyMsg = "Your trial period will expire soon. Click here to purchase a license.";
                    notifyMsgType = MsgType.Warning;
                    showInTray = true;
                    break;

                // Uses the same Custom setup as ConnectingToCloud. Leaving out the loader icon
                // would give a yellow bar with no icon.
                case NotifyType.FeedbackSending:
                    notifyMsg = "Please wait while your feedback is being sent...";
                    notifyMsgType = MsgType.Custom;
                    msgIcon = Resources.imgNotWifiLoader;
                    break;

                // The only case that maps to Success.
                case NotifyType.FeedbackSent:
                    notifyMsg = "Thank you for your feedback";
                    notifyMsgType = MsgType.Success;
                    break;
                // Bar-only information message, since showInTray keeps its false default.
                case NotifyType.TrialLicense:
                    notifyMsg = "You are using trial version. Click here to purchase a license.";
                    notifyMsgType = MsgType.Information;
                    break;

            }

            // Every case funnels through here, so type-based styling is applied in one place.
            return BuildNotification(notifyMsg, notifyMsgType, notification, notificationCount, showInBar, showInTray, msgParamsList.ToArray(), msgIcon);
        }

        /// <summary>
        /// MsgType.Unknown matches no case, so colors and icon stay at their defaults. The msgIcon
        /// argument is used only for Custom.
        /// </summary>
        private static NotifyMsg BuildNotification(string msg, MsgType msgType, NotifyType notifyType, int notifyCount, bool showInBar, bool showInTray, string[] msgParams = null, Bitmap msgIcon = null)
        {
            // A new object on each call, so callers can change the result without affecting later
            // notifications.
            NotifyMsg notifyMsg = new NotifyMsg();

            switch (msgType)
            {
                case MsgType.Success:
                    // Success and Information use fixed RGB backgrounds with white text.
                    notifyMsg.BarBackColor = System.Drawing.Color.FromArgb(18, 168, 86);
                    notifyMsg.BarForeColor = Color.White;
                    notifyMsg.BarIcon = Resources.imgNotSuccess;
                    break;

                case MsgType.Information:
                    notifyMsg.BarBackColor = Color.FromArgb(32, 145, 235);
                    notifyMsg.BarForeColor = Color.White;
                    notifyMsg.BarIcon = Resources.imgNotInfo;
                    break;

                case MsgType.Warning:
                    // Warning and Custom share the palette yellow with black text, while Error
                    // pairs the palette red with white text.
                    notifyMsg.BarBackColor = TORRARELColorPalette.YELLOW;
                    notifyMsg.BarForeColor = Color.Black;
                    notifyMsg.BarIcon = Resources.imgNotWarning;
                    break;

                case MsgType.Error:
                    notifyMsg.BarBackColor = TORRARELColorPalette.RED;
                    notifyMsg.BarForeColor = Color.White;
                    notifyMsg.BarIcon = Resources.imgNotError;
                    break;

                case MsgType.Custom:
                    notifyMsg.BarBackColor = TORRARELColorPalette.YELLOW;
                    notifyMsg.BarForeColor = Color.Black;
                    // Set to whatever the caller supplied; for Custom without an icon argument,
                    // the bar icon is null.
                    notifyMsg.BarIcon = msgIcon;
                    break;
            }

            // These fields are copied for every type, Unknown included, so an unhandled type still
            // keeps its count and flags.
            notifyMsg.Message = msg;
            notifyMsg.MessageParams = msgParams;
            notifyMsg.ShownInBar = showInBar;
            notifyMsg.ShowInTray = showInTray;

            notifyMsg.MessageType = msgType;
            notifyMsg.NotificationType = notifyType;
            notifyMsg.NotificationCount = notifyCount;

            return notifyMsg;
        }
    }
}
