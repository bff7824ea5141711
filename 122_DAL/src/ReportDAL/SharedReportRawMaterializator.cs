/*
 * Maps one reader row to a SharedReportRaw with the generic ReadObject helper, as
 * SharedReportDAL's row mapper.
 */
using Common;
using Entities.Reports;
using Extensions = Common.Extensions;

namespace DAL.ReportDAL
{
    public class SharedReportRawMaterializator : MaterializatorBase<SharedReportRaw>
    {
        protected override SharedReportRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SharedReportRaw>();
        }
    }
}
