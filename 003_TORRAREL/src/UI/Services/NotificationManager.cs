/*
 * Turns a NotifyType into a NotifyMsg. Handle picks the text, format parameters, message category,
 * an optional icon, and whether the notice appears in the bar, the tray or both. BuildNotification
 * maps the category to bar colors and an icon and copies everything onto a new NotifyMsg. Neither
 * method keeps state; they only read AppConfig, RebrandManager and resources.
 */
using System.Drawing;
using System.Collections.Generic;

using Domain.Models;
using Domain.Rebrands;
using Domain.Notification;
using Domain.Configuration;

using UI.Common.UIConstants;

namespace UI.Services
{
    /// <summary>
    /// Builds the notification messages shown in the bar and in the tray.
    /// </summary>
    public static class NotificationManager
    {
        /// <summary>
        /// notificationCount is copied onto the result unchanged; Handle itself does not use it.
        /// </summary>
        public static NotifyMsg Handle(NotifyType notification, int notificationCount)
        {
            // These defaults apply to CuttingEdge and to any type not matched below: empty text,
            // Loading category, bar only, and no parameters or icon. BuildNotification then sets
            // no colors or icon for such a notice.
            string notifyMsg = string.Empty;
            MsgType notifyMsgType = MsgType.Loading;
            List<string> msgParams = new List<string>();
            Bitmap msgIcon = null;

            bool showInBar = true;
            bool showInTray = false;

            switch (notification)
            {
                case NotifyType.CuttingEdge:
                    break;
                // Connection and proxy warnings appear only in the bar, because showInTray stays
                // false.
                case NotifyType.NoInternetConnection:
                    notifyMsg = "No Internet Connection";
                    notifyMsgType = MsgType.Warning;
                    break;
                case NotifyType.ProxyAuthNeeded:
                    notifyMsg = "Proxy Authentication Required";
                    notifyMsgType = MsgType.Warning;
                    break;
                // The loader image is used as the bar icon, since BuildNotification takes the icon
                // from Handle only for the Connecting category.
                case NotifyType.ConnectingToCloud:
                    notifyMsg = "Connecting to Scan Cloud...";
                    notifyMsgType = MsgType.Connecting;
                    msgIcon = Properties.Resources.imgNotWifiLoader;
                    break;
                // This notice carries one parameter and appears in both the bar and the tray.
                case NotifyType.NewVersionAvailable:
                    notifyMsg = "There is a new version available!";
                    msgParams.Add("AntiMalware");
                    notifyMsgType = MsgType.Info;
                    showInTray = true;
                    break;
                case NotifyType.UpdateFailed:
                    notifyMsg = "Update Failed";
                    notifyMsgType = MsgType.Error;
                    break;
                // The text is left unformatted, and the placeholder and its single parameter, the
                // latest version from AppConfig, are kept separate on the result. With "2.1.0", a
                // formatter would produce "You have successfully updated to version 2.1.0".
                case NotifyType.SuccessfullyUpdated:
                    notifyMsg = "You have successfully updated to version {0}";
                    msgParams.Add(AppConfig.Update.LatestVersion);
                    notifyMsgType = MsgType.Info;
                    break;
                // The product name is built into the text here rather than passed through
                // MessageParams. This case and the real-time cases set showInBar to false, so they
                // appear only in the tray.
                case NotifyType.InstanceAlreadyRunning:
                    notifyMsg = $"{RebrandManager.BrandInfo.FullProductName} is still running...";
                    notifyMsgType = MsgType.Info;
                    showInBar = false;
                    showInTray = true;
                    break;
                // The license and trial-expiry warnings appear in both the bar and the tray.
                case NotifyType.WarnAboutLicense:
                    notifyMsg = "Your license will expire soon. Click here to extend your license.";
                    notifyMsgType = MsgType.Warning;
                    showInTray = true;
                    break;
                case NotifyType.LicenseExpiration:
                    notifyMsg = "Your license has expired. Click here to purchase a license.";
                    notifyMsgType = MsgType.Error;
                    showInTray = true;
                    break;
                case NotifyType.RTProtectionDisabled:
                    notifyMsg = "Real Time Protection is disabled";
                    notifyMsgType = MsgType.Warning;
                    showInBar = false;
                    showInTray = true;
                    break;
                case NotifyType.StopRunningInRTMode:
                    notifyMsg = "Potentially harmful software detected";
                    notifyMsgType = MsgType.Warning;
                    showInBar = false;
                    showInTray = true;
                    break;
                case NotifyType.CompletedInRealtime:
                    notifyMsg = "Scan completed";
                    notifyMsgType = MsgType.Info;
                    showInBar = false;
                    showInTray = true;
                    break;
                case NotifyType.RTProtectionEnabled:
                    notifyMsg = "Protection started";
                    notifyMsgType = MsgType.Info;
                    showInBar = false;
                    showInTray = true;
                    break;
                case NotifyType.WarnAboutTrialExpiration:
                    notifyMsg = "Your trial period has expired. Click here to purchase a license.";
                    notifyMsgType = MsgType.Error;
                    showInTray = true;
                    break;
                case NotifyType.WarnAboutTrialVersion:
                    notifyMsg = "Your trial period will expire soon. Click here to purchase a license.";
                    notifyMsgType = MsgType.Warning;
                    showInTray = true;
                    break;
                // Like ConnectingToCloud, this uses the Connecting category with the loader icon.
                case NotifyType.FeedbackSending:
                    notifyMsg = "Please wait while your feedback is being sent...";
                    notifyMsgType = MsgType.Connecting;
                    msgIcon = Properties.Resources.imgNotWifiLoader;
                    break;
                case NotifyType.FeedbackSent:
                    notifyMsg = "Thank you for your feedback";
                    notifyMsgType = MsgType.Success;
                    break;
                // Unlike the other license and trial notices, this one stays bar-only.
                case NotifyType.TrialVersion:
                    notifyMsg = "You are using trial version. Click here to purchase a license.";
                    notifyMsgType = MsgType.Info;
                    break;
            }

            // The list becomes an array that is empty when no parameter was added, so
            // MessageParams is never null for notices built through Handle.
            return BuildNotification(notifyMsg, notifyMsgType, notification, notificationCount, showInBar, showInTray, msgParams.ToArray(), msgIcon);
        }

        /// <summary>
        /// The null defaults for msgParams and msgIcon matter only for direct calls, because Handle
        /// always passes both.
        /// </summary>
        private static NotifyMsg BuildNotification(string msg, MsgType msgType, NotifyType notifyType, int notifyCount, bool showInBar, bool showInTray, string[] msgParams = null, Bitmap msgIcon = null)
        {
            NotifyMsg notification = new NotifyMsg();

            // Only the category decides the colors and icon; Loading sets neither, so the defaults
            // of a new NotifyMsg remain.
            switch (msgType)
            {
                case MsgType.Loading:
                    break;
                case MsgType.Success:
                    notification.BarBackColor = TORRARELColorPalette.GREEN;
                    notification.BarForeColor = Color.White;
                    notification.BarIcon = Properties.Resources.imgNotSuccess;
                    break;
                case MsgType.Info:
                    // Info uses a blue defined inline rather than a palette constant.
                    notification.BarBackColor = Color.FromArgb(32, 145, 235);
                    notification.BarForeColor = Color.White;
                    notification.BarIcon = Properties.Resources.imgNotInfo;
                    break;
                case MsgType.Warning:
                    notification.BarBackColor = TORRARELColorPalette.YELLOW;
                    notification.BarForeColor = Color.Black;
                    notification.BarIcon = Properties.Resources.imgNotWarning;
                    break;
                case MsgType.Error:
                    notification.BarBackColor = TORRARELColorPalette.RED;
                    notification.BarForeColor = Color.White;
                    notification.BarIcon = Properties.Resources.imgNotError;
                    break;
                // Connecting shares Warning's yellow and black but takes its icon from the caller,
                // so the icon is null unless Handle set one.
                case MsgType.Connecting:
                    notification.BarBackColor = TORRARELColorPalette.YELLOW;
                    notification.BarForeColor = Color.Black;
                    notification.BarIcon = msgIcon;
                    break;
            }

            // These fields are copied for every category.
            notification.Message = msg;
            notification.MessageParams = msgParams;
            notification.ShownInBar = showInBar;
            notification.ShowInTray = showInTray;
            notification.MessageType = msgType;
            notification.NotificationType = notifyType;
            notification.NotificationCount = notifyCount;

            return notification;
        }
    }
}
