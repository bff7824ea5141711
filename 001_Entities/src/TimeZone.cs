/*
 * Maps a time zone row: its id, three name forms including the .NET zone name, and standard and
 * daylight bias integers. AdditionalInfoExportReport carries one as timeZone.
 */
using Common;

namespace Entities
{
    public class TimeZone
    {
        [FieldName("timezone_id")]
        public int Id { get; set; }

        [FieldName("timezonename")]
        public string FullName { get; set; }

        [FieldName("zoneinfoname")]
        public string ShortName { get; set; }

        [FieldName("timezonedotnetname")]
        public string DotNetName { get; set; }

        [FieldName("standardbias")]
        public int StandardBias { get; set; }

        [FieldName("daylightbias")]
        public int DaylightBias { get; set; }        
    }
}
