/*
 * Two column-mapped records. CachedReport locates a cached output of a saved report by derived
 * type GUID string, UTC cache date, file name and full path. FavoriteSavedReportDto pairs a saved
 * report id with its name.
 */
namespace Entities.Reports {
using System;
using Common;

    public class CachedReport
    {
        [FieldName("savedreport_id")]
        public int savedreport_id { get; set; }

        [FieldName("reportderivedtype_guid")]
        public string reportderivedtype_guid { get; set; }

        [FieldName("cache_dateutc")]
        public DateTime cache_dateutc { get; set; }

        [FieldName("cache_filename")]
        public string cache_filename { get; set; }

        [FieldName("cache_fullpath")]
        public string cache_fullpath { get; set; }
    }

    public class FavoriteSavedReportDto
    {
        [FieldName("savedreport_id")]
        public int savedreport_id { get; set; }

        [FieldName("savedreport_name")]
        public string savedreport_name { get; set; }
    }

}
