/*
 * Two metering targets numbered from 1, so a default zero names neither.
 */
namespace Entities.AwsMetering
{
    public enum MeterLicensingFor
    {
        UI = 1, DCS = 2
    }
}
