/*
 * Builds a ScheduleGroupView from each data-reader row that ScheduleGroupViewDAL reads.
 */
using Entities;

namespace DAL
{
    public class ScheduleGroupViewMaterializator : MaterializatorBase<ScheduleGroupView>
    {

        protected override ScheduleGroupView ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ScheduleGroupView>();
        }
    }
}
