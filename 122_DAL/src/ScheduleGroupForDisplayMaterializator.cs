using Entities;

namespace DAL
{
    /// <summary>
    /// Builds ScheduleGroupForDisplay objects from reader rows, one per call.
    /// </summary>
    public class ScheduleGroupForDisplayMaterializator : MaterializatorBase<ScheduleGroupForDisplay>
    {
        /// <summary>
        /// Reads a single ScheduleGroupForDisplay
        /// </summary>
        /// <param name="dataReader">Wrapper around the SqlDataReader object</param>
        /// <returns>A ScheduleGroupForDisplay object</returns>
        protected override ScheduleGroupForDisplay ReadSingleObject(DataReaderAdapter dataReader)
        {
            // Maps the current row using the generic ReadObject.
            return dataReader.ReadObject<ScheduleGroupForDisplay>();
        }
    }
}
