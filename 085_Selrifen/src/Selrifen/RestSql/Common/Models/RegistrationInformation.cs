/*
 * Defines the request and response shapes for registration. The request carries an id, a name, a
 * secret hash, a signature and a PEM public key. The response returns the request id alongside an
 * access token and a refresh token. All values come from the constructor or an object initializer.
 */
namespace Selrifen.RestSql.Common.Models
{
    public class RegistrationRequest
    {
        public string Id { get; init; }
        public string Name { get; init; }

        public string SecretHash { get; init; }

        public string Signature { get; init; }
        public string PublicKeyPem { get; init; }

        public RegistrationRequest(string id, string name, string secretHash, string signature, string publicKeyPem)
        {
            // Arguments are assigned exactly as given, with no validation, so null or empty
            // strings pass straight through.
            Id = id;
            Name = name;
            SecretHash = secretHash;
            Signature = signature;
            PublicKeyPem = publicKeyPem;
        }
    }

    public class RegistrationResponse
    {
        public RegistrationResponse(string requestId, string accessToken, string refreshToken)
        {
            RequestId = requestId;
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }

        public string RequestId { get; init; }

        public string AccessToken { get; init; }

        public string RefreshToken { get; init; }

    }
}
