using System;
using Domain.Configuration;
using Domain.License;
using UI.Services;
using Common.Logging;

namespace UI.BackgroundTasks
{
    /// <summary>
    /// The fields are static, so every instance shares the purchase state. Each new instance
    /// replaces the shared licenseManager.
    /// </summary>
    public class LicenseCheckTask
    {
        #region Background Worker

        // Constants
        private const int DEFAULT_INTERVAL = 86400000; // 24h
        /// <summary>
        /// A purchase trigger keeps the faster on-buy interval for at most 5 hours after the latest
        /// trigger.
        /// </summary>
        private const double PURCHASE_WAIT_INTERVAL_IN_HOUR = 5;

        private static LicenseHandler licenseManager;

        // Background worker caches
        private static DateTime? eventFiredDate;
        private static long? currentExpirationDate;
        private static PurchaseType purchaseType = PurchaseType.NONE;

        public LicenseCheckTask(EventHandler<LicenseCheckResultArgs> LicenseCheckCompletedEventHandler,Func<bool> ProxyAuthenticationRequiredEventHandler)
        {
            licenseManager = new LicenseHandler();
            licenseManager.LicenseCheckCompleted += LicenseCheckCompletedEventHandler;
            licenseManager.OnProxyAuthenticationRequired += ProxyAuthenticationRequiredEventHandler;
        }

        public void Run()
        {
            // Get interval from config (if not there use 24 hours by default)
            int interval = GetInterval();

            // The interval is read once before the loop and only changed when a purchase starts or
            // ends.
            while (true)
            {

                // Call Cloud webservice to check license
                try
                {
                    // Get license key
                    string licenseKey = AppConfig.License.Key;

                    // if the app is restarted in the middle of a purchase, eventFiredDate will be set null. in that case take the current
                    // expiration date from config 
                    currentExpirationDate = AppConfig.License.ExpirationDateTicks;

                    // The expiration snapshot is taken just before this call, so any change to the
                    // expiry after it counts as a completed purchase.
                    licenseManager.CheckLicense(licenseKey, purchaseType, LicenseActInitiator.SYSTEM);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "An error occurred while checking license from cloud.");
                }

                // Wait until interval (one day normally) if the trigger is not fired
                // But if fired use the interval on buy from config
                if (PuchaseChecker.WaitOrTimeOut(interval))
                {
                    //event is taken into account, set interval, eventFiredDate and purchase type to resend license info

                    if (AppConfig.License.LicenseCheckIntervalOnBuy != null)
                    {
                        interval = (int)AppConfig.License.LicenseCheckIntervalOnBuy;
                    }

                    // Each trigger restarts the 5-hour window.
                    eventFiredDate = DateTime.Now;

                    if (AppConfig.License.IsTrial)
                    {
                        // The type is sent on the next CheckLicense until the purchase window
                        // ends.
                        purchaseType = PurchaseType.TRIAL;
                    }
                    else
                    {
                        purchaseType = PurchaseType.PREMIUM;
                    }
                }
                else
                {
                    // event is not taken into account, or timeout is elapsed

                    if (eventFiredDate != null && CalculatePurchaseDifference((DateTime)eventFiredDate) >= PURCHASE_WAIT_INTERVAL_IN_HOUR)
                    {
                        //purchase timeout is elapsed
                        interval = GetInterval();

                        purchaseType = PurchaseType.NONE;

                        // eventFiredDate is never cleared. Later timeouts keep landing here and
                        // re-applying the normal interval, which skips IsPurchaseCompleted. For
                        // example, a trigger at 10:00 gives fast checks until a timeout at or
                        // after 15:00.
                        continue;
                    }

                    if (IsPurchaseCompleted())
                    {
                        interval = GetInterval();

                        purchaseType = PurchaseType.NONE;
                    }
                }
            }
        }

        private int GetInterval()
        {
            int interval = DEFAULT_INTERVAL;

            if (AppConfig.License.LicenseCheckInterval != null)
            {
                interval = (int)AppConfig.License.LicenseCheckInterval;
            }

            return interval;
        }

        private double CalculatePurchaseDifference(DateTime eventFiredDate)
        {
            // Fractional hours, so 4.5 is still inside the 5-hour window.
            return (DateTime.Now - eventFiredDate).TotalHours;
        }

        private bool IsPurchaseCompleted()
        {
            // Two nulls compare equal, so a missing expiry on both sides does not count as a
            // purchase.
            if (currentExpirationDate != AppConfig.License.ExpirationDateTicks)
            {
                Logger.Info("License purchase event completed");
                return true;
            }
            return false;
        }
    }
    #endregion
}
