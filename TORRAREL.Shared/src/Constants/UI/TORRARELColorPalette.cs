using System.Drawing;

namespace TORRAREL.Shared.Constants.UI
{
    public static class TORRARELColorPalette
    {
        public readonly static Color YELLOW = Color.FromArgb(252, 210, 9);
        public readonly static Color RED = Color.FromArgb(217, 10, 59);
    }
}
