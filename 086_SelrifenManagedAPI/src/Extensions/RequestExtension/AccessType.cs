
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
        Multiple
    }
}
