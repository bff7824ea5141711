using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Services
{
    public class ServerService
    {
        private readonly IMediator _mediator;
        private readonly ILogger _logger;

        public ServerService(IMediator mediator, ILogger logger)
        {
            _logger = logger;
            _mediator = mediator;
        }

        /// <summary>
        /// Records today's UTC date under the key lastsuccessfulstorageupdate and returns that date
        /// to the caller.
        /// </summary>
        public async Task<DateTime> SetLastSuccesfulStorageUpdate()
        {
            var lastPulledDate = DateTime.UtcNow.Date;
            await _mediator.Send(new InsertMiscellaneousValueCommand
            {
                Key = "lastsuccessfulstorageupdate",
                Value = lastPulledDate.ToSelrifenDate().ToString()
            });
            return lastPulledDate;
        }

        /// <summary>
        /// Stores the cluster's software version under the key serverversion; a missing cluster
        /// response or version writes nothing.
        /// </summary>
        public async Task SetServerVersion(ClusterResponse cluster, CancellationToken cancellationToken)
        {
            var version = cluster?.ClusterSoftwareVersion;
            if (string.IsNullOrEmpty(version))
            {
                return;
            }
            _logger.LogInformation("Setting Server Version: {version}", version);
            await _mediator.Send(new InsertMiscellaneousValueCommand { Key = "serverversion", Value = version }, cancellationToken);
        }

        /// <summary>
        /// Storage units are inserted before their attributes.
        /// </summary>
        public async Task InsertStorageUnitsAndAttributes(ConcurrentBag<StorageUnit> storageUnits, ConcurrentBag<StorageUnitAttribute> storageUnitAttributes, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", storageUnits.Count, storageUnitAttributes.Count);

            await _mediator.Send(new InsertStorageUnitsCommand { StorageUnits = storageUnits }, cancellationToken);

            await _mediator.Send(new InsertStorageUnitAttributesCommand { StorageUnitAttributes = storageUnitAttributes }, cancellationToken);
        }
    }
}
