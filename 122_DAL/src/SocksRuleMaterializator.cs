/*
 * Maps one reader record to a SocksRule entity using ReadObject.
 */
namespace DAL
{
	using Entities;

	public class SocksRuleMaterializator : MaterializatorBase<SocksRule>
	{
		protected override SocksRule ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<SocksRule>();
		}
	}
}
