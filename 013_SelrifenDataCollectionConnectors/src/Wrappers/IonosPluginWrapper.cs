/*
 * Binds the IONOS product name to BasePluginWrapper over IonosPlugin.
 */
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Base;
using Ionos;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class IonosPluginWrapper : BasePluginWrapper<IonosPlugin>
    {
        /// <summary>
        /// Matching is case-sensitive, so "Ionos" would not match.
        /// </summary>
        public const string ProductName = "IONOS";
    }
}
