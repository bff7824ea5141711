/*
 * Turns one reader row into a ScheduleGroupForDisplay using the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ScheduleGroupForDisplayMaterializator : MaterializatorBase<ScheduleGroupForDisplay>
    {
        protected override ScheduleGroupForDisplay ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ScheduleGroupForDisplay>();
        }
    }
}
