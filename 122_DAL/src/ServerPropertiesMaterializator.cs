/*
 * Turns each data-reader row into a ServerProperties object for ServerPropertiesDAL through the
 * generic ReadObject.
 */
using Entities;


namespace DAL
{
    public class ServerPropertiesMaterializator : MaterializatorBase<Entities.ServerProperties>
    {   
        protected override ServerProperties ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ServerProperties>();
        }
    }
}
