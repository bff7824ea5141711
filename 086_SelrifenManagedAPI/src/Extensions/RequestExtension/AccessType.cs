
namespace Selrifen.ManagedAPI.Extensions.RequestExtension
{
    /// <summary>
    /// The access to application enumeration
    /// </summary>
    public enum AccessType
    {
        /// <summary>
        /// The single string value
        /// string value should be same as the enumeration name if supporting switch runtime behaviour
        /// </summary>
        [StringValue("Single")]
        Single,
        /// <summary>
        /// The multiple string value
        /// string value should be same as the enumeration name if supporting switch runtime behaviour
        /// </summary>
        [StringValue("Multiple")]
        Multiple,

        /// <summary>
        /// Access through a user's own keys (AWS collector's data collection summary).
        /// </summary>
        [StringValue("Profile")]
        Profile,

        /// <summary>
        /// Access through an assumed IAM role (AWS collector's data collection summary).
        /// </summary>
        [StringValue("IAMRole")]
        IAMRole
    }
}
