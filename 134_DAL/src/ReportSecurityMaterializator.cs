/*
 * Maps each data-reader row to a ReportSecurity object through the adapter's generic ReadObject
 * call.
 */
using Entities;

namespace DAL
{
    public class ReportSecurityMaterializator : MaterializatorBase<ReportSecurity>
    {
        protected override ReportSecurity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportSecurity>();
        }
    }
}
