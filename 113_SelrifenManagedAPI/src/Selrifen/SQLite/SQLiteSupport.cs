namespace Selrifen.SQLite
{
    #region Enums

    /// <summary>
    /// How to deal with creating or opening files
    /// </summary>
    public enum OpenMode
    {
        /// <summary>
        /// Open is 0 and therefore the default mode.
        /// </summary>
        Open,
        /// <summary>
        /// Creates a new file only when the existing one is empty.
        /// </summary>
        CreateNewWhenEmpty,
        /// <summary>
        /// Removes any existing file before creating a new one.
        /// </summary>
        DeleteExistingAndCreate
    }
    /// <summary>
    /// Unknown is -1 so that the defined states start at 0; a default value of this enum is
    /// Created, not Unknown.
    /// </summary>
    public enum SQLiteFileState
    {
        Unknown = -1,
        Created = 0,
        Opened = 1,
        Closed = 2
    }

    #endregion Enums
}
