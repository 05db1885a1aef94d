/*
 * Describes one notification: bar colors and icon, message text and parameters, bar and tray
 * flags, message type, notification type and a count, using System.Drawing Color and Bitmap.
 */
using System.Drawing;
using TORRAREL.Domain.Notification;

namespace TORRAREL.Domain.Models
{
    public class NotifyMsg
    {
        public Color BarBackColor { get; set; }
        public Color BarForeColor { get; set; }
        public Bitmap BarIcon { get; set; }
        public string Message { get; set; }
        public string[] MessageParams { get; set; }
        public bool ShownInBar { get; set; }
        public bool ShowInTray { get; set; }
        public MsgType MessageType { get; set; }
        public NotifyType NotificationType { get; set; }
        public int NotificationCount { get; set; }
    }
}
