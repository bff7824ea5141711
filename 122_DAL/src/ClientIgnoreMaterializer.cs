/*
 * Turns each reader row into a ClientIgnore through the adapter's generic ReadObject mapping.
 */
using Entities;

namespace DAL
{
    public class ClientIgnoreMaterializer : MaterializatorBase<ClientIgnore>
    {
        protected override ClientIgnore ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ClientIgnore>();
        }
    }
}
