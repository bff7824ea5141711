/*
 * Maps each command type row into an entity through the reader adapter's generic object reader.
 */
using Entities;

namespace DAL
{
    public class CommandTypeMaterializator : MaterializatorBase<CommandType>
    {
        protected override CommandType ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CommandType>();
        }
    }
}
