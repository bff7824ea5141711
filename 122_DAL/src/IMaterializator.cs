/*
 * Maps reader rows to reference-type objects, either as one object or as a list.
 */
using System.Collections.Generic;

namespace DAL
{
    public interface IMaterializator<T> where T : class
    {
        T Materialize(DataReaderAdapter dataReader);

        List<T> Materialize_List(DataReaderAdapter dataReader);
    }
}
