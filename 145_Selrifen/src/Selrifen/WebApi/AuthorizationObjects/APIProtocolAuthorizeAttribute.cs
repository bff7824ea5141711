using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Selrifen.WebApi.AuthorizationObjects
{
    /// <summary>
    /// Authorization of the /api actions: the caller must hold a bearer token issued by /v1/Token. The
    /// privileges named are checked by the application server for the product user's SID.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class APIProtocolAuthorizeAttribute : AuthorizeAttribute
    {
        public bool ReadOnlyAccessAllowed { get; set; }
        public string? RequiredPriviledges { get; set; }
    }
}
