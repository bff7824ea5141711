/*
 * Wraps a LogLevel; if it is never set, it holds Trace, the enum's zero value.
 */
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class ServerLogLevel
    {
        public LogLevel LogLevel { get; set; }
    }
}
