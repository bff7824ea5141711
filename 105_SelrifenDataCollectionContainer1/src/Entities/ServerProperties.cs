/*
 * Server settings: plugin properties text, zone and time zone names including a .NET time zone
 * name, and a StandardBias integer.
 */
namespace Selrifen.DataCollection.Container1.Domain.Entities
{
    public class ServerProperties
    {
        public required string PluginProperties { get; init; }
        public required string ZoneInfoName { get; init; }
        public required string TimeZoneName { get; init; }
        public int StandardBias { get; init; }
        public required string TimeZoneDotNetName { get; init; }
    }
}
