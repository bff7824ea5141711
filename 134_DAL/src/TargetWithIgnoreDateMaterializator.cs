/*
 * Maps the current reader row to a TargetWithIgnoreDate through the reader's generic ReadObject
 * call.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class TargetWithIgnoreDateMaterializator : MaterializatorBase<TargetWithIgnoreDate>
    {
        protected override TargetWithIgnoreDate ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TargetWithIgnoreDate>();
        }
    }
}
