/*
 * Pairs a CommandType with the number of requests that may run concurrently for it.
 */
namespace Entities
{
    public class CommandConcurrencySetting
    {
        public CommandType CommandType { get; set; }

        public int ConcurrentRequests { get; set; }
    }
}
