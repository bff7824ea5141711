/*
 * Maps each data-reader row to a Rule for RuleDAL's Get and GetList calls.
 */
using Entities;

namespace DAL
{
    public class RuleMaterializator : MaterializatorBase<Rule>
    {
        protected override Rule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Rule>();
        }
    }
}
