/*
 * Builds one AlertStorage from the current row of a DataReaderAdapter using the generic
 * ReadObject.
 */
using Entities;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertStorageMaterializator : MaterializatorBase<AlertStorage>
    {
        protected override AlertStorage ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertStorage>();
        }
    }
}
