/*
 * Implements the IVAPIHostCallback contract that WcfTransport wraps in an InstanceContext for each
 * duplex VAPIHostClient. Each instance creates one random Guid when it is constructed and returns
 * it from ClientIdentifier, so every client built with a new callback object reports a different
 * identifier. Every event handler has an empty body, so repository, connection, inventory, backup
 * group, save point and job notifications from the service are accepted and do nothing.
 */
using System;
using System.ServiceModel;
using vRanger.vRangerWCF;

namespace vRanger.vRangerTransport
{
    public class vRangerAPICallbackImpl : IVAPIHostCallback
    {
        /// <summary>
        /// Set once for each callback object, and not shared between instances.
        /// </summary>
        private Guid clientguid = Guid.NewGuid();

        /// <summary>
        /// Returns the same Guid on every call for the life of this object.
        /// </summary>
        public System.Guid ClientIdentifier()
        {
            return clientguid;
        }

        /// <summary>
        /// Like every handler below, it ignores its argument and returns straight away.
        /// </summary>
        public void OnRepositoryChanged(RepositoryEventArgs e)
        {
        }

        public void OnSavePointVMChanged(SavePointVM e)
        {
        }

        public void OnConnectionAdded(Connection e)
        {
        }

        public void OnConnectionRemoved(Connection e)
        {
        }

        public void OnConnectionChanged(Connection e)
        {
        }

        public void OnNoConnections()
        {
        }

        public void OnInventoryNodeAdded(Entity e)
        {
        }

        public void OnInventoryNodeRemoved(Entity e)
        {
        }

        public void OnInventoryNodeChanged(Entity e)
        {
        }

        public void OnInventoryNodeMoved(Entity e)
        {
        }

        public void OnInventoryRefreshBegin()
        {
        }

        public void OnInventoryRootBeginLoad(string ConnectionName)
        {
        }

        public void OnInventoryRootLoadFailure(InventoryLoadFailureEventArgs e)
        {
        }

        public void OnHostLoadCompleted()
        {
        }

        public void OnBackupGroupAdded(Entity e)
        {
        }

        public void OnBackupGroupRemoved(Entity e)
        {
        }

        public void OnBackupGroupChanged(Entity e)
        {
        }

        public void OnSavePointAdded(SavePoint e)
        {
        }

        public void OnSavePointRemoved(SavePoint e)
        {
        }

        public void OnSavePointChanged(SavePoint e)
        {
        }

        public void OnSavePointAddedFailure(SavePointExceptionEventArgs e)
        {
        }

        public void OnSavePointRemovedFailure(SavePointExceptionEventArgs e)
        {
        }

        public void OnSavePointChangedFailure(SavePointExceptionEventArgs e)
        {
        }

        public void OnJobChanged(JobEventArgs e)
        {
        }

        public void OnJobTemplateChanged(JobTemplateEventArgs e)
        {
        }

        public void OnJobTaskChanged(Task e)
        {
        }
    }
}
