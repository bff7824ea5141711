/*
 * Read-only view of parsed command-line values; the base command handler copies several into
 * configuration and uses Timeout to choose the collection deadline.
 */
using Selrifen.DataCollection.Common.Enums;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.CLI.Helpers
{
    public interface IParseResultHelper
    {
        string Connector { get; }

        DataCollectionType DataCollectionType { get; }

        int? RequestId { get; }

        string ServerName { get; }

        DateTime ToDate { get; }

        bool WriteToDatabase { get; }

        int Timeout { get; }

        string SnapshotFile { get; }

        LogLevel? GetLogLevel();
    }
}
