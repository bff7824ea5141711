/*
 * Base for row-to-object mappers: subclasses supply ReadSingleObject for the current row, and
 * Materialize reads one row or Materialize_List every remaining row through it.
 */
using System.Collections.Generic;

namespace DAL
{
    public abstract class MaterializatorBase<T> : IMaterializator<T> where T : class
    {
        protected abstract T ReadSingleObject(DataReaderAdapter dataReader);

        public virtual T Materialize(DataReaderAdapter dataReader)
        {
            if (dataReader == null) throw new System.ArgumentNullException("output ");
            T result = null;

            // Only the first row is consumed; an empty reader gives null and later rows stay
            // unread.
            if (dataReader.Read())
            {
                result = ReadSingleObject(dataReader);
            }

            return result;
        }

        public virtual List<T> Materialize_List(DataReaderAdapter dataReader)
        {
            if (dataReader == null) throw new System.ArgumentNullException("output ");
            List<T> objs = new List<T>();

            while (dataReader.Read())
            {
                objs.Add(ReadSingleObject(dataReader));
            }

            return objs;
        }
    }
}
