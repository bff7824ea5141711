/*
 * Turns each data-reader row into a Request through the adapter's generic ReadObject.
 */
using Entities;

namespace DAL
{
    public class RequestMaterializator : MaterializatorBase<Request>
    {
        protected override Request ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Request>();
        }
    }
}
