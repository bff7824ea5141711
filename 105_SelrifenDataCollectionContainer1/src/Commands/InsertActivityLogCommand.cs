/*
 * Command carrying one activity log entry: when it happened, the request it belongs to, a numeric
 * level, and a required message code and text.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Container1.Domain.Commands
{
    public class InsertActivityLogCommand : ICommand
    {
        public DateTime ActivityDateTime { get; init; }
        public int RequestId { get; init; }
        public int LevelCode { get; init; }
        public required string MessageCode { get; init; }
        public required string MessageText { get; init; }
    }
}
