using TORRAREL.Domain.Rebrands;
using Xunit;

namespace TORRAREL.Tests.Domain
{
    public class BrandTests
    {
        [Fact]
        public void UnknownPartnerFallsBackToTheDefaultBrand()
        {
            var brand = Isolated.Run(Isolated.NewDir(), LoadBrand, 999);

            Assert.Equal("TORRAREL", brand[0]);
        }

        private static void LoadBrand()
        {
            Isolated.SeedSdk((int)Isolated.In[0], "C-1");
            Isolated.Out(RebrandManager.BrandInfo.BrandName);
        }
    }
}
