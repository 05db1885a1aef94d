using System.IO;
using System.IO.Compression;
using TORRAREL.Shared.Logging;

namespace TORRAREL.Domain.Utils
{
    /// <summary>
    /// Gzip for the parts sent to the cloud.
    /// </summary>
    public class CompressionUtils
    {
        /// <param name="type">Name of the part, for the log only.</param>
        public byte[] GzipCompress(byte[] data, string type = null)
        {
            Logger.Debug("Compressing {0} bytes. DataType: {1}", data.Length, type);

            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                    gzip.Write(data, 0, data.Length);

                return output.ToArray();
            }
        }
    }
}
