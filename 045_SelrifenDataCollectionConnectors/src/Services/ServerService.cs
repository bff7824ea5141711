/*
 * Writes collection results and run metadata by sending MediatR commands: the date of the last
 * successful storage update, the server's software version, and the collected storage units with
 * their attributes. Apart from the mediator and logger, the class holds no state, so its methods
 * share nothing between calls.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Services
{
    public class ServerService
    {
        private IMediator _mediator;
        private ILogger _logger;

        public ServerService(IMediator mediator, ILogger logger)
        {
            _logger = logger;
            _mediator = mediator;
        }

        public async Task<DateTime> SetLastSuccesfulStorageUpdate()
        {
            // Today's UTC date with the time cut to midnight. The returned DateTime is this value
            // before the ToSelrifenDate conversion that is stored.
            var lastPulledDate = DateTime.UtcNow.Date;
            var lastSuccesfulStorageUpdate = new InsertMiscellaneousValueCommand
            {
                Key = "lastsuccessfulstorageupdate",
                Value = lastPulledDate.ToSelrifenDate().ToString()
            };
            await _mediator.Send(lastSuccesfulStorageUpdate);
            return lastPulledDate;
        }

        public async Task SetServerVersion(SoftwareVersionResponse softwareVersion, CancellationToken cancellationToken) {
            var softwareVersionString = softwareVersion?.Version;
            // A null response or an empty version string sends no command at all.
            if (string.IsNullOrEmpty(softwareVersionString)) {
                return;
            }
            _logger.LogInformation("Setting Server Version: {version}", softwareVersionString);
            var command = new InsertMiscellaneousValueCommand { 
                Key = "serverversion", Value = softwareVersionString
            };
            await _mediator.Send(command, cancellationToken);
        }

        public async Task InsertStorageUnitsAndAttributes(ConcurrentBag<StorageUnit> StorageUnits, ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);

            var insertStorageUnitsCommand = new InsertStorageUnitsCommand
            {
                StorageUnits = StorageUnits
            };
            // Units are sent and awaited before attributes, so attribute insertion never starts
            // until the units command has finished.
            await _mediator.Send(insertStorageUnitsCommand);

            var insertStorageUnitAttributesCommand = new InsertStorageUnitAttributesCommand
            {
                StorageUnitAttributes = StorageUnitAttributes
            };
            // Only this second command is given the cancellation token.
            await _mediator.Send(insertStorageUnitAttributesCommand, cancellationToken);
        }
    }
}
