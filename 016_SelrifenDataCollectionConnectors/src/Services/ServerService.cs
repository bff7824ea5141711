/*
 * Records collection results through MediatR commands: the last successful update date and the
 * server version as key-value entries, plus the collected storage units and attributes. Each
 * method builds its command and sends it, and the class keeps no state beyond the mediator and
 * logger.
 */
using Selrifen.DataCollection.TempContainer1.Domain.Commands;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.ManagedAPI;
using DataDomain.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.Services;

public class ServerService
{
	private IMediator _mediator;
	private ILogger _logger;

	public ServerService(
		IMediator mediator,
		ILogger logger)
	{
		_logger = logger;
		_mediator = mediator;
	}

	/// <summary>
	/// Stores today's UTC date at midnight, not the current time, and returns that same date so the
	/// caller works with the value that was saved.
	/// </summary>
	public async Task<DateTime> SetLastSuccesfulStorageUpdate()
	{
		var lastPulledDate = DateTime.UtcNow.Date;
		var lastSuccessfulStorageUpdate = new InsertMiscellaneousValueCommand
		{
			Key = "lastsuccessfulstorageupdate",
			Value = lastPulledDate.ToSelrifenDate().ToString()
		};

		await _mediator.Send(lastSuccessfulStorageUpdate);

		return lastPulledDate;
	}

	public async Task SetServerVersion(SystemResponse systemResponse, CancellationToken cancellationToken)
	{
		var version = systemResponse?.Version;

		// A null response or an empty version sends no command.
		if (string.IsNullOrEmpty(version))
		{
			return;
		}
		
		_logger.LogInformation("Setting Server Version: {version}", version);
		var command = new InsertMiscellaneousValueCommand { Key = "serverversion", Value = version };

		await _mediator.Send(command, cancellationToken);
	}
	
	public async Task InsertStorageUnitsAndAttributes(
		ConcurrentBag<StorageUnit> StorageUnits,
		ConcurrentBag<StorageUnitAttribute> StorageUnitAttributes,
		bool hasFailedRequests,
		CancellationToken cancellationToken)
	{
		// Fails only when nothing was collected and some request failed. Empty collections with no
		// failures still go through both insert commands.
		if (StorageUnits.Count == 0
			&& StorageUnitAttributes.Count == 0
			&& hasFailedRequests)
		{
			var message = $"Data Collection failed without collecting any data. Please verify the log messages.";
			_logger.LogError(message);
			throw new ApplicationException(message);
		}

		_logger.LogInformation("Inserting Storage Units ({StorageUnitsCount}) and Attributes ({AttributesCount})", StorageUnits.Count, StorageUnitAttributes.Count);
		
		// Units are sent before their attributes, and each command is awaited before the next
		// starts.
		var insertStorageUnitsCommand = new InsertStorageUnitsCommand { StorageUnits = StorageUnits };
		await _mediator.Send(insertStorageUnitsCommand);
		
		var insertStorageUnitAttributesCommand = new InsertStorageUnitAttributesCommand { StorageUnitAttributes = StorageUnitAttributes };
		await _mediator.Send(insertStorageUnitAttributesCommand, cancellationToken);
	}
}
