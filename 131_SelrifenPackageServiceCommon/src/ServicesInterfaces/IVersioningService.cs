/*
 * Declares checks that a package version code is valid, or compatible with a given package type.
 */
namespace Selrifen.Package.Service.Common.ServicesInterfaces
{
    public interface IVersioningService
    {
        bool CheckIfVersionIsCompatible(string packageVersionCode, string packageType);
        bool CheckIfVersionIsValid(string packageVersionCode);
    }
}
