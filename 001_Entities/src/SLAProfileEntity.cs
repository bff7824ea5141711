/*
 * Two classes. SLAProfileEntity holds one profile's settings, each property named exactly like its
 * FieldNameAttribute string. SlaSettings holds two integer settings and has no attribute tags.
 * Most profile settings are nullable, so an unset value stays null rather than zero. The id, name,
 * guid, description, time zone, frequency flag, error mask and last-attempt flag are not nullable.
 */
using Common;
using System;

namespace Entities
{
    public class SLAProfileEntity
    {
        [FieldNameAttribute("slaprofile_id")]
        public int slaprofile_id { get; set; }
        [FieldNameAttribute("slaprofilename")]
        public string slaprofilename { get; set; }
        /// <summary>
        /// slaprofile_guid is a Guid value type, so a profile that never had one set holds
        /// Guid.Empty rather than null.
        /// </summary>
        [FieldNameAttribute("slaprofile_guid")]
        public Guid slaprofile_guid { get; set; }
        [FieldNameAttribute("slaprofiledesc")]
        public string slaprofiledesc { get; set; }
        [FieldNameAttribute("timezone_id")]
        public int timezone_id { get; set; }
        [FieldNameAttribute("frequencyenabled")]
        public bool frequencyenabled { get; set; }
        [FieldNameAttribute("minoperationalretentiondays")]
        public int? minoperationalretentiondays { get; set; }
        [FieldNameAttribute("maxoperationalretentiondays")]
        public int? maxoperationalretentiondays { get; set; }
        [FieldNameAttribute("windowstarthour")]
        public short? windowstarthour { get; set; }
        [FieldNameAttribute("windowendhour")]
        public short? windowendhour { get; set; }
        /// <summary>
        /// Flags like this one are byte? rather than bool, so besides null they can hold any value
        /// from 0 to 255; frequencyenabled is the only bool in the class.
        /// </summary>
        [FieldNameAttribute("windowincludesweekends")]
        public byte? windowincludesweekends { get; set; }
        /// <summary>
        /// maxbytesperjob is the only double here, so it can hold values beyond the int range used
        /// elsewhere.
        /// </summary>
        [FieldNameAttribute("maxbytesperjob")]
        public double? maxbytesperjob { get; set; }
        [FieldNameAttribute("maxdayssincefull")]
        public short? maxdayssincefull { get; set; }
        [FieldNameAttribute("maxdayssincebackup")]
        public short? maxdayssincebackup { get; set; }
        [FieldNameAttribute("minarchiveretentiondays")]
        public int? minarchiveretentiondays { get; set; }
        [FieldNameAttribute("archivefrequency")]
        public int? archivefrequency { get; set; }
        [FieldNameAttribute("archivecycle")]
        public int? archivecycle { get; set; }
        [FieldNameAttribute("maxarchivespercycle")]
        public short? maxarchivespercycle { get; set; }
        /// <summary>
        /// errormask is a plain int, so every profile carries a value, 0 when nothing set it.
        /// </summary>
        [FieldNameAttribute("errormask")]
        public int errormask { get; set; }
        /// <summary>
        /// Unlike its byte? neighbours, onlyconsiderlastattempt is a non-nullable byte and reads as
        /// 0 when unset.
        /// </summary>
        [FieldNameAttribute("onlyconsiderlastattempt")]
        public byte onlyconsiderlastattempt { get; set; }
        [FieldNameAttribute("frequencyincludesweekends")]
        public byte? frequencyincludesweekends { get; set; }
        [FieldNameAttribute("zerobytefullissuccess")]
        public byte? zerobytefullissuccess { get; set; }
        [FieldNameAttribute("oneoccurrencewrt")]
        public byte? oneoccurrencewrt { get; set; }
        [FieldNameAttribute("fulloneoccurrencewrt")]
        public byte? fulloneoccurrencewrt { get; set; }
        [FieldNameAttribute("onceamonth")]
        public byte? onceamonth { get; set; }
        [FieldNameAttribute("fullonceamonth")]
        public byte? fullonceamonth { get; set; }
    }

    /// <summary>
    /// SlaSettings has no FieldNameAttribute tags, unlike SLAProfileEntity above, and both of its
    /// values default to 0.
    /// </summary>
    public class SlaSettings
    {
        public int MaxDaysFirstCollection { get; set; }
        public int MinutesBetweenCalculations { get; set; }
    }
}
