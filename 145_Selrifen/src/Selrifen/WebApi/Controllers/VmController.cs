/*
 * Offers two VM-related actions, each of which checks the caller's user SID before calling the app
 * server. One starts client mapping with a newly generated request id; the other disables the
 * Azure metering schedule. Each returns its default value (0 or an empty EDBResult) unless the app
 * server call is made.
 */
using Microsoft.AspNetCore.Mvc;
using AppServerReference;
using Selrifen.ProtocolsWebService;
using Selrifen.WebApi.AuthorizationObjects;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class VmController : APIControllerBase
    {
        /// <summary>
        /// Runs VM client mapping process
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("LaunchvmClientMapping", Name = "LaunchVmClientMapping_LaunchAll")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_Determinator")]
        [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
        public async Task<int> LaunchVmClientMapping()
        {
            var response = 0;
            var _productUserSIDValue = ProductUserSIDValue;
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The request id comes from SelrifenWebService.GenerateRequestId rather than from
                // the caller, and the int the app server returns is passed through unchanged.
                response = await appServerClient.LaunchVmClientMappingAsync(SelrifenWebService.GenerateRequestId());
            }
            return response;
        }


        /// <summary>
        /// Disables the VM metering schedule
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [Route("DisableAzureMeterSchedule", Name = "DisableAzureMeterSchedule_ManageVmMetering")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "SystemAdmin_Determinator")]
        [ProducesResponseType(typeof(EDBResult), StatusCodes.Status200OK)]

        public async Task<AppServerReference.EDBResult> DisableAzureMeterSchedule()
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
                // The EDBResult from the app server replaces the default instance as a whole.
                response = await appServerClient.DisableAzureMeterScheduleAsync();
            }

            return response;
        }
    }
}
