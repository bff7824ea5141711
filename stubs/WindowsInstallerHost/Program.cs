// Stand-in for Windows Installer's custom-action server: as msiexec does for a DTF custom action, loads the
// custom-action assembly, finds the public static method marked [CustomAction] with the entry's name, and calls it
// with a Session holding the properties given. Usage:
//   mono WindowsInstallerHost.exe <custom action dll> <entry> [PROPERTY=value ...]
// Prints the session's log, then "ActionResult=<result>" and every property as "PROPERTY=value" (one a line);
// exits 0 for Success, 1 otherwise (an action that throws fails).
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Deployment.WindowsInstaller;

namespace WindowsInstallerHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WindowsInstallerHost <custom action dll> <entry> [PROPERTY=value ...]");
                return 2;
            }
            var entry = Assembly.LoadFrom(args[0]).GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m.Name == args[1] && m.GetCustomAttribute<CustomActionAttribute>() != null);
            if (entry == null)
            {
                Console.Error.WriteLine($"no custom action {args[1]} in {args[0]}");
                return 2;
            }
            var session = new Session();
            foreach (var property in args.Skip(2))
            {
                int at = property.IndexOf('=');
                session[property.Substring(0, at)] = property.Substring(at + 1);
            }
            ActionResult result;
            try
            {
                result = (ActionResult)entry.Invoke(null, new object[] { session });
            }
            catch (TargetInvocationException ex)
            {
                // An action that throws has failed: the installer logs the exception and goes on as for Failure.
                session.Log(ex.InnerException.ToString());
                result = ActionResult.Failure;
            }
            foreach (var line in session.LogLines) Console.WriteLine(line);
            Console.WriteLine("ActionResult=" + result);
            foreach (var pair in session.Properties) Console.WriteLine(pair.Key + "=" + pair.Value);
            return result == ActionResult.Success ? 0 : 1;
        }
    }
}
