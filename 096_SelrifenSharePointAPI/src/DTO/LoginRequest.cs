/*
 * App registration credentials that Login sends to the token endpoint; TentantId becomes part of
 * the URL path.
 */
namespace Selrifen.SharePointAPI.DTO
{
    public class LoginRequest
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string TentantId { get; set; }
    }
}
