/*
 * Binds the PowerScaleOneFS product name to BasePluginWrapper over PowerScaleOneFSPlugin. The
 * capability checks that PluginWrapper calls on this class come from that base.
 */
using PowerScaleOneFS;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Base;
using Microsoft.Extensions.Logging;
using static PowerScaleOneFS.Common.Constants;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    /// <summary>
    /// Wrapper for the PowerScaleOneFS plugin.
    /// </summary>
    public class PowerScaleOneFSPluginWrapper : BasePluginWrapper<PowerScaleOneFSPlugin>
    {
        /// <summary>
        /// Must match the caller's product name exactly.
        /// </summary>
        public const string ProductName = "PowerScaleOneFS";

    }
}
