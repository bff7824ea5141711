using Selrifen.DataCollection.CLI.Helpers;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Events;

namespace Selrifen.DataCollection.CLI.Logging;

/// <summary>
/// Builds the run's Serilog logger: the level the command line gives (--verbose, -v, -d, -nolog), else the
/// configured Logging:LogLevel:Default, else Information; written to the console.
/// </summary>
public class SerilogFactory
{
    public Serilog.ILogger Logger { get; private set; }

    public static SerilogFactory CreateLogger(IServiceProvider services, IParseResultHelper helper)
    {
        var configuration = services.GetRequiredService<IConfiguration>();
        var level = helper.GetLogLevel()
            ?? (Enum.TryParse(configuration["Logging:LogLevel:Default"], true, out LogLevel configured) ? configured : LogLevel.Information);
        var loggerConfiguration = new LoggerConfiguration();
        if (level != LogLevel.None)
        {
            loggerConfiguration.MinimumLevel.Is(ToSerilogLevel(level)).WriteTo.Console();
        }

        return new SerilogFactory { Logger = loggerConfiguration.CreateLogger() };
    }

    private static LogEventLevel ToSerilogLevel(LogLevel level) => level switch
    {
        LogLevel.Trace => LogEventLevel.Verbose,
        LogLevel.Debug => LogEventLevel.Debug,
        LogLevel.Information => LogEventLevel.Information,
        LogLevel.Warning => LogEventLevel.Warning,
        LogLevel.Error => LogEventLevel.Error,
        _ => LogEventLevel.Fatal
    };
}
