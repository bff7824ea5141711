/*
 * Exposes AWS metering operations under api/AwsMetering. Each action reads the caller's user SID
 * and, only when it is non-empty, creates its own app server client and forwards the call. Every
 * action builds its return value before that check, so a response object, 0 or false exists on
 * each path. The action then either replaces that value with the app server's result or copies
 * selected fields from the app server's reply into it. Nothing is kept between requests; every
 * call creates a new client and response.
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
    /// <summary>
    /// All five actions declare the same RequiredPriviledges pair with ReadOnlyAccessAllowed = true
    /// and differ only in route, verb and what they forward.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    public class AwsMeteringController : APIControllerBase
    {

        /// <summary>
        /// Disables the metering schedule
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Route("DisableAwsMeterSchedule", Name = "DisableAwsMeterSchedule_ManageMeteringSchedule")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_AwsMetering, AwsSettings_Schedule")]
        [ProducesResponseType(typeof(EDBResult), StatusCodes.Status200OK)]

        public async Task<EDBResult> DisableAwsMeterSchedule()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            EDBResult response = new EDBResult();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The EDBResult from the app server replaces the default instance as a whole
                // rather than being copied field by field, so whatever the app server fills in
                // reaches the caller unchanged.
                response = await appServerClient.DisableAwsMeterScheduleAsync();
            }

            return response;
        }

        /// <summary>
        /// Retrieve the Lastest AWS MeteringStatus and the response
        /// count
        /// </summary>
        [HttpGet]
        [Route("GetLastestAwsMeteringStatus", Name = "GetLastestAwsMeteringStatus_ManageMeteringSchedule")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_AwsMetering, AwsSettings_Schedule")]
        [ProducesResponseType(typeof(GetLastestAwsMeteringStatusResponse), StatusCodes.Status200OK)]
        public async Task<GetLastestAwsMeteringStatusResponse> GetLastestAwsMeteringStatus()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            // A fresh response is returned instead of the app server's reply message, so only the
            // fields copied below are exposed to the caller.
            GetLastestAwsMeteringStatusResponse response = new GetLastestAwsMeteringStatusResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                var appserverresponse = await appServerClient.GetLastestAwsMeteringStatusAsync();
                // Only AwsResponse and count are carried over; any other data on the app server's
                // reply is dropped here.
                response.AwsResponse = appserverresponse.AwsResponse;
                response.count = appserverresponse.count;
            }

            return response;

        }

        [HttpGet]
        [Route("GetLicenseUsage", Name = "GetLicenseUsage_UpdateConnectorCount")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_AwsMetering, AwsSettings_Schedule")]
        [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
        public async Task<int> GetLicenseUsage()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            // Starts at 0 and is overwritten only on the branch that reaches the app server.
            var response = 0;
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The integer usage figure from the app server is passed through unchanged.
                response = await appServerClient.GetLicenseUsageAsync();
            }

            return response;

        }

        /// <summary>
        /// Adds AWS Metering Status to the database
        /// </summary>
        /// <param name="startDatetime"></param>
        /// <param name="startDatetimeLocal"></param>
        /// <param name="requestId"></param>
        /// <param name="status"></param>
        /// <param name="message"></param>
        /// <param name="consecutiveFailures"></param>
        /// <param name="meteredKey"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("AddAwsMeteringStatus", Name = "AddAwsMeteringStatus_ManageMeteringSchedule")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_AwsMetering, AwsSettings_Schedule")]
        [ProducesResponseType(typeof(AddAwsMeteringStatusResponse), StatusCodes.Status200OK)]
        public async Task<AddAwsMeteringStatusResponse> AddAwsMeteringStatus(System.DateTime startDatetime, System.DateTime startDatetimeLocal, int? requestId, int status, string message, int consecutiveFailures, string meteredKey)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            AddAwsMeteringStatusResponse response = new AddAwsMeteringStatusResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // With [ApiController] these simple-typed parameters bind from the query string,
                // and all seven are forwarded in the same order. requestId stays nullable end to
                // end, so an omitted requestId reaches the app server as null rather than 0.
                var appserverresponse = await appServerClient.AddAwsMeteringStatusAsync(startDatetime, startDatetimeLocal, requestId, status, message, consecutiveFailures, meteredKey);
                // Only Result is copied back into the response built above.
                response.Result = appserverresponse.Result;
            }
            return response;
        }

        /// <summary>
        /// Requests the metering schedule immediately
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Route("ScheduleAwsMeteringRequest", Name = "ScheduleAwsMeteringRequest_RunMeteringRequestNow")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_AwsMetering, AwsSettings_Schedule")]
        [ProducesResponseType(typeof(bool), StatusCodes.Status200OK)]
        public async Task<bool> ScheduleAwsMeteringRequest()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            // Defaults to false and becomes whatever the app server returns only after the SID
            // check passes.
            bool response = false;
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The bool from the app server is returned directly; this action sends no
                // arguments.
                response = await appServerClient.ScheduleAwsMeteringRequestAsync();
            }

            return response;
        }
    }
}
