using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;

namespace NetApp
{
    /// <summary>
    /// Holds one log-message constant, the text Coalesce_end.
    /// </summary>
    class LogMessages
    {
        public const string CoalesceEnd = "Coalesce_end";
    }
}
