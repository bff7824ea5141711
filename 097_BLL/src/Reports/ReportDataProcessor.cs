/*
 * Turns a report definition and a caller's criteria dictionary into the criteria the data layer
 * queries with, then fetches and reshapes the report data. The constructors load the report and
 * run a fixed sequence of Update steps. These add, remove and rewrite criteria for security
 * identities, time zone, the resolved date range in UTC or backup-server time, backup-day
 * boundaries, error-set masks, sort and filter column names and disallowed reports. Time zone
 * transition offsets and per-zone end dates are computed there once and handed to every data call.
 * GetData also prunes schema columns, removes duplicate rows and can pivot tables into dynamic
 * columns.
 */
using DAL;
using Selrifen.Ticketing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Entities;
using AppServer.DataContracts;
using ReportBaseType = Entities.Reports.ReportBaseType;
using Report = Entities.Reports.Report;
using System.Threading;
using SharedCommon.Util;
using System.Data.SQLite;
using DAL.ReportDAL;
using System.Security.Principal;
using TimeZoneInfo = System.TimeZoneInfo;

namespace BLL.Reports
{
  /// <summary>
  /// Each instance holds one report run: the constructor finalizes the criteria and the time zone
  /// tables, and the public methods here pass them on to the data layer.
  /// </summary>
  public class ReportDataProcessor
  {
    #region // Report processing formal parameters
    private Report _report;
    /// <summary>
    /// Holds the same dictionary instance the caller passed in, or a new one for null. The
    /// constructor steps mutate it in place, so the caller's dictionary ends up holding the
    /// rewritten criteria. Almost every read here uses only an entry's first value, Values[0].
    /// </summary>
    public Dictionary<string, QueryCriteriaItem> _criteria;
    private Entities.Reports.ReportSecurityContext _reportSecurityContext;
    private WindowsIdentity _personalizationSecurityContext;
    /// <summary>
    /// Public so a caller can assign it before GetData, which hands it to the data layer's GetData.
    /// </summary>
    public AutoResetEvent _cancelEvent; // Used to signal query cancellation
    /// <summary>
    /// Set by UpdateTimeZoneInfo from the TimeZone criterion, from the default zone id, or to 76 as
    /// a fallback. Id 200 is the value IsBackupServerTime treats as backup-server time, and later
    /// steps skip local-zone conversion for it.
    /// </summary>
    private int? _timeZoneId = null;
    /// <summary>
    /// Built from _timeZoneId. Used to convert between report-zone wall-clock time and UTC when
    /// resolving date ranges and when returning the From/To dates in GetData.
    /// </summary>
    private TimeZoneInfo _reportTimeZone = null;
    /// <summary>
    /// Holds the transition boundaries covering the report range plus margins, filled by
    /// UpdateTimeZoneOffsets and passed to every data-layer call. It stays null when neither the
    /// criteria nor the saved-report case supplies a range.
    /// </summary>
    private List<Entities.TimeZoneOffsetItem> _timeZoneOffsets = null;
    /// <summary>
    /// Maps a time zone id to the exclusive end backup day in that zone. It is filled only for
    /// backup-server-time reports that carry the NoAttemptAsFailure criterion, and is null
    /// otherwise.
    /// </summary>
    private Dictionary<int, DateTime> _timeZoneToDate = null;
    #endregion
    #region // *** IsBackupServerTime
    // Determines whether report data is requested in terms of BackupServer time
    public bool IsBackupServerTime
    {
      get
      {
        bool IsBSDisplay = false;
        try
        {
          // Id 200 is the only value that selects backup-server time. An empty Values list or a
          // value Convert.ToInt32 cannot handle lands in the catch, which logs and reports false
          // instead of throwing.
          if (_criteria.ContainsKey("TimeZone") && Convert.ToInt32(_criteria["TimeZone"].Values[0]) == 200)
          {
            IsBSDisplay = true;
          }
        }
        catch (Exception ex)
        {
          Common.Log.Warn("IsBackupServerTime: failed to evaluate TimeZone criteria: " + ex.Message);
          IsBSDisplay = false;
        }

        return IsBSDisplay;
      }
    }
    #endregion

    #region // *** IsLastXHours
    // Determines whether last x hours was selected
    public bool IsLastXHours
    {
      get
      {
        if (_criteria.ContainsKey("DateRangeType") == false)
        {
          return false;
        }
        // Uses a case-sensitive ordinal comparison, so a value differing only in letter case is
        // not LastXHours. The cast throws if the first value is not a string.
        return String.Compare((string)_criteria["DateRangeType"].Values[0], "LastXHours") == 0;
      }
    }
    #endregion

    #region // *** ReportDataProcessor
    /// <summary>
    /// ReportDataProcessor constructor
    /// </summary>
    /// <param name="derivedreport_id">Report Id</param>
    /// <param name="criteria">Criteria</param>
    /// <param name="reportSecurityContext">Report security context</param>
    public ReportDataProcessor(int derivedreport_id, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext reportSecurityContext, WindowsIdentity personalizationSecurityContext)
    {
      // Loads the report by numeric id; everything else is shared with the GUID constructor
      // through CreateProcessor.
      Report reportIn = ReportBLL.GetReportById(derivedreport_id);
      CreateProcessor(reportIn, criteria, unzonedClientsVisible, reportSecurityContext, personalizationSecurityContext);
    }
    /// <summary>
    /// ReportDataProcessor constructor
    /// </summary>
    /// <param name="reportGUID">Report GUID</param>
    /// <param name="criteria">Criteria</param>
    /// <param name="reportSecurityContext">Report security context</param>
    public ReportDataProcessor(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext reportSecurityContext, WindowsIdentity personalizationSecurityContext, string reportInterfacePostfix = null)
    {
      Entities.Reports.Report reportIn = null;
      // With Guid.Empty no report is loaded and _report stays null; the constructor steps test
      // reportIn or _report for null where they read it.
      if (reportGUID != Guid.Empty)
      {
        reportIn = ReportBLL.GetReportByGUID(reportGUID);
        // The postfix is appended to the loaded report's ReportInterface. That value later selects
        // the data path in GetReportDataStreamAsync and the saved-report check in
        // UpdateTimeZoneOffsets.
        if (!String.IsNullOrEmpty(reportInterfacePostfix))
          reportIn.ReportInterface += reportInterfacePostfix;
      }
      CreateProcessor(reportIn, criteria, unzonedClientsVisible, reportSecurityContext, personalizationSecurityContext);
    }
    /// <summary>
    /// Create report processor, common code for all constructors
    /// </summary>
    /// <param name="reportIn"></param>
    /// <param name="criteria"></param>
    /// <param name="unzonedClientsVisible"></param>
    /// <param name="reportSecurityContext"></param>
    /// <param name="personalizationSecurityContext"></param>
    private void CreateProcessor(Report reportIn, Dictionary<string, QueryCriteriaItem> criteria,
      bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext reportSecurityContext, WindowsIdentity personalizationSecurityContext)
    {
      _report = reportIn;

      //Copy Criteria
      if (criteria != null)
      {
        _criteria = criteria;
      }
      else
      {
        _criteria = new Dictionary<string, QueryCriteriaItem>();
      }

      // Must be stored before UpdateSecurityContextCriteria runs, because that method reads
      // _reportSecurityContext to fill the UserSid criterion.
      _reportSecurityContext = reportSecurityContext;
      _personalizationSecurityContext = personalizationSecurityContext;

      //Obtain current user security context group names collection
      UpdateSecurityContextCriteria(personalizationSecurityContext);
      // Resolves _timeZoneId and _reportTimeZone before the date-range step, which converts local
      // times through _reportTimeZone. It may also rewrite the TimeZone criterion, and
      // IsBackupServerTime reads the rewritten value afterwards.
      UpdateTimeZoneInfo();

      // Guid.ToString yields lowercase hex, hence the ToUpper before comparing with the upper-case
      // literal.
      bool isJobStatusCalendar = reportIn != null && reportIn.GUID.ToString().ToUpper() == "CB3AF988-F323-4ED6-80CA-357D79E3D496";

      // Ensure that the "All History" criteria are not passed to the Job Status Calendar report, since
      // it always displays Yesterday+Today+Tomorrow regardless.  Tickets 9875, 9876, and 9877.
      if (isJobStatusCalendar)
      {
        _criteria.Remove("FromDatetime");
        _criteria.Remove("ToDatetime");
        _criteria.Remove("JobDate");
      }

      // With DataCollectionAlerting present the date range is not resolved. FromDatetime and
      // ToDatetime stay as the caller gave them, and no date-only or backup-day criteria are
      // added.
      if (_criteria.ContainsKey("DataCollectionAlerting") == false)
      {
        UpdateDateRangeCriteria();   
      }      

      UpdateGlobalDefaultErrorSetCriteria();
      // Runs after the date range is resolved, because it reads FromDatetime and ToDatetime as
      // DateTime values to choose which years' transitions to load.
      UpdateTimeZoneOffsets();
      UpdateTimeZoneToDates();
      UpdateColumnToSortAndFilterByCriteria();

      // Overwrites any DisallowedReports criterion the caller passed.
      UpdateReportSecurity();

      // add extra criteria for unzoned clients
      CriteriaMetadataBLL.AddCriteriaForShowingUnzonedClients(_criteria, unzonedClientsVisible);

      // will be used in Reports and in Dashboards
      CriteriaMetadataBLL.SetCriteriaForV2LicenseSecurityModule(_criteria);
    }
    #endregion

    #region Criteria Include/Exclude Helpers
    /// <summary>
    /// Stores the date truncated to midnight under the given name, replacing any existing entry.
    /// The new DateTime has Kind Unspecified whatever the input's Kind. Example: 17:45 on day D
    /// becomes 00:00 on day D.
    /// </summary>
    private static void AddDateWithoutTimeCriteria(Dictionary<string, QueryCriteriaItem> criteria, string name, DateTime date)
    {
      QueryCriteriaItem tempCriteria = new QueryCriteriaItem();
      tempCriteria.Name = name;
      tempCriteria.Values.Add(new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0));
      criteria[name] = tempCriteria;
    }

    /// <summary>
    /// Widens a backup-server-time range by whole days, using the largest western and eastern
    /// server offsets TimeZoneBLL reports for the criteria. DateTo is first set to the boundary
    /// hour on its own date and moved a day forward if already past; DateFrom moves back a day if
    /// still in the future. Example: boundaryHour 0, MaxEasternOffset 10, now 20:00 UTC. DateTo at
    /// 00:00 today is past, so it becomes 00:00 tomorrow. That is 4 hours away, within 10, so it
    /// moves one more day.
    /// </summary>
    private Entities.DateRange ExtendBackupServerTimeDayRange(DateTime dateFrom, DateTime dateTo, int duration, int boundaryHour, bool currentBackupDay)
    {
      MaxTimezoneOffset maxOffsets = TimeZoneBLL.GetMaxServerTimezoneOffsets(_criteria);

      DateTime CurrentUTCDateTime = DateTime.UtcNow;

      Entities.DateRange updatedDateRange = new Entities.DateRange();
      updatedDateRange.DateFrom = dateFrom;
      updatedDateRange.DateTo = dateTo.Date.AddHours(boundaryHour);

      if (updatedDateRange.DateTo < CurrentUTCDateTime)
      {
        updatedDateRange.DateTo = updatedDateRange.DateTo.AddDays(1);
      }

      if (updatedDateRange.DateFrom > CurrentUTCDateTime)
      {
        updatedDateRange.DateFrom = updatedDateRange.DateFrom.AddDays(-1);
      }

      // Applies for a non-current range or when the servers span several zones. DateFrom moves
      // back another day if the hours since it are within the negated western offset plus 24 per
      // duration day. Example: MaxWesternOffset -8 and duration 2 give a threshold of 8 + 48 = 56
      // hours.
      if (currentBackupDay == false || (maxOffsets.SingleTimezone == false))
      {
        if ((CurrentUTCDateTime - updatedDateRange.DateFrom).TotalHours <= (maxOffsets.MaxWesternOffset * -1) + (24 * duration))
        {
          updatedDateRange.DateFrom = updatedDateRange.DateFrom.AddDays(-1);
        }
      }
      
      // If the end is no more than MaxEasternOffset hours ahead of now, or already behind it, one
      // further day is added.
      if ((updatedDateRange.DateTo - CurrentUTCDateTime).TotalHours <= (maxOffsets.MaxEasternOffset))
      {
        updatedDateRange.DateTo = updatedDateRange.DateTo.AddDays(1);
      }

      return updatedDateRange;
    }

    /// <summary>
    /// Caps the span at the MaxReportDays config value by moving startDate forward; endDate is
    /// never changed. An unset value, or one of zero or less, means no limit, and a non-numeric
    /// value throws. Example: MaxReportDays 30 and a 45-day span give startDate = endDate minus 30
    /// days.
    /// </summary>
    internal void EnforceMaxReportDays(ref DateTime startDate, ref DateTime endDate)
    {
      int MaxReportDays = int.MaxValue;
      string maxReportDaysStr = DAL.ConfigParamDAL.GetConfigParam("MaxReportDays", null);
      if (!string.IsNullOrEmpty(maxReportDaysStr))
      {
        if (!int.TryParse(maxReportDaysStr, out MaxReportDays))
          throw new Exception("EnforceMaxReportDays: Failed to parse number: " + maxReportDaysStr);
        if (MaxReportDays <= 0)
          MaxReportDays = int.MaxValue;
      }

      if ((endDate - startDate).TotalDays > MaxReportDays)
      {
        var oldStartDate = startDate;
        startDate = endDate.AddDays(-MaxReportDays);
        Common.Log.Info("EnforceMaxReportDays: Adjusted startDate, old startDate = " + oldStartDate + ", new startDate = " + startDate);
      }
    }

    /// <summary>
    /// Derives StartBackupDay and EndBackupDay, the calendar dates whose backup days the
    /// FromDatetime/ToDatetime range covers. It must run after those criteria hold DateTime values.
    /// A boundary hour above 12 counts back from midnight of the next date, so 22 becomes -2.
    /// </summary>
    private void AddBackupDayRange(int boundaryHour)
    {
      int boundaryHourFix = (boundaryHour > 12 ? boundaryHour - 24 : boundaryHour);

      DateTime fromDt = (DateTime)_criteria["FromDatetime"].Values[0];
      DateTime toDt = (DateTime)_criteria["ToDatetime"].Values[0];

      // Except for backup-server time (id 200), the stored UTC values are converted into the
      // report zone first, and the end gets an extra 24 hours.
      if (!_timeZoneId.HasValue || _timeZoneId != 200)
      {
        fromDt = TimeZoneInfo.ConvertTimeFromUtc(fromDt, _reportTimeZone);
        toDt = TimeZoneInfo.ConvertTimeFromUtc(toDt, _reportTimeZone).AddHours(24);
      }
      // Shifting by the negated boundary moves times past the boundary onto the next date before
      // truncation. Example: boundary 22, a start of 22:30 on day D gives 00:30 on D+1, so
      // StartBackupDay is D+1; 21:30 on D gives 23:30, still D.
      DateTime fromDate = fromDt.AddHours(-boundaryHourFix).Date;
      DateTime toDate = toDt.AddHours(-boundaryHourFix).Date;
      // A range that falls inside one backup day still yields a one-day span, so EndBackupDay
      // never equals StartBackupDay.
      if (fromDate == toDate) toDate = toDate.AddDays(1); //see whether we need day extension or not

      _criteria["StartBackupDay"] = new QueryCriteriaItem { Name = "StartBackupDay", Values = new List<object>() { fromDate } };
      _criteria["EndBackupDay"] = new QueryCriteriaItem { Name = "EndBackupDay", Values = new List<object>() { toDate } };
    }
    #endregion

    #region UpdateCriteria
    /// <summary>
    /// Resolves DateRangeType into concrete FromDatetime/ToDatetime values, in UTC or, for
    /// backup-server time, unconverted, and adds the date-only and BackupDay criteria. Each range
    /// type computes a local start and end plus a parallel UTC-based transmitter pair. The local
    /// pair is capped, converted and snapped; the transmitter pair feeds the date-only criteria.
    /// Without DateRangeType nothing changes.
    /// </summary>
    internal void UpdateDateRangeCriteria()
    {
      if (_criteria.ContainsKey("DateRangeType") == false)
      {
        return;
      }
      if (_criteria.ContainsKey("FromDatetime") == false)
      {
        // Adds placeholders so later steps can assign Values[0]. Every path that gets past the
        // type branches overwrites both entries.
        _criteria.Add("FromDatetime", new QueryCriteriaItem { Values = new List<object>() { DateTime.Now } });
      }

      if (_criteria.ContainsKey("ToDatetime") == false)
      {
        _criteria.Add("ToDatetime", new QueryCriteriaItem { Values = new List<object>() { DateTime.Now } });
      }


      // Read once, so the whole method follows IsBackupServerTime as it stands after
      // UpdateTimeZoneInfo may have replaced the TimeZone id.
      bool convertInputDate = IsBackupServerTime;
      bool currentBackupDay = false;
      bool DayExtend = false;
      bool useCustomUTCRangeHoursInCaseOfBSTIME = false;
      bool disableLocalTimezoneDateShifting = false;
      // For the four Previous types, the UTC end is later reset to midnight UTC of its own date
      // instead of keeping the converted instant.
      if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousDay") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousWeek") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousMonth") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousQuarter") == 0)
      {
        disableLocalTimezoneDateShifting = true;
      }


      // True for PreviousQuarter and for every type outside the eight listed, which after the
      // branches below means Custom and LastXHours. For these, the UTC start is later reset to
      // midnight UTC of its own date.
      if (!(string.Compare((string)_criteria["DateRangeType"].Values[0], "LastXDays") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedToday") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedMonth") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedWeek") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedLast24Hours") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousDay") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousWeek") != 0
        && string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousMonth") != 0) || (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousQuarter") == 0)
        )
      {
        useCustomUTCRangeHoursInCaseOfBSTIME = true;
      }

      // In backup-server time, a PreviousWeek or PreviousMonth end sits two days before the start
      // of the current period; otherwise it is exactly that start.
      double shiftBy = convertInputDate ? -2 : 0;

      DateTime dateFrom;
      DateTime dateTo;
      DateTime dateFromInTransmitterTimezone;
      DateTime dateToInTransmitterTimezone;
      int DurationDays = 0;
      int firstHourOfDay = 0;
      string firstHourOfDayStr = ConfigParamBLL.GetConfigParam("DateBoundaryHour", false); // config param, not report defined default value

      // The boundary hour comes only from the DateBoundaryHour config value and is ignored when
      // WithoutBackupDayShifting is present. A non-numeric value makes int.Parse throw.
      if (!string.IsNullOrEmpty(firstHourOfDayStr) && !_criteria.ContainsKey("WithoutBackupDayShifting"))
      {
        firstHourOfDay = int.Parse(firstHourOfDayStr);
      }

      // A custom range takes the caller's dates as times in the report zone; DayExtend keeps it
      // from being widened in backup-server time.
      if (string.Compare((string)_criteria["DateRangeType"].Values[0], "Custom") == 0)
      {
        DayExtend = true;
        if (_criteria.ContainsKey("FromDatetime") == false)
        {
          _criteria.Remove("DateRangeType");
          Common.Log.Warn("WARNING: UpdateDateRangeCriteria: invalid criteria \"DateRangeType\" \"Custom\" missing FromDateTime. Removing \"DateRangeType\" criteria.");
          return;
        }

        if (!DateTime.TryParse(_criteria["FromDatetime"].Values[0].ToString(), out dateFrom))
        {
          throw new InvalidDataException("Could not parse FromDatetime");
        }

        if (!DateTime.TryParse(_criteria["ToDatetime"].Values[0].ToString(), out dateTo))
        {
          throw new InvalidDataException("Could not parse ToDatetime");
        }
        dateFromInTransmitterTimezone = dateFrom;
        dateToInTransmitterTimezone = dateTo;

        bool timeEnable = false;
        if(_criteria.ContainsKey("TimeEnable"))
          timeEnable = (bool)_criteria["TimeEnable"].Values[0];

        // Without TimeEnable the dates are whole days: the end moves to the start of the next day
        // and both ends shift to the backup-day boundary, with hours above 12 applied to the
        // previous evening. Example: from and to both day D with boundary 22 give 22:00 on D-1 to
        // 22:00 on D.
        if (!timeEnable)
        {
          dateTo = dateTo.AddDays(1);
          if (!(firstHourOfDay > 12))
          {
            dateFrom = dateFrom.AddHours(firstHourOfDay);
            dateTo = dateTo.AddHours(firstHourOfDay);
          }
          else
          {
            dateFrom = dateFrom.AddHours(firstHourOfDay - 24);
            dateTo = dateTo.AddHours(firstHourOfDay - 24);
          }

        }

        // ConvertTimeToUtc with a source zone throws when a Local or Utc Kind disagrees with that
        // zone, so Kind is cleared and the values are read as times in _reportTimeZone.
        dateFrom = DateTime.SpecifyKind(dateFrom, DateTimeKind.Unspecified);
        dateTo = DateTime.SpecifyKind(dateTo, DateTimeKind.Unspecified);
      }
      else if (string.Compare((string)_criteria["DateRangeType"].Values[0], "LastXHours") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "LastXDays") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedToday") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedLast24Hours") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousDay") == 0)
      {
        // Relative ranges end now, in the report zone or in UTC for backup-server time, and start
        // at the most recent backup-day boundary. Example: with boundary 6, now 04:00 gives a
        // start of 06:00 the previous day, and now 09:00 gives 06:00 today.
        DateTime currentDateInUserTimezone;

        if (convertInputDate)
        {
          currentDateInUserTimezone = DateTime.UtcNow;
        }
        else
        {
          currentDateInUserTimezone = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _reportTimeZone);
        }
        dateTo = currentDateInUserTimezone;
        // The transmitter dates are UTC-based. For these types both start at the current UTC
        // instant, and only LastXDays and LastXHours move the start back.
        dateToInTransmitterTimezone = DateTime.UtcNow;
        if (currentDateInUserTimezone.Hour < firstHourOfDay)
          dateFrom = currentDateInUserTimezone.Date.AddHours(firstHourOfDay - 24);
        else
          dateFrom = currentDateInUserTimezone.Date.AddHours(firstHourOfDay);


        dateFromInTransmitterTimezone = dateToInTransmitterTimezone;

        switch (_criteria["DateRangeType"].Values[0])
        {
          case "LastXDays":
            {
              // N days means the current backup day plus N-1 earlier ones. Example: 3 gives a
              // start two days before the latest boundary, and 2 is passed on as the duration for
              // backup-server widening.
              int DurationLastX = GetDurationValueFromCriteria("DurationDays");
              DurationDays = DurationLastX - 1;
              dateFrom = dateFrom.AddDays(-DurationDays);
              dateFromInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(-DurationDays);
            }
            break;
          case "PredefinedToday":
          case "PredefinedLast24Hours":
          case "PreviousDay":
            {
              // These keep the current backup day as the range; PreviousDay moves it back a day
              // after conversion below. currentBackupDay lets ExtendBackupServerTimeDayRange skip
              // the western extension when all servers share one zone.
              currentBackupDay = true;
              break;
            }
          case "LastXHours":
            {
              int DurationLastX = GetDurationValueFromCriteria("DurationHours");
              // Counted back from the current instant, not from the boundary. Example: 6 hours at
              // 14:30 gives a start of 08:30.
              dateFrom = currentDateInUserTimezone.AddHours(-DurationLastX);
              dateFromInTransmitterTimezone = dateToInTransmitterTimezone.AddHours(-DurationLastX);
            }
            break;
          default:
            {
              dateFrom = currentDateInUserTimezone;
              break;
            }
        }        
      }
      else if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedMonth") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousMonth") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousQuarter") == 0)
      {
        DateTime presentDateUtc;
        DateTime currentDateInUserTimezone;
        if (convertInputDate)
        {
          currentDateInUserTimezone = TimeZoneBLL.CurrentDateTime(_reportTimeZone.Id, _timeZoneId.Value);
        }
        else
        {
          currentDateInUserTimezone = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _reportTimeZone);
        }
        // Month types start on the first of the current month at the boundary hour. The
        // transmitter start is the first of the current UTC month at midnight.
        dateFrom = new DateTime(currentDateInUserTimezone.Year, currentDateInUserTimezone.Month, 1, 0, 0, 0, 0);
        if (!(firstHourOfDay > 12))
        {
          dateFrom = dateFrom.AddHours(firstHourOfDay);
        }
        else
        {
          dateFrom = dateFrom.AddHours(firstHourOfDay - 24);
        }
        dateTo = currentDateInUserTimezone;
        presentDateUtc = DateTime.UtcNow;
        dateFromInTransmitterTimezone = new DateTime(presentDateUtc.Year, presentDateUtc.Month, 1, 0, 0, 0, 0);
        dateToInTransmitterTimezone = presentDateUtc;
        // PreviousMonth ends where the current month starts (two days earlier in backup-server
        // time) and starts one month before that.
        if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousMonth") == 0)
        {
          dateTo = dateFrom.AddDays(shiftBy);
          dateFrom = dateFrom.AddMonths(-1);
          dateToInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(shiftBy);
          dateFromInTransmitterTimezone = dateFromInTransmitterTimezone.AddMonths(-1);
        }
        else if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousQuarter") == 0)
        {
          // PreviousQuarter uses calendar quarters without the boundary-hour shift: it starts at
          // midnight on the quarter's first day and ends at midnight on its last day.
          dateFrom = GetPreviousQuarterStart(currentDateInUserTimezone);
          dateTo = GetPreviousQuarterEnd(currentDateInUserTimezone);

          dateFromInTransmitterTimezone = GetPreviousQuarterStart(DateTime.UtcNow);
          dateToInTransmitterTimezone = GetPreviousQuarterEnd(DateTime.UtcNow);
        }
      }
      else if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedWeek") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousWeek") == 0)
      {
        DateTime currentDateInUserTimeZone;
        if (convertInputDate)
        {
          currentDateInUserTimeZone = DateTime.UtcNow;
        }
        else
        {
          currentDateInUserTimeZone = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _reportTimeZone);
        }
        dateFrom = new DateTime(currentDateInUserTimeZone.Year, currentDateInUserTimeZone.Month, currentDateInUserTimeZone.Day, 0, 0, 0, 0);
        dateTo = currentDateInUserTimeZone;
        // Walks back to Sunday, DayOfWeek 0, so weeks start on Sunday; a Sunday stays where it is.
        for (; (int)dateFrom.DayOfWeek > 0; dateFrom = dateFrom.AddDays(-1d)) ;
        if (!(firstHourOfDay > 12))
        {
          dateFrom = dateFrom.AddHours(firstHourOfDay);
        }
        else
        {
          dateFrom = dateFrom.AddHours(firstHourOfDay - 24);
        }
        DateTime presentDateUTCTime = DateTime.UtcNow;

        dateFromInTransmitterTimezone = new DateTime(presentDateUTCTime.Year, presentDateUTCTime.Month, presentDateUTCTime.Day, 0, 0, 0, 0);
        dateToInTransmitterTimezone = presentDateUTCTime;
        for (; (int)dateFromInTransmitterTimezone.DayOfWeek > 0; dateFromInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(-1d)) ;
        if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousWeek") == 0)
        {
          // PreviousWeek ends at this week's start (two days earlier in backup-server time) and
          // starts seven days before that.
          dateTo = dateFrom.AddDays(shiftBy);
          dateFrom = dateFrom.AddDays(-7d);
          dateToInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(shiftBy);
          dateFromInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(-7d);
        }
      }
      else 
      {
        // Unknown Date Range Type
        string errMsg = String.Format("ReportBLL RecalculateCriteria: Unsupported criteria DateRangeType: '{0}'", (string)_criteria["DateRangeType"].Values[0]);
        throw new Exception(errMsg);
      }

      // Limit the date range to the configured days, if applicable
      if (!_criteria.ContainsKey("AlertConfigId"))
        EnforceMaxReportDays(ref dateFrom, ref dateTo);

      // Backup Server Time handling
      if (convertInputDate)
      {
        // Custom ranges are used as given; other ranges are widened by
        // ExtendBackupServerTimeDayRange. Either way the result is stored without zone conversion.
        if (DayExtend == false)
        {
          var backupDayRange = ExtendBackupServerTimeDayRange(dateFrom, dateTo, DurationDays, firstHourOfDay, currentBackupDay);

          dateFrom = backupDayRange.DateFrom;
          dateTo = backupDayRange.DateTo;
        }

        _criteria["FromDatetime"].Values[0] = dateFrom;
        _criteria["ToDatetime"].Values[0] = dateTo;
      }
      else
      {
        // Report-zone times become UTC here; the resets and snaps below then adjust the UTC values
        // per range type.
        DateTime utcdateFrom = TimeZoneInfo.ConvertTimeToUtc(dateFrom, _reportTimeZone);
        DateTime utcdateTo = TimeZoneInfo.ConvertTimeToUtc(dateTo, _reportTimeZone);

        if (useCustomUTCRangeHoursInCaseOfBSTIME)
        {
          utcdateFrom = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day, 0, 0, 0, DateTimeKind.Utc);
        }
        if (disableLocalTimezoneDateShifting)
        {
          utcdateTo = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day, 0, 0, 0, DateTimeKind.Utc);
        }
        if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedWeek") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousWeek") == 0)
        {
          // A week start that conversion pushed onto Saturday or Monday is moved to the adjacent
          // Sunday, so the UTC start stays on a Sunday.
          if (DayOfWeek.Saturday == utcdateFrom.DayOfWeek)
            utcdateFrom = utcdateFrom.AddDays(1);
          else if (DayOfWeek.Monday == utcdateFrom.DayOfWeek)
            utcdateFrom = utcdateFrom.AddDays(-1);
        }
        if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousWeek") == 0)
        {
          if (DayOfWeek.Saturday == utcdateTo.DayOfWeek)
            utcdateTo = utcdateTo.AddDays(1);
          else if (DayOfWeek.Monday == utcdateTo.DayOfWeek)
            utcdateTo = utcdateTo.AddDays(-1);
        }
        if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousMonth") == 0 || string.Compare((string)_criteria["DateRangeType"].Values[0], "PredefinedMonth") == 0)
        {
          // Month starts that conversion moved off the first are snapped to a first: day 3 or
          // later walks forward to the next month's first, and day 2 steps back one day. Example:
          // a UTC start on the 31st becomes the following 1st.
          if (utcdateFrom.Day > 2)
          {
            for (; utcdateFrom.Day != 1; utcdateFrom = utcdateFrom.AddDays(1)) ;
          }
          else if (utcdateFrom.Day == 2)
          {
            utcdateFrom = utcdateFrom.AddDays(-1);
          }
        }
        if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousMonth") == 0)
        {
          if (utcdateTo.Day > 2)
          {
            for (; utcdateTo.Day != 1; utcdateTo = utcdateTo.AddDays(1)) ;
          }
          else if (utcdateTo.Day == 2)
          {
            utcdateTo = utcdateTo.AddDays(-1);
          }
        }

        dateFrom = utcdateFrom;
        dateTo = utcdateTo;
        _criteria["FromDatetime"].Values[0] = utcdateFrom;
        _criteria["ToDatetime"].Values[0] = utcdateTo;
      }

      // PreviousDay is applied after conversion. Both the stored range and the transmitter pair
      // move back one day from the start computed above and end exactly one day later.
      if (string.Compare((string)_criteria["DateRangeType"].Values[0], "PreviousDay") == 0)
      {
        dateFrom = dateFrom.AddDays(-1);
        dateFromInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(-1);
        dateTo = dateFrom.AddDays(1);
        dateToInTransmitterTimezone = dateFromInTransmitterTimezone.AddDays(1);
        _criteria["FromDatetime"].Values[0] = dateFrom;
        _criteria["ToDatetime"].Values[0] = dateTo;
      }

      DateTime extendedTo;
      // Non-custom ranges push ToBackupDay one day past the transmitter end; a custom end is used
      // as given.
      if ((string.Compare((string)_criteria["DateRangeType"].Values[0], "Custom") == 0))
      {
        extendedTo = dateToInTransmitterTimezone;
      }
      else
      {
        extendedTo = dateToInTransmitterTimezone.AddDays(1);
      }
      AddDateWithoutTimeCriteria(_criteria, "FromDateWithoutTime", dateFromInTransmitterTimezone);
      AddDateWithoutTimeCriteria(_criteria, "ToDateWithoutTime", dateToInTransmitterTimezone);
      AddDateWithoutTimeCriteria(_criteria, "FromBackupDay", dateFromInTransmitterTimezone);
      AddDateWithoutTimeCriteria(_criteria, "ToBackupDay", extendedTo);

      // Reads the FromDatetime and ToDatetime just stored, so it must stay the last step.
      AddBackupDayRange(firstHourOfDay);
    }

    /// <summary>
    /// Returns midnight on the first day of the calendar quarter before the one containing
    /// currentDate, moving to the previous year from quarter 1. Example: month 2 is quarter 1, so
    /// the result is month 10 of the previous year; month 8 gives month 4.
    /// </summary>
    private DateTime GetPreviousQuarterStart(DateTime currentDate)
    {        
        int currentQuarter = (currentDate.Month - 1) / 3 + 1;
        int quater1 = currentQuarter - 1;
        int year = currentDate.Year;
        if (quater1 == 0)
        {
            quater1 = 4;
            year--;
        }
        DateTime dateFrom = new DateTime(year, (quater1 - 1) * 3 + 1, 1);
        return dateFrom;
    }

    private DateTime GetPreviousQuarterEnd(DateTime currentDate)
    {      
        // Gives the last day of that quarter at midnight, not its final instant. Example: a start
        // in month 4 gives day 30 of month 6.
        return GetPreviousQuarterStart(currentDate).AddMonths(3).AddDays(-1);
    }

    /// <summary>
    /// When ErrorSet_UseGlobalDefault is present, caller-supplied ErrorSet_AlwaysGreen and
    /// ErrorSet_AlwaysRed entries are replaced with integer masks from configuration. An empty
    /// setting gives 0, and a non-numeric one makes Convert.ToInt32 throw. The new entries carry no
    /// Name.
    /// </summary>
    private void UpdateGlobalDefaultErrorSetCriteria()
    {
      if (_criteria.ContainsKey("ErrorSet_UseGlobalDefault") == false)
      {
        return;
      }
      string greenDefStr = ConfigParamBLL.GetConfigParam("SfAlwaysGreenDefaultMask", false); ;
      string redDefStr = ConfigParamBLL.GetConfigParam("SfAlwaysRedDefaultMask", false);
      
      int greenDef = 0;
      int redDef = 0;

      if (!string.IsNullOrEmpty(greenDefStr))
      {
        greenDef = Convert.ToInt32(greenDefStr);
      }

      if (!string.IsNullOrEmpty(redDefStr))
      {
        redDef = Convert.ToInt32(redDefStr);
      }

      if (_criteria.ContainsKey("ErrorSet_AlwaysGreen"))
      {
        _criteria.Remove("ErrorSet_AlwaysGreen");
      }

      if (_criteria.ContainsKey("ErrorSet_AlwaysRed"))
      {
        _criteria.Remove("ErrorSet_AlwaysRed");
      }

      QueryCriteriaItem errorSetGreen = new QueryCriteriaItem();
      QueryCriteriaItem errorSetRed = new QueryCriteriaItem();
      errorSetGreen.Values = new List<object>() { greenDef };
      errorSetRed.Values = new List<object>() { redDef };

      _criteria.Add("ErrorSet_AlwaysGreen", errorSetGreen);
      _criteria.Add("ErrorSet_AlwaysRed", errorSetRed);
    }

    private void UpdateColumnToSortAndFilterByCriteria()
    {
      /* NOTE: 
       * Currently this is an ad hoc fix. We need a more generic solution that will address overall issue.
       * Issue descr: when report transformations are enabled (see comlumn_to_group_by) it is impossible to process
       * report on criteria Sort, Filter Column, and Fitlter Value (where value is taken from the xml in FilterColProp attibute)
       * because SSRS passes real column and given column. (If this was not enabled we could say strip down ~, but 
       * transformations do add column names between tilds)
       * */
      // Strip column to sort by to fit data source name
      IEnumerable<QueryCriteriaItem> searchFilterCriterias = _criteria.Values.Where(elem => elem.Name == "FilterValue" || elem.Name == "FilterCondition");

      // Keeps only the first non-empty segment between tildes. Example: '~Size~Node1' becomes
      // 'Size', and a name without tildes is unchanged. First throws if every segment is empty,
      // such as for an empty Qualifier.
      foreach (QueryCriteriaItem criteria in searchFilterCriterias)
      {
        criteria.Qualifier = criteria.Qualifier.Split('~').First(elem => !String.IsNullOrEmpty(elem));
      }

      if (_criteria.ContainsKey("ColumnToSortBy"))
      {
        // Applies the same tilde stripping to the first value of the sort and group-by criteria.
        _criteria["ColumnToSortBy"].Values[0] = ((string)_criteria["ColumnToSortBy"].Values[0]).Split('~').First(elem => !String.IsNullOrEmpty(elem));
      }

      if (_criteria.ContainsKey("ColumnToGroupBy"))
      {
        _criteria["ColumnToGroupBy"].Values[0] = ((string)_criteria["ColumnToGroupBy"].Values[0]).Split('~').First(elem => !String.IsNullOrEmpty(elem));
      }
    }

    /// <summary>
    /// Rebuilds DisallowedReports from SharedCommon's list as distinct strings, replacing whatever
    /// the caller supplied; the entry is given no Name.
    /// </summary>
    private void UpdateReportSecurity()
    {
      QueryCriteriaItem criteria = new QueryCriteriaItem();
      var disallowedReports = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();

      foreach (var item in disallowedReports)
      {
        if (!criteria.Values.Contains(item.ToString()))
        {
          criteria.Values.Add(item.ToString());
        }
      }

      if (!_criteria.Keys.Contains("DisallowedReports"))
      {
        _criteria.Add("DisallowedReports", criteria);
      }
      else
      {
        _criteria["DisallowedReports"] = criteria;
      }
    }

    #endregion

    #region Updating Time Zone criteria
    /// <summary>
    /// Gets duration value from criteria by name
    /// </summary>
    /// <param name="criterionName">Name of criterion</param>
    /// <returns>Duration in hours or days</returns>
    private int GetDurationValueFromCriteria(string criterionName)
    {
      // Convert.ToInt32 accepts boxed numbers or numeric strings. A missing criterion throws
      // KeyNotFoundException, and a zero or negative duration throws with the resource message.
      int duration = Convert.ToInt32(_criteria[criterionName].Values[0]);
      if (duration <= 0)
      {
        string errMsg = String.Format(Selrifen.Reporting.Resources.ErrorMessage_RFX_WrongDuration, duration, criterionName);
        throw new Exception(errMsg);
      }

      return duration;
    }

    /// <summary>
    /// Picks the report's time zone. Backup-server time combined with LastXHours is switched to the
    /// default zone plus a DisplayInBackupServerTime flag, so the hours are counted in that zone. A
    /// missing or unconvertible TimeZone falls back to id 76.
    /// </summary>
    private void UpdateTimeZoneInfo()
    {
      if (_criteria.ContainsKey("TimeZone"))
      {
        bool isLastXHours = IsLastXHours;
        if (IsBackupServerTime && isLastXHours)
        {
          // The TimeZone criterion itself is replaced, so IsBackupServerTime, read again by later
          // steps, sees the default id.
          _timeZoneId = TimeZoneBLL.GetDefaultTimeZoneId();
          _criteria["TimeZone"].Values[0] = _timeZoneId;

          // Removed and re-added so exactly one entry, with value true, remains.
          if (_criteria.ContainsKey("DisplayInBackupServerTime"))
          {
            _criteria.Remove("DisplayInBackupServerTime");
          }

          QueryCriteriaItem displayInBackupServerTime = new QueryCriteriaItem();
          displayInBackupServerTime.Values = new List<object>();
          displayInBackupServerTime.Values.Add(true);
          displayInBackupServerTime.Name = "DisplayInBackupServerTime";
          _criteria.Add("DisplayInBackupServerTime", displayInBackupServerTime);
        }
        else
        {
          try
          {
            _timeZoneId = Convert.ToInt32(_criteria["TimeZone"].Values[0]);
          }
          catch (Exception ex)
          {
            Common.Log.Warn("IsBackupServerTime: failed to evaluate TimeZone criteria: " + ex.Message);
            _timeZoneId = 76;
          }
        }
      }
      else
      {
        _timeZoneId = 76;
      }

      // Runs on every path, since _timeZoneId has a value by now.
      _reportTimeZone = TimeZoneBLL.GetTimeZoneInfoById(_timeZoneId.Value);
    }
    #endregion

    #region Updating secirity context columns
    /// <summary>
    /// Adds identity criteria: UserSid only when ReportBLL.EnforceZoneSid says so, and
    /// PersonalizationSid and Role always. Without a security context, or for a system one, UserSid
    /// is present with no values. Otherwise it lists the user's SID followed by its group entries.
    /// </summary>
    private void UpdateSecurityContextCriteria(WindowsIdentity securityContext)
    {
      // Obtain current user role
      string userRole = BLL.Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);

      //---
      // Save report security context
      if (ReportBLL.EnforceZoneSid(securityContext))
      {
        QueryCriteriaItem criteria = new QueryCriteriaItem();
        criteria.Name = "UserSid";

        // don't pass SID for system which has all zones
        if (_reportSecurityContext != null && !_reportSecurityContext.IsSystem)
        {
          criteria.Values.Add(_reportSecurityContext.UserSid);
          var groups = _reportSecurityContext.Groups;
          if (groups != null)
            criteria.Values.AddRange(groups.ConvertAll(item => (object)item));
        }

        _criteria["UserSid"] = criteria;
      }

      QueryCriteriaItem criteria1 = new QueryCriteriaItem();
      criteria1.Name = "PersonalizationSid";
      // Takes the SID from CallerIdentity, not from the securityContext parameter. The criterion
      // is still set, empty, when no SID is found.
      string personalizationSid = Common.Security.CallerIdentity.GetLogicalUserSid();
      if (!string.IsNullOrEmpty(personalizationSid))
      {
        // add only when defined
        criteria1.Values.Add(personalizationSid);
      }
      _criteria["PersonalizationSid"] = criteria1;
      // Save User's most privileged role      
      QueryCriteriaItem roleCriteria = new QueryCriteriaItem();
      roleCriteria.Name = "Role";
      roleCriteria.Values.Add(userRole);
      _criteria["Role"] = roleCriteria;
    }
    #endregion

    /// <summary>
    /// Does an exact, case-sensitive match against four interface names; null, empty or whitespace
    /// gives false.
    /// </summary>
    private bool IncludeTimeZoneOffsetForReport(string reportInterface)
    {
      bool shouldInclude = false;

      if (!string.IsNullOrWhiteSpace(reportInterface))
      {
        shouldInclude = (reportInterface == "UmpGetReportDataForAllSavedReports")
          || (reportInterface == "UmpGetReportDataCustomReports")
          || (reportInterface == "UmpGetScheduledReportConfigurationList")
          || (reportInterface == "UmpGetReportDataForSavedAlerts")
          ;
      }
      return shouldInclude;
    }

    /// <summary>
    /// Loads time zone transitions for the report range widened by 120 days on each side, in the
    /// report's zone. For saved-report and saved-alert interfaces with no offsets found, it uses
    /// the default zone and the date range the saved-report data layer returns. A non-zero return
    /// code leaves the offsets unchanged and logs a warning.
    /// </summary>
    private void UpdateTimeZoneOffsets()
    {
      DateTime fromDate;
      DateTime toDate;
      // Check if time zone adjustments need to be made for the report being run
      if (_criteria.ContainsKey("TimeZone") && _criteria.ContainsKey("FromDatetime") && _criteria.ContainsKey("ToDatetime"))
      {
        // Obtain from and to date
        fromDate = (DateTime)_criteria["FromDatetime"].Values[0];
        // Add margin of 120 days on the from date
        fromDate = fromDate.AddDays(-120);

        // The casts here require DateTime values. UpdateDateRangeCriteria stores them, but when it
        // is skipped for DataCollectionAlerting the caller's values are read as they are.
        toDate = (DateTime)_criteria["ToDatetime"].Values[0];
        // Add margin of 120 days on the to date
        toDate = toDate.AddDays(120);        

        _timeZoneOffsets = TimeZoneOffsets(fromDate, toDate, _reportTimeZone);
      }

      // Check if time zone adjustments need to be made for report for saved reports and alerts
      bool isReportForSavedReports = IncludeTimeZoneOffsetForReport(_report?.ReportInterface);
      if (_report != null && isReportForSavedReports && (_timeZoneOffsets == null || _timeZoneOffsets.Count ==0))
      {
        int timeZoneId = TimeZoneBLL.GetDefaultTimeZoneId();
        TimeZoneInfo tzi = TimeZoneBLL.GetTimeZoneInfoById(timeZoneId);
        DateTime savedFromDate = default(DateTime);
        DateTime savedToDate = default(DateTime);
        // Get from / to dates running report for saved reports
        if(DAL.ReportDAL.SavedReportDAL.Instance.GetReportUpdatedDateRangeForSavedReports(out savedFromDate, out savedToDate) == 0)
        {
          _timeZoneOffsets = TimeZoneOffsets(savedFromDate, savedToDate, tzi);
        }
        else
        {
          Common.Log.Warn("Time zone offsets not updated due to invalid date range");
        }        
      }
    }

    /// <summary>
    /// Builds _timeZoneToDate only for backup-server time (id 200) with NoAttemptAsFailure present.
    /// Servers come from BackupServers with its IsNegated flag, or are all servers when it is
    /// absent. The reference instant is now in UTC, or for a Custom range the ToDatetime date plus
    /// the current UTC time of day.
    /// </summary>
    private  void UpdateTimeZoneToDates()
    {
      if (!(_criteria.ContainsKey("NoAttemptAsFailure") && _criteria.ContainsKey("TimeZone") && Convert.ToInt32(_criteria["TimeZone"].Values[0]) == 200))
        return;

      // Allow the caller to omit the BackupServers criteria (so all servers count)
      List<int> serverIds = null;
      bool isNegated = false;
      if (_criteria.ContainsKey("BackupServers"))
      {
        // Cast<int> needs boxed int values; strings or other numeric types throw
        // InvalidCastException.
        serverIds = _criteria["BackupServers"].Values.Cast<int>().ToList();
        isNegated = _criteria["BackupServers"].IsNegated;
      }

      DateTime dateToDateUTC = DateTime.UtcNow; // Prime the pump with the current date as a fallback for if we don't have a DateRangeType of "Custom"
      
      // For the "Error trend past 7 days" report, which is DateRangeType="Custom", we need to allow TimeZoneToDates
      // to convert md.EndBackupDate to each Time Zone.
      if (_criteria.ContainsKey("DateRangeType") && (string)_criteria["DateRangeType"].Values[0] == "Custom" && _criteria.ContainsKey("ToDatetime"))
      {
        DateTime test;
        // Example: a ToDatetime of day D at midnight with now at 14:05:09 UTC gives 14:05:09 on
        // day D.
        if (DateTime.TryParse(_criteria["ToDatetime"].Values[0].ToString(), out test))
        {
          // Add the time according to the original input (else midnight will be chosen, which is not what we want)
          test = test.AddHours(dateToDateUTC.Hour);
          test = test.AddMinutes(dateToDateUTC.Minute);
          test = test.AddSeconds(dateToDateUTC.Second);
          dateToDateUTC = test;
        }
      }

      _timeZoneToDate = TimeZoneToDates(serverIds, isNegated, dateToDateUTC);
    }

    #region Get Server list for specific period
    /// <summary>
    /// Collects transition boundaries year by year and always loads at least one year. It starts a
    /// year early when fromDate falls in months 1 to 6. Example: from month 3 of year Y to year Y+1
    /// loads Y-1, Y and Y+1.
    /// </summary>
    private List<TimeZoneOffsetItem> TimeZoneOffsets(DateTime fromDate, DateTime toDate, TimeZoneInfo tzi)
    {
      var tzOffsets = new List<TimeZoneOffsetItem>();
      int startYear = fromDate.Month <= 6 ? fromDate.Year - 1 : fromDate.Year;

      do
      {
        tzOffsets.AddRange(TimeZoneBLL.GetTransitionBoundaries(startYear++, tzi));

      } while (startYear <= toDate.Year);

      return tzOffsets;
    }

    /// <summary>
    /// Maps each time zone of the selected servers to its exclusive end backup day; when several
    /// entries share an id, the first one wins.
    /// </summary>
    private Dictionary<int, DateTime> TimeZoneToDates(List<int> serverIds, bool isNegated, DateTime endBackupDate)
    {
      Dictionary<int, DateTime> retVal = new Dictionary<int, DateTime>();
      List<Entities.TimeZone> timeZoneEntities = TimeZoneBLL.GetTimeZoneByServerIds(isNegated, serverIds == null ? null : serverIds.ToArray());
      foreach (var entity in timeZoneEntities)
      {
        if (!retVal.ContainsKey(entity.Id))
        {
          retVal.Add(entity.Id, CalculateToBackupDayFromTimeZone(entity, endBackupDate));
        }
      }
      return retVal;
    }

    /// <summary>
    /// Converts the reference instant into the zone, applies the backup-day offset from general
    /// settings, truncates to the date and adds a day. The result is the first date after the last
    /// included backup day. Zones named Custom subtract their StandardBias in minutes; other names
    /// go through FindSystemTimeZoneById, which throws for an unknown id. Example: a StandardBias
    /// of 300 moves the instant back five hours.
    /// </summary>
    private DateTime CalculateToBackupDayFromTimeZone(Entities.TimeZone timeZone, DateTime endBackupDate)
    {
      DateTime adjustedEndBackupDate;
      if (timeZone.DotNetName == "Custom")
      {
        adjustedEndBackupDate = endBackupDate.AddMinutes(-timeZone.StandardBias);
      }
      else
      {
        adjustedEndBackupDate = TimeZoneInfo.ConvertTime(endBackupDate, TimeZoneInfo.FindSystemTimeZoneById(timeZone.DotNetName));
      }
      int boundaryBackupHour = GeneralSettingsBLL.GetBackupDateBoundaryHour();
      int offsetMinutes = GeneralSettingsBLL.GetBackupDayOffset(boundaryBackupHour);
      DateTime endBackupDateWithBackupShift = adjustedEndBackupDate.AddHours(-offsetMinutes);
      endBackupDateWithBackupShift = endBackupDateWithBackupShift.Date;
      return endBackupDateWithBackupShift.AddDays(1);
    }
    #endregion

    #region GetGroups
    /// <summary>
    /// Gets report's grouped column data (if configured)
    /// </summary>
    /// <returns></returns>
    public AppServer.DataContracts.ReportGroups GetGroups()
    {
      AppServer.DataContracts.ReportGroups result = new AppServer.DataContracts.ReportGroups();

      // The out parameter must be assigned by the callee, so these -1 placeholders never reach the
      // result.
      DAL.ReportDAL.ReportDAL.CacheInfo cacheInfo = new DAL.ReportDAL.ReportDAL.CacheInfo { RowCount = -1, AnnotationsCount = -1, SlaProfileCount = -1 };
      result.GroupNames = DAL.ReportDAL.ReportDAL.Instance.GetCachedReportGroups(_report, _criteria, _timeZoneOffsets, _timeZoneToDate, out cacheInfo);

      result.CacheRowCount = cacheInfo.RowCount;
      result.CacheAnnotationCount = cacheInfo.AnnotationsCount;
      result.CacheSlaprofileCount = cacheInfo.SlaProfileCount;
      return result;
    }
    #endregion

    #region // *** GetData

    /// <summary>
    /// Get report datastream
    /// </summary>
    /// <returns></returns>
    public async Task<Stream> GetReportDataStreamAsync(Guid operationGuid)
    {
        // The ReportInterface prefix selects the source: a static Selrifen.DataSources method
        // called by reflection with the report and criteria, a paged-criteria stream, or the
        // general report stream. The last two also get the operation GUID and both time zone
        // tables. Exceptions from a reflected method arrive wrapped in TargetInvocationException.
        if (_report.ReportInterface.StartsWith("Selrifen.DataSources."))
        {
          string methodName = _report.ReportInterface.Substring(19);
          var objRes = typeof(Selrifen.DataSources).GetMethod(methodName).Invoke(null, new object[] { _report, _criteria });

          return (Stream)objRes;
        }
        else if (_report.ReportInterface.StartsWith("PagedCriteria."))
        {
          return await DAL.ReportDAL.ReportDAL.Instance.GetPagedCriteriaDataStreamAsync(_report, _criteria, operationGuid, _timeZoneOffsets, _timeZoneToDate);
        }
        else
        {
          return await DAL.ReportDAL.ReportDAL.Instance.GetReportDataStreamAsync(_report, _criteria, operationGuid, _timeZoneOffsets, _timeZoneToDate);
        }      
    }

    /// <summary>
    /// This method is responsible for retrieving raw report data and applying different data transformations (if any).
    /// </summary>
    /// <returns>Report dataset.</returns>
    public ReportData GetData(DataSet providedDataSet = null, bool useProvidedDataSet = false, ChartOptions chartOptions = null)
    {
      XmlDocument dataSchema = new XmlDocument();
      dataSchema.LoadXml(_report.ReportInterfaceMetadataXml);

      // The schema comes from the report's interface metadata, or from its base type's
      // DataSchemaXML when that metadata has no DataSet element under the root.
      if (dataSchema.SelectNodes("*/DataSet").Count == 0)
      {
        ReportBaseType reportBaseType = DAL.ReportDAL.ReportBaseTypeDAL.Instance.GetReportBaseTypeById(_report.ReportBaseTypeId);
        dataSchema.LoadXml(reportBaseType.DataSchemaXML);
      }

      // Remove hidden columns
      RemoveHiddenColumns(dataSchema, _criteria);

      // Hidden columns are already pruned, so the data layer and the transformation below both
      // receive the reduced schema.
      DataSet sourceDataSet = new DataSet();
      DAL.ReportDAL.ReportDAL.CacheInfo cacheInfo = new DAL.ReportDAL.ReportDAL.CacheInfo { RowCount = 0, AnnotationsCount = 0, SlaProfileCount = 0 };

      // A provided DataSet skips the data layer and leaves the cache counts at 0.
      if (!useProvidedDataSet)
      {
        sourceDataSet = DAL.ReportDAL.ReportDAL.Instance.GetData(_report, _cancelEvent, dataSchema, _criteria, _timeZoneOffsets, _timeZoneToDate, out cacheInfo);
      }
      else
      {
        sourceDataSet = providedDataSet;
      }

      // Duplicate removal runs before any transformation, and only on tables whose schema node
      // sets RemoveDuplicates to true.
      RemoveDuplicatesFromDataSet(sourceDataSet, dataSchema);

      DataSet resultingDataSet;
      if (dataSchema.SelectNodes("*/DataSet/DataTable/Transformation").Count == 0)
      {
        // Dynamic columns selection
        if (sourceDataSet != null && sourceDataSet.Tables != null && sourceDataSet.Tables.Count == 1 && dataSchema.SelectNodes("*/DataSet/DataTable/Columns").Count != 0 &&
          dataSchema.SelectSingleNode("*/DataSet/DataTable/Columns").Attributes["Dynamic"] != null && dataSchema.SelectSingleNode("*/DataSet/DataTable/Columns").Attributes["Dynamic"].Value == "true")
        {
          // For a single-table result whose Columns node has Dynamic='true', columns are reordered
          // to follow the Column entries in SharedMetadataXml, matched by caption. Unlisted
          // columns keep their relative order after the listed ones. Example: settings B, A over
          // table A, B, C give B, A, C.
          XmlDocument schema = new XmlDocument();
          schema.LoadXml(_report.SharedMetadataXml);
          var columnsSettings = schema.SelectNodes("*/AdditionalSettings/ColumnsSettings/Column");

          DataTable table = sourceDataSet.Tables[0];
          int ordinal = 0;
          for (int i = 0; i < columnsSettings.Count; i++)
          {
            for (int j = 0; j < table.Columns.Count; j++)
            {
              if (columnsSettings[i].Attributes["name"].Value == table.Columns[j].Caption)
              {
                table.Columns[j].SetOrdinal(ordinal++);
                break;
              }
            }
          }
        }
        // Chart options are updated here only on the untransformed path; the transformed path
        // hands them to TransformDataTable.
        if ((chartOptions != null)) SetDinamicMeasureUnit(sourceDataSet, chartOptions);
        resultingDataSet = sourceDataSet;
      }
      else
      {
        resultingDataSet = new DataSet();
        XmlNodeList table = dataSchema.SelectNodes("*/DataSet/DataTable");
        foreach (XmlNode dataTableNode in table)
        {
          DataTable dataTable = sourceDataSet.Tables[dataTableNode.Attributes["Name"].Value];

          DataTable transDataTable;

          // A table without its own Transformation is moved, not copied. It is removed from the
          // source set first because a DataTable can belong to only one DataSet.
          if (dataTableNode.SelectNodes("Transformation").Count == 0)
          {
            transDataTable = dataTable;
            sourceDataSet.Tables.Remove(transDataTable);
          }
          else
          {
            transDataTable = TransformDataTable(_report, dataTableNode, dataTable, chartOptions);
          }

          resultingDataSet.Tables.Add(transDataTable);
        }
      }

      // Add relations if any
      XmlNodeList relation = dataSchema.SelectNodes("*/DataSet/Relations/Relation");
      // Every table and column named by a Relation must exist in the resulting set, or the lookups
      // fail.
      foreach (XmlNode relationNode in relation)
      {
        DataColumn parentColumn = resultingDataSet.Tables[relationNode.Attributes["ParentTable"].Value].Columns[relationNode.Attributes["ParentColumn"].Value];
        DataColumn childColumn = resultingDataSet.Tables[relationNode.Attributes["ChildTable"].Value].Columns[relationNode.Attributes["ChildColumn"].Value];

        resultingDataSet.Relations.Add(parentColumn, childColumn);
      }

      ReportData reportData = new ReportData(resultingDataSet);
      reportData.CacheRowCount = cacheInfo.RowCount;
      reportData.CacheAnnotationCount = cacheInfo.AnnotationsCount;
      reportData.CacheSlaprofileCount = cacheInfo.SlaProfileCount;
      // From/To are read back from the stored criteria. Unless the zone is backup-server time (id
      // 200), they are treated as UTC and converted to the report zone for display.
      if (_criteria != null)
      {
        if (_criteria.Keys.Contains("FromDatetime"))
        {
          reportData.FromDateTime = ((DateTime)_criteria["FromDatetime"].Values[0]);
        }
        if (_criteria.Keys.Contains("ToDatetime"))
        {
          reportData.ToDateTime = ((DateTime)_criteria["ToDatetime"].Values[0]);
        }
        if (_criteria.Keys.Contains("TimeZone"))
        {
          if (_timeZoneId != null)
          {
            reportData.TimeZoneId = _timeZoneId;
          }
        }
        if (_reportTimeZone != null && _timeZoneId != 200)
        {
          if (reportData.FromDateTime != null)
          {
            reportData.FromDateTime = TimeZoneInfo.ConvertTimeFromUtc((DateTime)reportData.FromDateTime, _reportTimeZone);
          }
          if (reportData.ToDateTime != null)
          {
            reportData.ToDateTime = TimeZoneInfo.ConvertTimeFromUtc((DateTime)reportData.ToDateTime, _reportTimeZone);
          }
        }

        if (_criteria.Keys.Contains("BarReportStyles"))
        {
          reportData.BarStyle = _criteria["BarReportStyles"].Values[0].ToString();
        }
      }
      return reportData;
    }

    /// <summary>
    /// Moves the unit from a MeasureUnitChart column into the chart's Y-axis label and unit, using
    /// the first row's value, then drops the column from the data. Example: unit 'GB' gives the
    /// label format '{value} GB'.
    /// </summary>
    private void SetDinamicMeasureUnit(DataSet sourceDataSet, ChartOptions chartOptions)
    { 
        if(sourceDataSet.Tables.Count > 0 && sourceDataSet.Tables[0].Rows.Count > 0 && sourceDataSet.Tables[0].Columns.Count > 0 && sourceDataSet.Tables[0].Columns.Contains("MeasureUnitChart"))
        {
            string measureUnit = string.Empty;
            int columnIndex = 0;

            foreach(DataColumn column in sourceDataSet.Tables[0].Columns)
            {
                if (column.ColumnName.Contains("MeasureUnitChart"))
                    break;

                columnIndex++;
            }

            measureUnit = sourceDataSet.Tables[0].Rows[0].ItemArray[columnIndex].ToString();

            chartOptions.YAxisLabelFormat = "{value} " + measureUnit;
            chartOptions.YAxisUnit = measureUnit;

            sourceDataSet.Tables[0].Columns.Remove("MeasureUnitChart");
        }
    }

    /// <summary>
    /// Removes schema Column nodes that should not reach the data, and never removes Internal
    /// columns. A non-empty Columns criterion acts as an allow list, or a deny list when negated;
    /// Hidden columns go unless the criterion mentions them. Example: Columns = {A}, not negated,
    /// removes every other non-Internal column.
    /// </summary>
    private void RemoveHiddenColumns(XmlDocument dataSchema, Dictionary<string, QueryCriteriaItem> criteria)
    {
      XmlNode tableNode = dataSchema.SelectSingleNode("*/DataSet/DataTable");
      if (tableNode == null)
        return;

      QueryCriteriaItem colNameCriteria = null;
      if (criteria.ContainsKey("Columns"))
      {
        colNameCriteria = criteria["Columns"];
      }

      XmlNodeList cols = tableNode.SelectNodes("Columns/Column");
      // Walks from the end so removing a node does not shift the indices of columns still to
      // visit.
      for (int i = cols.Count - 1; i >= 0; i--)
      {
        string state = "Visible";
        if(cols[i].Attributes["State"] != null)
          state = cols[i].Attributes["State"].Value;

        if (state != "Internal")
        {
          // Strategy: don't exclude the column if it is mentioned in the "Columns" criterion, or if it is not Hidden
          bool exclude = false;
          bool isMentioned = false;
          if (colNameCriteria != null && colNameCriteria.Values.Count != 0)
          {
            isMentioned = colNameCriteria.Values.Exists(item => item.ToString() == cols[i].Attributes["Name"].Value);
            exclude = colNameCriteria.IsNegated && isMentioned || (!colNameCriteria.IsNegated && !isMentioned);
          }
          // NOTE: Hide "Hidden" columns only if they are not mentioned
          if (!isMentioned && state == "Hidden")
            exclude = true;

          if (exclude)
          {
            // When a removed column appears in a ColumnRef anywhere in the document (the // path
            // searches from the root), the table's whole Transformation is dropped. GetData then
            // returns that table as it came.
            XmlNode node = tableNode.SelectSingleNode("Transformation");
            if (node != null)
            {
              XmlNode frd = node.SelectSingleNode(string.Format("//ColumnRef[@Name='{0}']", cols[i].Attributes["Name"].Value));
              if (frd != null)
              {
                tableNode.RemoveChild(node);
              }
            }
            cols[i].ParentNode.RemoveChild(cols[i]);
          }
        }
      }
    }

    /// <summary>
    /// Sorts a view on every column ascending so equal rows sit together, then removes each row
    /// whose values, compared as strings, all match the last kept row. Example: rows (1,'a'),
    /// (1,'a'), (2,'b') keep the first and third.
    /// </summary>
    private void RemoveDuplicatesFromTable(DataTable dataTable)
    {
      DataView view = new DataView(dataTable);
      StringBuilder sortString = new StringBuilder();
      for (int i = 0; i < dataTable.Columns.Count; i++)
      {
        sortString.Append(dataTable.Columns[i].ColumnName + " ASC, ");
      }

      view.Sort = sortString.ToString().TrimEnd(new char[] { ' ', ',' });

      DataRowView currentRow = null;
      foreach (DataRowView row in view)
      {
        if (currentRow != null)
        {
          bool same = true;
          int i = 0;
          while (i < dataTable.Columns.Count & same == true)
          {
            if (row[i].ToString() != currentRow[i].ToString())
            {
              same = false;
            }
            i++;
          }

          if (same)
          {
            dataTable.Rows.Remove(row.Row);
          }
          else
          {
            currentRow = row;
          }
        }
        else
        {
          currentRow = row;
        }
      }
    }

    /// <summary>
    /// Only tables named in the schema with RemoveDuplicates='true' are deduplicated; the rest are
    /// left untouched.
    /// </summary>
    private void RemoveDuplicatesFromDataSet(DataSet dataSet, XmlDocument dataSchema)
    {
      foreach (DataTable table in dataSet.Tables)
      {
        XmlNode node = dataSchema.SelectSingleNode(String.Format("*/DataSet/DataTable[@Name='{0}']", table.TableName));
        if (node != null)
        {
          if (node.Attributes["RemoveDuplicates"] != null && node.Attributes["RemoveDuplicates"].Value == "true")
          {
            RemoveDuplicatesFromTable(table);
          }

        }
      }
    }

    /// <summary>
    /// Builds the text used in a dynamic column name and sets the display caption. Without a Format
    /// attribute it returns the plain ToString and leaves caption unchanged. With one, caption gets
    /// the formatted value and the result embeds the column and type, with DateTime in invariant
    /// format. Example: column Status with value OK gives 'Status(string:OK)'.
    /// </summary>
    private string GetColumnValueAsString(XmlNode dataTableNode, object valueObj, string columnName, ref string caption)
    {
      string retVal = "";

      if (valueObj != null)
      {
        // Requires a Column entry for columnName in the table's schema, and a Type attribute
        // whenever Format is present.
        XmlNodeList list = dataTableNode.SelectNodes(String.Format("Columns/Column[@Name='{0}']", columnName));
        if (list[0].Attributes["Format"] == null)
        {
          retVal = valueObj.ToString();
        }
        else
        {
          string format = list[0].Attributes["Format"].Value;
          switch (list[0].Attributes["Type"].Value.ToLower())
          {
            case "datetime":
              caption = ((DateTime)valueObj).ToString(format);
              retVal = string.Format("{0}(datetime:{1})", columnName, ((DateTime)valueObj).ToString(DateTimeFormatInfo.InvariantInfo));
              break;
            default:
              caption = valueObj.ToString();
              retVal = string.Format("{0}(string:{1})", columnName, valueObj.ToString());
              break;
          }
        }
      }

      // A null value or empty text returns a fixed placeholder instead.
      return string.IsNullOrEmpty(retVal) ? "n/а" : retVal;
    }

    /// <summary>
    /// Creates the empty pivot table: one column per row-area item, with the source type, then one
    /// column per data item and distinct column-area value, named '~item~value'. Example: data
    /// items Count and Size over values A and B give ~Count~A, ~Count~B, ~Size~A and ~Size~B.
    /// </summary>
    private DataTable CreateTransformedTable(XmlNode dataTableNode, string[] rowItems, XmlNodeList columnArea, string[] dataItems, DataTable sourceTable)
    {
      DataTable transformedTable = new DataTable(sourceTable.TableName);

      //Row Area Data Columns
      foreach (string rowItem in rowItems)
      {
        DataColumn column = sourceTable.Columns[rowItem];
        transformedTable.Columns.Add(new DataColumn(column.ColumnName, column.DataType));
      }

      //Added Dynamic Columns from Column Area
      DataColumn dyncol1 = sourceTable.Columns[columnArea[0].Attributes["Name"].Value];
      List<Object> dyncol1Values = new List<object>();

      // With a second column-area column, each new first-column value is recorded together with
      // its paired second-column value. A known first value arriving with an unseen second value
      // that is not itself a first value adds that second value as a column value. It also queues
      // the latest new first value to be replaced by its paired second value after the loop.
      if (columnArea.Count == 2)
      {
        DataColumn dyncol2 = sourceTable.Columns[columnArea[1].Attributes["Name"].Value];

        List<Object> dyncol2Values = new List<object>();
        List<Object> dyncol2Clusters = new List<object>();
        List<Object> transferToDyncol2Values = new List<object>();

        Object tempValue1 = null;
        Object tempValue2 = null;
        foreach (DataRow row in sourceTable.Rows)
        {
          Object value = row[dyncol1.ColumnName];
          Object auxValue = row[dyncol2.ColumnName];

          if (!dyncol1Values.Exists(s => CompareObjects(s, value) == 0))
          {
            dyncol1Values.Add(value);
            tempValue1 = value;
            dyncol2Values.Add(auxValue);
            tempValue2 = auxValue;
          }
          else if (!dyncol2Values.Exists(s => CompareObjects(s, auxValue) == 0))
          {
            if (!dyncol1Values.Exists(s => CompareObjects(s, auxValue) == 0))
            {
              dyncol1Values.Add(auxValue);
              dyncol2Values.Add(auxValue);
              if (tempValue1 != null)
              {
                transferToDyncol2Values.Add(tempValue1);
                dyncol2Clusters.Add(tempValue2);
                tempValue1 = null;
                tempValue2 = null;
              }
            }
          }

        }
        foreach (Object value in transferToDyncol2Values)
        {
          dyncol1Values.Remove(value);
        }
        foreach (Object cluster in dyncol2Clusters)
        {
          dyncol1Values.Add(cluster);
        }

      }

      else
      {
        foreach (DataRow row in sourceTable.Rows)
        {
          Object value = row[dyncol1.ColumnName];

          if (!dyncol1Values.Exists(s => CompareObjects(s, value) == 0))
          {
            dyncol1Values.Add(value);
          }
        } 

      }

      // Sorts with CompareObjects, so numbers order as text, for example 10 before 9.
      Comparison<Object> comparer = new Comparison<Object>(this.CompareObjects);
      dyncol1Values.Sort(comparer);

      //Build Dynamic Columns
      foreach (string dataItem in dataItems)
      {
        DataColumn dataColumn = sourceTable.Columns[dataItem];

        foreach (Object dyncol1Value in dyncol1Values)
        {
          string caption = String.Empty;
          string strDyncol1Value = GetColumnValueAsString(dataTableNode, dyncol1Value, dyncol1.ColumnName, ref caption);
          string columnName = String.Format("~{0}~{1}", dataItem, strDyncol1Value);

          DataColumn altDataColumn = new DataColumn(columnName, dataColumn.DataType);
          altDataColumn.Caption = caption; // Display friendlier column names in EXCEL-based reports
          transformedTable.Columns.Add(altDataColumn);
        }
      }

      return transformedTable;
    }

    /// <summary>
    /// DateTime values compare chronologically and all others by culture-sensitive comparison of
    /// their ToString text. Values of different runtime types, such as DBNull beside a string,
    /// throw ArgumentException.
    /// </summary>
    private int CompareObjects(Object obj1, Object obj2)
    {
      string typeName;
      if (obj1.GetType().FullName == obj2.GetType().FullName)
        typeName = obj1.GetType().FullName;
      else
        throw new ArgumentException("ReportBLL CompareObjects: Comparing arguments of different type");

      switch (typeName)
      {
        case "System.DateTime":
          return ((DateTime)obj1).CompareTo(obj2);
        default:
          return obj1.ToString().CompareTo(obj2.ToString());
      }
    }

    /// <summary>
    /// Compares the row's row-area values with the current ones as strings and copies them in when
    /// they differ. It returns true only when nothing changed, so false means a new output row is
    /// needed; the first call always returns false because initializeValues forces the copy.
    /// </summary>
    private bool PopulateValues(string[] items, DataRow row, ref object[] values, bool initializeValues)
    {
      bool retVal = true;
      for (int i = 0; i < items.GetLength(0); i++)
      {
        if (initializeValues || row[items[i]].ToString() != values[i].ToString())
        {
          values[i] = row[items[i]];
          retVal = false;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Fills the pivot table in source-row order. A new output row starts whenever the row-area
    /// values differ from the previous source row, so only consecutive rows merge and a key seen
    /// again later gets a second row. Each data item's value goes into the '~item~value' column for
    /// the row's column-area value.
    /// </summary>
    private void PopulateTransformedTable(XmlNode dataTableNode, string[] rowItems, XmlNodeList columnArea, string[] dataItems, DataTable sourceTable, DataTable destTable, ChartOptions chartOptions)
    {
      object[] values = new object[rowItems.Length];
      bool initializeValues = true;
      DataRow latestRow = null;

      //Get Content from source data columns
      //...for Row Area Data Columns
      string dyncol1Name = columnArea[0].Attributes["Name"].Value;
      string dyncol2Name = null;
      if (columnArea.Count == 2)
        dyncol2Name = columnArea[1].Attributes["Name"].Value;
      
      foreach (DataRow row in sourceTable.Rows)
      {
        if (!PopulateValues(rowItems, row, ref values, initializeValues))
        {
          latestRow = destTable.Rows.Add(values);
          initializeValues = false;
        }

        //...for Data Columns
        if (latestRow != null)
        {
          bool chartOptionsCompleted = false;
          foreach (string dataItem in dataItems)
          {
            Object dyncol1Value = row[dyncol1Name];
            string caption = String.Empty;
            string strDyncol1Value = GetColumnValueAsString(dataTableNode, dyncol1Value, dyncol1Name, ref caption);
            string dynColumnName = String.Format("~{0}~{1}", dataItem, strDyncol1Value);
            // With a second column-area column, the value goes into the column named from the
            // second value. Any exception there, such as a missing column of that name, falls back
            // to the first value's column.
            if (dyncol2Name != null)
            {
              try
              {
                Object dyncol2Value = row[dyncol2Name];
                string strDyncol2Value = GetColumnValueAsString(dataTableNode, dyncol2Value, dyncol2Name, ref caption);

                // Sets the chart's Y-axis label and unit once per source row, so later rows
                // overwrite earlier ones.
                if (!chartOptionsCompleted && chartOptions != null && dyncol2Name.Contains("MeasureUnitChart"))
                {
                  chartOptions.YAxisLabelFormat = "{value} " + strDyncol2Value;
                  chartOptions.YAxisUnit = strDyncol2Value;
                  chartOptionsCompleted = true;
                }

                string dynColumnName2 = String.Format("~{0}~{1}", dataItem, strDyncol2Value);

                latestRow[dynColumnName2] = row[dataItem];
              }
              catch (Exception)
              {
                latestRow[dynColumnName] = row[dataItem];
              }
            }
            else
              latestRow[dynColumnName] = row[dataItem];
          }
        }
      }
    }

    /// <summary>
    /// Validates the transformation areas: at least one row column, one or two column-area columns
    /// and at least one data column. It then builds and fills the pivot table and reorders its
    /// columns.
    /// </summary>
    private DataTable TransformDataTable(Report report, XmlNode dataTableNode, DataTable sourceTable, ChartOptions chartOptions = null)
    {
      XmlNodeList rowArea = dataTableNode.SelectNodes("Transformation/RowArea/ColumnRef");
      XmlNodeList columnArea = dataTableNode.SelectNodes("Transformation/ColumnArea/ColumnRef");
      XmlNodeList dataArea = dataTableNode.SelectNodes("Transformation/DataArea/ColumnRef");

      if (rowArea.Count == 0)
      {
        string errMsg = String.Format("ReportBLL TransformDataTable: RowArea section of interface metadata for report derived type '{0}' should include at least one column. The interface metadata is located at reportinterface_metadata_xml column of zrfx_reportderivedtype table.",
          report.Name);
        throw new Exception(errMsg);
      }
      if (columnArea.Count < 1 || columnArea.Count > 2)
      {
        string errMsg = String.Format("ReportBLL TransformDataTable: ColumnArea section of interface metadata for report derived type '{0}' should include one or two columns. The interface metadata is located at reportinterface_metadata_xml column of zrfx_reportderivedtype table.",
          report.Name);
        throw new Exception(errMsg);
      }
      if (dataArea.Count == 0)
      {
        string errMsg = String.Format("ReportBLL TransformDataTable: DataArea section of interface metadata for report derived type '{0}' should include at least one column. The interface metadata is located at reportinterface_metadata_xml column of zrfx_reportderivedtype table.",
          report.Name);
        throw new Exception(errMsg);
      }

      string[] rowItems = new string[rowArea.Count];
      for (int i = 0; i < rowArea.Count; i++)
      {
        rowItems[i] = rowArea[i].Attributes["Name"].Value;
      }

      string[] dataItems = new string[dataArea.Count];
      for (int i = 0; i < dataArea.Count; i++)
      {
        dataItems[i] = dataArea[i].Attributes["Name"].Value;
      }

      DataTable transformedTable = CreateTransformedTable(dataTableNode, rowItems, columnArea, dataItems, sourceTable);
      PopulateTransformedTable(dataTableNode, rowItems, columnArea, dataItems, sourceTable, transformedTable, chartOptions);

      // NOTE: rearranging column order has happened only for MTV2 TaskAudit due to the
      // dynamic column name (derived from Node attribute) and not data. 
      string caption2 = columnArea[0].Attributes["Name"].Value;
      // Row-area columns listed after the first column-area column in the schema are moved to the
      // end of the table in schema order; if that column is not listed, pos stays -1 and every
      // row-area column moves. Example: schema Name, Node, Status with Node in the column area and
      // Name, Status as row items moves Status to the end.
      XmlNodeList columnArea1 = dataTableNode.SelectNodes("Columns/Column");
      int pos = -1;
      for (int i = 0; i < columnArea1.Count; i++)
      {
        if (columnArea1[i].Attributes["Name"].Value == caption2)
        {
          pos = i;
          break;
        }
      }
      for (int i = 0; i < columnArea1.Count; i++)
      {
        string colName = columnArea1[i].Attributes["Name"].Value;
        if (i > pos && Array.Exists(rowItems, item => item == colName))
        {
          transformedTable.Columns[colName].SetOrdinal(transformedTable.Columns.Count - 1);
        }
      }
      return transformedTable;
    } 
    #endregion

  }
}
