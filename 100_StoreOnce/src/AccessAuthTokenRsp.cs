/*
 * Holds the login reply; RequestManager reads access_token and expires_in from it.
 */
namespace StoreOnce
{
    class AccessAuthTokenRsp
    {
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public string access_token { get; set; }
        public string refresh_token { get; set; }
    }
}
