/*
 * Routes a storage collection request for one server to the variant that matches the connector's
 * collection method. The handler reads the method from the request's connector and sends a new SSH
 * or REST API request through MediatR, copying the server id, connector and database context
 * unchanged. MediatR then passes that request to whatever handler is registered for its type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.Capture;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using PowerScaleOneFS;
using PowerScaleOneFS.Common;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra;

public class PowerScaleOneFSStorageCollectionRequest : IStorageCollectionRequest
{
    public int ServerId { get; set; }
    public PowerScaleOneFSPlugin? Connector { get; set; }
    public ITempContainer1DatabaseContext? DatabaseContext { get; set; }
        
    public bool IsCapture()
    {
        // A null Connector makes the comparison null-to-value, so this returns false rather than
        // throwing.
        return Connector?.CaptureMode == Selrifen.Capture.Capture.Capture;
    }
        
    public bool IsPlayback()
    {
        return Connector?.CaptureMode == Selrifen.Capture.Capture.Playback;
    }
}

public class PowerScaleOneFSStorageCollectionRequestHandler : IRequestHandler<PowerScaleOneFSStorageCollectionRequest>
{
    private IMediator
        _mediator;

    public PowerScaleOneFSStorageCollectionRequestHandler(ILogger<PowerScaleOneFSStorageCollectionRequestHandler> logger, IMediator mediator, IConfiguration configuration)
    {
        _mediator = mediator;
    }

    public async Task Handle(PowerScaleOneFSStorageCollectionRequest request, CancellationToken cancellationToken)
    {
        // The cancellation token is passed on to the forwarded request.
        switch (request.Connector.CollectionMethod)
        {
            case CollectionMethod.SSH:
                await _mediator.Send(new PowerScaleOneFSStorageCollectionSshRequest
                {
                    ServerId = request.ServerId,
                    Connector = request.Connector,
                    DatabaseContext = request.DatabaseContext,
                }, cancellationToken);
                break;
            case CollectionMethod.RestAPI:
            // Any value other than SSH, including undefined enum values, is handled as REST API.
            default:
                await _mediator.Send(new PowerScaleOneFSStorageCollectionRestApiRequest
                {
                    ServerId = request.ServerId,
                    Connector = request.Connector,
                    DatabaseContext = request.DatabaseContext,
                }, cancellationToken);
                break;
        }
    }
}

/// <summary>
/// These two subtypes add no members, but their distinct types let MediatR pick a separate handler
/// for each.
/// </summary>
public class PowerScaleOneFSStorageCollectionRestApiRequest : PowerScaleOneFSStorageCollectionRequest
{
}

public class PowerScaleOneFSStorageCollectionSshRequest : PowerScaleOneFSStorageCollectionRequest
{
}
