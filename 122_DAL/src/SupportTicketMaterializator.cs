/*
 * Maps one reader record to a SupportTicket entity using ReadObject's generic mapping.
 */
namespace DAL
{
	using Entities;

	public class SupportTicketMaterializator : MaterializatorBase<SupportTicket>
	{
		protected override SupportTicket ReadSingleObject(DataReaderAdapter dataReader)
		{
			return dataReader.ReadObject<SupportTicket>();
		}
	}
}
