using System.Drawing;
using System.IO;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Rebrands;
using Xunit;

namespace TORRAREL.Tests.Domain
{
    public class BrandTests
    {
        [Fact]
        public void PartnersBrandLoadsWithNameColoursAndPaths()
        {
            var brand = Isolated.Run(Isolated.NewDir(), LoadBrand, 187);

            Assert.Equal(new object[] { "PRIBETIX", "PRIBETIX Anti-Malware", "FFFFFF", "1E2126", Path.Combine("PRIBETIX", "reports"), 16 }, brand);
        }

        [Fact]
        public void UnknownPartnerFallsBackToTheDefaultBrand()
        {
            var brand = Isolated.Run(Isolated.NewDir(), LoadBrand, 999);

            Assert.Equal("TORRAREL", brand[0]);
        }

        private static void LoadBrand()
        {
            Isolated.SeedSdk((int)Isolated.In[0], "C-1");
            var light = Hex(RebrandManager.Design.FormColor);
            Registry.App.Settings.Theme = true;
            var dark = Hex(RebrandManager.Design.FormColor);
            var reports = RebrandManager.Paths.ReportFilesDir;

            Isolated.Out(RebrandManager.BrandInfo.BrandName, RebrandManager.BrandInfo.FullProductName, light, dark,
                Path.Combine(Path.GetFileName(Path.GetDirectoryName(reports)), Path.GetFileName(reports)), RebrandManager.Design.Icon.Width);
        }

        private static string Hex(Color color) => color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
    }
}
