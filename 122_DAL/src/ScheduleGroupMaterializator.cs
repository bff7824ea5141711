using Entities;

namespace DAL
{
    /// <summary>
    /// Materializes ScheduleGroups from a Sql Data Reader
    /// </summary>
    public class ScheduleGroupMaterializator : MaterializatorBase<ScheduleGroup>
    {
        /// <summary>
        /// Reads a single ScheduleGroup
        /// </summary>
        /// <param name="dataReader">Wrapper around SqlDataReader object</param>
        /// <returns>A ScheduleGroup object</returns>
        protected override ScheduleGroup ReadSingleObject(DataReaderAdapter dataReader)
        {
            // Reads one ScheduleGroup from the reader's current row, using the generic ReadObject
            // mapping.
            return dataReader.ReadObject<ScheduleGroup>();
        }
    }
}
