/*
 * Builds each ServerWithScheduleGroupProperties entity from the current row by calling the reader
 * adapter's generic ReadObject mapping.
 */
namespace DAL
{
    public class ServerWithScheduleGroupPropertiesMaterializator : MaterializatorBase<Entities.ServerWithScheduleGroupProperties>
    {
        protected override Entities.ServerWithScheduleGroupProperties ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.ServerWithScheduleGroupProperties>();
        }
    }
}
