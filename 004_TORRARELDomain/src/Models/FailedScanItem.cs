/*
 * Records an object name, path and message for one failed scan item.
 */
namespace TORRAREL.Domain.Models
{
    public class FailedScanItem
    {
        public string ObjectName { get; set; }
        public string Path { get; set; }
        public string Message { get; set; }
    }
}
