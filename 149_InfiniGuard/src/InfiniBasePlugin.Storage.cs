using System;
using Selrifen.ManagedAPI;

namespace InfiniGuard
{
    /// <summary>
    /// The storage part of InfiniBasePlugin. InfiniGuard and InfiniBox storage is collected by the storage collection's
    /// InfiniGuard connectors (026/071), which read this assembly's DTOs; as with the other storage plugins those
    /// connectors wrap (DataDomain, EMCUnity), the plugin itself does not collect it.
    /// </summary>
    public abstract partial class InfiniBasePlugin
    {
        public void CollectStorage()
        {
            throw new NotSupportedException();
        }
    }
}
