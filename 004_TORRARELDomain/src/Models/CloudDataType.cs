/*
 * Cloud data kinds; Unknown is 0, then Feedback 1, ErrorReport 2.
 */
namespace TORRAREL.Domain.Models
{
    public enum CloudDataType
    {
        Unknown = 0,
        Feedback,
        ErrorReport
    }
}
