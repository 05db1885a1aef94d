/*
 * Purchase kinds; None is 0, Buy is 1 and Renew is 2.
 */
namespace TORRAREL.Domain.License
{
    public enum PurchaseType
    {
        None = 0,
        Buy,
        Renew
    }
}
