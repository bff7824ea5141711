/*
 * Plain data holder whose snake-case property names match the fields of a JSON token response, so
 * a serializer can fill it by name.
 */
namespace CydeTra
{
    internal class AccessAuthTokenRsp
    {
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public int ext_expires_in { get; set; }
        public long expires_on { get; set; }
        public long not_before { get; set; }
        public string resource { get; set; }
        public string access_token { get; set; }
    }
}
