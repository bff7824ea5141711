/*
 * Named process exit codes: zero for success, one for failure.
 */
using System.CommandLine;

namespace Selrifen.DataCollection.CLI.Commands;

public static class ExitCode
{
    public const int Success = 0;
    public const int Failure = 1;
}
