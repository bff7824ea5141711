namespace Common.Constants
{
    /// <summary>
    /// Names and patterns used when encrypting and decrypting stored SQL credentials.
    /// </summary>
    public class Crypting
    {
        /// <summary>
        /// The master key for decrypting the DCS SqlUserId and SqlPassword.
        /// </summary>
        public const string EncryptionPassword = "unknown";
        /// <summary>
        /// The master key for decrypting the web.config references to SqlUserId and SqlPassword.
        /// </summary>
        public const string EncryptionPasswordConn = "<ENCRYPTION_PASSWORD>";
        
        /// <summary>
        /// This is the name of a setting, not a value.
        /// </summary>
        public const string AllowNonPrefixedDecryption = "AllowNonPrefixedDecryption";
        public const string SecretToEncryptEncryptionKey = "<ENCRYPTION_KEY_SECRET>";
        /// <summary>
        /// A regular expression matching text that starts with "AES", then at least one character,
        /// then a literal dot.
        /// </summary>
        public const string AesEncryptionResultPattern = "AES.+\\.";
    }
}
