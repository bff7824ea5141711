/*
 * Error fields of a Remedy REST reply: type, text, appended text and an optional number, read by
 * RESTResponseRemedy for logging.
 */
namespace Selrifen.Ticketing.Remedy.ReponseModels
{
    public class ErrorsRsp
    {
        private const string ERRORMESSAGE = "ERROR";
        private const string AUTHENTICATIONFAILED = "Authentication failed";

        public string messageType { get; set; }
        public string messageText { get; set; }
        public string messageAppendedText { get; set; }
        public int? messageNumber { get; set; }

    }
}
