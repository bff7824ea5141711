
namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// The YesNoSelection Enumeration
    /// </summary>
    public enum YesNoSelection
    {
        /// <summary>
        /// Yes
        /// </summary>
        [StringValue("Yes")]
        Yes = 0,
        /// <summary>
        /// No
        /// </summary>
        [StringValue("No")]
        No = 1
    }
}
