/*
 * Fills in branded defaults on web dialog options and then opens the dialog. A title that is blank
 * or whitespace and an empty data folder are replaced, and the theme setting is always applied.
 */
using System.IO;
using System.Threading.Tasks;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Rebrands;
using DALMEVIA.WebContent;

namespace TORRAREL.UI.Services
{
    internal static class WebContentService
    {
        public static Task<WebContentResult> ShowAsync(WebContentOptions options)
        {
            if (string.IsNullOrWhiteSpace(options.Title))
            {
                options.Title = RebrandManager.BrandInfo.FullProductName;
            }

            // Unlike the title check, this test does not catch whitespace-only paths, so one of
            // those is passed on unchanged.
            if (string.IsNullOrEmpty(options.UserDataFolder))
            {
                options.UserDataFolder = Path.Combine(RebrandManager.Paths.LocalAppDataPath, "WebView2");

            }

            //Theme
            options.DarkMode = Registry.App.Settings.Theme;

            //Caption Color
            if (options.CaptionColor == null)
            {
                options.CaptionColor = RebrandManager.Design.FormColor;
            }

            // DarkMode has already been overwritten from the saved theme setting, whatever the
            // caller set.
            return WebContentDialog.ShowAsync(options);
        }
    }
}
