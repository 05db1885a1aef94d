/*
 * Protection states; PCClean is 0 and so is the default value.
 */
namespace TORRAREL.Domain.Models
{
    public enum ProtectionState
    {
        PCClean = 0,
        ActionRequired,
        ScanRequired,
    }
}
