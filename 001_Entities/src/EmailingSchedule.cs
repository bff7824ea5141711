/*
 * Describes one emailing schedule for a command object: the emailed objects, the schedule id,
 * recipients, subject and message, file types, and switches for email, export, UNC save, caching,
 * zipping and extra content. Two id lists arrive as comma-separated strings. Each has a private
 * setter that stores the raw text and parses it into a matching List<int>. The remaining
 * properties are plain values tagged with FieldName strings, several of them ints or nullable
 * rather than bools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Entities
{
    public class EmailingSchedule
    {
        [Common.FieldName("commandobject_id")]
        public int CommandObjectId { get; set; }
        /// <summary>
        /// This holds a single id, while EmailedObjectCommandobjectIds below holds a parsed list;
        /// the two exist side by side.
        /// </summary>
        [Common.FieldName("emailedobjectcommandobject_id")]
        public int EmailedObjectCommandobjectId { get; set; }
        [Common.FieldName("commandobjecttype_id")]
        public int CommandObjecttypeId { get; set; }
        [Common.FieldName("schedule_id")]
        public int ScheduleId { get; set; }
        [Common.FieldName("EmailBlocIds")]
        public string EmailBlocIdsCsv
        {
            get
            {
                return _emailBlocIdsCsv;
            }
            private set
            {
                this._emailBlocIdsCsv = value;
                // Parses the same way as EmailBloc.ZoneIdsCsv. "4,9" yields [4, 9], and null or
                // empty yields an empty list. A non-numeric piece makes int.Parse throw after the
                // raw text is stored.
                this.EmailBlocIds = !string.IsNullOrEmpty(this._emailBlocIdsCsv) ? this._emailBlocIdsCsv.Split(',').Select(it => int.Parse(it)).ToList() : new List<int>();
            }
        }
        private string _emailBlocIdsCsv = null;
        /// <summary>
        /// There is no initializer or constructor, so EmailBlocIds is null until the CSV setter
        /// runs or a caller assigns it.
        /// </summary>
        public List<int> EmailBlocIds { get; set; }

        [FieldName("EmailedObjectCommandObjectIds")]
        public string EmailedObjectCommandobjectIdsCsv
        {
            get
            {
                return _emailedObjectCommandobjectIdsCsv;
            }
            private set
            {
                this._emailedObjectCommandobjectIdsCsv = value;
                this.EmailedObjectCommandobjectIds = !string.IsNullOrEmpty(this._emailedObjectCommandobjectIdsCsv) ? this._emailedObjectCommandobjectIdsCsv.Split(',').Select(it => int.Parse(it)).ToList() : new List<int>();
            }
        }
        private string _emailedObjectCommandobjectIdsCsv = null;
        /// <summary>
        /// Likewise null until its CSV setter runs or it is assigned. Assigning it directly leaves
        /// the CSV string unchanged.
        /// </summary>
        public List<int>EmailedObjectCommandobjectIds { get; set; }

        [Common.FieldName("emailingschedule_name")]
        public string EmailingScheduleName { get; set; }
        [Common.FieldName("absoluteURI")]
        public string AbsoluteURI { get; set; }
        [Common.FieldName("emails")]
        public string Emails { get; set; }
        [Common.FieldName("emailsSubject")]
        public string EmailsSubject { get; set; }
        [FieldName("include_email_bloc_name_in_subject")]
        public bool IncludeEmailBlocNameInSubject { get; set; }
        [Common.FieldName("emailsMessage")]
        public string EmailsMessage { get; set; }
        [Common.FieldName("personalization_sid")]
        public string PersonalizationSid { get; set; }
        [Common.FieldName("username")]
        public string UserName { get; set; }
        [Common.FieldName("filetypes")]
        public string FileTypes { get; set; }
        /// <summary>
        /// EmailEnabled and ExportEnabled are ints, not bools, and this class does not restrict
        /// their values.
        /// </summary>
        [Common.FieldName("email_enable")]
        public int EmailEnabled { get; set; }
        [Common.FieldName("export_enable")]
        public int ExportEnabled { get; set; }
        /// <summary>
        /// ExportProviderEnabled is nullable, unlike the two switches above.
        /// </summary>
        [Common.FieldName("exportprovider_enable")]
        public int? ExportProviderEnabled { get; set; }
        [Common.FieldName("uncpath")]
        public string UNCPath { get; set; }
        [Common.FieldName("saveoption")]
        public int SaveOption { get; set; }
        [Common.FieldName("include_criteria")]
        public bool IncludeCriteria { get; set; }
        [Common.FieldName("Include_report_description")]
        public bool IncludeReportDescription { get; set; }
        [Common.FieldName("include_report_url")]
        public bool IncludeReportURL { get; set; }
        [Common.FieldName("jrvcache_enable")]
        public int ObladexCacheEnabled { get; set; }

        [Common.FieldName("reportderivedtype_guid")]
        public Guid ReportDerivedTypeGuid { get; set; }

        [Common.FieldName("altavex_export_enable")]
        public bool AltaVexExportEnable { get; set; }

        [Common.FieldName("altavex_savedreport_id")]
        public int? AltaVexSavedreportId { get; set; }

        [Common.FieldName("altavex_csv")]
        public bool? AltaVexCSV { get; set; }

        [Common.FieldName("altavex_htm")]
        public bool? AltaVexHtm { get; set; }

        /// <summary>
        /// A plain int; any threshold rule using it is applied outside this class.
        /// </summary>
        [Common.FieldName("zip_files_when_size_over_mb")]
        public int ZipFilesWhenSizeOverMB { get; set; }

        [Common.FieldName("combine_htm_files")]
        public bool CombineHtmFiles { get; set; }

        [Common.FieldName("send_empty_report")]
        public bool SendEmptyReport { get; set; }
    }
}
