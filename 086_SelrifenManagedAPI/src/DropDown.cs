namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Default is 0, a third state besides Yes and No.
    /// </summary>
    public enum DropDown
    {
        Default,
        Yes,
        No
    }
}
