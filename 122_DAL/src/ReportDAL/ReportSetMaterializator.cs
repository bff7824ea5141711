/*
 * Turns one result row into a ReportSet with the generic ReadObject helper, as the row mapper
 * behind ReportSetDAL's queries.
 */
using Common;
using Entities;
using Entities.Reports;
using Extensions = Common.Extensions;


namespace DAL.ReportDAL
{
    public class ReportSetMaterializator : MaterializatorBase<ReportSet>
    {
        protected override ReportSet ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportSet>();
        }
    }
    
}
