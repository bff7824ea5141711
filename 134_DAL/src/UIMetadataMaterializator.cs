/*
 * Builds one UIMetadata from the current reader row through the reader's generic ReadObject
 * mapping.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class UIMetadataMaterializator : MaterializatorBase<UIMetadata>
    {
        protected override UIMetadata ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<UIMetadata>();
        }
    }
}
