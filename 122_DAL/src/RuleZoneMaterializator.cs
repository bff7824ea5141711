/*
 * Maps one reader record to a RuleZone entity via ReadObject.
 */
namespace DAL
{
	using Entities;

	public class RuleZoneMaterializator : MaterializatorBase<RuleZone>
	{
		protected override RuleZone ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<RuleZone>();
		}
	}
}
