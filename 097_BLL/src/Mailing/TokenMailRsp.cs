/*
 * Mirrors OAuth 2.0 token response fields: access token and type, or error details.
 */
namespace BLL.Mailing
{
    public class TokenMailRsp
    {
        public string token_type { get; set; }
        public string access_token { get; set; }
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
