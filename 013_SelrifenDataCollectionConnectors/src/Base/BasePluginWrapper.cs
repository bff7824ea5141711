using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.ManagedAPI;

namespace Selrifen.DataCollection.Connectors.Base;

/// <summary>
/// Capabilities are read from the interfaces T implements, so they are fixed per plugin type and
/// need no instance.
/// </summary>
public abstract class BasePluginWrapper<T> where T : SelrifenPlugin
{
    /// <summary>
    /// Indicates if T has backup activity collection
    /// </summary>
    public static bool HasBackupActivityCollection()
    {
        return typeof(IBackupCollector).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Indicates if T has in-progress jobs collection
    /// </summary>
    public static bool HasInProgressJobsCollection()
    {
        return typeof(IInProgressJobsCollector).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Indicates if T has policy collection
    /// </summary>
    public static bool HasPolicyCollection()
    {
        return typeof(IPolicyCollector).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Indicates if T has legacy storage collection
    /// </summary>
    public static bool HasLegacyStorageCollection()
    {
        // Legacy storage maps to IMediaInventoryCollector, not IStorageCollector; a type can
        // report both.
        return typeof(IMediaInventoryCollector).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Indicates if T has storage collection
    /// </summary>
    public static bool HasStorageCollection()
    {
        return typeof(IStorageCollector).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Gets property by Id / returns value or throws error if not found
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    protected static string GetRequiredProperty(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        // Id matching ignores case, and when ids repeat the first match wins.
        IServerModelProperty? property = properties.FirstOrDefault(x => propertyId.Equals(x.propid, StringComparison.InvariantCultureIgnoreCase));
        if (property == null)
        {
            throw new ArgumentException($"{propertyId} is required.");
        }
        // The value itself is not checked, so a present property with a null or empty value is
        // returned as is.
        return property.value;
    }

    /// <summary>
    /// Gets property by Id / returns value or null if not found
    /// </summary>
    protected static string? GetProperty(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        return properties.FirstOrDefault(x => propertyId.Equals(x.propid, StringComparison.InvariantCultureIgnoreCase))?.value;
    }

    /// <summary>
    /// Gets Archive Selection value from a server property list
    /// </summary>
    /// <param name="properties">List of server properties</param>
    /// <returns>Archive selection</returns>
    /// <exception cref="ArgumentException"></exception>
    protected static Selrifen.ManagedAPI.ArchiveSelection GetArchiveSelection(List<ServerModelProperty> properties)
    {
        string propertyId = "archiveselection";
        // Unlike GetRequiredProperty, the id match here is exact and case-sensitive, so
        // "ArchiveSelection" would count as missing.
        ServerModelProperty? property = properties.FirstOrDefault(x => x.propid == propertyId);
        if (property == null)
        {
            throw new ArgumentException($"{propertyId} is required.");
        }

        // Values must match these display strings exactly, case included; any other text throws.
        return property.value switch
        {
            "Default: Off" => Selrifen.ManagedAPI.ArchiveSelection.DefaultOff,
            "Archive from this server" => Selrifen.ManagedAPI.ArchiveSelection.ArchiveFromThisServer,
            "Archive to this server" => Selrifen.ManagedAPI.ArchiveSelection.ArchiveToThisServer,
            _ => throw new ArgumentException($"Invalid value for {propertyId}.")
        };
    }

    /// <summary>
    /// Reads a required Yes/No property; the value match ignores case, so "yes" and "YES" both give
    /// Yes.
    /// </summary>
    protected static Selrifen.ManagedAPI.YesNoSelection GetYesNoSelection(List<ServerModelProperty> properties, string propertyId)
    {
        var value = GetRequiredProperty(properties, propertyId);

        if (string.Equals(value, "Yes", StringComparison.InvariantCultureIgnoreCase))
            return Selrifen.ManagedAPI.YesNoSelection.Yes;
        if (string.Equals(value, "No", StringComparison.InvariantCultureIgnoreCase))
            return Selrifen.ManagedAPI.YesNoSelection.No;

        throw new ArgumentException($"Invalid value for {propertyId}.");
    }

    /// <summary>
    /// Gets Database Authentication value from a server property list
    /// </summary>
    /// <param name="properties">List of server properties</param>
    /// <returns>Database authentication selection</returns>
    /// <exception cref="ArgumentException"></exception>
    protected static Selrifen.ManagedAPI.Authentication GetDatabaseAuthentication(List<ServerModelProperty> properties)
    {
        string propertyId = "databaseauthentication";
        // Exact, case-sensitive id match, as in GetArchiveSelection.
        ServerModelProperty? property = properties.FirstOrDefault(x => x.propid == propertyId);
        if (property == null)
        {
            throw new ArgumentException($"{propertyId} is required.");
        }
        // Only "SQL" and "Windows" are accepted, with exact case.
        return property.value switch
        {
            "SQL" => Selrifen.ManagedAPI.Authentication.SQL,
            "Windows" => Selrifen.ManagedAPI.Authentication.Windows,
            _ => throw new ArgumentException($"Invalid value for {propertyId}.")
        };
    }

    /// <summary>
    /// Gets timezone info value from a server property list
    /// </summary>
    /// <param name="properties">List of server properties</param>
    /// <returns>Timezone Info</returns>
    /// <exception cref="ArgumentException"></exception>
    protected static TimeZoneInfo GetTimezone(IEnumerable<IServerModelProperty> properties)
    {
        string propertyId = "timezonedotnetname";

        var property = properties.FirstOrDefault(x => propertyId.Equals(x.propid, StringComparison.InvariantCultureIgnoreCase));
        if (property == null)
        {
            throw new ArgumentException($"{propertyId} is required.");
        }

        // The value is passed straight to the system lookup, so an unknown id throws
        // TimeZoneNotFoundException rather than ArgumentException.
        return TimeZoneInfo.FindSystemTimeZoneById(property.value);
    }
}
