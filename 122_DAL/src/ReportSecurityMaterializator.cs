/*
 * Maps one data reader row to a ReportSecurity entity through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ReportSecurityMaterializator: MaterializatorBase<ReportSecurity>
    {
        protected override ReportSecurity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportSecurity>();
        }
    }
}
