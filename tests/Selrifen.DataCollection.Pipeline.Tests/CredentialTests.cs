using Selrifen.DataCollection.Common.Encryption;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

/// <summary>
/// Device passwords reach the collection as the application server stores them (023's AES-V2, its default); the
/// plugin factories decrypt them with 051.
/// </summary>
public class CredentialTests
{
    [Fact]
    public void StoredPasswordsDecryptForTheConnector()
    {
        var stored = global::Common.Crypto.AESEncryption.Encrypt("Unity-p@ss w0rd", "unknown");

        Assert.True(Encryption.IsEncrypted(stored));
        Assert.Equal("Unity-p@ss w0rd", Encryption.DecryptUnknown(stored));
    }
}
