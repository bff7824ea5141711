/*
 * Maps one reader record to a SocksRuleGroup entity using ReadObject.
 */
namespace DAL
{
	using Entities;

	public class SocksRuleGroupMaterializator : MaterializatorBase<SocksRuleGroup>
	{
		protected override SocksRuleGroup ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<SocksRuleGroup>();
		}
	}
}
