/*
 * Maps each data-reader row to a TagKeyEntity with the generic ReadObject helper; TagDAL uses it
 * for single-tag lookups and for the tag list.
 */
using Common;
using Entities;
using Extensions = Common.Extensions;
using TagKeyEntity = Entities.Tag.Tag.TagKeyEntity;

namespace DAL.Tag
{
    /// <summary>
    /// TagMaterializator
    /// </summary>
    public class TagMaterializator : MaterializatorBase<TagKeyEntity>
    {
        /// <summary>
        /// Read single object
        /// </summary>
        protected override TagKeyEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<TagKeyEntity>();
        }
    }
}
