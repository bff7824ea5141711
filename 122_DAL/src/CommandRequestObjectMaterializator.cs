/*
 * Turns each command request object row into an entity by delegating to the reader adapter's
 * generic object reader.
 */
using Entities;

namespace DAL
{
    public class CommandRequestObjectMaterializator : MaterializatorBase<CommandRequestObject>
    {
        protected override CommandRequestObject ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CommandRequestObject>();
        }
    }
}
