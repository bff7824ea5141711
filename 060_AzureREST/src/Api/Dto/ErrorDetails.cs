/*
 * One error entry of a backup job, with its code, title, text and recommendations.
 */
namespace AzureREST.Api.Dto
{
    public class ErrorDetails
    {
        public string errorString { get; set; }
        public string errorCode { get; set; }
        public string errorTitle { get; set; }
        public string[] recommendations { get; set; }
    }
}
