/*
 * License states; Unknown is 0, the rest count up in declared order.
 */
namespace TORRAREL.Domain.License
{
    public enum LicenseState
    {
        Unknown = 0,
        NotFound,
        Activated,
        Expired,
        Suspended,
        InvalidProduct,
        CapacityFull,
        MissingOrCorruptedCUID
    }
}
