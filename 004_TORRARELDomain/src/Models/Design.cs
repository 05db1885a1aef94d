/*
 * Holds a dark-mode default flag, a background-image flag and both ColorPalette sets.
 */
namespace TORRAREL.Domain.Models
{
    public   class Design
    {
        public bool DarkModeDefault { get; set; }
        public bool FormBackgroundImg { get; set; }
        public ColorPalette LightMode { get; set; }
        public ColorPalette DarkMode { get; set; }
    }
}
