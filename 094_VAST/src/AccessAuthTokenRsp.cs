/*
 * Holds the access and refresh strings of a token reply.
 */
namespace VAST
{
    class AccessAuthTokenRsp
    {
        public string access { get; set; }
        public string refresh { get; set; }
    }
}
