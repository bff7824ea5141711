/*
 * Maps the current reader row to a TimeZone through the reader's generic ReadObject call.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class TimeZoneMaterializor : MaterializatorBase<TimeZone>
    {
        protected override TimeZone ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TimeZone>();
        }
    }
}
