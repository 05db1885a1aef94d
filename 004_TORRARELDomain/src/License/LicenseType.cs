/*
 * License kinds; values follow declared order, so reordering changes their numbers.
 */
namespace TORRAREL.Domain.License
{
    public enum LicenseType
    {
        Unknown = 0,
        Regular,
        Subscription,
        Recurring,
        Trial,
    }
}
