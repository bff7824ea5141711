/*
 * Turns one reader row into a ScheduleGroup using the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ScheduleGroupMaterializator : MaterializatorBase<ScheduleGroup>
    {
        protected override ScheduleGroup ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ScheduleGroup>();
        }
    }
}
