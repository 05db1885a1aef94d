namespace TORRAREL.Domain.Utils
{
    /// <summary>
    /// RC4 stream cipher for data exchanged with the cloud; the same call encrypts and decrypts.
    /// </summary>
    public class RC4Utils
    {
        /// <summary>
        /// Replaces data with its RC4 transform under key.
        /// </summary>
        public void EncryptOrDecryptRC4(ref byte[] data, byte[] key)
        {
            var s = new byte[256];
            for (var i = 0; i < 256; i++)
                s[i] = (byte)i;

            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
            }

            var result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
            }

            data = result;
        }
    }
}
