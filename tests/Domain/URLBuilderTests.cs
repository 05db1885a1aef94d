using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.License;
using Xunit;

namespace TORRAREL.Tests.Domain
{
    public class URLBuilderTests
    {
        [Fact]
        public void LicenceCheckUrlCarriesTheValuesItsCallerAdds()
        {
            var query = (string)Isolated.Run(Isolated.NewDir(), CheckLicense)[0];

            Assert.Equal("?cuid=C-1&partnerId=186&productId=7&activationKey=AB%20CD%261&licenseType=4&expirationDate=638000000000000000&purchaseType=1&actionBy=1", query);
        }

        /// <summary>
        /// LicenseHandler builds the URL and asks a listener on this machine, which keeps the query.
        /// </summary>
        private static void CheckLicense()
        {
            Isolated.SeedSdk(186, "C-1");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var request = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var query = context.Request.RawUrl.Substring(context.Request.RawUrl.IndexOf('?'));
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                    return query;
                });

                Registry.App.Cloud.LicenceManagerURL = "http://127.0.0.1:" + port + "/license";
                Registry.App.License.Type = (int)LicenseType.Trial;
                Registry.App.License.ExpirationDateTicks = 638000000000000000L;
                new LicenseHandler().CheckLicense("AB CD&1", PurchaseType.Buy, LicenseActInitiator.User);

                Isolated.Out(request.Wait(TimeSpan.FromSeconds(20)) ? request.Result : null);
            }
        }
    }
}
