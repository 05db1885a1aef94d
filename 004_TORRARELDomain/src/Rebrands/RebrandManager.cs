using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using Newtonsoft.Json;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Models;
using TORRAREL.Shared.Extensions;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Rebrands
{
    /// <summary>
    /// Reads back the program information of the brand associated 
    /// with the program running. Something like Singleton pattern 
    /// for resource retrieving.(callback function for the resource)
    /// </summary>
    public static class RebrandManager
    {
        #region fields

        private static readonly AssociateInfo partnerInfo;

        private static readonly ResourceManager resourceManager;
        #endregion

        #region methods

        /// <summary>
        /// The fallback runs only when the "brand" resource is missing or null; if 186 also lacks
        /// it, the deserialize below fails and the type initializer throws on first use.
        /// </summary>
        static RebrandManager()
        {
            resourceManager = CreateResourceManagerByPartnerId(Registry.SDK.PartnerId);

            if (!resourceManager.TryGetObject("brand", out var resourceObj) || resourceObj == null)
                resourceManager = CreateResourceManagerByPartnerId(186);

            // The "brand" resource holds UTF-8 JSON bytes that map to AssociateInfo.
            partnerInfo = JsonConvert.DeserializeObject<AssociateInfo>(Encoding.UTF8.GetString((byte[]) resourceManager.GetObject("brand")));
        }

        private static ResourceManager CreateResourceManagerByPartnerId(int partnerId)
        {
            // The base name must match the embedded resource's namespace path, for example partner
            // 187 gives "TORRAREL.Domain.Rebrands.Partner187.Resource".
            return new ResourceManager(string.Format(CultureInfo.InvariantCulture, "TORRAREL.Domain.Rebrands.Partner{0}.Resource", partnerId), Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Only a missing resource set is caught and reported as false; other exceptions still
        /// throw.
        /// </summary>
        private static bool TryGetObject(this ResourceManager resourceManager, string name, out object resourceObj)
        {
            resourceObj = null;

            try
            {
                resourceObj = resourceManager.GetObject(name);
                return true;
            }
            catch (MissingManifestResourceException ex)
            {
                Logger.Warn(ex, "An error occurred while trying to resource object.");
                return false;
            }
        }

        #endregion

        
        /// <summary>
        /// Gets the partner ID
        /// </summary>       
        public static class Global
        {
            public static int PartnerId => partnerInfo.PartnerId;

        }

        /// <summary>
        /// Gets the Path informations that belongs to the brand
        /// </summary>
        public static class Paths
        {
            /// <summary>
            /// Every path below is rooted at the brand's DefaultDirName, so changing that brand
            /// value moves logs, reports and other files.
            /// </summary>
            public static string LocalAppDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BrandInfo.DefaultDirName);

            public static string LogFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BrandInfo.DefaultDirName, "app.log");

            /// <summary>
            /// Relative to the entry assembly's folder, not the brand's data folder.
            /// </summary>
            public static string LanguageFilesDir => Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Languages");
            public static string ReportFilesDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BrandInfo.DefaultDirName, "reports");
            public static string MissingTranslationsFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BrandInfo.DefaultDirName, "mts.txt");
        }

        /// <summary>
        /// Gets the brand information that belongs to the brand
        /// </summary>
        public static class BrandInfo
        {
            /// <summary>
            /// Gets the brand name
            /// </summary>
            public static string BrandName => partnerInfo.BrandInfo.BrandName;

            /// <summary>
            /// Gets the company name
            /// </summary>
            public static string CompanyName => partnerInfo.BrandInfo.CompanyName;

            /// <summary>
            /// Gets the product name
            /// </summary>
            public static string ProductName => partnerInfo.BrandInfo.ProductName;

            /// <summary>
            /// Gets the full product name
            /// </summary>
            public static string FullProductName => partnerInfo.BrandInfo.FullProductName;

            /// <summary>
            /// Gets the the website url
            /// </summary>
            public static string WebsiteUrl => partnerInfo.BrandInfo.WebsiteUrl;

            /// <summary>
            /// Gets the product url
            /// </summary>
            public static string ProductUrl => partnerInfo.BrandInfo.ProductUrl;

            /// <summary>
            /// Gets the buy now url
            /// </summary>
            public static string BuyNowUrl => partnerInfo.BrandInfo.BuyNowUrl;

            /// <summary>
            /// Gets the activation guide url
            /// </summary>
            public static string ActivationGuideUrl => partnerInfo.BrandInfo.ActivationGuideUrl;

            /// <summary>
            /// Gets the thank you page url
            /// </summary>
            public static string ThankYouPageUrl => partnerInfo.BrandInfo.ThankYouPageUrl;

            /// <summary>
            /// Gets the uninstall url
            /// </summary>
            public static string UninstallUrl => partnerInfo.BrandInfo.UninstallUrl;

            /// <summary>
            /// Gets the support page url
            /// </summary>
            public static string SupportPageUrl => partnerInfo.BrandInfo.SupportPageUrl;

            /// <summary>
            /// Gets whats new url
            /// </summary>
            public static string WhatsNewUrl => partnerInfo.BrandInfo.WhatsNewUrl;

            /// <summary>
            /// Gets the agreement
            /// </summary>
            public static string EULA => partnerInfo.BrandInfo.EULA;

            /// <summary>
            /// Gets the default name of the folder of the product
            /// </summary>
            public static string DefaultDirName => partnerInfo.BrandInfo.DefaultDirName;

            /// <summary>
            /// Gets the has cert
            /// </summary>
            public static bool HasCert => partnerInfo.BrandInfo.HasCert;

            /// <summary>
            /// Gets the about description
            /// </summary>
            public static string AboutDescription => partnerInfo.BrandInfo.AboutDescription;

            /// <summary>
            /// Gets the support phone number
            /// </summary>
            public static string SupportPhoneNumber => partnerInfo.BrandInfo.SupportPhoneNumber;
        }
        /// <summary>
        /// Images and colours switch on the Theme setting, with true choosing the dark mode ("_DM")
        /// variants.
        /// </summary>
        public static class Design
        {
            /// <summary>
            /// Gets the icon image
            /// </summary>
            public static Icon Icon => (Icon)resourceManager.GetObject("imgIcon");

            public static bool HasBackgroundImage => partnerInfo.Design.FormBackgroundImg;

            /// <summary>
            /// Gets the brand-badge image
            /// </summary>
            public static Bitmap BrandBadgeImage => (Bitmap)resourceManager.GetObject(Registry.App.Settings.Theme ? "imgBrandBadge_DM" : "imgBrandBadge");

            /// <summary>
            /// Gets the computer image
            /// </summary>
            public static Bitmap PCImage => (Bitmap)resourceManager.GetObject("imgPC");

            /// <summary>
            /// return shield image (safe) for the app color scheme
            /// </summary>
            public static Bitmap ShieldSafeImage => (Bitmap)resourceManager.GetObject("imgShieldSafe");

            /// <summary>
            /// return shield image (warn) for the app color scheme
            /// </summary>
            public static Bitmap ShieldWarnImage => (Bitmap)resourceManager.GetObject("imgShieldWarn");

            /// <summary>
            /// return shield image (error) for the app color scheme
            /// </summary>
            public static Bitmap ShieldDangerImage => (Bitmap)resourceManager.GetObject("imgShieldDanger");

            /// <summary>
            /// return pc image for infected for the app color scheme
            /// </summary>
            public static Bitmap PCInfectedImage => (Bitmap)resourceManager.GetObject("imgPCInfected");

            /// <summary>
            /// Gets the about image
            /// </summary>
            public static Bitmap AboutImage => (Bitmap)resourceManager.GetObject(Registry.App.Settings.Theme ? "imgAbout_DM" : "imgAbout");

            /// <summary>
            /// Gets the dark mode default
            /// </summary>
            public static bool DarkModeDefault => partnerInfo.Design.DarkModeDefault;

            /// <summary>
            /// Gets the background image
            /// </summary>
            public static Bitmap BackgroundImage => (Bitmap)resourceManager.GetObject("imgBackground");

            /// <summary>
            /// Gets the form color
            /// </summary>
            public static Color FormColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.FormColor : partnerInfo.Design.LightMode.FormColor);

            /// <summary>
            /// Gets the tab back color
            /// </summary>
            public static Color TabBackColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.TabBackColor : partnerInfo.Design.LightMode.TabBackColor);

            /// <summary>
            /// Gets the border color
            /// </summary>
            public static Color BorderColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.BorderColor : partnerInfo.Design.LightMode.BorderColor);

            /// <summary>
            /// Gets the light border color
            /// </summary>
            public static Color LightBorderColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.LightBorderColor : partnerInfo.Design.LightMode.LightBorderColor);

            /// <summary>
            /// Gets the default button color
            /// </summary>
            public static Color DefaultButtonColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.DefaultButtonColor : partnerInfo.Design.LightMode.DefaultButtonColor);

            /// <summary>
            /// Gets the dark button color
            /// </summary>
            public static Color DarkButtonColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.DarkButtonColor : partnerInfo.Design.LightMode.DarkButtonColor);

            /// <summary>
            /// Gets the light button color
            /// </summary>
            public static Color LightButtonColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.LightButtonColor : partnerInfo.Design.LightMode.LightButtonColor);

            /// <summary>
            /// Gets the text color
            /// </summary>
            public static Color TextColor => ColorTranslator.FromHtml(Registry.App.Settings.Theme ? partnerInfo.Design.DarkMode.TextColor : partnerInfo.Design.LightMode.TextColor);

            /// <summary>
            /// Gets the muted text color
            /// </summary>
            public static Color MutedTextColor => Color.FromArgb(128, 134, 145);
        }

        /// <summary>
        /// Gets the file contents that required by the partner.
        /// if the resource not exists, then returns null.
        /// </summary>
        public static class File
        {
            /// <summary>
            /// content of license expired html
            /// </summary>
            public static string LicenseExpiredHTML
            {
                // A missing resource yields null; a non-string resource throws on the cast.
                get
                {
                    var resource = resourceManager.GetObject("licenseExpired");

                    if (resource is null)
                        return null;
                    
                    return (string)resource;
                }
            }

            /// <summary>
            /// content of license remaining html
            /// </summary>
            public static string LicenseRemainingHTML
            {
                get
                {
                    var resource = resourceManager.GetObject("licenseRemaining");

                    if (resource is null)
                        return null;

                    return (string)resource;
                }
            }
        }
    }
}
