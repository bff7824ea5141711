/*
 * Reads the optional BypassPackageVersionChecking flag; a missing key gives false, so version
 * checking stays on.
 */
using Microsoft.Extensions.Configuration;

namespace Selrifen.Package.Service.Common.Extensions
{
    public static class IConfigurationExtensions
    {
        public static bool IsPackageVersionCheckingBypassEnabled(this IConfiguration configuration) => configuration.GetValue<bool?>("BypassPackageVersionChecking") ?? false;
    }
}
