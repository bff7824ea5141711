/*
 * Writes the results and metadata of a storage pull through MediatR commands: a marker for the
 * last successful update, a server version, and batches of storage units with their attributes.
 * Each method builds one or two commands and awaits mediator.Send, so the registered handlers do
 * the actual persisting. The only shared state is the mediator and logger passed to the
 * constructor.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.GenericStorage.Infra;

public class ServerService
    {
        IMediator _mediator;
        ILogger _logger;

        public ServerService(IMediator mediator, ILogger logger)
        {
            _logger = logger;
            _mediator = mediator;
        }

        /// <summary>
        /// Saves today's UTC date through SelrifenUtils.ToSelrifenDate and returns that same date, so
        /// callers get the value that was stored.
        /// </summary>
        public async Task<DateTime> SetLastSuccesfulStorageUpdate()
        {
            // Taking .Date truncates to midnight UTC, so repeated calls on the same UTC day store
            // and return the same value.
            var lastPulledDate = DateTime.UtcNow.Date;
            // The stored value is the string form of whatever ToSelrifenDate returns, while the
            // caller gets back the plain DateTime.
            await _mediator.Send(new InsertMiscellaneousValueCommand() { Key = "lastsuccessfulstorageupdate", Value = SelrifenUtils.ToSelrifenDate(lastPulledDate).ToString() });
            return lastPulledDate;
        }

        public async Task SetServerVersion(CancellationToken cancellationToken)
        {
            var version = "";
            if (String.IsNullOrEmpty(version)) return;
            _logger.LogInformation("Setting Server Version: {version}", version);
            await _mediator.Send(new InsertMiscellaneousValueCommand() { Key = "serverversion", Value = version }, cancellationToken);
        }

        public async Task InsertStorageUnitsAndAttributes(ConcurrentBag<StorageUnit> StorageUnits, ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes, CancellationToken cancellationToken)
        {
            // ConcurrentBag.Count is a snapshot taken when logging, so it only reflects items
            // already added at that moment.
            _logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);
            await _mediator.Send(new InsertStorageUnitsCommand() { StorageUnits = StorageUnits });
            // This send starts only after the unit insert has completed, because each send is
            // awaited in turn. An exception from the first send means the attributes are never
            // sent.
            await _mediator.Send(new InsertStorageUnitAttributesCommand() { StorageUnitAttributes = StorageUnitAttributes }, cancellationToken);
        }
}
