/*
 * Registers the six package-service interfaces with their concrete classes as transient, so every
 * resolution builds a fresh instance, and returns the same collection so calls can be chained.
 */
using Selrifen.Package.Service.Common.ServicesInterfaces;
using Selrifen.Package.Service.Common.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.Package.Service.Common.Extensions
{
    public static class IServiceCollectionExtensions
    {
        public static IServiceCollection AddPackageServiceDependencies(this IServiceCollection services)
        {
            // Because registrations are transient, each VersioningService gets its own
            // RepositoryService instance.
            services.AddTransient<IRepositoryService, RepositoryService>();
            services.AddTransient<IFileSystemService, FileSystemService>();
            services.AddTransient<IVersioningService, VersioningService>();
            services.AddTransient<IXmlParserService, XmlParserService>();
            services.AddTransient<IZipHandlerService, ZipHandlerService>();
            services.AddTransient<IPackageService, PackageService>();
            return services;
        }
    }
}
