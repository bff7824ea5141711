using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Small helpers of the pages: enum members as list items, the hours of a day, the default time zone,
    /// and whether an action gets a toolbar button.
    /// </summary>
    public static class UtilsWebUI
    {
        /// <summary>The hours of a day, in the order of EScheduleGroupHours' flags (Zero..TwentyThree).</summary>
        public static readonly string[] hours = Enumerable.Range(0, 24).Select(h => h.ToString("00") + ":00").ToArray();

        /// <summary>Each member of the enum as (name, value).</summary>
        public static List<KeyValuePair<string, int>> GetPairFromEnum(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<object>()
                .Select(value => new KeyValuePair<string, int>(Enum.GetName(enumType, value), Convert.ToInt32(value)))
                .ToList();
        }

        /// <summary>
        /// The full name of the time zone this server runs in, from the list the application server gives;
        /// empty when the list has none of that name.
        /// </summary>
        public static string GetDefaultTimeZone(global::Entities.TimeZone[] timeZones)
        {
            if (timeZones == null)
                return string.Empty;
            var local = TimeZoneInfo.Local;
            var zone = timeZones.FirstOrDefault(tz => string.Equals(tz.DotNetName, local.Id, StringComparison.OrdinalIgnoreCase))
                ?? timeZones.FirstOrDefault(tz => string.Equals(tz.DotNetName, local.StandardName, StringComparison.OrdinalIgnoreCase));
            return zone?.FullName ?? string.Empty;
        }

        /// <summary>An action gets a button unless the licence check (ModuleLicenseUtil.EnableDisableUi) disabled it.</summary>
        public static bool IsActionButtonVisible(Action action)
        {
            return action != null && action.Enabled;
        }
    }
}
