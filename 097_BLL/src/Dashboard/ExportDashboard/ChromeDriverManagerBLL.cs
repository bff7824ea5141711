/*
 * Ends every running process named exactly chromedriver and writes each success or failure to the
 * console. A failed kill is caught, so the loop goes on to the remaining processes.
 */
using System;

namespace BLL.Dashboard.ExportDashboard
{
    public class ChromeDriverManagerBLL
    {
        public static void KillChromeDriver()
        {
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();

            foreach (var process in processes)
            {
                // The name comparison is exact and case-sensitive.
                if (process.ProcessName == "chromedriver")
                {
                    try
                    {
                        process.Kill();
                        Console.WriteLine("ChromeDriver process killed.");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Error killing ChromeDriver process: {ex.Message}");
                    }
                }
            }
        }
    }
}
