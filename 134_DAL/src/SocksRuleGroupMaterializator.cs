/*
 * Turns each data-reader row into a SocksRuleGroup through the adapter's generic ReadObject.
 */
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class SocksRuleGroupMaterializator : MaterializatorBase<SocksRuleGroup>
    {
        protected override SocksRuleGroup ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SocksRuleGroup>();
        }
    }
}
