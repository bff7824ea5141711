/*
 * Serves the support tooling. It returns selected debug files and config parameters, passes a
 * packaged file stream to the app server to launch a support utility, saves support tickets, and
 * raises Salesforce cases with attachments from them. Every action except GetConfigParamForSupport
 * first checks the caller's user SID and only then creates an app server client;
 * GetConfigParamForSupport checks the parameter name instead. The Salesforce actions and
 * GetSupportTicketById send only a supportTicketId, so they operate on a ticket the app server
 * already holds under that id.
 */
using Selrifen.Logging;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

using AppServerReference;

using Selrifen.ProtocolsWebService;
using Selrifen.WebApi.AppServerModel;
using Selrifen.WebApi.AuthorizationObjects;
using Selrifen.WebApi.SelrifenModel;
using Selrifen.WebApi.Helpers;

namespace Selrifen.WebApi.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class SupportController : APIControllerBase
    {
        /// <summary>
        /// Collect and compress selected configuration and log files
        /// and send the compressed collection to an app server to
        /// launch Support for Bms utility.
        /// </summary>
        /// <returns></returns>
        [Route("LaunchRenraVoForExe", Name = "LaunchRenraVoForExe_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_Schedule, SystemAdmin_Settings_Debug")]
        [HttpPost]

        [ProducesResponseType(typeof(LaunchRenraVoForExeResponse), StatusCodes.Status200OK)]
        public async Task<LaunchRenraVoForExeResponse> LaunchRenraVoForExe()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            LaunchRenraVoForExeResponse response = new LaunchRenraVoForExeResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                // The body is read by hand rather than through model binding. The raw JSON text is
                // then deserialized with JSONHelpers straight into the proxy's own
                // LaunchRenraVoForExeRequest type.
                StreamReader reader = new StreamReader(Request.Body);
                string requestBody = await reader.ReadToEndAsync();

                LaunchRenraVoForExeRequest request = JSONHelpers.Deserialize<LaunchRenraVoForExeRequest>(requestBody);

                var appServerClient = CreateAppServerClient();
                // All seven fields are unpacked and passed one by one, including the MemoryStream
                // ms and the incoming error text; the proxy then builds a new request message from
                // them.
                var appserverresponse = await appServerClient.LaunchRenraVoForExeAsync(request.commandtype, request.taskType, request.serverName, request.engineName, request.ms, request.requestId, request.error);

                // Result and Error are both copied, so an error message from the app server
                // reaches the caller next to the result.
                response.Result = appserverresponse.Result;
                response.Error = appserverresponse.Error;
            }

            return response;
        }

        /// <summary>
        /// Retrieve list of debug files associated with the current Selrifen installation
        /// </summary>
        [HttpPost]
        [Route("GetSelectedDebugFiles", Name = "GetSelectedDebugFiles_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_Schedule, SystemAdmin_Settings_Debug")]
        [ProducesResponseType(typeof(GetSelectedDebugFilesResponse), StatusCodes.Status200OK)]
        public async Task<GetSelectedDebugFilesResponse> GetSelectedDebugFiles([FromBody] string[] debugFiles)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            GetSelectedDebugFilesResponse response = new GetSelectedDebugFilesResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The file names come from the JSON body array and are forwarded as is; only
                // DebugFiles from the reply is returned.
                var appserverresponse = await appServerClient.GetSelectedDebugFilesAsync(debugFiles);
                response.DebugFiles = appserverresponse.DebugFiles;
            }

            return response;

        }

        /// <summary>
        /// Retrieve a configuration param by specified name up to the surrounding hostnode by specified hostnodeId
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [Route("GetConfigParamForSupport", Name = "GetConfigParamForSupport_GetConfigInfo")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_Schedule, SystemAdmin_Settings_Debug")]
        [HttpPost]
        [ProducesResponseType(typeof(GetConfigParamForSupportResponse), StatusCodes.Status200OK)]

        public async Task<GetConfigParamForSupportResponse> GetConfigParamForSupport([FromBody] GetConfigParamForSupportRequest request)
        {
            // This action validates the parameter name instead of reading a user SID, and
            // request.name is read directly from the bound body object.
            if (string.IsNullOrEmpty(request.name))
                BadRequest("Missing config parameter");

            GetConfigParamForSupportResponse response = new GetConfigParamForSupportResponse();
            var appServerClient = CreateAppServerClient();
            // The three fields are taken out of the bound request and re-wrapped by the proxy into
            // a new request message, so any other data on the incoming object is not sent.
            var appserverresponse = await appServerClient.GetConfigParamForSupportAsync(request.name, request.isEncrypted, request.hostnodeId);

            // Only Param is copied into the response.
            response.Param = appserverresponse.Param;
            return response;
        }

        /// <summary>
        /// Populates the support ticket record in the database upon
        /// submission
        /// </summary>
        /// <param name="supportTicket"></param>
        [HttpPost]
        [Route("SaveSupportTicket", Name = "SaveSupportTicket_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(SaveSupportTicketResponse), StatusCodes.Status200OK)]
        public async Task<SaveSupportTicketResponse> SaveSupportTicket(SupportTicket supportTicket)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            SaveSupportTicketResponse response = new SaveSupportTicketResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The SupportTicket bound from the request is forwarded whole; only Result comes
                // back to the caller.
                var appserverresponse = await appServerClient.SaveSupportTicketAsync(supportTicket);
                response.Result = appserverresponse.Result;
            }

            return response;

        }

        /// <summary>
        /// Create a ticket in our support portal using the Selrifen
        /// support portal integration key
        /// </summary>
        [HttpPost]
        [Route("CreateCaseInSalesforce", Name = "CreateCaseInSalesforce_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<IActionResult> CreateCaseInSalesforce(int supportTicketId)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The app server call returns no value, so the Ok() that follows carries no body.
                // If the awaited call throws, the exception propagates out of the action before
                // Ok() is reached.
                await appServerClient.CreateCaseInSalesforceAsync(supportTicketId);
            }
            return Ok();
        }

        /// <summary>
        /// Attach files to support portal case record
        /// </summary>
        [HttpPost]
        [Route("UploadSupportTicketAttachmentsToSalesforce", Name = "UploadSupportTicketAttachmentsToSalesforce_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<IActionResult> UploadSupportTicketAttachmentsToSalesforce(int supportTicketId)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // Only the ticket id is sent, so the files that get attached are decided on the
                // app server from that id.
                await appServerClient.UploadSupportTicketAttachmentsToSalesforceAsync(supportTicketId);
            }

            return Ok();
        }

        /// <summary>
        /// Create a case using the data provided from the email modal
        /// </summary>
        [HttpPost]
        [Route("CreateCaseInSalesforceFromEmail", Name = "CreateCaseInSalesforceFromEmail_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public async Task<IActionResult> CreateCaseInSalesforceFromEmail(int supportTicketId)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // Same shape as CreateCaseInSalesforce but calls the email variant; the id is
                // again the only data sent.
                await appServerClient.CreateCaseInSalesforceFromEmailAsync(supportTicketId);
            }
            return Ok();
        }

        /// <summary>
        /// Get the case id of the case in Salesforce for a given support ticket
        /// </summary>
        /// <param name="supportTicketId"></param>
        [HttpGet]
        [Route("GetSupportTicketById", Name = "GetSupportTicketById_LaunchMainUtility")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [Produces("application/json", "application/xml")]
        [ProducesResponseType(typeof(GetSupportTicketByIdResponse), StatusCodes.Status200OK)]
        public async Task<GetSupportTicketByIdResponse> GetSupportTicketById(int supportTicketId)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            GetSupportTicketByIdResponse response = new GetSupportTicketByIdResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // Only supportTicket is copied from the reply into the new response.
                var appserverresponse = await appServerClient.GetSupportTicketByIdAsync(supportTicketId);
                response.supportTicket = appserverresponse.supportTicket;
            }

            return response;

        }
    }
}
