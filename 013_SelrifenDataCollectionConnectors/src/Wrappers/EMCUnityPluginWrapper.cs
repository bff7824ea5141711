/*
 * Binds the EMCUnity product name to BasePluginWrapper over EMCUnityPlugin.
 */
using EMCUnity;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class EMCUnityPluginWrapper : BasePluginWrapper<EMCUnityPlugin>
    {
        /// <summary>
        /// PluginWrapper dispatches on this exact string.
        /// </summary>
        public const string ProductName = "EMCUnity";
    }
}
