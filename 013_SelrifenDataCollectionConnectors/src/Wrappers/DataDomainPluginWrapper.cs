/*
 * Binds the DataDomain product name to BasePluginWrapper over DataDomainPlugin.
 */
using DataDomain;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class DataDomainPluginWrapper : BasePluginWrapper<DataDomainPlugin>
    {

        /// <summary>
        /// An unmatched name makes every PluginWrapper capability check return false.
        /// </summary>
        public const string ProductName = "DataDomain";
    }
}
