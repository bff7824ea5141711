// Stand-in for IIS's Microsoft.Web.Administration (not served by any registry; IIS can't be had here): only the
// members the installers call. Sites are the lines "<name>\t<started|stopped>[\t<port>[\t<app pool>]]" of the file
// $IIS_STANDIN_SITES (the one stubs/WindowsCommands' appcmd keeps; default /tmp/iis-standin-sites); a site has one
// http binding on its port and one application "/" in its pool. Starting or stopping a site rewrites its line.
// Application pools and applicationHost.config sections live in the process (committed values shared by every
// ServerManager).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting = 0, Started = 1, Stopping = 2, Stopped = 3, Unknown = 4 }

    public sealed class ServerManager : IDisposable
    {
        internal static readonly Dictionary<string, ApplicationPool> Pools = new Dictionary<string, ApplicationPool>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, Dictionary<string, object>> Committed = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
        private Configuration hostConfiguration;

        internal static string SitesFile =>
            Environment.GetEnvironmentVariable("IIS_STANDIN_SITES") ?? Path.Combine(Path.GetTempPath(), "iis-standin-sites");

        public SiteCollection Sites =>
            new SiteCollection(File.Exists(SitesFile)
                ? File.ReadAllLines(SitesFile).Where(l => l.Length > 0).Select(l => new Site(l.Split('\t')))
                : Enumerable.Empty<Site>());

        public ApplicationPoolCollection ApplicationPools { get; } = new ApplicationPoolCollection();

        public Configuration GetApplicationHostConfiguration() => hostConfiguration ?? (hostConfiguration = new Configuration());

        public void CommitChanges() => hostConfiguration?.Commit();

        public void Dispose() { }
    }

    public sealed class ApplicationPoolCollection
    {
        public ApplicationPool this[string name]
        {
            get
            {
                lock (ServerManager.Pools)
                {
                    if (!ServerManager.Pools.TryGetValue(name, out var pool))
                        ServerManager.Pools[name] = pool = new ApplicationPool { Name = name };
                    return pool;
                }
            }
        }
    }

    public sealed class ApplicationPool
    {
        public string Name { get; internal set; }
        public ObjectState State { get; private set; } = ObjectState.Started;
        public int RecycleCount { get; private set; }
        public ObjectState Start() => State = ObjectState.Started;
        public ObjectState Stop() => State = ObjectState.Stopped;
        public ObjectState Recycle() { RecycleCount++; return State; }
    }

    public sealed class SiteCollection : List<Site>
    {
        internal SiteCollection(IEnumerable<Site> sites) : base(sites) { }

        public Site this[string name] => Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public sealed class Site
    {
        internal Site(string[] fields)
        {
            Name = fields[0];
            State = fields.Length > 1 && fields[1] == "stopped" ? ObjectState.Stopped : ObjectState.Started;
            var port = fields.Length > 2 && int.TryParse(fields[2], out var p) ? p : 80;
            Bindings = new List<Binding> { new Binding { Protocol = "http", EndPoint = new IPEndPoint(IPAddress.Any, port) } };
            var application = new Application { Path = "/", ApplicationPoolName = fields.Length > 3 ? fields[3] : "DefaultAppPool" };
            application.VirtualDirectories.Add(new VirtualDirectory { Path = "/" });
            Applications = new List<Application> { application };
        }

        public string Name { get; }
        public ObjectState State { get; private set; }
        public IList<Binding> Bindings { get; }
        public IList<Application> Applications { get; }

        public ObjectState Start() => SetState(ObjectState.Started);
        public ObjectState Stop() => SetState(ObjectState.Stopped);

        private ObjectState SetState(ObjectState state)
        {
            var file = ServerManager.SitesFile;
            var lines = File.ReadAllLines(file).Select(l =>
            {
                var f = l.Split('\t');
                if (f[0] != Name) return l;
                f[1] = state == ObjectState.Started ? "started" : "stopped";
                return string.Join("\t", f);
            }).ToArray();
            File.WriteAllLines(file, lines);
            return State = state;
        }
    }

    public sealed class Binding
    {
        public string Protocol { get; set; }
        public IPEndPoint EndPoint { get; set; }
        /// <summary>"address:port:host header", as IIS writes it ("*:80:").</summary>
        public string BindingInformation => $"{(EndPoint.Address.Equals(IPAddress.Any) ? "*" : EndPoint.Address.ToString())}:{EndPoint.Port}:";
    }

    public sealed class Application
    {
        public string Path { get; set; }
        public string ApplicationPoolName { get; set; }
        public IList<VirtualDirectory> VirtualDirectories { get; } = new List<VirtualDirectory>();
    }

    public sealed class VirtualDirectory
    {
        public string Path { get; set; }
        public string PhysicalPath { get; set; }
    }

    public sealed class Configuration
    {
        private readonly List<ConfigurationSection> sections = new List<ConfigurationSection>();

        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            var key = sectionPath + "|" + locationPath;
            var section = sections.FirstOrDefault(s => s.Key == key);
            if (section == null)
            {
                Dictionary<string, object> committed;
                lock (ServerManager.Committed)
                    ServerManager.Committed.TryGetValue(key, out committed);
                section = new ConfigurationSection(key, committed);
                sections.Add(section);
            }
            return section;
        }

        internal void Commit()
        {
            lock (ServerManager.Committed)
                foreach (var s in sections)
                    ServerManager.Committed[s.Key] = new Dictionary<string, object>(s.Attributes);
        }
    }

    public sealed class ConfigurationSection
    {
        internal ConfigurationSection(string key, Dictionary<string, object> committed)
        {
            Key = key;
            Attributes = committed != null ? new Dictionary<string, object>(committed) : new Dictionary<string, object>();
        }

        internal string Key { get; }
        internal Dictionary<string, object> Attributes { get; }

        public object this[string attributeName]
        {
            get { return Attributes.TryGetValue(attributeName, out var v) ? v : null; }
            set { Attributes[attributeName] = value; }
        }
    }
}
