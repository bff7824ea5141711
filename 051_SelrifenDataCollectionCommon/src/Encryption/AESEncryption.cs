/*
 * Decrypts strings that may wrap a Base64 payload in an "AES" or "AES-V2" prefix and a trailing
 * dot; the payload's first 8 bytes are a salt and the rest is ciphertext. Decrypt strips the
 * wrapper, splits the salt off and picks a scheme: V2 derives a 256-bit key and IV from SHA-256,
 * while the older form goes through GetCipher with a 128-bit key and IV from MD5. Both run AES in
 * CFB mode with zero padding, and the plaintext is cut at its first NUL character.
 */
using System.Security.Cryptography;
using System.Text;

namespace Selrifen.DataCollection.Common.Encryption;

public static class AESEncryption
{
    public static string Decrypt(string what, string pass, bool allowNonPrefixedDecryption = true)
    {
        // Null or empty input comes back unchanged.
        if (string.IsNullOrEmpty(what))
            return what;
        string prefix = "AES";
        string prefixV2 = "AES-V2";
        string suffix = ".";
        // With allowNonPrefixedDecryption false, text without the "AES" prefix is treated as
        // plaintext and returned as is.
        if (!allowNonPrefixedDecryption && !what.StartsWith(prefix))
            return what;
        // A missing passphrase yields an empty string, not the input.
        if (string.IsNullOrEmpty(pass))
            return string.Empty;

        // isV2 is set before the general prefix test because "AES-V2" also starts with "AES".
        bool isV2 = what.StartsWith(prefixV2);
        if (what.StartsWith(prefix))
        {
            int start = isV2 ? prefixV2.Length : prefix.Length;
            // Example: for "AES-V2abc." the start is 6 and the length is 10 - 6 = 4, less 1 for
            // the dot, which leaves "abc".
            int length = what.Length - start;
            if (what.EndsWith(suffix))
                length--;
            what = what.Substring(start, length);
        }

        // Unprefixed input, which is allowed by default, is decoded as Base64 directly; a payload
        // shorter than 8 bytes makes the salt copy throw.
        byte[] payload = Convert.FromBase64String(what);
        byte[] password = Encoding.UTF8.GetBytes(pass);
        byte[] salt = new byte[8];
        Array.Copy(payload, salt, 8);
        int cipherLength = payload.Length - 8;
        byte[] cipherText = new byte[cipherLength];
        Array.Copy(payload, 8, cipherText, 0, cipherLength);

        string plainText;
        if (isV2)
        {
            using (Aes aes = Aes.Create())
            {
                // SHA-256 gives a 32-byte key to match the 256-bit KeySize.
                GetKeyIV(password, salt, true, out byte[] key, out byte[] iv);
                aes.KeySize = 256;
                aes.BlockSize = 128;
                aes.Padding = PaddingMode.Zeros;
                aes.Mode = CipherMode.CFB;
                // Key and IV go straight to CreateDecryptor, so the aes instance's own Key and IV
                // are not used.
                var transform = aes.CreateDecryptor(key, iv);
                using (var memoryStream = new MemoryStream(cipherText))
                using (var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
                using (var streamReader = new StreamReader(cryptoStream))
                {
                    plainText = streamReader.ReadToEnd();
                }
            }
        }
        else
        {
            // The legacy branch decrypts the whole buffer in one TransformFinalBlock call and
            // decodes it as UTF-8.
            byte[] decrypted = GetCipher(password, salt).CreateDecryptor().TransformFinalBlock(cipherText, 0, cipherLength);
            plainText = Encoding.UTF8.GetString(decrypted);
        }

        // Zero padding leaves trailing NUL characters, so everything from the first NUL on is
        // dropped.
        int terminator = plainText.IndexOf('\0');
        if (terminator == -1)
            return plainText;
        return plainText.Remove(terminator);
    }

    /// <summary>
    /// Builds the legacy cipher, whose 16-byte MD5 key and IV fit the 128-bit key and block sizes.
    /// </summary>
    private static Aes GetCipher(byte[] password, byte[] salt)
    {
        GetKeyIV(password, salt, false, out byte[] Key, out byte[] IV);
        Aes aes = Aes.Create();
        aes.Mode = CipherMode.CFB;
        aes.Padding = PaddingMode.Zeros;
        // The sizes are set before Key and IV, because setting KeySize afterwards would discard
        // the key that had been assigned.
        aes.KeySize = 128;
        aes.BlockSize = 128;
        aes.Key = Key;
        aes.IV = IV;
        return aes;
    }

    /// <summary>
    /// Derives key = hash(password + salt) and IV = hash(key + password + salt). With SHA-256 the
    /// 32-byte IV hash is cut to 16 bytes; with MD5 both are already 16 bytes.
    /// </summary>
    private static void GetKeyIV(byte[] password, byte[] salt, bool isSHA256, out byte[] key, out byte[] iv)
    {
        // Example: a 5-byte password plus the 8-byte salt gives a 13-byte buffer, so the IV source
        // is 45 bytes for SHA-256 (32 + 13) or 29 bytes for MD5 (16 + 13).
        var combined = new byte[password.Length + salt.Length];
        Buffer.BlockCopy(password, 0, combined, 0, password.Length);
        Buffer.BlockCopy(salt, 0, combined, password.Length, salt.Length);
        if (isSHA256)
        {
            using (SHA256 sha = SHA256.Create())
            {
                key = sha.ComputeHash(combined);
                var ivSource = new byte[key.Length + combined.Length];
                Buffer.BlockCopy(key, 0, ivSource, 0, key.Length);
                Buffer.BlockCopy(combined, 0, ivSource, key.Length, combined.Length);
                iv = new byte[16];
                Array.Copy(sha.ComputeHash(ivSource), 0, iv, 0, 16);
            }
        }
        else
        {
            using (var md5 = MD5.Create())
            {
                key = md5.ComputeHash(combined);
                var ivSource = new byte[key.Length + combined.Length];
                Buffer.BlockCopy(key, 0, ivSource, 0, key.Length);
                Buffer.BlockCopy(combined, 0, ivSource, key.Length, combined.Length);
                iv = md5.ComputeHash(ivSource);
                md5.Clear();
            }
        }
    }
}
