namespace Netbackup.Model
{
    /// <summary>
    /// One GET reply as RequestManager hands it back: whether the status was a success, the raw
    /// body (the "token") and the URL that was asked.
    /// </summary>
    internal class TokenResponse
    {
        public bool success { get; set; }
        public string token { get; set; }

        public string requestUri { get; set; }

        public bool hasData() { return token != null && token.Length > 0; }

        public TokenResponse(bool success, string token, string requestUri)
        {
            this.success = success;
            this.token = token;
            this.requestUri = requestUri;
        }
    }
}
