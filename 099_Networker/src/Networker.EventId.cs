using Selrifen.ManagedAPI;

namespace Networker
{
    /// <summary>
    /// Log levels TimeLogger passes to Logger.LogLine; DOMLOGGER is the flag added to a level for messages that
    /// also go to the data collection log.
    /// </summary>
    public static class EventId
    {
        public const int ERROR = Logger.Error;
        public const int WARN = Logger.Warning;
        public const int INFO = Logger.Info;
        public const int DEBUG = Logger.Debug;
        public const int VERBOSE = Logger.Verbose;
        public const int DOMLOGGER = Logger.DOM;
    }
}
