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
    /// <summary>
    /// Maps a notification type to text, severity and where it shows. Severity then picks the bar
    /// colors and icon.
    /// </summary>
    public static class NotificationManager
    {
        /// <summary>
        /// Defaults: shown in the bar, not in the tray, no icon, no parameters. Types without a
        /// case, including UPTODATE, return an empty message with MsgType.NONE.
        /// </summary>
        public static NotifyMsg Handle(NotifyType notification, int notificationCount)
        {
            var showInBar = true;
            var showInTray = false;

            string notifyMsg = string.Empty;
            var notifyMsgType = MsgType.NONE;

            var msgParamsList = new List<string>();
            Bitmap msgIcon = null;


            // Cases that set showInBar false appear only in the tray. Cases that set only
            // showInTray true appear in both places.
            switch (notification)
            {
                case NotifyType.UPTODATE:
                    break;

                case NotifyType.NO_INTERNET_CONNECTION:
                    notifyMsg = "No Internet Connection";
                    notifyMsgType = MsgType.WARNING;
                    break;

                case NotifyType.PROXY_AUTH_REQUIRED:
                    notifyMsg = "Proxy Authentication Required";
                    notifyMsgType = MsgType.WARNING;
                    break;

                case NotifyType.CHECKING_FOR_CLOUD:
                    notifyMsg = "Connecting to Scan Cloud...";
                    notifyMsgType = MsgType.CHECKING;
                    // CHECKING messages carry their own loader icon, because BuildNotification has
                    // no default icon for that type.
                    msgIcon = Resources.imgNotWifiLoader;
                    break;

                case NotifyType.NEW_VERSION_AVAILABLE:
                    notifyMsg = "There is a new version available!";
                    // The parameter is passed along with the message, but the text has no
                    // placeholder to fill.
                    msgParamsList.Add("AntiMalware");
                    notifyMsgType = MsgType.INFORMATION;
                    showInTray = true;
                    break;

                case NotifyType.UPDATE_FAILED:
                    notifyMsg = "Update Failed";
                    notifyMsgType = MsgType.ERROR;
                    break;

                case NotifyType.UPDATE_COMPLETED:
                    // {0} is filled from MessageParams with the latest version from the registry,
                    // for example "You have successfully updated to version 2.1".
                    notifyMsg = "You have successfully updated to version {0}";
                    msgParamsList.Add(Registry.App.Update.LatestVersion);
                    notifyMsgType = MsgType.INFORMATION;
                    break;

                case NotifyType.APP_STILL_RUNNING:
                    notifyMsg = RebrandManager.BrandInfo.FullProductName + " is still running...";
                    notifyMsgType = MsgType.INFORMATION;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.LICENSE_WILL_EXPIRED:
                    notifyMsg = "Your license will expire soon. Click here to extend your license.";
                    notifyMsgType = MsgType.WARNING;
                    showInTray = true;
                    break;

                case NotifyType.LICENSE_EXPIRED:
                    notifyMsg = "Your license has expired. Click here to purchase a license.";
                    notifyMsgType = MsgType.ERROR;
                    showInTray = true;
                    break;

                case NotifyType.REAL_TIME_DISABLED:
                    notifyMsg = "Real Time Protection is disabled";
                    notifyMsgType = MsgType.WARNING;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.FOUND_DETECTION:
                    notifyMsg = "Potentially harmful software detected";
                    notifyMsgType = MsgType.WARNING;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.SCAN_COMPLETED:
                    notifyMsg = "Scan completed";
                    notifyMsgType = MsgType.INFORMATION;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.PROTECTION_STARTED:
                    notifyMsg = "Protection started";
                    notifyMsgType = MsgType.INFORMATION;
                    showInBar = false;
                    showInTray = true;
                    break;

                case NotifyType.TRIAL_LICENSE_EXPIRED:
                    notifyMsg = "Your trial period has expired. Click here to purchase a license.";
                    notifyMsgType = MsgType.ERROR;
                    showInTray = true;
                    break;

                case NotifyType.TRIAL_LICENSE_ABOUT_EXPIRED:
                    notifyMsg = "Your trial period will expire soon. Click here to purchase a license.";
                    notifyMsgType = MsgType.WARNING;
                    showInTray = true;
                    break;

                case NotifyType.PROGRESSING_FEEDBACK:
                    notifyMsg = "Please wait while your feedback is being sent...";
                    notifyMsgType = MsgType.CHECKING;
                    msgIcon = Resources.imgNotWifiLoader;
                    break;

                case NotifyType.FEEDBACK_SENT:
                    notifyMsg = "Thank you for your feedback";
                    notifyMsgType = MsgType.SUCCESS;
                    break;
                case NotifyType.TRIAL_LICENSE_USED:
                    notifyMsg = "You are using trial version. Click here to purchase a license.";
                    notifyMsgType = MsgType.INFORMATION;
                    break;

            }

            return BuildNotification(notifyMsg, notifyMsgType, notification, notificationCount, showInBar, showInTray, msgParamsList.ToArray(), msgIcon);
        }

        /// <summary>
        /// MsgType.NONE matches no case, so colors and icon stay at their defaults. The msgIcon
        /// argument is used only for CHECKING.
        /// </summary>
        private static NotifyMsg BuildNotification(string msg, MsgType msgType, NotifyType notifyType, int notifyCount, bool showInBar, bool showInTray, string[] msgParams = null, Bitmap msgIcon = null)
        {
            NotifyMsg notifyMsg = new NotifyMsg();

            switch (msgType)
            {
                case MsgType.SUCCESS:
                    notifyMsg.BarBackColor = System.Drawing.Color.FromArgb(18, 168, 86);
                    notifyMsg.BarForeColor = Color.White;
                    notifyMsg.BarIcon = Resources.imgNotSuccess;
                    break;

                case MsgType.INFORMATION:
                    notifyMsg.BarBackColor = Color.FromArgb(32, 145, 235);
                    notifyMsg.BarForeColor = Color.White;
                    notifyMsg.BarIcon = Resources.imgNotInfo;
                    break;

                case MsgType.WARNING:
                    notifyMsg.BarBackColor = TORRARELColorPalette.YELLOW;
                    notifyMsg.BarForeColor = Color.Black;
                    notifyMsg.BarIcon = Resources.imgNotWarning;
                    break;

                case MsgType.ERROR:
                    notifyMsg.BarBackColor = TORRARELColorPalette.RED;
                    notifyMsg.BarForeColor = Color.White;
                    notifyMsg.BarIcon = Resources.imgNotError;
                    break;

                case MsgType.CHECKING:
                    notifyMsg.BarBackColor = Color.FromArgb(252, 210, 9);
                    notifyMsg.BarForeColor = Color.Black;
                    notifyMsg.BarIcon = msgIcon;
                    break;
            }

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
