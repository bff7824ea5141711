/*
 * Turns a semicolon-separated list of name:value drilldown arguments into query criteria on a
 * custom report, then builds, runs and exports a detail-page report from those criteria.
 * CreateSfDetailCriteria parses the arguments and uses the identifiers that are present to choose
 * the page type (details or server), the detail level and job focus. It then writes the report's
 * from and to dates, either as a plain calendar day or as a boundary-hour window adjusted by start
 * and end hours and a time zone. CreateSfDetailPages calls it first, so the report form and its
 * model are created and given criteria that already hold every drilldown value before the
 * quantitative update and the export run.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using AlvaNix.BrGlobals;
using AlvaNix.BrData;
using AlvaNix.BrDbo;
using AlvaNix.Common;

using PriveTec.BrGui;

namespace PriveTec.BrHtmGen
{
   /// <summary>
   /// QueryBE v1.x compatibility
   /// </summary>
   public class TLegacySFDrilldown
   {
      /// <summary>
      /// Absent argument names read as empty strings through the GetValue defaults. Criteria are
      /// added in a fixed order: page and app values, copied context flags, server, group, backup,
      /// job, target and SLA options, page type and level, then the dates and the boundary hour.
      /// </summary>
      public static void CreateSfDetailCriteria( IBrCustomReportItem customReport, int sharedReportId, int sfDetailPage, string detailParams )
      {
         IBrScalarQueryCriteriaData customReportCriteria = customReport.Criteria;

         // ToDictionary throws ArgumentException when a name occurs twice, as in "jobs:3;jobs:4",
         // so each argument may be passed only once.
         var details = detailParams.Split(';').Select(s => new { Name = s.BeforeFirst(":"), Value = s.AfterFirst(":", null)
         }).ToDictionary(nvp => nvp.Name, nvp => nvp.Value);
         bool jobFocus = false;

         string pageCount = details.GetValue(uc_strArgPageCount, "");
         string dateValue = details.GetValue(uc_strArgDate, "");
         string startHour = details.GetValue(uc_strArgStartHour, "");
         string endHour = details.GetValue(uc_strArgEndHour, "");
         string jobCount = details.GetValue(uc_strArgJobCount, "");
         string serverId = details.GetValue(uc_strArgServerId, "");
         string backupId = details.GetValue(uc_strArgBackupId, "");
         // A plain backupid wins, and backupidx is read only when backupid is empty. Finding a
         // backupidx value switches the query to job focus.
         if ( string.IsNullOrEmpty( backupId ) )
         {
            backupId = details.GetValue(uc_strArgBackupXId, "");
            jobFocus = !string.IsNullOrEmpty( backupId );
         }
         if ( !string.IsNullOrEmpty( backupId ) )
         {
            // Separators may arrive as dots and are turned into commas, so "4.7.9" becomes
            // "4,7,9". A compressed list is then expanded into the full comma-separated integer
            // list.
            backupId = backupId.Replace( ".", "," );
            if ( backupId.IsCompressed() )
            {
               backupId = backupId.ToIntegerList().ToSerializedString(",");
            }
         }
         string issues = details.GetValue(uc_strArgIssues, "");
         string finalSla = details.GetValue(uc_strArgSlaFinal, "");
         string targetId = details.GetValue(uc_strArgTargetId, "");
         // targetidx is a fallback only when neither a target ID nor any backup ID was given, so a
         // backup ID keeps the focus on the backup. If targetidx is used, jobFocus follows whether
         // it holds a value.
         if (string.IsNullOrEmpty(targetId) && string.IsNullOrEmpty(backupId))
         {
            targetId = details.GetValue(uc_strArgTargetXId, "");
            jobFocus = !string.IsNullOrEmpty(targetId);
         }
         if (!string.IsNullOrEmpty(targetId))
         {
            targetId = targetId.Replace(".", ",");
            if (targetId.IsCompressed())
            {
               targetId = targetId.ToIntegerList().ToSerializedString(",");
            }
         }

         // The report model to init cell parameters
         IBrQueryCriteriaSet criteria = (IBrQueryCriteriaSet)customReport.Criteria;

         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailAppUrl, uc_strDetailPhp, false );
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SharedReportId, sharedReportId.ToString(), false );
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailPageIndex, sfDetailPage.ToString(), false );
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailPageCount, pageCount, false );
         // criteria is the same Criteria object as customReportCriteria, viewed as a set. Context
         // flags it already holds are added again as "Yes", while the time context keeps its
         // stored value.
         if ( criteria.HasValue( TBrQueryCriteriaCode.cContextSiteData ) )
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cContextSiteData, "Yes", false );
         }
         if ( criteria.HasValue( TBrQueryCriteriaCode.cContextTimeData ) )
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cContextTimeData, criteria.GetValue( TBrQueryCriteriaCode.cContextTimeData ), false );
         }
         if ( criteria.HasValue( TBrQueryCriteriaCode.cContextScaleRadius ) )
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cContextScaleRadius, "Yes", false );
         }
         if ( criteria.HasValue( TBrQueryCriteriaCode.cContextGroupOptions ) )
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cContextGroupOptions, "Yes", false );
         }
         if ( !string.IsNullOrEmpty( serverId ) )
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cContextLegacyTemplate, "Yes", false );
         }

         TBrSfDetailPageType templateType = TBrSfDetailPageType.Details;
         // A server ID makes this a server page, on top of the legacy template flag set just
         // above.
         if ( !string.IsNullOrEmpty( serverId ) ) // LEGACY_TEMPLATE FLAG SERVER
         {
            // Server target, host focused
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.DrillDownServer, serverId, false );
            templateType = TBrSfDetailPageType.Server;
         }

         TSfDetailLevel detailData = TSfDetailLevel.Level1;
         string groupBy = details.GetValue(uc_strArgGroupBy, "");
         // A dotted group value keeps only its part before the first dot and raises the level. For
         // example, "12.5" writes group "12" with Level3, while a value without a dot is written
         // whole at Level1.
         if ( groupBy.Contains(".") )
         {
            groupBy = groupBy.BeforeFirst(".");
            detailData = TSfDetailLevel.Level3;
         }

         // Server target, target focused
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cOptionSiteColumnGroupId, groupBy, false );

         if ( !string.IsNullOrEmpty( backupId ) ) // LEGACY_TEMPLATE FLAG BACKUPID
         {
            // Host target, job focused
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.DetailBackupId, backupId, false );
         }
         if ( !string.IsNullOrEmpty( jobCount ) )
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailJobCount, jobCount, false );
         }
         if ( jobFocus )  // LEGACY_TEMPLATE FLAG MRJOBID   
         {
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cOptionQueryJobFocus, "Yes", false );
         }

         if ( !string.IsNullOrEmpty( issues ) )
         {
            // Target IDs are written only when an issues string is present.
            if ( !string.IsNullOrEmpty( targetId ) ) // LEGACY_TEMPLATE FLAG TARGETID
            {
               // Host target, target focused
               customReportCriteria.AddCriteria( TBrQueryCriteriaCode.DetailTargetIds, targetId, false ); // write targetids
            }
            bool slaDetails = false;
            try
            {
               // SLA detail columns need a level above Level1 and a target ID, and read flag
               // characters from issues: index 1 for non-final SLA, index 2 when slafinal is "y".
               // For issues "010" and no slafinal, issues[1] is '1', so details are shown. A
               // string too short for the index throws, and the empty catch turns that into no
               // details.
               slaDetails = ( detailData != TSfDetailLevel.Level1 ) && !string.IsNullOrEmpty( targetId ) && ( 
                              ( finalSla != "y" && issues[ 1 ] == '1' ) || ( finalSla == "y" && issues[ 2 ] == '1' ) );
            }
            catch { }
            if ( slaDetails )
            {
               customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cOptionSiteColumnDetails, "Yes", false );
            }
            if ( finalSla == "y" )
            {
               customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cOptionSiteUseFinalSla, "Yes", false );
            }
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.cOptionSiteSlaIdString, issues, false ); // write outcomes

            // Avoid QueryBE focus data errors under server and host focus
            if ( pageCount == "1" )
            {
               // A single-page drilldown falls back to Level1, but only after slaDetails has
               // already been decided from the higher level.
               detailData = TSfDetailLevel.Level1;
            }
         }
         // Page type and level are written as their integer enum codes.
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailPageType, ((int)templateType).ToString(), false );
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailLevel, ((int)detailData).ToString(), false );
         // Now write the start/end times
         Date dateVal = Date.UtcNow;
         // The date is read as YYYYMMDD from its first eight characters. A non-numeric part makes
         // .Value throw, and an impossible date such as month 13 fails in the constructor; both
         // fall back to the current UTC date, as does a shorter or missing value.
         if ( !string.IsNullOrEmpty( dateValue ) && dateValue.Length >= 8 )
         {
            try
            {
               int? year = dateValue.Substring( 0, 4 ).ToNullableInteger();
               int? month = dateValue.Substring( 4, 2 ).ToNullableInteger();
               int? day = dateValue.Substring( 6, 2 ).ToNullableInteger();
               dateVal = new Date( year.Value, month.Value, day.Value, DateTimeKind.Unspecified );
            }
            catch
            {
               dateVal = Date.UtcNow;
            }
         }
         int dayStartsAt = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.DateBoundaryHour );
         // Without issues, the window runs from midnight of dateVal to the next midnight, ignoring
         // the boundary hour, the start and end hours and the time zone.
         if ( string.IsNullOrEmpty( issues ) ) // LEGACY_TEMPLATE FLAG issues.
         {
            // For server focus or host focus (show all data ignore any time selection in the date report)...
            DateTime startTime = dateVal.ToDateTime();
            DateTime endTime = dateVal.ToDateTime().AddDays( 1 );
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.ReportFromDate, startTime.UTCDateTimeToSQLString(), false );
            customReportCriteria.AddCriteria( TBrQueryCriteriaCode.ReportToDate, endTime.UTCDateTimeToSQLString(), false );
         }
         else
         {
            // For target focus or legacy type (user time selection)...
            DateTime startTime = dateVal.FindDayBoundaryStart( dayStartsAt );
            DateTime endTime = dateVal.FindDayBoundaryEnd( dayStartsAt );
            if ( !string.IsNullOrEmpty( startHour ) )
            {
               // ToInteger(0) gives 0 for unparsable text, and values outside 0..23 are also
               // replaced by 0.
               int hour = startHour.ToInteger(0);
               if ( hour < 0 || 23 < hour )
               {
                  hour = 0;
               }

               // An hour earlier than the boundary belongs to the next calendar day. With
               // dayStartsAt 6 and sthr 2, the start becomes 02:00 on the day after the boundary
               // start's date, while sthr 8 stays at 08:00 on that date.
               if ( dayStartsAt > hour )
               {
                  startTime = startTime.Date.AddDays(1);
               }

               startTime = startTime.Date.AddHours( hour );
            }
            if ( !string.IsNullOrEmpty( endHour ) )
            {
               int hour = endHour.ToInteger(0);
               if ( hour < 0 || 23 < hour )
               {
                  hour = 0;
               }

               // End hours after the boundary lie on the calendar day before the boundary end.
               // With dayStartsAt 6 and enhr 20, the end moves back one day and becomes 20:00 on
               // it, while enhr 4 stays on the boundary end's date at 04:00.
               if ( dayStartsAt < hour )
               {
                  endTime = endTime.AddDays(-1);
               }

               endTime = endTime.Date.AddHours( hour );
            }
            IBcTimeZone timeZone = TBcTimeZones.GetInstance().Default;
            // A timezone_id of 0 keeps the default zone; any other ID is looked up in the global
            // zone list.
            int timeZoneId = customReport.Attributes.GetAttributeValue<int>(TBrCustomReportAttribute.timezone_id);
            if (timeZoneId != 0)
            {
               timeZone = BrGlobalVariables.TimeZones.GetTimeZoneById(timeZoneId);
            }
            // Times in the default zone are written unchanged, while another zone's local times
            // are converted to UTC first.
            if (timeZone.Equals(TBcTimeZones.GetInstance().Default))
            {
               customReportCriteria.AddCriteria(TBrQueryCriteriaCode.ReportFromDate,
                       startTime.UTCDateTimeToSQLString(), false);
               customReportCriteria.AddCriteria(TBrQueryCriteriaCode.ReportToDate,
                       endTime.UTCDateTimeToSQLString(), false);
            }
            else
            {
               // Convert this time to UTC time.
               customReportCriteria.AddCriteria(TBrQueryCriteriaCode.ReportFromDate,
                       timeZone.ConvertTimeToUtc(startTime).UTCDateTimeToSQLString(),
                       false);
               customReportCriteria.AddCriteria(TBrQueryCriteriaCode.ReportToDate,
                       timeZone.ConvertTimeToUtc(endTime).UTCDateTimeToSQLString(),
                       false);
            }
         }
         // The boundary hour is recorded in both branches, even when the plain day window ignored
         // it.
         customReportCriteria.AddCriteria( TBrQueryCriteriaCode.SfDetailDateBoundary, dayStartsAt.ToString(), false );
      }

      /// <summary>
      /// Fills the drilldown criteria, then runs an SFDetailPages report form over them and exports
      /// its result under the shared report ID.
      /// </summary>
      public static void CreateSfDetailPages( TComponent owner, IBrCustomReportItem customReport, int sharedReportId, int sfDetailPage, string detailParams )
      {
         CreateSfDetailCriteria(customReport, sharedReportId, sfDetailPage, detailParams);

         // Create the report form with the single-iteration report criteria
         TBrBaseReportForm legacyReportForm = TBcReportCreator.NewReport( owner,
            TBrReportCode.SFDetailPages, customReport );
         // The form, and then its model, receive the filled criteria before UpdateReport, so the
         // quantitative query sees the drilldown values.
         legacyReportForm.SetCustomReport( customReport );
         // Initialize the report criteria
         legacyReportForm.UpdateQueryCriteria( customReport.Criteria );
         // Initialize the report model criteria
         legacyReportForm.GetModel().SetQueryCriteria( (IBrQueryCriteriaSet)customReport.Criteria );

         //user legacy report form passes QBE criteria as well to its models. hence only qbe criteria usage.
         legacyReportForm.UpdateReport(new TReportUpdate[] {TReportUpdate.quantitativedata});

         // Export the iteration report to the database
         (legacyReportForm as ILegacyExportableReport).ExportReport(sharedReportId, customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reportname));
         // The form is closed only after the export, which is stored under the shared report ID
         // with the report's name attribute.
         legacyReportForm.Close();
      }


      /// <summary>
      /// Name of linked php file for report
      /// </summary>
      private const string uc_strDetailPhp = "report.php";

      /// <summary>
      /// Argument name values
      /// </summary>         
      private const string uc_strArgPageCount = "pgcnt";          // Page count
      private const string uc_strArgDate = "date";                // Date value for report (YYYYMMDD)
      private const string uc_strArgStartHour = "sthr";           // Start Hour (0...23)
      private const string uc_strArgEndHour = "enhr";             // End Hour (0..23)
      private const string uc_strArgJobCount = "jobs";            // Job count
      private const string uc_strArgServerId = "serverid";        // Server target ID to QBE report
      private const string uc_strArgBackupId = "backupid";        // Backup ID to open in legacy qbo with error focus
      private const string uc_strArgBackupXId = "backupidx";      // Backup ID to open in legacy qbo with job focus
      /// <summary>
      /// Characters at index 1 and 2 of this string are read as '1' flags for non-final and final
      /// SLA details.
      /// </summary>
      private const string uc_strArgIssues = "issues";            // SLA issues data string from TQboeTable
      private const string uc_strArgTargetId = "targetid";        // Target ID to open in legacy qbo with error focus
      private const string uc_strArgTargetXId = "targetidx";      // Target ID to open in legacy qbo with job focus
      private const string uc_strArgSlaFinal = "slafinal";        // Information value with SLA final attribute
      private const string uc_strArgGroupBy = "groupby";          // Group By data

   }
}
