/*
 * A MediatR request with no response value, keyed by server id, with playback and capture checks.
 */
using MediatR;

namespace Selrifen.DataCollection.Connectors.Abstractions.Requests
{
    public interface IStorageCollectionRequest : IRequest
    {
        int ServerId { get; set; }
        bool IsPlayback();
        bool IsCapture();
    }
}
