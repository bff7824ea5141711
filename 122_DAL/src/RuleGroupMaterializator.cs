/*
 * Turns each data-reader row into a RuleGroup for the inherited single-item and list readers.
 */
using Entities;

namespace DAL
{
    public class RuleGroupMaterializator : MaterializatorBase<RuleGroup>
    {
        protected override RuleGroup ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<RuleGroup>();
        }
    }
}
