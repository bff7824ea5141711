namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Default is 0, a third state besides Yes and No.
    /// </summary>
    public enum DropDown
    {
        Default,
        Yes,
        No,
        /// <summary>
        /// A drop-down whose text the user can also type in.
        /// </summary>
        Editable
    }
}
