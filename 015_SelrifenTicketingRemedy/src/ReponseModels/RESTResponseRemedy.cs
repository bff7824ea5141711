/*
 * Wraps one Remedy REST reply, holding raw JSON, an error message, the HTTP response, parsed error
 * detail and headers. LogError is the check callers run: on a non-success status it logs, then
 * throws, preferring a readable message built from ErrorDetail and otherwise a RestApiException
 * carrying status code, body and headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Selrifen.Ticketing.Remedy.ReponseModels
{
    public class RESTResponseRemedy
    {
        public string RawJSON { get; set; }
        public string ErrorMsg { get; set; }
        public HttpResponseMessage ResponseMessage { get; set; }
        public ErrorsRsp ErrorDetail { get; set; }
        
        public Dictionary<string, IEnumerable<string>> HeadersResponse { get; set; }

        public RESTResponseRemedy(string rawJSON, string errorMsg, HttpResponseMessage responseMessage, ErrorsRsp errorsRsps, Dictionary<string, IEnumerable<string>> header)
        {
            this.RawJSON = rawJSON;
            this.ErrorMsg = errorMsg;
            this.ResponseMessage = responseMessage;
            this.ErrorDetail = errorsRsps;
            this.HeadersResponse = header;
        }
        public bool IsError
        {
            // Follows the HTTP status only, so ResponseMessage must be set before this is read.
            get { return !this.ResponseMessage.IsSuccessStatusCode; }
        }
        /// <summary>
        /// Builds the thrown text. For a create failure naming a field, everything after the first
        /// '&lt;' with '&gt;' removed is reported, e.g. "HPD:IncidentInterface_Create: &lt;Site
        /// Group&gt;" gives "Site Group".
        /// </summary>
        private string getTicketError(ErrorsRsp errorDetail)
        {
            string matchString = "HPD:IncidentInterface_Create: <";
            if (ErrorDetail.messageText == null)
            {
                return $"{errorDetail.messageType}\n{errorDetail.messageAppendedText}";
            }
            else if (errorDetail.messageAppendedText != null && errorDetail.messageAppendedText.Contains(matchString))
            {
                string strField = errorDetail.messageAppendedText.Substring(errorDetail.messageAppendedText.IndexOf("<") + 1);
                strField = strField.Replace(">", "");
                return $"{errorDetail.messageType}\nThe field {strField} never has the value in your BMC Remedy instance. You must set the field to an existing value.\n";
            }
            else
                return $"{errorDetail.messageType} - {errorDetail.messageText} - {errorDetail.messageAppendedText}";
        }
        /// <summary>
        /// Does nothing on success; on error it always throws after logging, so it never returns
        /// normally.
        /// </summary>
        public void LogError()
        {
            if (IsError)
            {
                global::Common.Log.Error(ErrorMsg ?? "");
                if (ErrorDetail != null)
                {
                    global::Common.Log.Error($"{ErrorDetail.messageType} - {ErrorDetail.messageText} - {ErrorDetail.messageAppendedText}");
                    throw new Exception(getTicketError(ErrorDetail));
                }
                throw new Selrifen.Ticketing.Common.RestApiException(ErrorMsg, (int)ResponseMessage.StatusCode, RawJSON, HeadersResponse);
            }
        }
    }
}
