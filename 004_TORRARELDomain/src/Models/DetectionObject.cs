/*
 * Record of one detected file with an unsigned Id and every other field as a string; file type and
 * source are text, not SDK enums.
 */
namespace TORRAREL.Domain.Models
{
    public class DetectionObject
    {
        public uint Id { get; set; }
        public string MD5 { get; set; }
        public string Status { get; set; }
        public string FilePath { get; set; }
        public string Detection { get; set; }
        public string Action { get; set; }
        public string CleanResult { get; set; }
        public string FileType { get; set; }
        public string DetectionSource { get; set; }
    }
}
