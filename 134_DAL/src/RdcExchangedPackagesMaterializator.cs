/*
 * Builds one RdcExchangedPackages object per data-reader row, leaving the field mapping to the
 * adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class RdcExchangedPackagesMaterializator : MaterializatorBase<RdcExchangedPackages>
    {
        protected override RdcExchangedPackages ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<RdcExchangedPackages>();
        }
    }

}
