using System;
using System.Data.SqlClient;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;

namespace AlvaNix.BrDbo {
  /// <summary>
  /// An abstract class to provide methods for viewing dbo's to
  /// access custom report data.
  /// </summary>
  public abstract class TBrReportSqlDbo : TBrSqlDbo
  {
    private IBrQueryCriteriaSet FCriteria;
    private IBcDateRange FQueryDateRange;
    private bool FUseBoundaryHour = true;

    /// <summary>
    /// Return true if "Backup Server Time" means local time in a derived class
    /// </summary>
    virtual protected bool BackupServerTimeMeansLocal() 
      {
      return true;
      }

    /// <summary>
    /// Returns the boundary hour value from global variables
    /// </summary>
    int GetBoundaryHour()
      {
      int result = 0;
      if (FUseBoundaryHour)
        {
        // The boundary hour comes from global options only while FUseBoundaryHour is set;
        // otherwise it is zero.
        result = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DateBoundaryHour);
        }
      return result;
      }
    /// <summary>
    /// Returns query criteria or throws an exception if not assigned
    /// </summary>
    protected IBrQueryCriteriaSet GetCriteria() 
      {
      if (FCriteria == null)
        {
        throw new Exception("Query criteria was not assigned");
        }
      return FCriteria;
      }

    /// <summary>
    /// Returns query criteria date range in the time zone specified by the TimeZone query criteria.
    /// Data is stored in UTC, so this function does date range and time zone conversion
    /// </summary>
    protected IBcDateRange GetDateRangeInTimeZone()
      {
      Func<DateTime, DateTime> SelectResultDateTime = dateTime =>
        {
        DateTime resultDateTime = dateTime;
        string timeZoneCriteria = GetCriteria().HasValue(TBrQueryCriteriaCode.TimeZone) ? GetCriteria().GetValue(TBrQueryCriteriaCode.TimeZone) : null;
        // An empty value, "Use default", or server time read as local all display in the local
        // zone.
        if (String.IsNullOrEmpty(timeZoneCriteria) || timeZoneCriteria == "Use default" || timeZoneCriteria == "Backup Server Time" && BackupServerTimeMeansLocal())
          {
          resultDateTime = BrGlobalVariables.TimeZones.Local.ConvertTimeFromUtc(dateTime);
          } else
          if (timeZoneCriteria == "Backup Server Time")
            {
            // True server time is shown without conversion.
            resultDateTime = dateTime;
            } else
            {
            resultDateTime = timeZoneCriteria.ToTimeZone().ConvertTimeFromUtc(dateTime);
            }
        return resultDateTime;
        };
      IBcDateRange queryDateRange = GetQueryDateRange();
      return new TBcDateRange(SelectResultDateTime(queryDateRange.GetFromDateTime()), SelectResultDateTime(queryDateRange.GetToDateTime()), GetBoundaryHour());
      }

    /// <summary>
    /// Returns query criteria date range in UTC
    /// </summary>
    protected IBcDateRange GetQueryDateRange()
      {
      Func<DateTime, DateTime> TransformTimeZone = dateTime =>
        {
        DateTime resultDateTime = dateTime;
        // When server time means local, the fixed dates entered are local and must become UTC
        // before querying.
        if (BackupServerTimeMeansLocal() && GetCriteria().GetValue(TBrQueryCriteriaCode.TimeZone) == "Backup Server Time")
          {
          resultDateTime = BrGlobalVariables.TimeZones.Local.ConvertTimeToUtc(dateTime);
          }
        return resultDateTime;
        };
      if (FQueryDateRange == null)
        {
        // Both dates are required for either range type.
        if (!GetCriteria().HasValue(TBrQueryCriteriaCode.ReportFromDate) || !GetCriteria().HasValue(TBrQueryCriteriaCode.ReportToDate))
          {
          throw new Exception("Report date range does not specified in the query criteria");
          }
        DateTime fromTime;
        DateTime toTime;
        if (IsFloating())
          {
          fromTime = GetCriteria().GetValue(TBrQueryCriteriaCode.ReportFromDate).ToDateTime().Value;
          toTime = GetCriteria().GetValue(TBrQueryCriteriaCode.ReportToDate).ToDateTime().Value;
          IBcTimeZone timeZone;
          string timeZoneCriteria = GetCriteria().GetValue(TBrQueryCriteriaCode.TimeZone);
          if (IsBackupServerTime() || BackupServerTimeMeansLocal() && (String.IsNullOrEmpty(timeZoneCriteria) || timeZoneCriteria == "Use default" || timeZoneCriteria == "Backup Server Time"))
            {
            timeZone = BrGlobalVariables.TimeZones.Local;
            } else
            {
            timeZone = BrGlobalVariables.TimeZones.GetTimeZoneByName(timeZoneCriteria);
            }
          // The stored from/to only serve to measure the span, so they are converted only when a
          // real zone applies.
          if (!IsBackupServerTime())
            {
            fromTime = timeZone.ConvertTimeFromUtc(fromTime);
            toTime = timeZone.ConvertTimeFromUtc(toTime);
            }
          TimeSpan distance = toTime - fromTime;
          if (distance.TotalDays >= 1)
            {
            // For a span of one day or more, the start snaps to the boundary hour of today,
            // counting back whole days; e.g. 2.7 days with boundary hour 6 gives today 06:00 minus
            // 2 days.
            fromTime = timeZone.ConvertTimeFromUtc(DateTime.UtcNow).Date.AddHours(GetBoundaryHour()).AddDays(-Math.Truncate(distance.TotalDays));
            } else
            {
            // Under one day the window keeps its exact length and ends now, measured in the chosen
            // zone's wall-clock time.
            fromTime = timeZone.ConvertTimeFromUtc(DateTime.UtcNow) - distance;
            }
          if (IsBackupServerTime())
            {
            if (distance.TotalDays >= 1)
              {
              // Server-time ranges use the UTC date plus the boundary hour, with no zone
              // conversion, overriding the start set above.
              fromTime = ((DateTime)(Common.Date)DateTime.UtcNow).AddHours(GetBoundaryHour()).AddDays(-Math.Truncate(distance.TotalDays));
              }
            toTime = ((DateTime)(Common.Date)DateTime.UtcNow).AddHours(GetBoundaryHour());
            } else
            {
            // The start was built in zone wall-clock time and goes back to UTC here; the end is
            // always the current UTC instant.
            fromTime = timeZone.ConvertTimeToUtc(fromTime);
            toTime = DateTime.UtcNow;
            }
        } else
          {
          fromTime = TransformTimeZone(GetCriteria().GetValue(TBrQueryCriteriaCode.ReportFromDate).ToDateTime(kind: DateTimeKind.Utc).Value);
          toTime = TransformTimeZone(GetCriteria().GetValue(TBrQueryCriteriaCode.ReportToDate).ToDateTime(kind: DateTimeKind.Utc).Value);
          }
        // The range is cached until SetQueryCriteria clears it, so the floating window is anchored
        // to the clock at the first call, not at later calls.
        FQueryDateRange = new TBcDateRange(fromTime, toTime, 0);
        }
      return FQueryDateRange;
      }

    /// <summary>
    /// Return true if "Backup Server Time" means really server time which user may specify
    /// </summary>
    protected bool IsBackupServerTime()
      {
      return GetCriteria().GetValue(TBrQueryCriteriaCode.TimeZone) == "Backup Server Time" && !BackupServerTimeMeansLocal();
      }

    /// <summary>
    /// Checks if the specified date range type is floating
    /// </summary>
    protected bool IsFloating()
      {
      return TBrCustomReportItem.GetDateRangeTypeByName(GetCriteria().GetValue(TBrQueryCriteriaCode.DateRangeType)) == TDateRangeType.drFloating;
      }

    /// <summary>
    /// Sets the current query criteria to be used. 
    /// </summary>
    /// <param name="brQueryCriteria">The query criteria to be set.</param>
    public override void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
      {
      base.SetQueryCriteria(brQueryCriteria);
      FCriteria = brQueryCriteria;
      // Clearing the cached range makes the next GetQueryDateRange rebuild it from the new
      // criteria.
      FQueryDateRange = null;
      }
    }
}
