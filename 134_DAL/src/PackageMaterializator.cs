/*
 * Turns each data-reader row into a Package by calling the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class PackageMaterializator : MaterializatorBase<Package>
    {
        protected override Package ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Package>();
        }
    }
}
