/*
 * Holds a policy-to-client link as three strings and converts it into the Selrifen PolicyClient by
 * copying each field across unchanged.
 */
namespace PelveVel.RestApi.Api.Dto
{
    using Selrifen.ManagedAPI;

    public class PelveVelPolicyClientDto
    {
        public string PolicyID { get; set; }
        public string ClientID { get; set; }
        public string ClientName { get; set; }

        public PolicyClient ConvertToPolicyClient()
        {
            return new PolicyClient()
            {
                PolicyID = this.PolicyID,
                ClientID = this.ClientID,
                ClientName = this.ClientName
            };
        }
    }
}
