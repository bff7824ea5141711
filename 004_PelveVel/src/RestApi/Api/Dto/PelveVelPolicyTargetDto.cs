/*
 * Holds a policy-to-target link, with the client that owns the target, as plain strings, and
 * converts it into the Selrifen PolicyTarget.
 */
namespace PelveVel.RestApi.Api.Dto
{
    using Selrifen.ManagedAPI;

    public class PelveVelPolicyTargetDto
    {
        /// <summary>
        /// No ID is parsed or checked here, so null or empty strings pass through the conversion as
        /// they are.
        /// </summary>
        public string PolicyID { get; set; }
        public string TargetID { get; set; }
        public string TargetName { get; set; }
        public string ClientID { get; set; } 
        /// <summary>
        /// Copies all four fields one to one into the Selrifen PolicyTarget.
        /// </summary>
        public PolicyTarget ConvertToPolicyTarget()
        {
            return new PolicyTarget()
            {
                PolicyID = this.PolicyID,
                TargetID = this.TargetID,
                TargetName = this.TargetName,
                ClientID = this.ClientID
            };
        }
    }
}
