/*
 * Maps the current row of a DataReaderAdapter to one AlertStorageReportData by calling the
 * adapter's generic ReadObject.
 */
using Entities;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertStorageReportDataMaterializator : MaterializatorBase<AlertStorageReportData>
    {
        protected override AlertStorageReportData ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertStorageReportData>();
        }
    }
}
