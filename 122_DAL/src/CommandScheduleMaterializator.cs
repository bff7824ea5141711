/*
 * Maps each schedule row into an entity through the reader adapter's generic object reader.
 */
using Entities;

namespace DAL
{
    public class CommandScheduleMaterializator : MaterializatorBase<CommandSchedule>
    {
        protected override CommandSchedule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CommandSchedule>();
        }
    }
}
