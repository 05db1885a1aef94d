/*
 * Checks the license against the cloud in a loop and switches between a normal schedule and a
 * purchase-watch schedule. Each pass calls CheckLicense with the current purchase type and then
 * waits through PuchaseChecker. A true result puts the task into purchase mode, and later passes
 * leave that mode once the license expiration changes or a recorded event is five hours old. All
 * state is static, so every instance shares one handler and one purchase state, and each
 * constructor replaces the handler.
 */
using System;
using LicenseHandler = TORRAREL.Domain.License.LicenseHandler;
using LicenseCheckResultArgs = TORRAREL.Domain.License.LicenseCheckResultArgs;
using PurchaseType = TORRAREL.Domain.License.PurchaseType;
using LicenseActInitiator = TORRAREL.Domain.License.LicenseActInitiator;
using Config = TORRAREL.Domain.Config.Registry.App;
using ProcessLogger = TORRAREL.Shared.Logging.Logger;
using TORRAREL.UI.Services;

namespace TORRAREL.UI.Tasks
{
    public class LicenseCheckTask
    {
        private static LicenseHandler _licenseManager;
        private static DateTime? _eventFiredDate;

        private static PurchaseType _purchaseType;
        private static long? _currentExpirationDate;
        
        /// <summary>
        /// 86400000 ms is 24 hours, the fallback when LicenseCheckInterval is unset.
        /// </summary>
        private const int DefaultInterval = 86400000;
        private const double PurchaseWaitIntervalInHour = 5;

        public LicenseCheckTask(EventHandler<LicenseCheckResultArgs> licenseCheckCompletedEventHandler,
            Func<bool> proxyAuthRequiredEventHandler)
        {
            _licenseManager = new LicenseHandler();
            _licenseManager.LicenseCheckCompleted += licenseCheckCompletedEventHandler;
            _licenseManager.OnProxyAuthenticationRequired += proxyAuthRequiredEventHandler;
        }

        public void Run()
        {
            var interval = GetInterval();

            while (true)
            {
                try
                {
                    var licenseKey = Config.License.Key;
                    // This snapshot is taken before the check so that IsPurchaseCompleted can tell
                    // whether the expiration has changed since.
                    _currentExpirationDate = Config.License.ExpirationDateTicks;

                    _licenseManager.CheckLicense(licenseKey, _purchaseType, LicenseActInitiator.None);
                }
                catch (Exception ex)
                {
                    ProcessLogger.Error(ex, "An error occurred while checking license from cloud.");
                }

                var isTimeOut = PuchaseChecker.WaitOrTimeOut(interval);

                if (isTimeOut)
                {
                    if (Config.License.LicenseCheckIntervalOnBuy.HasValue)
                    {
                        interval = Config.License.LicenseCheckIntervalOnBuy.Value;
                    }

                    _eventFiredDate = DateTime.Now;
                    _purchaseType = Config.License.IsTrial ? PurchaseType.Buy : PurchaseType.Renew;

                    continue;
                }

                // The task stays in its current mode while the expiration is unchanged and no
                // purchase event is recorded or the event is under 5 h old. For example, an event
                // at 10:00 keeps the buy interval at 13:00 (3 h) but resets it at 15:30 (5.5 h).
                if ((!_eventFiredDate.HasValue || CalculatePurchaseDifference(_eventFiredDate.Value) < PurchaseWaitIntervalInHour) && !IsPurchaseCompleted())
                {
                    continue;
                }

                interval = GetInterval();
                _purchaseType = PurchaseType.None;
            }
        }

        private int GetInterval()
        {
            var interval = DefaultInterval;

            if (Config.License.LicenseCheckInterval.HasValue)
            {
                interval = Config.License.LicenseCheckInterval.Value;
            }

            return interval;
        }

        private double CalculatePurchaseDifference(DateTime eventFiredOn)
        {
            var difference = DateTime.Now - eventFiredOn;
            var hours = difference.TotalHours;

            return hours;
        }

        private bool IsPurchaseCompleted()
        {
            // Both values being null also counts as unchanged.
            if (_currentExpirationDate == Config.License.ExpirationDateTicks)
            {
                return false;
            }

            ProcessLogger.Info("License purchase event completed");
            return true;
        }
    }
}
