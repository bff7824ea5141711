using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.TempContainer1.Domain;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra
{
    /// <summary>
    /// Carries the server id, the connector settings and the database context that one storage
    /// collection run works with.
    /// </summary>
    public class CohesityStorageCollectionRequest : IStorageCollectionRequest
    {
        public int ServerId { get; set; }
        public global::Cohesity.Plugin? Connector { get; set; }
        public ITempContainer1DatabaseContext DatabaseContext { get; set; }

        /// <summary>
        /// Both checks are false when no connector is set.
        /// </summary>
        public bool IsCapture() => Connector?.CaptureMode == Selrifen.Capture.Capture.Capture;

        public bool IsPlayback() => Connector?.CaptureMode == Selrifen.Capture.Capture.Playback;
    }
}
