/*
 * Binds a product name to BasePluginWrapper over GenericStoragePlugin.
 */
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Base;
using GenericStorage;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class GenericStoragePluginWrapper : BasePluginWrapper<GenericStoragePlugin>
    {
        /// <summary>
        /// The spaces are part of the name and must match exactly.
        /// </summary>
        public const string ProductName = "S3 Compatible Storage";
    }
}
