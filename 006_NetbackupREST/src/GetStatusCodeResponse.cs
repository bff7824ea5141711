/*
 * A wrapper that holds one StatusCodeData, whose attributes carry a status message.
 */
namespace NetbackupREST
{
    public class GetStatusCodeResponse
    {
        public StatusCodeData Data { get; set; }
    }
}
