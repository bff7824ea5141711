/*
 * Stores a server's version and platform. It executes a database command named after the request's
 * runtime type, passing Connector, ServerName, ServerVersion and ServerPlatform as named
 * parameters on a fresh connection.
 */
using MediatR;
using Selrifen.DataCollection.Container1.Domain;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Core.Infra.Data;

namespace Selrifen.DataCollection.Container1.Infra.Data.CommandHandlers
{
	public class SetServerVersionAndPlatformCommandHandler
		: ICommandHandler<SetServerVersionAndPlatformCommand>
	{
		#region Private fields

		private readonly IContainer1DatabaseContext _context;

		#endregion


		#region Constructors

		public SetServerVersionAndPlatformCommandHandler(
			IContainer1DatabaseContext context)
		{
			_context = context;
		}
		#endregion


		#region ICommandHandler<SetServerVersionAndPlatformCommand>
		public async Task Handle(
			SetServerVersionAndPlatformCommand request,
			CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			// Because the name comes from the runtime type, a subclass of the request would invoke
			// a differently named command.
			var name = request.GetType().Name;

			// A new connection is made for each request and disposed when Handle returns.
			using var connection = _context.CreateConnection();
			await connection.ExecuteAsync(name, new
			{
				request.Connector,
				request.ServerName,
				request.ServerVersion,
				request.ServerPlatform,
			});
		}
		#endregion
	}
}
