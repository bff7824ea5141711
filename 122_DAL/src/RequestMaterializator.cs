/*
 * Maps one data reader row to a Request entity through the adapter's ReadObject.
 */
using Entities;

namespace DAL
{
    public class RequestMaterializator: MaterializatorBase<Request>
    {
        protected override Request ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Request>();
        }
    }
}
