/*
 * Builds one ServerView per data-reader row for ServerViewDAL using the generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class ServerViewMaterializer : MaterializatorBase<ServerView>
    {
        protected override ServerView ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ServerView>();
        }
    }
}
