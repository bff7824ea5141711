/*
 * Turns each data-reader row into a SocksRule through the adapter's generic ReadObject.
 */
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class SocksRuleMaterializator : MaterializatorBase<SocksRule>
    {
        protected override SocksRule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SocksRule>();
        }
    }
}
