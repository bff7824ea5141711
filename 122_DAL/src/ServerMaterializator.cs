using System.Linq;

namespace DAL
{
    /// <summary>
    /// Implements Materialization from the incoming data layer to Entities.Server objects.
    /// </summary>
    public class ServerMaterializator : MaterializatorBase<Entities.Server>
    {
        /// <summary>
        /// Each row is mapped to a Server through the generic ReadObject reader.
        /// </summary>
        protected override Entities.Server ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.Server>();
        }
    }
}
