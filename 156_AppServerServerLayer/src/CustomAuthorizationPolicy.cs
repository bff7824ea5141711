using AppServer.ServerLayer.Properties;
using System;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;

namespace AppServer.ServerLayer
{
    /// <summary>
    /// We use this to ensure that the connections from our clients are properly authorized
    /// </summary>
    public class CustomAuthorizationPolicy : IAuthorizationPolicy
    {
        public CustomAuthorizationPolicy()
        {
        }

        #region IAuthorizationPolicy Members

        private IIdentity GetClientIdentity(EvaluationContext evaluationContext)
        {
            // Get the client identity
            object obj;
            if (!evaluationContext.Properties.TryGetValue("Identities", out obj))
            {
                Console.WriteLine(Resources.ExclusiveName_ErrorMessage_IdentityNotFound);
                Common.Log.Error(Resources.ExclusiveName_ErrorMessage_IdentityNotFound);
                throw new UnauthorizedAccessException(Resources.ExclusiveName_ErrorMessage_IdentityNotFound);
            }

            var identities = obj as IList<IIdentity>;
            if (obj == null || identities.Count <= 0)
            {
                Common.Log.Error(Resources.ExclusiveName_ErrorMessage_IdentityNotFound);
                throw new UnauthorizedAccessException(Resources.ExclusiveName_ErrorMessage_IdentityNotFound);
            }

            return identities[0];
        }

        public bool Evaluate(EvaluationContext evaluationContext, ref object state)
        {
            // Prefer a principal built from the custom headers; otherwise use the client identity.
            var headerPrincipal = TryBuildPrincipalFromHeaders();
            var principal = headerPrincipal ?? new CustomPrincipal(GetClientIdentity(evaluationContext));

            evaluationContext.Properties["Principal"] = principal;
            Thread.CurrentPrincipal = principal;

            return true;
        }

        public ClaimSet Issuer => ClaimSet.System;

        public string Id => System.String.Empty;

        #endregion

        private static IPrincipal TryBuildPrincipalFromHeaders()
        {
            var ctx = System.ServiceModel.OperationContext.Current;
            if (ctx == null)
                return null;

            string user = ReadHeader(ctx, "SelrifenUser");
            string sid = ReadHeader(ctx, "SelrifenSid");

            if (string.IsNullOrWhiteSpace(user) || string.IsNullOrWhiteSpace(sid))
                return null;

            return new SelrifenClaimsPrincipal(new System.Security.Claims.ClaimsIdentity(
                new System.Collections.Generic.List<System.Security.Claims.Claim>
                {
                    new System.Security.Claims.Claim(
                        System.Security.Claims.ClaimTypes.Name,
                        user),
                    new System.Security.Claims.Claim(
                        System.Security.Claims.ClaimTypes.PrimarySid,
                        sid)
                },
                "SelrifenHeaders"));
        }

        private static string ReadHeader(System.ServiceModel.OperationContext ctx, string name)
        {
            int idx = ctx.IncomingMessageHeaders.FindHeader(name, "urn:selrifen:auth");
            if (idx < 0)
                return null;

            return ctx.IncomingMessageHeaders.GetHeader<string>(idx);
        }
    }
}
