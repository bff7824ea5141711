/*
 * Maps one reader record to a RuleCriteria entity, leaving column matching to ReadObject.
 */
namespace DAL
{
	using Entities;

	public class RuleCriteriaMaterializator : MaterializatorBase<RuleCriteria>
	{
		protected override RuleCriteria ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<RuleCriteria>();
		}
	}
}
