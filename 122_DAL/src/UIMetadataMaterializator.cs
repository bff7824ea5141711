/*
 * Maps each result row to an Entities.UIMetadata through DataReaderAdapter.ReadObject; these are
 * the objects UIMetadataDAL returns.
 */
namespace DAL
{
    using System.Data.SqlClient;
    using Entities;

    public class UIMetadataMaterializator : MaterializatorBase<Entities.UIMetadata>
    {
        protected override UIMetadata ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.UIMetadata>();
        }
    }
}
