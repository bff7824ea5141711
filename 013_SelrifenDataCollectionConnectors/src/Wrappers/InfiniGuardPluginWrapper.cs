/*
 * Binds the InfiniGuard product name to BasePluginWrapper over InfiniBasePlugin.
 */
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Base;
using InfiniGuard;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class InfiniGuardPluginWrapper : BasePluginWrapper<InfiniBasePlugin>
    {
        /// <summary>
        /// This name must stay distinct from InfiniBox's.
        /// </summary>
        public const string ProductName = "InfiniGuard";
    }
}
