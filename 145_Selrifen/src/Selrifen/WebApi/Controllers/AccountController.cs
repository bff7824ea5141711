using Microsoft.AspNetCore.Mvc;
using AppServerReference;
using Selrifen.WebApi.AppServerModel;
using Selrifen.WebApi.AuthorizationObjects;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Controllers
{
    /// <summary>
    /// This controller exposes the admin count through the account users info call.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]

    public class AccountController : APIControllerBase
    {

        /// <summary>
        /// Get the number of admins in the primary database.
        /// If the number of admins > 1, there can no longer be a new admin
        /// that is a member of the Active Directory group Selrifen Admins
        /// </summary>
        [HttpGet]
        [Route("GetAdminCount", Name = "GetAdminCount_GetAdminCount")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "Authentication_CheckManifest")]
        [Produces("application/json", "application/xml", "application/x-yaml")]
        [ProducesResponseType(typeof(GetAccountUsersInfoResponse), StatusCodes.Status200OK)]
        public async Task<GetAccountUsersInfoResponse> GetAdminCount()
        {
            // No user SID is checked here. The account users info reply is returned as the
            // response.
            GetAccountUsersInfoResponse response = new GetAccountUsersInfoResponse();
            var appServerClient = CreateAppServerClient();
            // Per the summary, a count above 1 means no new admin can be added from the Selrifen
            // Admins AD group.
            response = await appServerClient.GetAccountUsersInfoAsync();

            return response;

        }
    }
}
