/*
 * Turns each data-reader row into an SLAProfileEntity through the adapter's generic ReadObject.
 */
using System.Data.SqlClient;
using Common;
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
