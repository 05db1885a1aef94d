using System;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Utils;
using TORRAREL.Shared.Exceptions;
using Xunit;

namespace TORRAREL.Tests.Domain
{
    public class RegistryTests
    {
        [Fact]
        public void SettingsSavedByOneStartAreReadByTheNext()
        {
            var store = Isolated.NewDir();

            Isolated.Run(store, Write);
            var read = Isolated.Run(store, Read);

            Assert.Equal(new object[] { "de-DE", true, 60, 638000000000000000L, "1,3,7", "user@example.test", null }, read);
        }

        private static void Write()
        {
            Registry.App.Settings.ActiveLanguage = "de-DE";
            Registry.App.Settings.Theme = true;
            Registry.App.Cloud.ConfigPullInterval = 60;
            Registry.App.License.ExpirationDateTicks = 638000000000000000L;
            Registry.App.License.LicenseRemainingIntervals = new[] { 1, 3, 7 };
            Registry.App.User.Email = "user@example.test";
            Registry.Save();
            // Set after Save and never saved: the next start must not see it.
            Registry.App.Proxy.UserName = "unsaved";
        }

        private static void Read()
        {
            Isolated.Out(Registry.App.Settings.ActiveLanguage, Registry.App.Settings.Theme, Registry.App.Cloud.ConfigPullInterval,
                Registry.App.License.ExpirationDateTicks, string.Join(",", Registry.App.License.LicenseRemainingIntervals),
                Registry.App.User.Email, Registry.App.Proxy.UserName);
        }

        [Fact]
        public void CloudUrlsNeedTheEnginesCUID()
        {
            var result = Isolated.Run(Isolated.NewDir(), WithoutCUID);

            Assert.Equal(new object[] { typeof(MissingCUIDException).FullName, "http://127.0.0.1/config?cuid=C-1&partnerId=186&productId=7" }, result);
        }

        private static void WithoutCUID()
        {
            Isolated.SeedSdk(186, null);
            string error = null;
            try { URLBuilder.BuildCloudURL("http://127.0.0.1/config", null); }
            catch (Exception ex) { error = ex.GetType().FullName; }

            Isolated.SeedSdk(186, "C-1");
            Isolated.Out(error, URLBuilder.BuildCloudURL("http://127.0.0.1/config", null));
        }
    }
}
