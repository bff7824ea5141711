/*
 * Maps one reader record to a RuleZoneCriteria entity through ReadObject's generic column mapping.
 */
namespace DAL
{
	using Entities;

	public class RuleZoneCriteriaMaterializator : MaterializatorBase<RuleZoneCriteria>
	{
		protected override RuleZoneCriteria ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<RuleZoneCriteria>();
		}
	}
}
