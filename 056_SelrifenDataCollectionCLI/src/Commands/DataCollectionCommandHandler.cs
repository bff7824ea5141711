/*
 * Runs one data collection invocation and turns its outcome into a process exit code. InvokeAsync
 * resolves the timeout and copies parsed command-line values into the shared configuration. Unless
 * running remotely, it then checks the license and the server's disable flag. It logs the
 * configuration and hands off to the subclass's RunUpdate with the timeout's cancellation token.
 * Any exception from those steps is logged and reported as exit code 1; only a completed RunUpdate
 * yields 0.
 */
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.CLI.Helpers;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Common.Exceptions;
using Selrifen.DataCollection.Container1.Domain.Queries;

using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.CommandLine.Invocation;
using System.Diagnostics;

namespace Selrifen.DataCollection.CLI.Commands;

public abstract class DataCollectionCommandHandler : ICommandHandler
{
    protected readonly ILogger _logger;
    protected readonly IConfiguration _configuration;
    private readonly ILicenseService _licenseService;
    private readonly IMediator _mediator;

    protected DataCollectionCommandHandler(
        ILogger logger,
        IConfiguration configuration,
        ILicenseService licenseService,
        IMediator mediator)
    {
        _logger = logger;
        _configuration = configuration;
        _licenseService = licenseService;
        _mediator = mediator;
    }

    /// <summary>
    /// Synchronous entry point that blocks on the async path until it finishes.
    /// </summary>
    public int Invoke(InvocationContext context) =>
        InvokeAsync(context).GetAwaiter()
            .GetResult();

    public Task<int> InvokeAsync(InvocationContext context) =>
        InvokeAsync(ParseResultHelper.Create(context.ParseResult));

    public async Task<int> InvokeAsync(IParseResultHelper helper)
    {
        var watch = Stopwatch.StartNew();
        _logger.LogInformation(
            "Starting data collection with {buildId}, {environment}",
            Branded.BuildId,
            Environment.CommandLine);

        var requestTimeoutInMinutes = helper.Timeout;

        // A timeout of zero or less means none was given, and int.Parse then reads the configured
        // value. This sits outside the try block, so a missing or non-numeric setting throws to
        // the caller instead of becoming exit code 1.
        if (helper.Timeout <= 0)
        {
            requestTimeoutInMinutes = int.Parse(_configuration["RequestTimeoutInMinutes"]);
        }
        // Minutes are converted to seconds for the watcher, for example 30 minutes becomes 1800
        // seconds.
        var watcher = new TimeoutWatcher(_logger, TimeSpan.FromMinutes(requestTimeoutInMinutes).TotalSeconds);

        var exitCode = 1;
        try
        {
            // Runs before the license check and RunUpdate so that code reading configuration
            // afterwards sees the values from this command line.
            SetContextValuesToConfiguration(helper);

            if (_configuration.GetValue<bool>("IsRemoteDataCollection"))
            {
                _logger.LogTrace("Running as Remote Data Collection");
            }
            else
            {
                // The SKU is stored in configuration before the disable-flag check and before
                // RunUpdate runs.
                var licenseSKU = await _licenseService.GetValidLicenseSkuIfAny(watcher.CancellationToken);
                SetSkuToConfiguration(licenseSKU);
                await ThrowExceptionIfDataCollectionsAreDisabled(watcher.CancellationToken);
            }

            LogConfigurationValues();

            await RunUpdate(helper, watcher.CancellationToken);

            exitCode = 0;
        }
        catch (OperationCanceledException)
        {
            _logger.LogError("Operation has been canceled.");
        }
        catch (NoValidLicenseFoundException ex)
        {
            _logger.LogError(ex, "No valid license was found.");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error has occurred.");
        }
        finally
        {
            watch.Stop();
        }
        _logger.LogInformation("Ellapsed time: {elapsed}", watch.Elapsed);
        return exitCode;
    }

    private void SetSkuToConfiguration(string sku)
    {
        _configuration["LicenseSKU"] = sku;
    }

    private void SetContextValuesToConfiguration(IParseResultHelper helper)
    {
        _configuration["ConnectorServerName"] = helper.ServerName;
        _configuration["Connector"] = helper.Connector;
        _configuration["DataCollectionType"] = helper.DataCollectionType.ToString();
        _configuration["ToDate"] = helper.ToDate.ToString("yyyy-MM-dd HH:mm:ss");
        // A missing request id is written as "0".
        _configuration["RequestId"] = helper.RequestId.GetValueOrDefault().ToString();
        _configuration["SnapshotFile"] = helper.SnapshotFile;
    }

    private async Task ThrowExceptionIfDataCollectionsAreDisabled(CancellationToken cancellationToken)
    {
        // A null query result means the server is unknown and raises KeyNotFoundException, while a
        // true flag raises a general exception; both end in the generic catch and exit code 1.
        var serverFlag = await _mediator.Send(new GetServerFlagQuery { Setting = "disable_all_collections" }, cancellationToken)
                     ?? throw new KeyNotFoundException("Server does not exist.");

        if (serverFlag.Value)
        {
            throw new Exception("Collections are disabled for this server, re-enable in server properties.");
        }
    }

    public abstract Task RunUpdate(
        IParseResultHelper helper,
        CancellationToken cancellationToken);

    private void LogConfigurationValues()
    {
        var configDictionary = new Dictionary<string, object>();

        foreach (var section in _configuration.GetChildren())
        {
            BuildDictionary(configDictionary, section);
        }

        _logger.LogTrace("Configuration: {@config}", configDictionary);
    }

    private static void BuildDictionary(Dictionary<string, object> config, IConfigurationSection section, string parentPath = "")
    {
        // Builds colon-separated paths, so keys in nested dictionaries are full paths: a section
        // Logging with child LogLevel holding Default=Info gives config["Logging"] = {
        // "Logging:LogLevel" = { "Logging:LogLevel:Default" = "Info" } }.
        string currentPath = string.IsNullOrEmpty(parentPath) ? section.Key : parentPath + ":" + section.Key;

        if (section.Value != null)
        {
            config[currentPath] = section.Value;
        }

        Dictionary<string, object> childConfig = null;
        foreach (var child in section.GetChildren())
        {
            // Created once per section and reassigned on each loop; when a section has both a
            // value and children, this dictionary replaces the value stored above.
            childConfig ??= new Dictionary<string, object>();
            config[currentPath] = childConfig;
            BuildDictionary(childConfig, child, currentPath);
        }
    }
}
