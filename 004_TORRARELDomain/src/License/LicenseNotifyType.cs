/*
 * License notification kinds; None is 0, then Expired and Remaining.
 */
namespace TORRAREL.Domain.License
{
    public enum LicenseNotifyType
    {
        None = 0,
        Expired = 1,
        Remaining = 2
    }
}
