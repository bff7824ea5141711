using System.Data.Linq.Mapping;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Selrifen.DataCollection.CLI.Commands;
using Selrifen.ManagedAPI;

namespace Selrifen.DataCollection.CLI;

/// <summary>
/// Runs a legacy collector plugin ("beupdate" run): one task of one plugin for one backup server, written to a
/// SQLite snapshot.
///
///   {-tc|-b|-ip|-mi|-mo|-p|-dr|-se} -s &lt;server&gt; -e &lt;plugin name&gt; [-r &lt;request id&gt;]
///       [-from &lt;UTC date&gt;] [-to &lt;UTC date&gt;] [-properties &lt;server properties xml&gt;] [-snapshotdir &lt;folder&gt;]
///
/// The task switches and -s/-e/-r are those the support tool (035) and the snapshot upload (042) name; -from/-to
/// (aliases -fd/--from-date, -td/--to-date) and -s's aliases are those of the new command line (056). -tc (test
/// connection) has no switch in the tree. What a run read from the central database is given here instead: the
/// server's plugin properties as the XML the database keeps (&lt;PluginProperties&gt;&lt;Property propid="" value=""/&gt;,
/// plus the entries TimeZoneName, TimeZoneDotNetName and StandardBias), and the snapshot folder (SnapshotDirectory).
/// The snapshot is &lt;snapshot folder&gt;/&lt;plugin&gt;/&lt;server&gt;/&lt;task&gt;/beupdate-&lt;to:yyyyMMdd-HHmmss&gt;_&lt;guid&gt;.db,
/// with the plugin and server names in lower case.
/// </summary>
public static class LegacyBeUpdateHelper
{
    /// <summary>
    /// Task switch → task name (the update types 042 maps to UmpRunServerUpdate command types). "-sc" (storage)
    /// belongs to the new command line and "-c" (custom queries) has no plugin entry point, so neither is here.
    /// </summary>
    private static readonly Dictionary<string, string> TaskMap = new Dictionary<string, string>
    {
        { "-tc", "testconnection" },
        { "-b", "backup" },
        { "-ip", "inprogressjobs" },
        { "-mi", "mediainventory" },
        { "-mo", "mediaop" },
        { "-p", "policy" },
        { "-dr", "disasterrecovery" },
        { "-se", "systemevents" }
    };

    private static string[] Args => Environment.GetCommandLineArgs().Skip(1).ToArray();

    public static bool IsLegacyDataCollection() => Args.Any(TaskMap.ContainsKey);

    public static int RunLegacyDataCollection()
    {
        Logger.SetFallbackWriter((level, message) => Console.WriteLine(message));
        try
        {
            string task = null, server = null, engine = null, propertiesFile = null, snapshotDir = "snapshot";
            // The defaults of the new command line: from the start of 2000 to now, both UTC.
            DateTime from = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc), to = DateTime.UtcNow;
            string[] args = Args;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-s": case "-sn": case "--server-name": server = args[++i]; break;
                    case "-e": case "--connector": engine = args[++i]; break;
                    case "-r": case "-request-id": Console.WriteLine("Request id: " + args[++i]); break;
                    case "-fd": case "-from": case "--from-date": from = ParseUtc(args[++i]); break;
                    case "-td": case "-to": case "--to-date": to = ParseUtc(args[++i]); break;
                    case "-properties": propertiesFile = args[++i]; break;
                    case "-snapshotdir": snapshotDir = args[++i]; break;
                    default:
                        if (TaskMap.ContainsKey(args[i]))
                            task = TaskMap[args[i]];
                        break;
                }
            }
            if (server == null || engine == null)
                throw new ArgumentException("A legacy run needs -s <server> and -e <plugin name>.");

            var properties = ReadProperties(propertiesFile);
            var plugin = (SelrifenPlugin)Activator.CreateInstance(FindPlugin(engine));
            SetPluginProperties(plugin, properties);
            plugin.Server = server;
            plugin.StartDate = from;
            plugin.EndDate = to;
            SetTimeZone(plugin, properties);

            // Engine and server folder names are lower case.
            string folder = Path.Combine(snapshotDir, engine.ToLowerInvariant(), server.ToLowerInvariant(), task);
            Directory.CreateDirectory(folder);
            string snapshot = Path.GetFullPath(Path.Combine(folder, $"beupdate-{to:yyyyMMdd-HHmmss}_{Guid.NewGuid()}.db"));
            Console.WriteLine($"Running {task} of {engine} for {server} from {from:u} to {to:u}; snapshot {snapshot}");
            using (var repository = new Repository(snapshot))
            {
                CreateTables(repository);
                plugin.Repository = repository;
                RunTask(plugin, task);
            }
            Console.WriteLine($"{task} of {engine} for {server} succeeded.");
            return ExitCode.Success;
        }
        catch (Exception e)
        {
            for (var error = e; error != null; error = error.InnerException)
                Console.WriteLine($"{error.GetType().Name}: {error.Message}");
            return ExitCode.Failure;
        }
    }

    /// <summary>
    /// Creates the tables Repository maps in the new snapshot: one for each Table&lt;T&gt; property, named by T's
    /// [Table], with T's [Column] names and types.
    /// </summary>
    private static void CreateTables(Repository repository)
    {
        foreach (PropertyInfo property in typeof(Repository).GetProperties())
        {
            Type type = property.PropertyType;
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(DbLinq.Data.Linq.Table<>))
                continue;
            Type entity = type.GetGenericArguments()[0];
            string table = string.Join(".", (entity.GetCustomAttribute<TableAttribute>()?.Name ?? entity.Name).Split('.').Select(Quote));
            var columns = entity.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Select(member => (Member: member, Column: member.GetCustomAttribute<ColumnAttribute>()))
                .Where(m => m.Column != null)
                .Select(m => Quote(m.Column.Name ?? m.Member.Name) + " " + m.Column.DbType);
            using (var command = repository.CreateCommand())
            {
                command.CommandText = $"CREATE TABLE IF NOT EXISTS {table} ({string.Join(", ", columns)})";
                command.ExecuteNonQuery();
            }
        }
    }

    private static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    private static DateTime ParseUtc(string value) =>
        DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);

    private static void RunTask(SelrifenPlugin plugin, string task)
    {
        switch (task)
        {
            case "testconnection": As<ITestConnection>(plugin, task).TestConnection(); break;
            case "backup": As<IBackupCollector>(plugin, task).CollectBackupLog(); break;
            case "inprogressjobs": As<IInProgressJobsCollector>(plugin, task).CollectInProgressJobs(); break;
            case "mediainventory": As<IMediaInventoryCollector>(plugin, task).CollectMediaInventory(); break;
            case "mediaop": As<IMediaActivityCollector>(plugin, task).CollectMediaActivity(); break;
            case "policy": As<IPolicyCollector>(plugin, task).CollectPolicy(); break;
            case "disasterrecovery": As<IDisasterRecoveryDataCollector>(plugin, task).CollectDisasterRecoveryData(); break;
            case "systemevents": As<ISystemEventsCollector>(plugin, task).CollectSystemEvents(); break;
        }
    }

    private static T As<T>(SelrifenPlugin plugin, string task) where T : class =>
        plugin as T ?? throw new NotSupportedException($"{plugin.GetType().FullName} does not implement {typeof(T).Name}, so it cannot run {task}.");

    /// <summary>
    /// The plugin class whose [Plugin] name is the engine name, among the assemblies beside the exe that
    /// reference the plugin SDK.
    /// </summary>
    private static Type FindPlugin(string engine)
    {
        string sdk = typeof(SelrifenPlugin).Assembly.GetName().Name;
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        foreach (string file in Directory.GetFiles(dir, "*.dll"))
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.LoadFrom(file);
            }
            catch (BadImageFormatException)
            {
                continue;
            }
            if (!assembly.GetReferencedAssemblies().Any(a => a.Name == sdk))
                continue;

            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (Type type in types)
            {
                var attribute = type.GetCustomAttribute<PluginAttribute>();
                if (attribute != null && !type.IsAbstract && typeof(SelrifenPlugin).IsAssignableFrom(type)
                    && string.Equals(attribute.Name, engine, StringComparison.OrdinalIgnoreCase))
                    return type;
            }
        }
        throw new ArgumentException($"No plugin named '{engine}' among the plugin assemblies in {dir}.");
    }

    /// <summary>
    /// Every Property element (propid, value) of the server properties XML; ids match without regard to case.
    /// </summary>
    private static Dictionary<string, string> ReadProperties(string file)
    {
        var properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (file == null)
            return properties;
        var doc = new XmlDocument();
        doc.Load(file);
        foreach (XmlNode property in doc.SelectNodes("//Property"))
            properties[property.Attributes["propid"].Value] = property.Attributes["value"].Value;
        return properties;
    }

    /// <summary>
    /// Each [PluginProperty] property gets the server's value of the same id, or else its declared Default.
    /// </summary>
    private static void SetPluginProperties(SelrifenPlugin plugin, Dictionary<string, string> properties)
    {
        foreach (PropertyInfo property in plugin.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var attribute = property.GetCustomAttribute<PluginPropertyAttribute>();
            if (attribute == null || !property.CanWrite || property.PropertyType == typeof(TimeZoneInfo))
                continue;
            object value = properties.TryGetValue(property.Name, out string given) ? given : attribute.Default;
            if (value != null)
                property.SetValue(plugin, ConvertValue(value, property.PropertyType, property.Name));
        }
    }

    private static object ConvertValue(object value, Type type, string name)
    {
        if (type.IsInstanceOfType(value))
            return value;
        string text = Convert.ToString(value, CultureInfo.InvariantCulture);
        type = Nullable.GetUnderlyingType(type) ?? type;
        if (type.IsEnum)
        {
            // By member name, or by the member's display text ([StringValue]).
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (string.Equals(field.Name, text, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(field.GetCustomAttribute<StringValueAttribute>()?.StringValue, text, StringComparison.OrdinalIgnoreCase))
                    return field.GetValue(null);
            }
            throw new ArgumentException($"'{text}' is not a value of {type.Name} (server property {name}).");
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The server's time zone from the entries the collection adds to the server properties (TimeZoneName,
    /// TimeZoneDotNetName, StandardBias); without them the TimeZone property's default (GMT).
    /// </summary>
    private static void SetTimeZone(SelrifenPlugin plugin, Dictionary<string, string> properties)
    {
        string zoneDefault = Convert.ToString(typeof(SelrifenPlugin).GetProperty(nameof(SelrifenPlugin.TimeZone))
            .GetCustomAttribute<PluginPropertyAttribute>().Default, CultureInfo.InvariantCulture);
        string zoneName = properties.TryGetValue("TimeZoneName", out string name) ? name : zoneDefault;
        plugin.TimeZoneDotNetName = properties.TryGetValue("TimeZoneDotNetName", out string dotNetName) ? dotNetName : zoneName;
        plugin.StandardBias = properties.TryGetValue("StandardBias", out string bias) ? int.Parse(bias, CultureInfo.InvariantCulture) : 0;
        plugin.TimeZone = SelrifenUtils.ConvertTimeZone(zoneName, plugin.TimeZoneDotNetName, plugin.StandardBias);
    }
}
