/*
 * Binds the InfiniBox product name to BasePluginWrapper over InfiniBasePlugin.
 */
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;
using InfiniGuard;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    /// <summary>
    /// InfiniGuard wraps the same plugin type, so only the product name separates them.
    /// </summary>
    public class InfiniBoxPluginWrapper : BasePluginWrapper<InfiniBasePlugin>
    {
        public const string ProductName = "InfiniBox";
    }
}
