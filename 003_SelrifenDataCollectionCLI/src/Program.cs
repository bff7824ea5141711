/*
 * Runs RestSharp version resolution first, then hands a legacy data-collection call to its own
 * handler and returns that exit code; otherwise it parses args with a hosted command line and
 * returns the invoked command's exit code after the log is flushed.
 */
using System.CommandLine;
using System.CommandLine.Builder;
using System.CommandLine.Hosting;
using System.CommandLine.Parsing;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Serilog;

namespace Selrifen.DataCollection.CLI;

public class Program : BaseProgram
{
    private static async Task<int> Main(string[] args)
    {
        ResolveRestSharpByVersion();
        // Check if this is being called as legacy data collection
        if (LegacyBeUpdateHelper.IsLegacyDataCollection())
        {
            return LegacyBeUpdateHelper.RunLegacyDataCollection();
        }
        
        var config = new HostBuilderConfig { Args = args };
        var commandLine = BuildCommandLine()
            .UseHost(_ => CreateHostBuilder(config))
            .UseDefaults()
            .Build();

        var result = await commandLine.InvokeAsync(args);
        // Serilog's static logger is closed and flushed here so buffered events are written before
        // the process exits.
        Log.CloseAndFlush();
        return result;
    }
} 
