using System.Drawing;

namespace TORRAREL.Shared.Constants.UI
{
    public static class Dialog
    {
        public readonly static Color DEFAULT_INFO_COLOR = Color.FromArgb(255, 255, 255);
        public readonly static Color DEFAULT_ERROR_COLOR = Color.FromArgb(255, 255, 255);
    }
}
