using System.CommandLine;
using System.CommandLine.Builder;
using Microsoft.Extensions.Hosting;

namespace Selrifen.DataCollection.CLI;

/// <summary>
/// The command line and the host that Program.Main runs the new (non-legacy) collections in.
/// </summary>
public class BaseProgram
{
    /// <summary>
    /// The root command. 056's RootDataCollectionCommand (with its "-sc" storage subcommand) takes its place once
    /// the storage pipeline it needs is in the build; until then the root only prints help.
    /// </summary>
    protected static CommandLineBuilder BuildCommandLine() =>
        new CommandLineBuilder(new RootCommand("Run data collection"));

    /// <summary>
    /// Settings come from the environment and appsettings.json; the raw arguments are not added as configuration
    /// (single-dash options such as "-sc" are not configuration switches), they are parsed by the command line.
    /// </summary>
    protected static IHostBuilder CreateHostBuilder(HostBuilderConfig config) =>
        Host.CreateDefaultBuilder();
}
