namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// The slot
    /// </summary>
    public enum Slot
    {
        /// <summary>
        /// The default
        /// </summary>
        Default = 0
    }
}
