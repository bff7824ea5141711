/*
 * Detects AES-wrapped ciphertext by pattern and decrypts it with AESEncryption using a fixed
 * passphrase per helper.
 */
using System.Text.RegularExpressions;

namespace Selrifen.DataCollection.Common.Encryption;

public static class Encryption
{
    /// <summary>
    /// Matches "AES", an optional "-V2" and at least 8 Base64 characters anywhere in the input,
    /// ignoring case; the final unescaped dot matches any character.
    /// </summary>
    private const string regexAesCiphertextFormat = @"AES(-V2)?([A-Za-z0-9+/]{8,}={0,2}).";

    public static bool IsEncrypted(string input) => Regex.Match(input, regexAesCiphertextFormat, RegexOptions.IgnoreCase).Success;

    public static string DecryptPassword(string input) => AESEncryption.Decrypt(input, "<password-passphrase>");

    public static string DecryptUnknown(string input) => AESEncryption.Decrypt(input, "unknown");
}
