/*
 * Builds the root command. It creates the instance-level options and registers them, together with
 * the shared CommandOptions options, as global options so the storage subcommand inherits them. It
 * then adds that subcommand. Invoked on its own, the root command prints its help.
 */
using System.CommandLine;
using System.CommandLine.NamingConventionBinder;

namespace Selrifen.DataCollection.CLI.Commands;

public class RootDataCollectionCommand : RootCommand
{
    public Option<int> BackupChunkSizeOption;
    private Option<string> QueryListOption;

    private Option<string> DbServerNameOption;
    private Option<string> DbInstanceNameOption;
    private Option<string> DbDatabaseNameOption;
    private Option<string> DbUserNameOption;
    private Option<string> DbPasswordOption;

    public RootDataCollectionCommand() : base("Run data collection")
    {
        // Must run before CreateRootCommand, which registers these fields; otherwise null options
        // would be added.
        CreateGlobalOptions();
        CreateRootCommand();
        Add(new RunStorageFrameworkDataCollectionCommand());
        // Re-invokes this command with -h, so running without a subcommand shows help instead of
        // collecting.
        Handler = CommandHandler.Create(() => this.Invoke("-h"));
        // Tokens that match no option or command do not fail parsing.
        TreatUnmatchedTokensAsErrors = false;
    }

    private void CreateGlobalOptions()
    {
        // The int.MaxValue default leaves the chunk size without a practical limit unless it is
        // set; this field is public while the other options here are private.
        BackupChunkSizeOption = new Option<int>(
                    "--backup-chunk-size",
                    () => int.MaxValue,
                    "Number of hours per commit to query from the backup server.");
        BackupChunkSizeOption.AddAlias("-bcs");
        BackupChunkSizeOption.AddAlias("-backupchunksize");

        // Defaults to an empty string when no override ID is given.
        QueryListOption = new Option<string>(
                    "--query-list",
                    () => string.Empty,
                    "XDM query list override ID.");
        QueryListOption.AddAlias("-querylist");

        CreateDatabaseArguments();
    }

    private void CreateDatabaseArguments()
    {
        // Each database option defaults to an empty string rather than null when omitted.
        DbServerNameOption = new Option<string>(
            "--db-server",
            () => string.Empty,
            "SQL server name.");
        DbServerNameOption.AddAlias("-S");

        DbInstanceNameOption = new Option<string>(
            "--db-instance",
            () => string.Empty,
            "SQL server instance name.");
        DbInstanceNameOption.AddAlias("-I");

        DbDatabaseNameOption = new Option<string>(
            "--db-database",
            () => string.Empty,
            "SQL database name.");
        DbDatabaseNameOption.AddAlias("-D");

        DbUserNameOption = new Option<string>(
            "--db-user",
            () => string.Empty,
            "SQL user name.");
        DbUserNameOption.AddAlias("-U");

        DbPasswordOption = new Option<string>(
            "--db-password",
            () => string.Empty,
            "SQL user password.");
        DbPasswordOption.AddAlias("-P");
    }

    private void CreateRootCommand()
    {
        // Global options apply to this command and every subcommand added to it, such as the
        // storage collection command.
        AddGlobalOption(CommandOptions.VerboseTraceOption);
        AddGlobalOption(CommandOptions.VerboseDebugOption);
        AddGlobalOption(CommandOptions.VerboseNoneOption);
        AddGlobalOption(CommandOptions.StdOutOption);
        AddGlobalOption(CommandOptions.ServerOption);
        AddGlobalOption(CommandOptions.ConnectorOption);
        AddGlobalOption(CommandOptions.TimeoutOption);
        AddGlobalOption(CommandOptions.VerboseOption);
        AddGlobalOption(BackupChunkSizeOption);
        AddGlobalOption(CommandOptions.FromDateOption);
        AddGlobalOption(CommandOptions.ToDateOption);
        AddGlobalOption(CommandOptions.RequestIdOption);
        AddGlobalOption(CommandOptions.RepositoryFile);
        AddGlobalOption(QueryListOption);
        AddGlobalOption(DbServerNameOption);
        AddGlobalOption(DbInstanceNameOption);
        AddGlobalOption(DbDatabaseNameOption);
        AddGlobalOption(DbUserNameOption);
        AddGlobalOption(DbPasswordOption);
    }
}
