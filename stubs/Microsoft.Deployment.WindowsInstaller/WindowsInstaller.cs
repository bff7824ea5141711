// Stand-in for WiX DTF's Microsoft.Deployment.WindowsInstaller (the custom-action API, not served by any registry).
// Windows Installer hands a custom action a Session: its properties by name (an unset property reads as ""),
// and a log. Here a test or host fills the properties itself, as msiexec would from the MSI and its command line,
// and the log lines go to Session.LogLines and, when WINDOWS_INSTALLER_LOG is set, to that file.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success = 0,
        UserExit = 1,
        Failure = 2,
        Suspend = 3,
        NotExecuted = 4,
        SkipRemainingActions = 5
    }

    /// <summary>Marks a public static ActionResult X(Session) method as a custom-action entry point.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
        public CustomActionAttribute() { }
        public CustomActionAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class Session
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.Ordinal);

        public List<string> LogLines { get; } = new List<string>();

        /// <summary>The properties set so far (for the stand-in's host, which prints them after an action).</summary>
        public IEnumerable<KeyValuePair<string, string>> Properties => properties;

        /// <summary>Windows Installer properties; an unset one reads as the empty string.</summary>
        public string this[string property]
        {
            get { return properties.TryGetValue(property, out var value) ? value : string.Empty; }
            set { properties[property] = value ?? string.Empty; }
        }

        public void Log(string msg)
        {
            LogLines.Add(msg);
            var file = Environment.GetEnvironmentVariable("WINDOWS_INSTALLER_LOG");
            if (!string.IsNullOrEmpty(file))
                File.AppendAllText(file, msg + Environment.NewLine);
        }

        public void Log(string format, params object[] args) => Log(string.Format(format, args));
    }
}
