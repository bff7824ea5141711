using Selrifen.DataCollection.Common.Encryption;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

/// <summary>
/// Device passwords reach the collection as the application server stored them (023's AES, with or without
/// SHA-256); the plugin factories decrypt them with 051.
/// </summary>
public class CredentialTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StoredPasswordsDecryptForTheConnector(bool sha256)
    {
        var stored = global::Common.Crypto.AESEncryption.Encrypt("Unity-p@ss w0rd", "unknown", sha256);

        Assert.True(Encryption.IsEncrypted(stored));
        Assert.Equal("Unity-p@ss w0rd", Encryption.DecryptUnknown(stored));
    }
}
