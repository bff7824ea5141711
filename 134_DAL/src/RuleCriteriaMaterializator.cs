/*
 * Maps each data-reader row to a RuleCriteria object through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class RuleCriteriaMaterializator : MaterializatorBase<RuleCriteria>
    {
        protected override RuleCriteria ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<RuleCriteria>();
        }
    }
}
