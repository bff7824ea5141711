using Selrifen.DataCollection.CLI.Commands;
using Selrifen.DataCollection.Common.Enums;
using Microsoft.Extensions.Logging;
using System.CommandLine.Parsing;

namespace Selrifen.DataCollection.CLI.Helpers
{
    /// <summary>
    /// Reads the collection's values from a parsed command line (the options of CommandOptions).
    /// </summary>
    public class ParseResultHelper : IParseResultHelper
    {
        private readonly ParseResult _parseResult;

        private ParseResultHelper(ParseResult parseResult)
        {
            _parseResult = parseResult;
        }

        public static IParseResultHelper Create(ParseResult parseResult) => new ParseResultHelper(parseResult);

        public string Connector => _parseResult.GetValueForOption(CommandOptions.ConnectorOption);

        /// <summary>
        /// The subcommand names the collection: "-sc" is the storage collection.
        /// </summary>
        public DataCollectionType DataCollectionType => _parseResult.CommandResult.Command.Name switch
        {
            RunStorageFrameworkDataCollectionCommand.CommandName => DataCollectionType.Storage,
            var name => throw new InvalidOperationException($"{name} is not a data collection command.")
        };

        public int? RequestId => _parseResult.FindResultFor(CommandOptions.RequestIdOption) == null
            ? null
            : _parseResult.GetValueForOption(CommandOptions.RequestIdOption);

        public string ServerName => _parseResult.GetValueForOption(CommandOptions.ServerOption);

        public DateTime ToDate => _parseResult.GetValueForOption(CommandOptions.ToDateOption);

        /// <summary>
        /// A collection always ends in the central database (committed, or uploaded in remote mode).
        /// </summary>
        public bool WriteToDatabase => true;

        public int Timeout => _parseResult.GetValueForOption(CommandOptions.TimeoutOption);

        public string SnapshotFile => _parseResult.GetValueForOption(CommandOptions.RepositoryFile);

        /// <summary>
        /// -v, -d and -nolog stand for --verbose trace, debug and none; without any of them the configured level applies.
        /// </summary>
        public LogLevel? GetLogLevel()
        {
            if (_parseResult.GetValueForOption(CommandOptions.VerboseTraceOption)) return LogLevel.Trace;
            if (_parseResult.GetValueForOption(CommandOptions.VerboseDebugOption)) return LogLevel.Debug;
            if (_parseResult.GetValueForOption(CommandOptions.VerboseNoneOption)) return LogLevel.None;
            return _parseResult.FindResultFor(CommandOptions.VerboseOption) == null
                ? null
                : _parseResult.GetValueForOption(CommandOptions.VerboseOption);
        }
    }
}
