/*
 * Turns the current reader row into a SocksServer using the reader's generic ReadObject mapping.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class SocksServerMaterializator : MaterializatorBase<SocksServer>
    {
        protected override SocksServer ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SocksServer>();
        }
    }
}
