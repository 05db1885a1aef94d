/*
 * Holds one detection with SDK file-type and source enums; ToString puts each field on its own
 * indented line, printing null strings as empty and enums by their names.
 */
using TORRAREL.SDK;

namespace TORRAREL.Domain.Models.Scan
{
    public class Detection
    {
        public uint Id { get; set; }
        public string FilePath { get; set; }
        public string DetectionName { get; set; }
        public string MD5 { get; set; }
        public FILE_TYPE FileType { get; set; }
        public DETECTION_SOURCE DetectionSource { get; set; }

        public override string ToString()
        {
            return $@"
  Id: {this.Id}
  FilePath: " + this.FilePath + @"
  DetectionName: " + this.DetectionName + @"
  MD5: " + this.MD5 + $@"
  FileType: {this.FileType}
  DetectionSource: {this.DetectionSource}";
        }
    }
}
