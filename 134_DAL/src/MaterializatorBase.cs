/*
 * Base for materializers that turn data reader rows into objects. Subclasses say how the current
 * row becomes a T, and this class moves the reader either to the first row only or across every
 * row.
 */
using System;
using System.Collections.Generic;

using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public abstract class MaterializatorBase<T> : IMaterializator<T> where T : class
    {
        protected abstract T ReadSingleObject(DataReaderAdapter dataReader);

        public virtual T Materialize(DataReaderAdapter dataReader)
        {
            if (dataReader == null)
            {
                throw new ArgumentNullException("output ");
            }

            T result = null;
            // Only the first row is read and any further rows are left unread. An empty result
            // gives null.
            if (dataReader.Read())
            {
                result = ReadSingleObject(dataReader);
            }

            return result;
        }

        public virtual List<T> Materialize_List(DataReaderAdapter dataReader)
        {
            if (dataReader == null)
            {
                throw new ArgumentNullException("output ");
            }

            List<T> listResult = new List<T>();
            // An empty result gives an empty list, never null.
            while (dataReader.Read())
            {
                listResult.Add(ReadSingleObject(dataReader));
            }
            return listResult;
        }

        protected MaterializatorBase()
        {

        }
    }
}
