/*
 * Maps one reader row to a SharedReportParamRaw with the generic ReadObject helper, as the row
 * mapper for SharedReportParamDAL.
 */
using Common;
using Entities.Reports;
using Extensions = Common.Extensions;

namespace DAL.ReportDAL
{
    public class SharedReportParamRawMaterializator : MaterializatorBase<SharedReportParamRaw>
    {
        protected override SharedReportParamRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SharedReportParamRaw>();
        }
    }
}
