/*
 * Command-line entry point that reads seven or eight positional arguments, sets up tracing and
 * passes the values to FetchData on a ServiceClient, reporting the outcome through the exit code.
 * A wrong argument count or "/?" gives 87, a false result or other exception gives 104, and an
 * exception whose text contains "Could not connect" gives 101.
 */
using System;
using System.Text;

namespace DataDomainPlink
{
    using System.IO;
    using System.Diagnostics;
    using LordeToServiceReference;

    class Program
    {
        static int argLengthWithoutEncrypted = 7;
        static int argLengthWithEncrypted = 8;
        static void Main(string[] args)
        {
            // args[0] is read only after the count check passes, so an empty array never indexes
            // out of range.
            if (args == null || ((args.Length != argLengthWithoutEncrypted) &&
                (args.Length != argLengthWithEncrypted)) ||
                args[0] == "/?")
            {
                Console.WriteLine("Usage: DataDomainPlink.exe ...\n");
                Environment.ExitCode = 87;
                return;
            }

            int index = 0;
            string ClientPath = args[index];
            string Server = args[++index];
            string Username = args[++index];
            string Password = args[++index];
            string commandFullName = args[++index];
            string outputFileFullName = args[++index];
            // This conversion runs before the try block, so a non-numeric trace level is not
            // mapped to an exit code there.
            int TraceLevel = Convert.ToInt32(args[++index]);
            bool IsEncryptPS = false;

            if (args.Length == argLengthWithEncrypted)
                IsEncryptPS = Convert.ToBoolean(args[++index]);


            Trace.AutoFlush = true;

            TraceSource ts = DataDomainPlinkTrace.TraceSource;
            ts.Switch = new SourceSwitch("SourceSwitch", "Verbose");
            // Removing the default listener leaves only the file and console listeners added
            // below.
            ts.Listeners.Remove("Default");

            if (TraceLevel > 0)
            {
                StringBuilder sb = new StringBuilder(Path.GetDirectoryName(outputFileFullName));
                // Every "snapshot" in the output directory becomes "log\beupdate", so
                // C:\x\snapshot gives C:\x\log\beupdate; without that text the log sits in the
                // output directory itself.
                string beupdatelog = sb.Replace(@"snapshot", @"log\beupdate").ToString();
                if (!Directory.Exists(beupdatelog))
                {
                    Directory.CreateDirectory(beupdatelog);
                }
                TextWriterTraceListener logListener = new TextWriterTraceListener(Path.Combine(beupdatelog, "DataDomainPlink.log"));
                ts.Listeners.Add(logListener);
            }
            // Passing false sends trace output to standard output rather than standard error.
            ConsoleTraceListener consoleListener = new ConsoleTraceListener(false);
            consoleListener.Name = "console";
            ts.Listeners.Add(consoleListener);

            try
            {
                ServiceClient CLIClient = new ServiceClient();

                if (!CLIClient.FetchData(ClientPath, Server, Username, Password, commandFullName, outputFileFullName, IsEncryptPS))
                    Environment.ExitCode = 104;

                CLIClient.Close();
            }
            catch (Exception ex)
            {
                string errorMsg = ex.ToString();

                ts.TraceInformation(DateTime.Now.ToString() + ": " + errorMsg);

                if (errorMsg.IndexOf("Could not connect") > -1)
                    Environment.ExitCode = 101;
                else
                    Environment.ExitCode = 104;
            }
        }
    }
}
