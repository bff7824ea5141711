using Entities;

namespace DAL
{
    /// <summary>
    /// Maps each reader row to a SelrifenPartialClient entity.
    /// </summary>
    public class SelrifenPartialClientMaterializator : MaterializatorBase<SelrifenPartialClient>
    {
        protected override SelrifenPartialClient ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SelrifenPartialClient>();
        }
    }
}
