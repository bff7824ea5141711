/*
 * Maps each data-reader row to a ReportCategory through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ReportCategoryMaterializator : MaterializatorBase<ReportCategory>
    {
        protected override ReportCategory ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportCategory>();
        }
    }
}
