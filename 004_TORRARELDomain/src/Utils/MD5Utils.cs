using System.Linq;
using System.Security.Cryptography;

namespace TORRAREL.Domain.Utils
{
    public static class MD5Utils
    {
        /// <summary>
        /// MD5 of the bytes as 32 lower-case hex digits.
        /// </summary>
        public static string ComputeMD5(byte[] data)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
        }
    }
}
