/*
 * Maps each data reader row to a TargetRenamingRule through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class TargetRenamingRuleMaterializator : MaterializatorBase<TargetRenamingRule>
    {
        protected override TargetRenamingRule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TargetRenamingRule>();
        }
    }
}
