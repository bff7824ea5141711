/*
 * Writes one activity log entry over a new database connection, passing the command's timestamp,
 * request id, level, a trimmed and shortened message code, and the message text as named
 * parameters.
 */
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Core.Infra.Data;

namespace Selrifen.DataCollection.Container1.Infra.Data.CommandHandlers;

/// <summary>
/// Handles the <see cref="InsertActivityLogCommand"/> command and inserts an activity log entry into the database.
/// </summary>
public class InsertActivityLogCommandHandler(IContainer1DatabaseContext context) : ICommandHandler<InsertActivityLogCommand>
{
    /// <inheritdoc/>
    public async Task Handle(InsertActivityLogCommand request, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // The command's type name is the statement handed to ExecuteAsync, so renaming
        // InsertActivityLogCommand changes what is run.
        var queryName = request.GetType().Name;
        using var connection = context.CreateConnection();
        var messageCode = request.MessageCode.Trim();
        // Keeps at most 255 characters after trimming. A 300-character code keeps its first 255,
        // and int.Min keeps the range valid for shorter or empty strings.
        messageCode = messageCode[..int.Min(255, messageCode.Length)];
        await connection.ExecuteAsync(queryName, new
        {
            request.ActivityDateTime,
            request.RequestId,
            request.LevelCode,
            MessageCode = messageCode,
            request.MessageText
        });
    }
}
