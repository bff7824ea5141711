/*
 * Server flag names, kept as snake_case string literals unlike the PascalCase configuration keys.
 */
namespace Selrifen.DataCollection.Common;

/// <summary>
/// Common Server Flags
/// </summary>
public static class ServerFlags
{
    public const string DisableAllCollections = "disable_all_collections";
    public const string RunInProgressWithBackup = "run_in_progress_with_backup";
}
