/*
 * Maps one reader record to a ServerGroup entity via ReadObject.
 */
namespace DAL
{
	using Entities;

	public class ServeGroupMaterializator : MaterializatorBase<ServerGroup>
	{
		protected override ServerGroup ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<ServerGroup>();
		}
	}
}
