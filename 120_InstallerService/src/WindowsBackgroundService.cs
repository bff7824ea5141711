/*
 * Runs the installer service as a hosted background loop: each pass calls
 * InstallerService.UpgradeDCS, then waits RegistryHelper.PollDBInterval milliseconds, until the
 * stopping token is cancelled. An exception from a pass is logged as fatal, and the loop goes on
 * to the next pass.
 */
using Common;
using Microsoft.Extensions.Hosting;
using System.Reflection;

namespace InstallerService
{
    public class WindowsBackgroundService : BackgroundService
    {
        private readonly Logger _logger;

        public WindowsBackgroundService()
        {
            _logger = new Logger(Assembly.GetExecutingAssembly().GetName().Name);
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            _logger.Info("Selrifen Installer Service Starts Successfully.");
            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    InstallerService.UpgradeDCS(_logger);
                }
                catch (Exception ex)
                {
                    _logger.Fatal($"Installer Service failed with exception", ex);
                }

                try
                {
                    // Cancelling during the delay logs the stop message, and the loop condition
                    // then ends the loop.
                    await Task.Delay(RegistryHelper.PollDBInterval, stoppingToken);
                }
                catch (TaskCanceledException)
                {
                    _logger.Info($"Selrifen Installer Service Stops Successfully.");
                }
            }
        }
    }
}
