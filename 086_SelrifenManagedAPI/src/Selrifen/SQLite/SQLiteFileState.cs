namespace Selrifen.SQLite
{
    /// <summary>
    /// The file state
    /// </summary>
    public enum SQLiteFileState
    {
        // Unknown if the state variable is the uninitialized. 
        /// <summary>
        /// The unknown file state
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The file has been created
        /// </summary>
        Created = 0,

        /// <summary>
        /// The opened file
        /// </summary>
        Opened  = 1,

        /// <summary>
        /// The closed file
        /// </summary>
        Closed  = 2 
    }// enum SQLiteFileState
}// Selrifen.SQLite
