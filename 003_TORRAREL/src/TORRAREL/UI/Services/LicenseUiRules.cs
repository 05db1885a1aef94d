using TORRAREL.Domain.License;
using TORRAREL.Domain.Notification;

namespace TORRAREL.UI.Services
{
    public static class LicenseUiRules
    {
        /// <summary>
        /// Recurring licences never get expiry notices. After that, expiry outranks the week
        /// warning, and non-trial valid licences with more than 7 days left get none.
        /// </summary>
        public static NotifyType GetNotificationType(LicenseState status, int remainingDays, bool isTrial, bool isRecurring)
        {
            if (isRecurring)
                return NotifyType.None;

            if (status == LicenseState.Expired)
                return isTrial ? NotifyType.TrialFinished : NotifyType.LicenseExpired;

            if (status == LicenseState.Activated)
            {
                // A value of 7 or less, including zero or negative with a state still Activated, gives
                // the week warning.
                if (remainingDays <= 7)
                    return isTrial ? NotifyType.TrialRemaining : NotifyType.LicenseRemaining;

                if (isTrial)
                    return NotifyType.TrialLicense;
            }

            return NotifyType.None;
        }
    }
}
