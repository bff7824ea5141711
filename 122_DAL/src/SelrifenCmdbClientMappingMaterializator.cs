/*
 * Maps each client mapping row into an entity through the reader adapter's generic object reader.
 */
namespace DAL
{
    public class SelrifenCmdbClientMappingMaterializator : MaterializatorBase<SelrifenCmdbClientMapping>
    {
        protected override SelrifenCmdbClientMapping ReadSingleObject(DataReaderAdapter dataReader)
        {

            return dataReader.ReadObject<SelrifenCmdbClientMapping>();
        }
    }
}
