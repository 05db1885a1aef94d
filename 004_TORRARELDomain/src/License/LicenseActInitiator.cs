/*
 * Who started a license action; None is -1, not the default.
 */
namespace TORRAREL.Domain.License
{
    public enum LicenseActInitiator
    {
        None = -1,
        System = 0,
        User = 1
    }
}
