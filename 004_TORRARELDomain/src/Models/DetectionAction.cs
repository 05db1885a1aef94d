/*
 * Detection actions; Quarantine is 0 and so is the default value.
 */
namespace TORRAREL.Domain.Models
{
    public enum DetectionAction
    {
        Quarantine = 0,
        Delete,
    }
}
