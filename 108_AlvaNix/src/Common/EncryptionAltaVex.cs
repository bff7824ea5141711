using System.Security;

namespace AlvaNix.Common
{
    /// <summary>
    /// The encryption of option values kept in the registry (the database password): the same AES
    /// scheme the installer writes them with (Common.Crypto.AESEncryption).
    /// </summary>
    public static class EncryptionAltaVex
    {
        public static SecureString Decrypt(string encryptedText, string key)
        {
            var plain = global::Common.Crypto.AESEncryption.Decrypt(encryptedText, key) ?? string.Empty;
            var result = plain.ToSecureString();
            return result;
        }
    }
}
