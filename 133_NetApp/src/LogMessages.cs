using Selrifen.ManagedAPI;
using Selrifen.Security;
using Selrifen.Capture;
using Selrifen.Shared;
using Selrifen.Shared.Schedule;
using NetApp.Manage;

namespace NetApp
{
    class LogMessages
    {
        /// <summary>
        /// Log text marking the end of a coalesce step.
        /// </summary>
        public const string CoalesceEnd = "Coalesce_end";
    }
}
