/*
 * Holds the claim type that carries a caller's installation id.
 */
namespace Selrifen.DataMover.Api.Authentication
{
    public static class RdcAuthenticationConsts
    {
        public const string RdcInstallationId = "installationid";
    }
}
