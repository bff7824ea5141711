/*
 * Builds a MaxTimezoneBias from the current reader row using the reader's generic ReadObject
 * mapping.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class TimeZoneBiasMaterializor : MaterializatorBase<MaxTimezoneBias>
    {
        protected override MaxTimezoneBias ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<MaxTimezoneBias>();
        }
    }
}
