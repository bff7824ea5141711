/*
 * Builds the OCI SDK authentication provider for a connector, choosing by its configured provider
 * type. The simple path reads the PEM private key file itself and derives the key fingerprint from
 * it. The config-file path leaves those details to the named profile in the OCI configuration
 * file.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.X509;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace OracleCloud.Common
{
    using IBasicAuthenticationDetailsProvider = global::Oci.Common.Auth.IBasicAuthenticationDetailsProvider;
    using ConfigFileAuthenticationDetailsProvider = global::Oci.Common.Auth.ConfigFileAuthenticationDetailsProvider;
    using SimpleAuthenticationDetailsProvider = global::Oci.Common.Auth.SimpleAuthenticationDetailsProvider;
    using PrivateKeySupplier = global::Oci.Common.Auth.PrivateKeySupplier;
    using Oci.Common;

    internal static class AuthenticationDetailsProviderFactory
    {
        internal static IBasicAuthenticationDetailsProvider CreateAuthenticationDetailsProvider(this OracleCloudPlugin connector)
        {
            // Any provider type other than the two handled cases fails at once with a generic
            // exception.
            switch (connector.AuthProviderType)
            {
                case AuthenticationDetailsProviderType.Simple:
                    return CreateSimpleAuthenticationDetailsProvider(connector);
                case AuthenticationDetailsProviderType.ConfigFile:
                    return CreateConfigFileAuthenticationDetailsProvider(connector);
                default:
                    throw new Exception("Invalid Authentication Details Provider Type.");
            }
        }

        /// <summary>
        /// The private key file is read twice, once as text for the key supplier and once by
        /// GetFingerprint, so the path must be readable for both.
        /// </summary>
        private static IBasicAuthenticationDetailsProvider CreateSimpleAuthenticationDetailsProvider(OracleCloudPlugin connector)
        {
            return new SimpleAuthenticationDetailsProvider
            {
                PrivateKeySupplier = new PrivateKeySupplier(System.IO.File.ReadAllText(connector.PrivateKeyPath)),
                Fingerprint = GetFingerprint(connector.PrivateKeyPath),
                Region = Region.FromRegionId(connector.Region),
                TenantId = connector.TenantId,
                UserId = connector.UserId
            };

            // Computes the fingerprint from the key instead of taking it from settings. It
            // rebuilds the RSA public key from the private key's modulus and public exponent,
            // wraps it as DER-encoded SubjectPublicKeyInfo and hashes it with MD5. The result is
            // lowercase hex pairs joined by colons, so 16 hash bytes give a 47-character string.
            string GetFingerprint(string privateKeyPath)
            {
                try
                {
                    using (StreamReader file = File.OpenText(privateKeyPath))
                    {
                        // The cast accepts only an RSA private key with CRT parameters. A key of
                        // another type, or a file the PEM reader can't parse, lands in the catch
                        // and is rethrown wrapped.
                        RsaPrivateCrtKeyParameters kp = (RsaPrivateCrtKeyParameters)new PemReader(file).ReadObject();

                        Asn1Object asn1Object = SubjectPublicKeyInfoFactory
                            .CreateSubjectPublicKeyInfo(new RsaKeyParameters(false, kp.Modulus, kp.PublicExponent)).ToAsn1Object();
                        byte[] derEncodedBytes = asn1Object.GetDerEncoded();

                        using (MD5 md5 = MD5.Create())
                        {
                            byte[] hash = md5.ComputeHash(derEncodedBytes);

                            return string.Join(":", hash.Select(by => by.ToString("x2")));
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Error when trying to get the private key fingerprint.", ex);
                }
            }
        }
        private static IBasicAuthenticationDetailsProvider CreateConfigFileAuthenticationDetailsProvider(OracleCloudPlugin connector) =>
            new ConfigFileAuthenticationDetailsProvider(connector.ConfigFilePath, connector.Profile, null);
    }
}
