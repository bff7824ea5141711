/*
 * Maps the current reader row to a SupportTicket with the reader's generic ReadObject call.
 */
using Entities;
using JetBrains.Annotations;

namespace DAL
{
    public class SupportTicketMaterializator : MaterializatorBase<SupportTicket>
    {
        protected override SupportTicket ReadSingleObject([NotNull] DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SupportTicket>();
        }
    }
}
