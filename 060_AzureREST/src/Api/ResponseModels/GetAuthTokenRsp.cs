namespace AzureREST.Api.ResponseModels
{
    /// <summary>
    /// Answer of POST {login}/{tenant}/oauth2/token (client credentials). expires_on is seconds since
    /// 1970 (UTC); Azure sends the numbers as strings, which the JSON reader converts.
    /// </summary>
    public class GetAuthTokenRsp
    {
        public string token_type { get; set; }
        public long expires_in { get; set; }
        public long expires_on { get; set; }
        public string resource { get; set; }
        public string access_token { get; set; }
    }
}
