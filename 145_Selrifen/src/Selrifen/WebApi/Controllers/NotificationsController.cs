/*
 * Backs the in-app feedback prompt. One action asks the app server whether to prompt the current
 * user, two record the user's answer (a score with text, or a dismissal), and one logs help-button
 * clicks. The first three identify the user by the caller's SID and skip the app server when it is
 * empty. The help-click logger makes no SID check and sends only the path. Each action copies
 * chosen fields from the app server's reply into a fresh response object.
 */
using Selrifen.Logging;
using Selrifen.ProtocolsWebService;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

using AppServerReference;
using Selrifen.WebApi.AppServerModel;
using Selrifen.WebApi.AuthorizationObjects;
using Selrifen.WebApi.SelrifenModel;
using Selrifen.WebApi.Helpers;

namespace Selrifen.WebApi.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class NotificationsController : APIControllerBase
    {
        /// <summary>
        /// Gets app server response indicating whether users can submit feedback
        /// </summary>
        /// <returns></returns>
        [Route("CanRequestFeedback", Name = "CanRequestFeedback_GetIndicators")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "Authentication_CheckManifest")]
        [HttpGet]
        [ProducesResponseType(typeof(CanRequestFeedbackResponse), StatusCodes.Status200OK)]
        public async Task<CanRequestFeedbackResponse> CanRequestFeedback()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            CanRequestFeedbackResponse response = new CanRequestFeedbackResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The user is identified to the app server by the SID from the base controller,
                // not by any value the client sends.
                var appserverresponse = await appServerClient.CanRequestFeedbackAsync(_productUserSIDValue);

                // Exactly these three fields reach the caller; the reply message itself is not
                // returned.
                response.IsOOBE = appserverresponse.IsOOBE;
                response.IsTimeToPrompt = appserverresponse.IsTimeToPrompt;
                response.Result = appserverresponse.Result;
            }

            return response;
        }

        /// <summary>
        /// Updates server with user submitted ratings and/or feedback
        /// </summary>
        /// <param name="score"></param>
        /// <param name="feedback"></param>
        /// <param name="delayNextPrompt"></param>
        /// <returns></returns>
        [Route("UserProvidedFeedback", Name = "UserProvidedFeedback_UpdateIndicators")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "Authentication_CheckManifest")]
        [HttpPost]
        [ProducesResponseType(typeof(UserProvidedFeedbackResponse), StatusCodes.Status200OK)]
        public async Task<UserProvidedFeedbackResponse> UserProvidedFeedback(int? score, string feedback, bool delayNextPrompt)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            UserProvidedFeedbackResponse response = new UserProvidedFeedbackResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // A missing score is sent as 0. For example, score=null, feedback="ok",
                // delayNextPrompt=true is forwarded as (sid, 0, "ok", true), so a null score
                // cannot be told apart from an explicit 0 once it reaches the app server.
                var appserverresponse = await appServerClient.UserProvidedFeedbackAsync(_productUserSIDValue, score ?? 0, feedback, delayNextPrompt);

                response.Result = appserverresponse.Result;
            }

            return response;

        }

        /// <summary>
        /// Used when the user hits Maybe Later
        /// </summary>
        /// <param name="delayNextPrompt"></param>
        /// <returns></returns>
        [Route("UserDismissedFeedback", Name = "UserDismissedFeedback_UpdateIndicators")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "Authentication_CheckManifest")]
        [HttpPost]
        [ProducesResponseType(typeof(UserDismissedFeedbackResponse), StatusCodes.Status200OK)]
        public async Task<UserDismissedFeedbackResponse> UserDismissedFeedback(bool delayNextPrompt)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            UserDismissedFeedbackResponse response = new UserDismissedFeedbackResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // delayNextPrompt is forwarded as received, and a request without it binds false.
                // Only Result is copied back.
                var appserverresponse = await appServerClient.UserDismissedFeedbackAsync(_productUserSIDValue, delayNextPrompt);

                response.Result = appserverresponse.Result;
            }

            return response;
        }

        /// <summary>
        /// Logger function to indicate that the "Help Me Improve This" button was clicked
        /// Needed for surveying/prompting logic
        /// </summary>
        /// <returns></returns>
        [Route("LogHelpButtonClick", Name = "HelpButtonClick_Log")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "Authentication_CheckManifest")]
        [HttpPost]
        public async Task<LogHelpButtonClickResponse> LogHelpButtonClick(string currentPath)
        {
            // No SID check here: the call reaches the app server even when ProductUserSIDValue is
            // empty. The currentPath argument is sent in the proxy's currentReport field.
            LogHelpButtonClickResponse response = new LogHelpButtonClickResponse();
            var appServerClient = CreateAppServerClient();
            var appserverresponse = await appServerClient.LogHelpButtonClickAsync(currentPath);

            // Only Result is copied from the reply.
            response.Result = appserverresponse.Result;
            return response;

        }


    }
}
