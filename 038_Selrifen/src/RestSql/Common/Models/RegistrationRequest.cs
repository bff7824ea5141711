/*
 * Holds the fields that Authenticate serializes to JSON for registration: request id, host name,
 * secret hash, signature and PEM public key.
 */
namespace Selrifen.RestSql.Common.Models
{
	public class RegistrationRequest
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string SecretHash { get; set; }
		public string Signature { get; set; }
		public string PublicKeyPem { get; set; }

		public RegistrationRequest(string id, string name, string secretHash, string signature, string publicKeyPem)
		{
			Id = id;
			Name = name;
			SecretHash = secretHash;
			Signature = signature;
			PublicKeyPem = publicKeyPem;
		}
	}
}
