/*
 * Builds the property list for one server. It starts with the plugin properties parsed from the
 * XML stored for that connector and server name, then adds four entries for the server name and
 * its time zone data. The combined list is returned to the caller, and nothing here writes back to
 * the store.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Connectors;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Container1.Domain.Queries;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class GetServerPropertiesStep(
    ILogger<GetServerPropertiesStep> logger,
    IMediator mediator)
    : IGetServerPropertiesStep
{
    private readonly ILogger<GetServerPropertiesStep> _logger = logger;
    private readonly IMediator _mediator = mediator;

    public async Task<IEnumerable<IServerModelProperty>> Run(string connector, string serverName, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running step {step}", nameof(GetServerPropertiesStep));

        var query = new GetServerPropertiesQuery()
        {
            Connector = connector,
            ServerName = serverName
        };

        var serverProperties = await _mediator.Send(query, cancellationToken);

        // The entries below are added after the parsed ones. Server takes the passed serverName,
        // not a value from the stored properties.
        var properties = ServerModelProperty.XmlToProperties(serverProperties.PluginProperties);

        properties.Add(new ServerModelProperty()
        {
            propid = "Server",
            value = serverName
        });

        properties.Add(new ServerModelProperty()
        {
            propid = "TimeZoneName",
            value = serverProperties.TimeZoneName
        });

        // StandardBias is the only value here that is not already text, so its string form is
        // stored like the others.
        properties.Add(new ServerModelProperty()
        {
            propid = "StandardBias",
            value = serverProperties.StandardBias.ToString()
        });

        properties.Add(new ServerModelProperty()
        {
            propid = "TimeZoneDotNetName",
            value = serverProperties.TimeZoneDotNetName
        });

        _logger.LogTrace("Server properties: {@properties}", properties);

        return properties;
    }
}
