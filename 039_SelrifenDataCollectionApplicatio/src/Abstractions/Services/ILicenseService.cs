namespace Selrifen.DataCollection.Application.Abstractions.Services;

public interface ILicenseService
{
    /// <summary>
    /// Returns the SKU of the valid licence; throws NoValidLicenseFoundException when there is none.
    /// </summary>
    Task<string> GetValidLicenseSkuIfAny(CancellationToken cancellationToken);
}
