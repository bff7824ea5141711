/*
 * Defines the -sc subcommand for storage collection and its handler. The command's delegate
 * receives the IHost provided by the hosting integration, resolves the handler from its service
 * container and runs it synchronously. The handler inherits the common run sequence and only
 * chooses which collection service performs the update.
 */
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.CLI.Helpers;

using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.CommandLine;
using System.CommandLine.Hosting;
using System.CommandLine.Invocation;
using System.CommandLine.NamingConventionBinder;

namespace Selrifen.DataCollection.CLI.Commands;

public class RunStorageFrameworkDataCollectionCommand : Command
{
    public const string CommandName = "-sc";
    public RunStorageFrameworkDataCollectionCommand() : base(CommandName, "Storage collection")
    {
        Handler = CommandHandler.Create((InvocationContext context, IHost host) =>
        {
            // The handler must be registered in the host's services; GetRequiredService throws
            // otherwise.
            return host.Services.GetRequiredService<RunStorageFrameworkDataCollectionCommandHandler>().Invoke(context);
        });
    }

    public class RunStorageFrameworkDataCollectionCommandHandler : DataCollectionCommandHandler
    {
        private readonly IStorageRemoteDataCollectionService _storageRemoteDataCollectionService;
        private readonly IStorageDataCollectionService _storageDataCollectionService;

        public RunStorageFrameworkDataCollectionCommandHandler(
            ILogger<RunStorageFrameworkDataCollectionCommand.RunStorageFrameworkDataCollectionCommandHandler> logger,
            IConfiguration configuration,
            ILicenseService licenseService,
            IMediator mediator,
            IStorageRemoteDataCollectionService storageRemoteDataCollectionService,
            IStorageDataCollectionService storageDataCollectionService)
            : base(logger, configuration, licenseService, mediator)
        {
            _storageRemoteDataCollectionService = storageRemoteDataCollectionService;
            _storageDataCollectionService = storageDataCollectionService;
        }

        /// <summary>
        /// The helper argument is not used here; only the cancellation token is passed to the
        /// chosen service.
        /// </summary>
        public override Task RunUpdate(IParseResultHelper helper, CancellationToken cancellationToken)
        {
            // IsRemoteDataCollection is written into configuration at startup as "true" when
            // DatabaseProvider is restsql; true selects the remote service, while false or a
            // missing value selects the local one.
            return _configuration.GetValue<bool>("IsRemoteDataCollection")
                ? _storageRemoteDataCollectionService.RunUpdate(cancellationToken)
                : _storageDataCollectionService.RunUpdate(cancellationToken);
        }
    }
}
