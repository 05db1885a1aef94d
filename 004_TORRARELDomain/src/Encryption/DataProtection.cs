using System;
using System.Security.Cryptography;
using System.Text;
using TORRAREL.Shared.Extensions;

namespace TORRAREL.Domain.Encryption
{
    /// <summary>
    /// DPAPI encrypt/decrypt implementation.
    /// </summary>
    public static class DataProtection
    {
        /// <summary>
        /// The source string that to be encrypted.
        /// </summary>
        /// <returns>Null if the string is empty, otherwise returns an encrypted string version of the source.</returns>
        public static string Encrypt(string text)
        {
            // Null and empty input return null, the same result a failed protect gives below.
            if (text.IsNullOrEmpty()) //StringExtensions.IsNullOrEmpty
                return null;

            try
            {
                // Text is encoded as UTF-16 (Encoding.Unicode), so Decrypt must read it back with
                // the same encoding. CurrentUser scope means only the same Windows user account
                // can unprotect the result.
                return Convert.ToBase64String(
                    ProtectedData.Protect(Encoding.Unicode.GetBytes(text),
                        null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                // Every failure is reported as null, so callers cannot tell an error from empty
                // input.
                return null;
            }
        }

        /// <summary>
        /// The encrypted string that to be decrypted.
        /// </summary>
        /// <returns>Null if the string is empty, otherwise returns a decrypted string version of the encrypted string.</returns>
        public static string Decrypt(string cipher)
        {
            if (cipher.IsNullOrEmpty())
                return null;

            try
            {
                // Invalid Base64, data protected under another user or altered bytes all land in
                // the catch and return null.
                var data = ProtectedData.Unprotect(
                    Convert.FromBase64String(cipher),
                    null, DataProtectionScope.CurrentUser);

                return Encoding.Unicode.GetString(data);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Aes encrypt/decrypt implementation.
    /// </summary>
    public class AESCrypto
    {
        /// <summary>
        /// performs encrypt using password and salt
        /// </summary>
        /// <param name="strToEncrypt">plain text value</param> 
        /// <param name="salt">password</param>
        /// <returns>encrypted base64 encoded string</returns>
        public static string Encrypt(string strToEncrypt,string salt)
        {
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(strToEncrypt);
            byte[] saltArray = Encoding.UTF8.GetBytes(salt);

            using (Aes aes = new AesManaged())
            {
                // The salt string is both the password and, as UTF-8 bytes, the salt.
                // Rfc2898DeriveBytes rejects salts shorter than 8 bytes.
                using (var encryptor = new Rfc2898DeriveBytes(salt, saltArray))
                {
                    // For AesManaged these pick a 128-bit block and a 256-bit key, so 32 key bytes
                    // and then 16 IV bytes are drawn.
                    aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
                    aes.KeySize = aes.LegalKeySizes[0].MaxSize;
                    // Key bytes are drawn before IV bytes from one stream, and Decrypt keeps this
                    // order to derive the same pair.
                    aes.Key = encryptor.GetBytes(aes.KeySize / 8);
                    aes.IV = encryptor.GetBytes(aes.BlockSize / 8);

                    using (var ict = aes.CreateEncryptor())
                    {
                        using (var ms = new System.IO.MemoryStream())
                        {
                            using (var cs = new CryptoStream(ms, ict, CryptoStreamMode.Write))
                            {
                                cs.Write(toEncryptArray, 0, toEncryptArray.Length);
                                cs.Flush();
                                // Closing writes the final padded block. MemoryStream.ToArray
                                // still works after the stream is closed.
                                cs.Close();

                                return Convert.ToBase64String(ms.ToArray());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// performs decrypt using password and salt
        /// </summary>
        /// <param name="strToDecrypt">encrypted base64 encoded value</param> 
        /// <param name="salt">password</param>
        /// <returns>Decrypted plain value</returns>
        public static string Decrypt(string strToDecrypt,string salt)
        {
            // Failures here throw rather than return null. Bad Base64 raises FormatException, and
            // a wrong salt usually fails at Close with CryptographicException.
            byte[] toDecryptArray = Convert.FromBase64String(strToDecrypt);
            byte[] saltArray = Encoding.UTF8.GetBytes(salt);

            using (Aes aes = new AesManaged())
            {
                using (Rfc2898DeriveBytes encryptor = new Rfc2898DeriveBytes(salt, saltArray))
                {
                    aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
                    aes.KeySize = aes.LegalKeySizes[0].MaxSize;
                    aes.Key = encryptor.GetBytes(aes.KeySize / 8);
                    aes.IV = encryptor.GetBytes(aes.BlockSize / 8);

                    using (var ict = aes.CreateDecryptor())
                    {
                        using (var ms = new System.IO.MemoryStream())
                        {
                            using (var cs = new CryptoStream(ms, ict, CryptoStreamMode.Write))
                            {
                                cs.Write(toDecryptArray, 0, toDecryptArray.Length);
                                cs.Flush();
                                cs.Close();

                                var resultArray = ms.ToArray();
                                return Encoding.UTF8.GetString(resultArray, 0, resultArray.Length);
                            }
                        }
                    }
                }
            }
        }
    }
}
