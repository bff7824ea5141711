/*
 * Maps one data-reader row to a CustomReportTypeRaw through the generic ReadObject helper, for the
 * results returned by CustomReportTypeDAL.
 */
using Common;
using Entities;
using Entities.Reports;
using Extensions = Common.Extensions;

namespace DAL.ReportDAL
{
    public class CustomReportTypeRawMaterializator : MaterializatorBase<CustomReportTypeRaw>
    {
        protected override CustomReportTypeRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CustomReportTypeRaw>();
        }     
    }
}
