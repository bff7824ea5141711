/*
 * Carries a client id and secret for a token request.
 */
namespace Selrifen.WebApi.Dto
{
    public class TokenRequest
    {
        public string? client_id { get; set; }
        public string? client_secret { get; set; }
    }
}
