using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Used to provide VM details to BackupJobFactory
    /// Snapshot object is returned from all snapshot calls
    /// Events are accessible throughout the mapping process
    /// </summary>
    public class VmEvent : RubrikEventBase
    {
        /// <summary>
        /// The VM machine information
        /// </summary>
        public VirtualMachineSummary Machine { get; set; }

        /// <summary>
        /// The snapshot details for the vm
        /// </summary>
        public VmSnapshotDetail Snapshot { get; set; }

        /// <summary>
        /// Added to determine if a job has failed, given multiple top level status values
        /// </summary>
        /// <returns></returns>
        public new bool HasFailed() => Event?.EventStatus is "Failure" or "Error" or "Canceled" or "Canceling";
    }
}
