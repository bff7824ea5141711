/*
 * Adds nothing to GenericStoragePlugin; all behaviour is inherited.
 */
using GenericStorage;

namespace Ionos
{
    public class IonosPlugin : GenericStoragePlugin
    {
        /// <summary>
        /// Runs only the base parameterless constructor.
        /// </summary>
        public IonosPlugin()
        {
        }
    }
}
