/*
 * Shared colors and layout sizes for the UI, grouped into static nested classes by screen area.
 * Most values are fixed, but the selected scan item color depends on the theme setting.
 */
using Domain.Configuration;
using System.Drawing;

namespace UI.Common
{
	public class UIConstants
	{
		public static class TORRARELColorPalette
		{
			public readonly static Color BLUE = Color.FromArgb(2, 91, 125);
			public readonly static Color GREEN = Color.FromArgb(18, 168, 86);
			public readonly static Color YELLOW = Color.FromArgb(252, 210, 9);
			public readonly static Color ORANGE = Color.FromArgb(222, 145, 24);
			public readonly static Color RED = Color.FromArgb(217, 10, 59);
			public readonly static Color WHITE = Color.FromArgb(255, 255, 255);
			public readonly static Color BLACK = Color.FromArgb(0, 0, 0);
			public readonly static Color LIGHTGRAY = Color.FromArgb(245, 245, 245);
			public readonly static Color GRAY = Color.FromArgb(112, 112, 112);
		}

		public static class ScanPanel 
		{
			/// <summary>
			/// Evaluated once, when ScanPanel is first used, so a later theme change does not
			/// update it; Theme true gives the dark shade (22, 65, 89) and false the light one
			/// (201, 230, 244).
			/// </summary>
			public readonly static Color SELECTED_ITEM_COLOR = AppConfig.Settings.Theme ? Color.FromArgb(22, 65, 89) : Color.FromArgb(201, 230, 244);
			public const int ITEM_HEIGHT = 50;
			public const int ITEM_SPACING = 5;
			/// <summary>
			/// 50 + 5 gives 55 pixels per list row, including the gap below it.
			/// </summary>
			public const int ITEM_TOTAL_HEIGHT = ITEM_HEIGHT + ITEM_SPACING;
			public const int PANEL_FULLSIZE = 330;
			/// <summary>
			/// Exactly one ITEM_TOTAL_HEIGHT (55) smaller than PANEL_FULLSIZE, since 330 - 55 =
			/// 275.
			/// </summary>
			public const int PANEL_LIMITEDSIZE = 275;
		}

		public static class Form 
		{
			/// <summary>
			/// Same RGB as TORRARELColorPalette.BLUE; the next two are progressively lighter blues.
			/// </summary>
			public readonly static Color HOME_BTN_DEFAULT_COLOR = Color.FromArgb(2, 91, 125);
			public readonly static Color HOME_BTN_DEFAULT_MO_COLOR = Color.FromArgb(2, 109, 150);
			public readonly static Color HOME_BTN_DEFAULT_MD_COLOR = Color.FromArgb(60, 180, 226);
			public const int DEFAULT_BTN_SPACING = 10;
			public static int GRID_ACTIONBTN_SPACING = 5;
		}

		public static class Dialog 
		{
			public readonly static Color DEFAULT_INFO_COLOR = Color.FromArgb(255, 255, 255);
			public readonly static Color DEFAULT_ERROR_COLOR = Color.FromArgb(255, 255, 255);
		}
    }
}
