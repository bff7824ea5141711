/*
 * Maps each data-reader row to a ServerSchedule for ServerScheduleDAL using the generic
 * ReadObject.
 */
using Entities;

namespace DAL
{
    public class ServerScheduleMaterializator : MaterializatorBase<Entities.ServerSchedule>
    {   
        protected override ServerSchedule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ServerSchedule>();
        }
    }
}
