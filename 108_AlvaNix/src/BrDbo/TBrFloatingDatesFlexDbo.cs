/*
 * Rewrites the report dates on the copied criteria of a floating report. A time zone is chosen
 * (local when backup-server time applies or counts as local, otherwise the zone named in the
 * criteria), then each end of the query date range is written three ways: UTC, converted to that
 * zone, and date-only.
 */
using System;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrDbo {
  public class TBrFloatingDatesFlexDbo : TBrFlexDbo {

    protected override void UpdateCriteria( IBrScalarQueryCriteriaData qc ) {
      base.UpdateCriteria(qc);

      IBcTimeZone timeZone;
      if ( IsBackupServerTime() || BackupServerTimeMeansLocal() )
        timeZone = BrGlobalVariables.TimeZones.Local;
      else { 
        var strTimezone = GetCriteria().GetValue( TBrQueryCriteriaCode.TimeZone );
        timeZone = BrGlobalVariables.TimeZones.GetTimeZoneByName( strTimezone );
      }

      var queryDateRange = GetQueryDateRange();

      DateTime utcFromDateTime = queryDateRange.GetFromDateTime();
      // The false argument passed to each ReplaceCriteria call is the same for all six date
      // entries.
      qc.ReplaceCriteria( TBrQueryCriteriaCode.ReportFromDate, utcFromDateTime.UTCDateTimeToSQLString(), false );
      qc.ReplaceCriteria( TBrQueryCriteriaCode.ReportFromDateLocal, timeZone.ConvertTimeFromUtc(utcFromDateTime).UTCDateTimeToSQLString(), false );
      qc.ReplaceCriteria( TBrQueryCriteriaCode.ReportFromDateOnly, ((DateTime)(Date)utcFromDateTime).UTCDateTimeToSQLString(), false );

      DateTime utcToDateTime = queryDateRange.GetToDateTime();
      qc.ReplaceCriteria( TBrQueryCriteriaCode.ReportToDate, utcToDateTime.UTCDateTimeToSQLString(), false );
      qc.ReplaceCriteria( TBrQueryCriteriaCode.ReportToDateLocal, timeZone.ConvertTimeFromUtc(utcToDateTime).UTCDateTimeToSQLString(), false );
      qc.ReplaceCriteria( TBrQueryCriteriaCode.ReportToDateOnly, ((DateTime)(Date)utcToDateTime).UTCDateTimeToSQLString(), false);
    }

  }
}
