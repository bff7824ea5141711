/*
 * Encrypts and decrypts strings with AES-128 in CBC mode, using a key derived once from a fixed
 * password and salt, and produces Base64 text that carries its own IV. Encrypt and Decrypt share
 * one static AES instance, and each sets that instance's IV before creating its transform. Decrypt
 * returns any input that is not valid Base64 unchanged.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Selrifen.Licensing
{
    public static class InteropCrypto
    {
        // Reference: https://stackoverflow.com/questions/2683302/an-interop-compatible-encryption-scheme-implemented-in-both-python-and-c-sharp
        private static string password = "PASSWORD-PLACEHOLDER";
        private static string salt = "SALT-PLACEHOLDER";
        /// <summary>
        /// The key comes from PBKDF2 over the UTF-8 password and salt with 65536 iterations, cut to
        /// 16 bytes to match KeySize.
        /// </summary>
        private static AesCryptoServiceProvider aes = new AesCryptoServiceProvider()
        {
            BlockSize = 128,
            KeySize = 128,
            Mode = CipherMode.CBC,
            Padding = PaddingMode.PKCS7,
            Key = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(salt), 65536).GetBytes(128 / 8)
        };

        public static string Encrypt(string text)
        {
            aes.GenerateIV();

            var plainBytes = Encoding.UTF8.GetBytes(text);
            using (var himp = aes.CreateEncryptor())
            {
                var encBytes = himp.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                // The 16-byte IV goes in front so that Decrypt can read it back from the first
                // block.
                encBytes = aes.IV.Concat(encBytes).ToArray();
                return Convert.ToBase64String(encBytes);
            }
        }

        public static string Decrypt(string text)
        {
            byte[] encBytes;
            try
            {
                encBytes = Convert.FromBase64String(text);
            }
            catch (Exception)
            {
                // it's a plaintext string
                return text;
            }

            aes.IV = encBytes.Take(16).ToArray();
            using (var himp = aes.CreateDecryptor())
            {
                var plainBytes = himp.TransformFinalBlock(encBytes, 16, encBytes.Length - 16);
                return Encoding.UTF8.GetString(plainBytes);
            }
        }

    }
}
