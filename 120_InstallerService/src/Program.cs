using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace InstallerService
{
    public static class Program
    {
        /// <summary>
        /// The Windows service "Selrifen Installer Service" (run from a console it runs the same loop until Ctrl+C).
        /// </summary>
        public static void Main(string[] args)
        {
            Host.CreateDefaultBuilder(args)
                .UseWindowsService(options => options.ServiceName = "SelrifenInstallerService")
                .ConfigureServices(services => services.AddHostedService<WindowsBackgroundService>())
                .Build()
                .Run();
        }
    }
}
