/*
 * Turns each data-reader row into a Report by delegating to the adapter's generic
 * ReadObject<Report>.
 */
using Entities.Materializators;
using Entities.Reports;

namespace DAL.ReportDAL
{
    public class ReportMaterializator : MaterializatorBase<Report>
    {
        protected override Report ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Report>();
        }
    }
}
