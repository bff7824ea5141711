/*
 * Maps one result row to a LicenseCount through the reader's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class LicenseCountMaterializator : MaterializatorBase<LicenseCount>
    {
        protected override LicenseCount ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<LicenseCount>();
        }
    }
}
