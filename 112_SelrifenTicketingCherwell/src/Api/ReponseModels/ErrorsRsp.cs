/*
 * Error payload model with two groups of fields: Error and Error_Description, and Message,
 * ErrorCode and ErrorMessage with a nullable HasError, so a missing flag can be told apart from
 * false.
 */
namespace Selrifen.Ticketing.Cherwell.Api.ReponseModels
{
    public class ErrorsRsp
    {
        private const string ERRORMESSAGE = "ERROR";
        private const string AUTHENTICATIONFAILED = "Authentication failed";

        public string Error { get; set; }
        public string Error_Description { get; set; }

        public string Message { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public bool? HasError { get; set; }
    }
}
