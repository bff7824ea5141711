/*
 * Returns an access token; token_type has no setter and is always Bearer.
 */
namespace Selrifen.WebApi.Dto
{
    public class TokenResponse
    {
        public string? access_token { get; set; }
        public string? token_type { get; } = "Bearer";
    }
}
