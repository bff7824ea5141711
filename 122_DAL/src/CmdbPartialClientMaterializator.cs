/*
 * Turns each reader row into a CmdbPartialClient through the adapter's generic ReadObject mapping.
 */
using Entities;

namespace DAL
{
    public class CmdbPartialClientMaterializator : MaterializatorBase<CmdbPartialClient>
    {
        protected override CmdbPartialClient ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CmdbPartialClient>();
        }
    }
}
