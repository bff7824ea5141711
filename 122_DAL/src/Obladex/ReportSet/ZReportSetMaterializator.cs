/*
 * Turns each data reader row into a ZReportSetEntity for MaterializatorBase by calling the
 * reader's generic ReadObject.
 */
using Entities;
using Entities.Group;

namespace DAL.Obladex.ReportSet
{
    public class ZReportSetMaterializator : MaterializatorBase<ZReportSetEntity>
    {

        protected override ZReportSetEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ZReportSetEntity>();
        }
    }

}
