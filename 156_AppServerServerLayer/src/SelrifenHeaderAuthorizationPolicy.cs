using System;
using System.Security.Claims;
using System.Security.Principal;
using System.ServiceModel;
using System.IdentityModel.Policy;
using System.Threading;
using Common;

namespace AppServer.ServerLayer
{
    /// <summary>
    /// Authorization policy that builds a synthetic ClaimsPrincipal from the SelrifenUser/SelrifenSid
    /// message headers on every WCF message.
    /// </summary>
    internal sealed class SelrifenHeaderAuthorizationPolicy : IAuthorizationPolicy, IAuthorizationComponent
    {
        private readonly string _id = Guid.NewGuid().ToString();

        public string Id => _id;

        public System.IdentityModel.Claims.ClaimSet Issuer => System.IdentityModel.Claims.ClaimSet.System;

        public bool Evaluate(EvaluationContext evaluationContext, ref object state)
        {
            string user = TryReadHeader("SelrifenUser");
            string sid = TryReadHeader("SelrifenSid");

            if (string.IsNullOrWhiteSpace(user) || string.IsNullOrWhiteSpace(sid))
            {
                // No custom headers for this message; nothing to contribute. Let other policies decide.
                return true;
            }

            var identity = new ClaimsIdentity(
                new System.Collections.Generic.List<Claim>
                {
                    new Claim(ClaimTypes.Name, user),
                    new Claim(ClaimTypes.PrimarySid, sid)
                },
                "SelrifenHeaders");

            var principal = new SelrifenClaimsPrincipal(identity);

            Thread.CurrentPrincipal = principal;
            evaluationContext.Properties["Principal"] = principal;

            return true;
        }

        private static string TryReadHeader(string name)
        {
            if (OperationContext.Current == null)
                return null;

            int idx = OperationContext.Current.IncomingMessageHeaders.FindHeader(name, "urn:selrifen:auth");
            if (idx < 0)
                return null;

            try
            {
                return OperationContext.Current.IncomingMessageHeaders.GetHeader<string>(idx);
            }
            catch (MessageHeaderException he)
            {
                Log.Error($"{nameof(SelrifenHeaderAuthorizationPolicy)}: Failed to read message header '{name}' (MessageHeaderException).", he);
                return null;
            }
            catch (FormatException fe)
            {
                Log.Error($"{nameof(SelrifenHeaderAuthorizationPolicy)}: Failed to read message header '{name}' (FormatException).", fe);
                return null;
            }
            catch (Exception e)
            {
                Log.Error($"{nameof(SelrifenHeaderAuthorizationPolicy)}: Unexpected error reading message header '{name}'.", e);
                throw;
            }
        }
    }
}
