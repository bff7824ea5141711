using System.Data.SqlClient;

using DAL.DBAdapter;
using Common;

namespace DAL
{
    /// <summary>
    /// Generic materializer that reads an object of the given type from the data reader
    /// </summary>
    public class Materializator<T> : MaterializatorBase<T> where T : class, new()
    {
        /// <summary>
        /// Sealed so every row is mapped by the reader's generic ReadObject, which needs a public
        /// parameterless constructor.
        /// </summary>
        protected sealed override T ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<T>();
        }
    }
}
