/*
 * Defines the command-line options shared across the CLI as lazily created static singletons. Each
 * property builds its option on first access, attaches its aliases, and returns the same instance
 * afterwards. The object registered on the root command is therefore the same one any later code
 * gets through the property when reading parsed values, which System.CommandLine looks up by
 * option instance. Defaults are supplied as factory lambdas, so they are evaluated when parsing
 * needs a default rather than when the option is built.
 */
using Microsoft.Extensions.Logging;
using System.CommandLine;

namespace Selrifen.DataCollection.CLI.Commands;

internal class CommandOptions
{
    /// <summary>
    /// Zero means no timeout was given on the command line; the handler then falls back to the
    /// RequestTimeoutInMinutes configuration setting for any value of zero or less.
    /// </summary>
    internal const int TIMEOUT_DEFAULT_VALUE = 0;

    private static Option<string> _serverOption;
    private static Option<string> _connectorOption;
    private static Option<int> _timeoutOption;
    private static Option<int> _requestIdOption;
    private static Option<DateTime> _fromDateOption;
    private static Option<DateTime> _toDateOption;
    private static Option<LogLevel> _verboseOption;
    private static Option<bool> _verboseTraceOption;
    private static Option<bool> _verboseDebugOption;
    private static Option<bool> _verboseNoneOption;
    private static Option<bool> _stdOutOption;
    private static Option<string> _repositoryFileOption;

    public static Option<string> ServerOption
    {
        get
        {
            if (_serverOption == null)
            {
                // Marked required, so parsing reports an error when neither the name nor any alias
                // is supplied; the connector option below is handled the same way.
                _serverOption = new Option<string>("--server-name", "Backup server name.")
                {
                    IsRequired = true
                };
                _serverOption.AddAlias("-sn");
                _serverOption.AddAlias("-s");
            }

            return _serverOption;
        }
    }

    public static Option<string> ConnectorOption
    {
        get
        {
            if (_connectorOption == null)
            {
                _connectorOption = new Option<string>("--connector", "Selrifen Connector short name.")
                {
                    IsRequired = true
                };
                _connectorOption.AddAlias("-e");
            }

            return _connectorOption;
        }
    }

    public static Option<int> TimeoutOption
    {
        get
        {
            if (_timeoutOption == null)
            {
                // Omitting the option yields TIMEOUT_DEFAULT_VALUE, which the handler treats as a
                // request to read the timeout from configuration.
                _timeoutOption = new Option<int>(
                    "--timeout",
                    () => TIMEOUT_DEFAULT_VALUE,
                    "Collection timeout in minutes.");
                _timeoutOption.AddAlias("-t");
                _timeoutOption.AddAlias("-timeout");
            }

            return _timeoutOption;
        }
    }

    public static Option<int> RequestIdOption
    {
        get
        {
            if (_requestIdOption == null)
            {
                // There is no default factory here, unlike the timeout and date options.
                _requestIdOption = new Option<int>(
                    "-request-id",
                    "The value of request_id from zRequests table."
                );
                _requestIdOption.AddAlias("-r");
            }

            return _requestIdOption;
        }
    }

    public static Option<DateTime> FromDateOption
    {
        get
        {
            if (_fromDateOption == null)
            {
                // The start of the range has a fixed UTC default, independent of when the command
                // runs.
                _fromDateOption = new Option<DateTime>(
                    "--from-date",
                    () => new DateTime(2_000, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                    "FROM date in UTC.");
                _fromDateOption.AddAlias("-fd");
                _fromDateOption.AddAlias("-from");
            }

            return _fromDateOption;
        }
    }

    public static Option<DateTime> ToDateOption
    {
        get
        {
            if (_toDateOption == null)
            {
                // The lambda runs at parse time, so an omitted end date becomes the current UTC
                // time of that run; the handler later stores it in configuration formatted to
                // whole seconds.
                _toDateOption = new Option<DateTime>(
                    "--to-date",
                    () => DateTime.UtcNow,
                    "TO date in UTC.");
                _toDateOption.AddAlias("-td");
                _toDateOption.AddAlias("-to");
            }

            return _toDateOption;
        }
    }

    public static Option<LogLevel> VerboseOption
    {
        get
        {
            if (_verboseOption == null)
            {
                // Parsed into a LogLevel value, so the argument must parse as a LogLevel member;
                // the three boolean shortcuts below are separate options rather than aliases of
                // this one.
                _verboseOption = new Option<LogLevel>("--verbose", "Enables logging for messages at the specified level and higher.");
                _verboseOption.AddAlias("-V");
            }

            return _verboseOption;
        }
    }

    public static Option<bool> VerboseTraceOption
    {
        get
        {
            if (_verboseTraceOption == null)
            {
                // A boolean flag that is true when present; it is a separate option, not an alias,
                // so nothing here makes it set the --verbose value.
                _verboseTraceOption = new Option<bool>("-v", "Shortcut for --verbose trace");
            }

            return _verboseTraceOption;
        }
    }

    public static Option<bool> VerboseDebugOption
    {
        get
        {
            if (_verboseDebugOption == null)
            {
                _verboseDebugOption = new Option<bool>("-d", "Shortcut for --verbose debug");
            }

            return _verboseDebugOption;
        }
    }

    public static Option<bool> VerboseNoneOption
    {
        get
        {
            if (_verboseNoneOption == null)
            {
                _verboseNoneOption = new Option<bool>("-nolog", "Shortcut for --verbose none");
            }

            return _verboseNoneOption;
        }
    }

    public static Option<bool> StdOutOption
    {
        get
        {
            if (_stdOutOption == null)
            {
                _stdOutOption = new Option<bool>("-stdout", "Print the trace log to the standard output");
            }

            return _stdOutOption;
        }
    }

    public static Option<string> RepositoryFile
    {
        get
        {
            if (_repositoryFileOption == null)
            {
                _repositoryFileOption = new Option<string>("-repositoryfile", "SQL Lite beupdate file to be loaded into the database.");
                _repositoryFileOption.AddAlias("-rf");
            }

            return _repositoryFileOption;
        }
    }
}
