/*
 * Property bag of brand strings (names, URLs, support phone, EULA, default directory name, about
 * text) and one HasCert flag; it has no logic or defaults, so unset strings stay null and HasCert
 * stays false.
 */
namespace TORRAREL.Domain.Models
{
    public class BrandInfo
    {
        public string BrandName { get; set; }
        public string CompanyName { get; set; }
        public string ProductName { get; set; }
        public string FullProductName { get; set; }
        public string WebsiteUrl { get; set; }
        public string ProductUrl { get; set; }
        public string BuyNowUrl { get; set; }
        public string ActivationGuideUrl { get; set; }
        public string ThankYouPageUrl { get; set; }
        public string UninstallUrl { get; set; }
        public string SupportPageUrl { get; set; }
        public string SupportPhoneNumber { get; set; }
        public string WhatsNewUrl { get; set; }
        public string EULA { get; set; }
        public bool HasCert { get; set; }
        public string DefaultDirName { get; set; }
        public string AboutDescription { get; set; }
    }
}
