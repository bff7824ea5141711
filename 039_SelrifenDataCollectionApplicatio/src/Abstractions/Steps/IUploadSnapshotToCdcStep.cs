namespace Selrifen.DataCollection.Application.Abstractions.Steps;

public interface IUploadSnapshotToCdcStep
{
    Task Run(CancellationToken cancellationToken);
}
