/*
 * Reads named entries from a server model's property list and turns them into strings, enums or a
 * TimeZoneInfo. Most lookups match propid case-insensitively. GetArchiveSelection and
 * GetDatabaseAuthentication instead compare propid exactly against lower-case ids, and compare
 * values against fixed, case-sensitive labels. Strict lookups throw ArgumentException when the
 * property is absent or its value is not recognised. GetCollectionMethod and GetFolderDepthLevel
 * fall back to a default instead.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using PowerScaleOneFS.Common;

namespace Selrifen.DataCollection.Connectors.Helpers;

public static class ServerModelPropertyHelper
{
    /// <summary>
    /// Only the property's presence is required. If it exists with a null value, null is returned,
    /// and GetYesNoSelection then reaches its invalid-value exception.
    /// </summary>
    public static string? GetRequiredProperty(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        // When several properties share the id, the first one wins.
        var property = properties.FirstOrDefault(x => propertyId.Equals(x.propid, StringComparison.InvariantCultureIgnoreCase));
        if (property is null) throw new ArgumentException($"{propertyId} is required.");
        return property.value;
    }

    /// <summary>
    /// Returns null both when the property is missing and when its value is null.
    /// </summary>
    public static string? GetProperty(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        var property = properties.FirstOrDefault(x => propertyId.Equals(x.propid, StringComparison.InvariantCultureIgnoreCase));
        return property?.value;
    }

    public static ArchiveSelection GetArchiveSelection(List<ServerModelProperty> properties)
    {
        string propertyId = "archiveselection";
        // This is an exact, case-sensitive match, so a property stored as "ArchiveSelection" is
        // reported as missing.
        var property = properties.FirstOrDefault(x => x.propid == propertyId);
        if (property is null) throw new ArgumentException($"{propertyId} is required.");

        // Values must match these labels character for character; for example, "default: off" is
        // rejected.
        if (property.value == "Default: Off") return ArchiveSelection.DefaultOff;
        if (property.value == "Archive from this server") return ArchiveSelection.ArchiveFromThisServer;
        if (property.value == "Archive to this server") return ArchiveSelection.ArchiveToThisServer;

        throw new ArgumentException($"Invalid value for {propertyId}.");
    }


    public static YesNoSelection GetYesNoSelection(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        // The null-forgiving operator only silences the compiler. A null value compares unequal to
        // both strings and ends in the exception below.
        string value = ServerModelPropertyHelper.GetRequiredProperty(properties, propertyId)!;

        if (string.Equals(value, "Yes", StringComparison.InvariantCultureIgnoreCase)) return YesNoSelection.Yes;
        if (string.Equals(value, "No", StringComparison.InvariantCultureIgnoreCase)) return YesNoSelection.No;

        throw new ArgumentException($"Invalid value for {propertyId}.");
    }
    /// <summary>
    /// Follows the same exact-match rules as GetArchiveSelection and accepts only "SQL" and
    /// "Windows".
    /// </summary>
    public static Authentication GetDatabaseAuthentication(List<ServerModelProperty> properties)
    {
        string propertyId = "databaseauthentication";
        var property = properties.FirstOrDefault(x => x.propid == propertyId);
        if (property is null) throw new ArgumentException($"{propertyId} is required.");

        if (property.value == "SQL") return Authentication.SQL;
        if (property.value == "Windows") return Authentication.Windows;

        throw new ArgumentException($"Invalid value for {propertyId}.");
    }

    public static TimeZoneInfo GetTimezone(IEnumerable<IServerModelProperty> properties)
    {
        string propertyId = "timezonedotnetname";
        var property = properties.FirstOrDefault(x => propertyId.Equals(x.propid, StringComparison.InvariantCultureIgnoreCase));
        if (property is null) throw new ArgumentException($"{propertyId} is required.");

        // The value must be a system time-zone id. An unknown id makes FindSystemTimeZoneById
        // throw TimeZoneNotFoundException, and a null value makes it throw ArgumentNullException.
        return TimeZoneInfo.FindSystemTimeZoneById(property.value!);
    }

    public static CollectionMethod GetCollectionMethod(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        string property = ServerModelPropertyHelper.GetProperty(properties, propertyId)!;

        // Only "SSH", in any case, selects SSH. A missing property, a null value or any other text
        // gives RestAPI.
        if (string.Equals(property, "SSH", StringComparison.InvariantCultureIgnoreCase)) return CollectionMethod.SSH;

        return CollectionMethod.RestAPI;
    }

    public static FolderDepthLevel GetFolderDepthLevel(IEnumerable<IServerModelProperty> properties, string propertyId)
    {
        string property = ServerModelPropertyHelper.GetProperty(properties, propertyId)!;

        // The names Zero to Four are matched ignoring case. Anything else, including a missing
        // property, maps to Zero.
        if (string.Equals(property, "Zero", StringComparison.InvariantCultureIgnoreCase)) return FolderDepthLevel.Zero;
        if (string.Equals(property, "One", StringComparison.InvariantCultureIgnoreCase)) return FolderDepthLevel.One;
        if (string.Equals(property, "Two", StringComparison.InvariantCultureIgnoreCase)) return FolderDepthLevel.Two;
        if (string.Equals(property, "Three", StringComparison.InvariantCultureIgnoreCase)) return FolderDepthLevel.Three;
        if (string.Equals(property, "Four", StringComparison.InvariantCultureIgnoreCase)) return FolderDepthLevel.Four;

        return FolderDepthLevel.Zero;
    }
}
