using Common.Crypto;
using Xunit;

namespace Common.Tests
{
    public class AESEncryptionTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EncryptedTextDecryptsOnlyWithItsPassword(bool isSHA256)
        {
            const string plain = "Pa55w0rd! ünïcode";
            string cipher = AESEncryption.Encrypt(plain, "pass-1", isSHA256);

            Assert.StartsWith(isSHA256 ? "AES-V2" : "AES", cipher);
            Assert.DoesNotContain(plain, cipher);
            Assert.Equal(plain, AESEncryption.Decrypt(cipher, "pass-1", false));
            Assert.NotEqual(plain, AESEncryption.Decrypt(cipher, "pass-2", false));
        }

        [Fact]
        public void UnprefixedTextIsLeftAsItIsUnlessAllowed()
        {
            Assert.Equal("plain", AESEncryption.Decrypt("plain", "pass-1", false));

            string cipher = AESEncryption.Encrypt("secret", "pass-1", false);
            string unprefixed = cipher.Substring("AES".Length, cipher.Length - "AES".Length - 1);
            Assert.Equal("secret", AESEncryption.Decrypt(unprefixed, "pass-1"));
        }
    }
}
