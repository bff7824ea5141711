/*
 * Encrypts and decrypts strings with AES under a password and a random 8-byte salt, and produces
 * text shaped as header + Base64(salt + ciphertext) + ".". Encrypt supports two schemes. The
 * "AES-V2" header marks a 256-bit key and IV made by GetKeyIV with SHA-256. The "AES" header marks
 * a 128-bit key and IV made with MD5 through GetCipher, and its plaintext is zero-terminated and
 * filled with random bytes first. Decrypt reads the header to choose the scheme, splits off the
 * salt, derives the same key and IV again, and cuts the result at the first zero character.
 */
using System.Security.Cryptography;
using System.Text;

namespace Common.Crypto
{
    public static class AESEncryption
    {
        /// <summary>
        /// DataMoverUtils.Authenticate passes this value as the password when it decrypts the
        /// secret read from the registry.
        /// </summary>
        public static string RdcSecreyKey = "<RDC_SECRET_KEY>";

        /// <summary>
        /// Null or empty input comes back unchanged. Each call draws a new salt, so encrypting the
        /// same text twice gives different output.
        /// </summary>
        public static string Encrypt(string what, string pass, bool isSHA256 = true)
        {
            if (string.IsNullOrEmpty(what)) return what;

            // "AES-V2" also begins with "AES". This is why Decrypt must test for the longer header
            // first to tell the two schemes apart.
            string headerAES = isSHA256 ? "AES-V2" : "AES";
            const string footer = ".";

            byte[] bytePass = Encoding.UTF8.GetBytes(pass);
            byte[] salt = new byte[8];
            using var rng = RandomNumberGenerator.Create();
            rng.GetBytes(salt);
            byte[] bytesEncrypted;

            if (isSHA256)
            {
                using (var aesManaged = new AesCryptoServiceProvider())
                {
                    // The SHA-256 key is 32 bytes, which matches KeySize 256. The IV is cut down
                    // to 16 bytes to match the 128-bit block.
                    GetKeyIV(bytePass, salt, true, out var key, out var iv);
                    aesManaged.BlockSize = 128;
                    aesManaged.KeySize = 256;
                    aesManaged.Padding = PaddingMode.PKCS7;
                    aesManaged.Mode = CipherMode.CBC;

                    ICryptoTransform bytesTransform = aesManaged.CreateEncryptor(key, iv);
                    using (var memEncryptor = new MemoryStream())
                    using (var cryptoStream = new CryptoStream(memEncryptor, bytesTransform, CryptoStreamMode.Write))
                    {
                        // Disposing the writer before ToArray flushes the CryptoStream's final
                        // PKCS7 block into the MemoryStream. ToArray still works after the stream
                        // is closed.
                        using (var sw = new StreamWriter(cryptoStream))
                        {
                            sw.Write(what);
                        }
                        bytesEncrypted = memEncryptor.ToArray();
                    }
                }
            }
            else
            {
                byte[] bytesEncrypting = Encoding.UTF8.GetBytes(what);

                // calc the new length
                var offset = bytesEncrypting.Length + 1;
                // The array is rounded up to a whole number of 16-byte blocks. For 5 bytes, offset
                // 6 gives ((6+16)/16)*16 = 16. For 16 bytes, offset 17 gives 33/16 = 2 blocks, so
                // 32 bytes.
                Array.Resize(ref bytesEncrypting, ((offset + 16) / 16) * 16);

                // Writes the zero terminator that Decrypt later cuts at. Everything after it is
                // random filler.
                bytesEncrypting[offset - 1] = 0;

                // fill the rest of the new array the the rendom generator
                var padding = bytesEncrypting.Length - offset;
                if (padding > 0)
                {
                    var placeHolder = new byte[padding];
                    rng.GetBytes(placeHolder);
                    Buffer.BlockCopy(placeHolder, 0, bytesEncrypting, offset, padding);
                }

                // The block-aligned buffer still gets PKCS7 padding, which adds one full block. A
                // 16-byte buffer becomes 32 bytes of ciphertext.
                bytesEncrypted = GetCipher(bytePass, salt).CreateEncryptor().TransformFinalBlock(bytesEncrypting, 0, bytesEncrypting.Length);
            }

            // The salt array is reused as the output buffer. Its first 8 bytes stay the salt and
            // the ciphertext follows, which is the layout Decrypt splits back apart.
            Array.Resize(ref salt, 8 + bytesEncrypted.Length);
            Array.Copy(bytesEncrypted, 0, salt, 8, bytesEncrypted.Length);

            // format
            var encryptedString = new StringBuilder();
            encryptedString.Append(headerAES);
            encryptedString.Append(Convert.ToBase64String(salt));
            encryptedString.Append(footer);

            return encryptedString.ToString();
        }

        /// <summary>
        /// Null or empty input comes back unchanged. Unprefixed text is returned as it is unless
        /// allowNonPrefixedDecryption is set. In that case the whole string is read as Base64 under
        /// the old MD5 scheme. An empty password gives an empty string.
        /// </summary>
        public static string Decrypt(string what, string pass, bool allowNonPrefixedDecryption)
        {
            if (string.IsNullOrEmpty(what)) return what;

            const string headerAESOld = "AES";
            const string headerAESNew = "AES-V2";
            const string footer = ".";

            if (!allowNonPrefixedDecryption && !what.StartsWith(headerAESOld)) return what;
            if (string.IsNullOrEmpty(pass)) return string.Empty;

            bool allowNewAlg = what.StartsWith(headerAESNew);

            if (what.StartsWith(headerAESOld))
            {
                // For "AES-V2xyz." the text skips 6 characters and drops the one trailing ".",
                // which leaves "xyz".
                var start = allowNewAlg ? headerAESNew.Length : headerAESOld.Length;
                var len = what.Length - start;
                if (what.EndsWith(footer))
                    len--;

                what = what.Substring(start, len);
            }
            // Text that is not valid Base64 makes this throw. Input that decodes to fewer than 8
            // bytes makes the salt copy below throw.
            var bytesEncrypted = Convert.FromBase64String(what);
            var bytePass = Encoding.UTF8.GetBytes(pass);

            byte[] salt = new byte[8];
            Array.Copy(bytesEncrypted, salt, 8);
            var totalNew = bytesEncrypted.Length - 8;

            var encryptedBytes = new byte[totalNew];
            Array.Copy(bytesEncrypted, 8, encryptedBytes, 0, totalNew);

            string decryptedString;
            if (allowNewAlg)
            {
                using (var aesManaged = new AesCryptoServiceProvider())
                {
                    GetKeyIV(bytePass, salt, true, out var key, out var iv);
                    aesManaged.KeySize = 256;
                    aesManaged.BlockSize = 128;
                    aesManaged.Padding = PaddingMode.PKCS7;
                    aesManaged.Mode = CipherMode.CBC;

                    ICryptoTransform bytesTransform = aesManaged.CreateDecryptor(key, iv);
                    using (var memEncryptor = new MemoryStream(encryptedBytes))
                    using (var cryptoStream = new CryptoStream(memEncryptor, bytesTransform, CryptoStreamMode.Read))
                    using (var reader = new StreamReader(cryptoStream))
                    {
                        // The StreamReader's default UTF-8 decoding matches the StreamWriter used
                        // in Encrypt.
                        decryptedString = reader.ReadToEnd();
                    }
                }
            }
            else
            {
                // The transform strips the PKCS7 padding but leaves the zero terminator and the
                // random filler, which are removed below.
                var decryptedBytes = GetCipher(bytePass, salt).CreateDecryptor().TransformFinalBlock(encryptedBytes, 0, totalNew);
                decryptedString = Encoding.UTF8.GetString(decryptedBytes);
            }

            // remove padding
            var end = decryptedString.IndexOf('\0');

            return end == -1 ? decryptedString : decryptedString.Remove(end);
        }

        /// <summary>
        /// Builds the old-scheme cipher. MD5 yields 16-byte values, which fit the 128-bit key and
        /// block sizes.
        /// </summary>
        private static RijndaelManaged GetCipher(byte[] password, byte[] salt)
        {
            byte[] key, iv;
            GetKeyIV(password, salt, false, out key, out iv);
            return new RijndaelManaged()
            {
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7,
                KeySize = 128,
                BlockSize = 128,
                Key = key,
                IV = iv
            };
        }

        /// <summary>
        /// Hashes password||salt to get the key, then hashes key||password||salt to get the IV. For
        /// example, a 4-byte password and 8-byte salt give 12 bytes. Under SHA-256 that yields a
        /// 32-byte key, and a 44-byte second input whose hash is cut to 16 bytes for the IV. The
        /// same password and salt always give the same key and IV, which is what lets Decrypt
        /// reproduce them.
        /// </summary>
        private static void GetKeyIV(byte[] password, byte[] salt, bool isSHA256, out byte[] key, out byte[] iv)
        {
            var combined = new byte[password.Length + salt.Length];
            Buffer.BlockCopy(password, 0, combined, 0, password.Length);
            Buffer.BlockCopy(salt, 0, combined, password.Length, salt.Length);

            if (isSHA256)
            {
                using (var sha = new SHA256CryptoServiceProvider())
                {
                    key = sha.ComputeHash(combined);
                    var firstHashCombined = new byte[key.Length + combined.Length];
                    Buffer.BlockCopy(key, 0, firstHashCombined, 0, key.Length);
                    Buffer.BlockCopy(combined, 0, firstHashCombined, key.Length, combined.Length);

                    iv = new byte[16];
                    Array.Copy(sha.ComputeHash(firstHashCombined), 0, iv, 0, 16);
                }
            }
            else
            {
                var md5 = MD5.Create();
                key = md5.ComputeHash(combined);

                byte[] firstHashCombined = new byte[key.Length + combined.Length];
                Buffer.BlockCopy(key, 0, firstHashCombined, 0, key.Length);
                Buffer.BlockCopy(combined, 0, firstHashCombined, key.Length, combined.Length);

                iv = md5.ComputeHash(firstHashCombined);
                // Clears the MD5 object's state once both hashes are taken.
                md5.Clear();
                md5 = null;
            }
        }
    }
}
