namespace Selrifen.SQLite
{
    /// <summary>
    /// OpenMode
    /// </summary>
    public enum OpenMode
    {
        /// <summary>
        /// The open existing file
        /// </summary>
        Open = 0,

        /// <summary>
        /// The create new file when it's empty
        /// </summary>
        CreateNewWhenEmpty = 1,

        /// <summary>
        /// The delete existing file and create new
        /// </summary>
        DeleteExistingAndCreate =2 
    }// enum OpenMode
}// Selrifen.SQLite
