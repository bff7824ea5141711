/*
 * Builds one TargetRenamingRule from the current reader row through the reader's generic
 * ReadObject mapping.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class TargetRenamingRuleMaterializator : MaterializatorBase<TargetRenamingRule>
    {
        protected override TargetRenamingRule ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TargetRenamingRule>();
        }
    }
}
