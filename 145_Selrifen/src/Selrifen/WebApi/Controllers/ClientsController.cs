/*
 * Provides one POST action that cancels client mapping tasks on the app server after checking for
 * a user SID, forwarding the forceCancel form flag.
 */
using AppServerReference;
using Selrifen.ProtocolsWebService;
using Selrifen.WebApi.AppServerModel;
using Selrifen.WebApi.AuthorizationObjects;
using Selrifen.WebApi.SelrifenModel;
using Selrifen.WebApi.Helpers;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class ClientsController : APIControllerBase
    {
        /// <summary>
        /// Cancels queued client mapping tasks that are waiting (status = 0).
        /// If forceCancel = 1, it also stops the task that is currently running (status = 1).
        /// </summary>
        [HttpPost]
        [Route("CancelClientMappingTask", Name = "CancelClientMappingTask_ClientMappingCancel")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = false, RequiredPriviledges = "SystemAdmin_Determinator")]
        [ProducesResponseType(typeof(EDBResult), 200)]
        public async Task<ActionResult<EDBResult>> CancelClientMappingTask([FromForm] bool forceCancel = false)
        {
            var _productUserSIDValue = ProductUserSIDValue;

            // Unlike most actions in these controllers, this branch returns the BadRequest result,
            // so an empty SID yields HTTP 400 rather than a default body.
            if (string.IsNullOrEmpty(_productUserSIDValue))
                return BadRequest("No UserSID provided for Request");

            var client = CreateAppServerClient();
            // A form post without forceCancel binds the default false, and the flag is forwarded
            // unchanged.
            var result = await client.CancelClientMappingTaskAsync(forceCancel);

            return Ok(result);
        }
    }
}
