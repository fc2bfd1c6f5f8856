/*
 * Decrypts Base64 text with AES. The key and the IV are both hashed from one fixed identifier
 * string, so every call uses the same key material and nothing is kept between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Implementationen.Verschluesselung
{
    // AES-256-CBC (PKCS7), Schlüssel = SHA-256 und IV = MD5 der Kennung, Text Base64.
    public class ElvoNexCryptoProvider : ICryptoProvider
    {
        private const string _Kennung = "ElvoNex";

        public string Decrypt(string verschluesselterText)
        {
            // Null and empty input come back unchanged instead of failing in the Base64 decode.
            if (string.IsNullOrEmpty(verschluesselterText))
            {
                return verschluesselterText;
            }

            var kennung = Encoding.UTF8.GetBytes(_Kennung);
            using (var aes = Aes.Create())
            using (var sha256 = SHA256.Create())
            using (var md5 = MD5.Create())
            {
                // SHA-256 yields 32 bytes, which selects the 256-bit key size; MD5 yields 16
                // bytes, matching the AES block size that the IV needs.
                aes.Key = sha256.ComputeHash(kennung);
                aes.IV = md5.ComputeHash(kennung);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                // Text that is not valid Base64 throws FormatException here; a wrong key or
                // damaged data makes the final transform throw on bad padding.
                var verschluesselt = Convert.FromBase64String(verschluesselterText);
                using (var entschluesseler = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(entschluesseler.TransformFinalBlock(verschluesselt, 0, verschluesselt.Length));
                }
            }
        }
    }
}
