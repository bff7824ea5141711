/*
 * Maps each data reader row to an SLAProfileEntity through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class SLAProfileMaterializator : MaterializatorBase<SLAProfileEntity>
    {
        protected override SLAProfileEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SLAProfileEntity>();
        }
    }
}
