/*
 * Maps each reader row to a new T through the adapter's ReadObject.
 */
namespace DAL
{
    public class Materializator<T> : MaterializatorBase<T> where T : class, new()
    {
        protected override sealed T ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<T>();
        }
    }
}
