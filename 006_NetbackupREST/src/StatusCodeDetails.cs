/*
 * A holder for a status message, reached through StatusCodeData.Attributes.
 */
namespace NetbackupREST
{
    public class StatusCodeDetails
    {

        public string StatusMessage { get; set; }
    }

    public class StatusCodeData
    {
        public StatusCodeDetails Attributes { get; set; }
    }
}
