/*
 * Maps one row of a DataReaderAdapter to an AlertConfig through the generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class AlertConfigMaterializator : MaterializatorBase<AlertConfig>
    {
        protected override AlertConfig ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AlertConfig>();
        }
    }
}
