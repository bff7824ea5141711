/*
 * Maps the current reader row to a ClientIgnore through the adapter's generic ReadObject, for
 * ClientIgnoreDAL.
 */
using DAL.DBAdapter;
using Entities;
using Common;
using Common.Enums;

namespace DAL
{
    public class ClientIgnoreMaterializer : MaterializatorBase<ClientIgnore>
    {
        protected override ClientIgnore ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ClientIgnore>();
        }
    }
}
