using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Selrifen.Package.Service.Common.Extensions;
using Selrifen.Package.Service.Common.ServicesInterfaces;

namespace Selrifen.Package.Service
{
    /// <summary>
    /// Runs the package service: checks the packages folder the database names, registers the packages
    /// already in it, then watches it until the process is stopped (Ctrl+C or SIGTERM).
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var builder = Host.CreateApplicationBuilder(args);
            builder.Services.AddPackageServiceDependencies();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // Windows file owners (ACLs) can't be read here: the stand-in names the Unix owner.
                builder.Services.AddTransient<IFileSystemService, FileOwnerSid.UnixOwnerFileSystemService>();
            }
            using var host = builder.Build();

            var packageService = host.Services.GetRequiredService<IPackageService>();
            if (!packageService.ValidatePreRequisites(out var message))
            {
                Console.Error.WriteLine(message);
                return 1;
            }
            await packageService.PreProcessAllValidPackageFiles();
            packageService.InitializePackageWatcher();
            Console.WriteLine("Watching the packages folder");
            await host.RunAsync();
            packageService.CancelPackageWatcher();
            return 0;
        }
    }
}
