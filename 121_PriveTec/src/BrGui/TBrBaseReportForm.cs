/*
 * Base report form that carries a report item (its attributes and query criteria) between the
 * form's date and hour controls, a criteria panel and a model. Initialize loads the item into the
 * controls. UpdateReport then runs up to three stages in a fixed order: copying the controls back
 * into the item's criteria, handing those criteria to the model from GetModel, and redrawing
 * through the abstract ClearOldReport and RefreshReport. Dates pass through a time zone conversion
 * in both directions: LoadDatePicker and LoadHourPicker turn stored UTC text into zone times, and
 * UpdateQueryCriteria turns the control values back into UTC criteria. Export and e-mail write CSV
 * and HTML files into a temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using static System.Math;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;

namespace PriveTec.BrGui
{
    public abstract class TBrBaseReportForm : TForm, ICustomReportForm
    {
        /// <summary>
        /// Time zone id treated as the machine's local zone: its UTC offset comes from
        /// TimeZoneInfo.Local, and LoadHourPicker shows its hours without conversion.
        /// </summary>
        private const int LocalTimeZoneId = 200;

        private TBrOptionsModel fv_moOptions;
        /// <summary>
        /// Criteria panel whose criteria are copied into the report item on each form-criteria
        /// update. Its Visible flag decides whether GetQueryHint lists its codes and whether
        /// NumberOfPassengers is kept when the criteria are rebuilt.
        /// </summary>
        protected TBrQueryCriteria fv_queryCriteria;
        /// <summary>
        /// Used only to tag log lines; it stays -1 until SetSharedReportId is called.
        /// </summary>
        private int mv_SharedReportId = -1;
        protected string mv_strLastExportPath;
        /// <summary>
        /// Set from the IncludeUncertainBytes criterion in UpdateFromQueryCriteria.
        /// </summary>
        protected bool mv_bUseUncertainByteCounts;
        /// <summary>
        /// The report item whose attributes and criteria the form reads and writes. It is null
        /// until Initialize or SetCustomReport runs, so members that dereference it without a check
        /// must not be called before then.
        /// </summary>
        protected IBrCustomReportItem mv_customReport;
        private TDateRangeType FDateRangeType;
        /// <summary>
        /// Default controls returned by the virtual getters. Subclasses may return other controls
        /// or null, and the date helpers check the getters' results for null.
        /// </summary>
        private TDateTimePicker _fromDatePicker;
        private TComboBox _fromHourCombo;
        private TDateTimePicker _toDatePicker;
        private TComboBox _toHourCombo;

        protected TBrBaseReportForm()
        {
            fv_moOptions = new TBrOptionsModel(this);
            fv_queryCriteria = new TBrQueryCriteria();
            _fromDatePicker = new TDateTimePicker(this);
            _fromHourCombo = new TComboBox(this);
            _toDatePicker = new TDateTimePicker(this);
            _toHourCombo = new TComboBox(this);
        }

        protected TDateRangeType DateRangeType
        {
            get
            {
                return FDateRangeType;
            }
            set
            {
                SetDateRangeType(value);
            }
        }

        public int SharedReportId
        {
            get
            {
                return mv_SharedReportId;
            }
        }
        /// <summary>
        /// Set by WriteReportObjectToForm and written back to the reportname attribute by
        /// WriteFormToReportObject.
        /// </summary>
        public string Caption { get; private set; }

        public abstract TBrStoppableModel GetModel();

        protected abstract void ClearOldReport();

        protected abstract void RefreshReport();

        public void Close()
        {
        }

        /// <summary>
        /// Every update here runs to its end before it returns.
        /// </summary>
        public void UpdateReportNoWait()
        {
            UpdateReport();
        }

        /// <summary>
        /// Whether the report found a failure; a form that records none has none.
        /// </summary>
        public virtual bool HasFailure()
        {
            return false;
        }

        /// <summary>
        /// Form default; UpdateFromQueryCriteria uses it only when the criteria hold no
        /// OriginalTimeZoneConvert value.
        /// </summary>
        public virtual TReportTimeZoneConversion GetReportTimeZoneConversion()
        {
            return TReportTimeZoneConversion.None;
        }

        public TBrReportCode GetTemplateId()
        {
            return
                mv_customReport.Attributes.GetAttributeValue<TBrReportCode>(TBrCustomReportAttribute.reporttype);
        }

        /// <summary>
        /// Starts a new, unsaved report of the given type. The item gets id -1, so the overload
        /// below loads none of its criteria into the controls. The from-date picker is set to now:
        /// in UTC when the conversion is UTCToUTC, otherwise in the reporting zone. On a first call
        /// mv_customReport is still null, so that zone is UTC.
        /// </summary>
        public void Initialize(TBrReportCode nReportCode, IBrScalarQueryCriteriaData qcInitial)
        {
            IBrCustomReportItem customReport = new TBrCustomReportItem(-1);
            customReport.Attributes.SetAttributeValue(TBrCustomReportAttribute.reporttype, nReportCode);

            IStringHashMap daysMap = GetReportDayIntervals();
            String nckey = nReportCode.ToNullableInteger().Value.ToString();
            if (daysMap.Exists(nckey))
            {
                int days = daysMap.GetString(nckey).ToInteger(0);

            }

            TDateTimePicker fromDatePicker = GetFromDatePicker();
            if (fromDatePicker != null)
            {
                if (GetReportTimeZoneConversion() == TReportTimeZoneConversion.UTCToUTC)
                {
                    fromDatePicker.DateTime = DateTime.UtcNow;
                }
                else
                {
                    IBcTimeZone timeZone = GetReportingTimeZone();
                    fromDatePicker.DateTime = timeZone.ConvertTimeFromUtc(DateTime.UtcNow);
                }
            }

            Initialize(customReport, qcInitial);
        }

        /// <summary>
        /// Controls are filled from the item's criteria only when it has a stored id (above -1),
        /// and then the panel receives those criteria. A non-null qcInitial is applied to the
        /// controls and the panel after the item's own values, so it overrides them. Init runs
        /// last, so subclasses see the loaded state.
        /// </summary>
        public void Initialize(IBrCustomReportItem customReport, IBrScalarQueryCriteriaData qcInitial)
        {
            mv_customReport = customReport;
            WriteReportObjectToForm(mv_customReport, (mv_customReport.CustomReportId > -1));
            fv_queryCriteria.SetCriteria(mv_customReport.Criteria);

            if (qcInitial != null)
            {
                UpdateFromQueryCriteria(qcInitial);
                fv_queryCriteria.SetCriteria(qcInitial);
            }
            Init();
        }

        public virtual bool IsReportEmpty()
        {
            // Asks the model, which holds whatever criteria it was last given in UpdateReport's
            // quantitative stage.
            return GetModel().IsEmpty();
        }

        public virtual string GetReportDesc()
        {
            return mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reportdesc);
        }

        public int GetReportId()
        {
            return mv_customReport.CustomReportId;
        }

        public virtual string GetReportName()
        {
            return mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reportname);
        }

        /// <summary>
        /// Unlike Initialize, this always loads the item's criteria into the controls, and it
        /// neither touches the criteria panel nor calls Init.
        /// </summary>
        public void SetCustomReport(IBrCustomReportItem customReport)
        {
            mv_customReport = customReport;
            WriteReportObjectToForm(mv_customReport, true);
        }
        /// <summary>
        /// A conversion stored in the criteria under OriginalTimeZoneConvert takes precedence over
        /// the form's default conversion, with None passed as the default when that value is
        /// converted.
        /// </summary>
        public void UpdateFromQueryCriteria(IBrScalarQueryCriteriaData qc)
        {
            mv_bUseUncertainByteCounts = qc.HasValue(TBrQueryCriteriaCode.IncludeUncertainBytes);
            TReportTimeZoneConversion conversion;

            if (qc.HasValue(TBrQueryCriteriaCode.OriginalTimeZoneConvert))
            {
                conversion = qc.GetValue(TBrQueryCriteriaCode.OriginalTimeZoneConvert).
                    ConvertValue(TReportTimeZoneConversion.None);
            }
            else
            {
                conversion = GetReportTimeZoneConversion();
            }

            // Each bound feeds both its date picker and its hour combo from the same text; missing
            // or unparsable text leaves that control as it was.
            LoadDatePicker(GetFromDatePicker(), conversion,
                qc.GetValue(TBrQueryCriteriaCode.ReportFromDate), GetReportingTimeZone());

            LoadDatePicker(GetToDatePicker(), conversion,
                qc.GetValue(TBrQueryCriteriaCode.ReportToDate), GetReportingTimeZone());

            LoadHourPicker(GetFromHourCombo(), conversion, qc.GetValue(TBrQueryCriteriaCode.ReportFromDate), GetReportingTimeZone());
            LoadHourPicker(GetToHourCombo(), conversion, qc.GetValue(TBrQueryCriteriaCode.ReportToDate), GetReportingTimeZone());
        }

        /// <summary>
        /// Writes each date bound in three forms. ReportFromDate and ReportToDate hold the form
        /// value converted to UTC by the report's conversion. The _UTC codes hold the form value
        /// unconverted. The Local codes hold the picker date alone at midnight, since GetDateTime
        /// gets no hour combo for them.
        /// </summary>
        public virtual void UpdateQueryCriteria(IBrScalarQueryCriteriaData qc)
        {
            // EnableUseUncertainByteCounts returns false in this class and is not virtual, so this
            // criterion is not added here.
            if (mv_bUseUncertainByteCounts && EnableUseUncertainByteCounts())
                qc.AddCriteria(TBrQueryCriteriaCode.IncludeUncertainBytes, "Yes", false);

            IBcTimeZone reportingTimeZone = GetReportingTimeZone();

            DateTime resultUtc = GetReportTimeZoneConversion().ConvertTimeToUtc(reportingTimeZone, GetFromDate());
            qc.AddCriteria(TBrQueryCriteriaCode.ReportFromDate, resultUtc.UTCDateTimeToSQLString(), false);

            // new filter items
            qc.AddCriteria(TBrQueryCriteriaCode.ReportStartTime_UTC, GetFromDate().UTCDateTimeToSQLString(), false);
            qc.AddCriteria(TBrQueryCriteriaCode.ReportFromDateLocal, GetDateTime(GetFromDatePicker(), null).UTCDateTimeToSQLString(), false);

            DateTime resultToUtc = GetReportTimeZoneConversion().ConvertTimeToUtc(reportingTimeZone, GetToDate());
            qc.AddCriteria(TBrQueryCriteriaCode.ReportToDate, resultToUtc.UTCDateTimeToSQLString(), false);
            qc.AddCriteria(TBrQueryCriteriaCode.ReportEndTime_UTC, GetToDate().UTCDateTimeToSQLString(), false);
            qc.AddCriteria(TBrQueryCriteriaCode.ReportToDateLocal, GetDateTime(GetToDatePicker(), null).UTCDateTimeToSQLString(), false);

            // BaseUtcOffset is the zone's standard offset, so daylight saving is not reflected in
            // the stored value.
            if (reportingTimeZone.TimeZoneId == LocalTimeZoneId)
                qc.AddCriteria(TBrQueryCriteriaCode.UtcOffset, TimeZoneInfo.Local.BaseUtcOffset.ToString(), false);
            else
                qc.AddCriteria(TBrQueryCriteriaCode.UtcOffset, reportingTimeZone.TimeZoneInfo.BaseUtcOffset.ToString(), false);
        }
        /// <summary>
        /// With no arguments all three stages run. They always run in this order, whatever order
        /// they are passed in: formcriteria rebuilds mv_customReport.Criteria from the controls,
        /// quantitativedata hands those criteria to the model, and visualdisplay clears and
        /// redraws. Passing quantitativedata without formcriteria reuses the criteria from the last
        /// rebuild.
        /// </summary>
        public void UpdateReport(params TReportUpdate[] updateTypes)
        {
            if(updateTypes.Length == 0)
            {
                updateTypes = new TReportUpdate[] { TReportUpdate.formcriteria, TReportUpdate.quantitativedata, TReportUpdate.visualdisplay };
            }

            if(updateTypes.Contains(TReportUpdate.formcriteria))
            {
                WriteFormToReportObject(mv_customReport);
                UpdateOptions();
            }

            DateTime start;
            if(updateTypes.Contains(TReportUpdate.quantitativedata))
            {              
                start = DateTime.Now;

                Logger.LogInfo($"Iteration (id {mv_SharedReportId}): Model updating started");
                // initialize report object to report code criteria
                GetModel().SetQueryCriteria(mv_customReport.Criteria);
                Logger.LogInfo($"Iteration (id {mv_SharedReportId}): Model updating complete in {(DateTime.Now - start).ToLoggingText()}.");
            }
            if(updateTypes.Contains(TReportUpdate.visualdisplay))
            {
                start = DateTime.Now;
                Logger.LogInfo($"Iteration (id {mv_SharedReportId}): Updating controls started");
                ClearOldReport();

                // An empty result throws through AlertReportEmpty, so the closing log line is not
                // written in that case.
                if (IsReportEmpty())
                {
                    AlertReportEmpty();
                }
                else
                {
                    RefreshReport();
                }
                Logger.LogInfo($"Iteration (id {mv_SharedReportId}): Updating controls complete in {(DateTime.Now - start).ToLoggingText()}.");
            }
        }

        public abstract void ExportReport(string strReportPath, string strReportName);

        public void SetSharedReportId(int id)
        {
            mv_SharedReportId = id;
        }

        /// <summary>
        /// Formats is a bit mask: bit 1 writes Report.csv and bit 2 writes Report.html into Folder,
        /// so 3 writes both and 0 writes nothing. The form must implement IBrExportableReport, and
        /// the returned lists must be TStringList instances for the casts to succeed.
        /// </summary>
        public void ExportTo(string Folder, int Formats)
        {
            var report = this as IBrExportableReport;
            if ((Formats & 1)!=0)
            {                
                ((TStringList)report.ExportToCsv()).SaveToFile(IncludeTrailingBackslash(
                    Folder)+ "Report.csv");
            }
            if ((Formats & 2)!=0)
            {
                ((TStringList)report.ExportToHtml(false)).SaveToFile(IncludeTrailingBackslash(
                    Folder) + "Report.html");
            }
        }

        /// <summary>
        /// Removes each direct subfolder whose creation and last-write times are both more than one
        /// day old, since Max(0, 1) is 1. A folder that cannot be deleted is logged and skipped,
        /// and a missing root folder makes the call do nothing.
        /// </summary>
        public void DeleteOutdated(string RootFolder)
        {
            if (!Directory.Exists(RootFolder))
                return;

            DateTime oldestDate = DateTime.Now.AddDays(-1 * Max(0, 1));
            Logger.LogInfo($"Cleaning snapshot folders created before {oldestDate}");

            foreach (string folder in Directory.GetDirectories(RootFolder))
            {
                FileInfo fi = new FileInfo(folder);
                if (fi.CreationTime < oldestDate && fi.LastWriteTime < oldestDate)
                {
                    try
                    {
                        Directory.Delete(folder, true);
                        Logger.LogInfo($"Deleted folder {folder}");
                    }
                    catch(Exception e)
                    {
                        Logger.LogInfo($"Warning: Could not delete folder {folder}. {e.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Appends a backslash unless the path already ends with one, so file and folder names can
        /// be concatenated directly.
        /// </summary>
        private string IncludeTrailingBackslash(string path)
        {
            if (!path.EndsWith("\\"))
                return path + "\\";
            return path;
        }

        /// <summary>
        /// Exports into a new folder named by a GUID under the snapshot folder's EmailReports
        /// subfolder, mails every file found there, and then deletes that folder, even when export
        /// or sending throws. Folders left by earlier calls that are more than a day old are pruned
        /// first. An empty ZipFileName is passed when ZipAttachements is false.
        /// </summary>
        public void EmailReport(string ToAdderess, string Subject, string Body, int Formats,
            bool ZipAttachements)
        {
            string ReportFolder, tempFolder, reportFolder, ZipFileName;

            if (ZipAttachements)
                ZipFileName = "Report.zip";
            else
                ZipFileName = "";

            // Get Snapsot folder and append EmailReport
            ReportFolder = BrGlobalVariables.GetOptionsData().FindOptionValue<string, string>(TBrOptionCode.SnapshotDirectory,
                BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.LocalHostName));
            // The option value "disabled" switches to a snapshot folder under the install path.
            if (ReportFolder != "disabled")
            {
                ReportFolder = IncludeTrailingBackslash(ReportFolder);
            }
            else
            {
                ReportFolder = IncludeTrailingBackslash(BrGlobalVariables.GetOptionValue<string>(
                    TBrOptionCode.InstallPath)) + "snapshot\\";
            }

            tempFolder = ReportFolder + "EmailReports\\";
            DeleteOutdated(tempFolder);
            reportFolder = tempFolder + Guid.NewGuid().ToString("N");
            if (!Directory.Exists(reportFolder))
            {
                try
                {
                    Directory.CreateDirectory(reportFolder);
                }
                catch (Exception e)
                {
                    Logger.LogError($"Failed to create directory. Error:'{e.Message}'");
                    // The underlying error is only logged; callers get a new exception that names
                    // the folder.
                    throw new Exception($"It is unable to create folder {reportFolder}");
                }
            }
            try
            {
                ExportTo(reportFolder, Formats);                

                EmailUtils.SendEmailWithAttachement(
                    BrGlobalVariables.GetOptionValue<string>(
                        TBrOptionCode.EmailFrom),
                    ToAdderess, Subject, Body,
                    Directory.GetFiles(reportFolder), ZipFileName);

            }
            finally
            {
                Directory.Delete(reportFolder, true);
            }            
        }

        /// <summary>
        /// Throws rather than showing a notice, so an empty report ends UpdateReport with an
        /// exception.
        /// </summary>
        protected void AlertReportEmpty()
        {
            throw new Exception("There is no data matching the selected criteria.");
        }

        protected bool EnableUseUncertainByteCounts()
        {
            return false;
        }

        protected DateTime GetFromDate()
        {
            return GetDateTime(GetFromDatePicker(), GetFromHourCombo());
        }

        protected DateTime GetToDate()
        {
            return GetDateTime(GetToDatePicker(), GetToHourCombo());
        }

        protected virtual TDateTimePicker GetFromDatePicker()
        { return _fromDatePicker; }

        protected virtual TComboBox GetFromHourCombo()
        { return _fromHourCombo; }

        private string GetQueryHint()
        {
            IStringList strings = new TStringList();
            IBrScalarQueryCriteriaData qc = mv_customReport.Criteria;

            GetQueryHint(qc, strings);

            return strings.ToString();
        }

        /// <summary>
        /// Builds the description lines. A search line is added when both Search and SearchScope
        /// are set. When the panel is visible, each panel code gets a "Selected" line if qc holds a
        /// value under its name code, and all remaining codes go into one closing "Includes all"
        /// line. If every code has a value, that closing line carries no names.
        /// </summary>
        protected void GetQueryHint(IBrScalarQueryCriteriaData qc, IStringList strings)
        {
            if (qc.HasValue(TBrQueryCriteriaCode.Search) && qc.HasValue(TBrQueryCriteriaCode.SearchScope))
            {
                strings.Add($"{TBrSearchScopeCollectionItem.GetNameForSearchScope((TBrSearchScopeCollectionItemType)qc.GetValue(TBrQueryCriteriaCode.SearchScope).ToInteger(0))} " +
                    $"search filter: {qc.GetValue(TBrQueryCriteriaCode.Search)}");
            }

            List<TBrQueryCriteriaCode> codes = new List<TBrQueryCriteriaCode>();
            if (fv_queryCriteria.Visible)
            {
                foreach (IBrScalarQueryCriteriaItem crit in fv_queryCriteria.GetCriteria().GetCriterias())
                {
                    codes.Add(crit.CriteriaCode);
                }

                List<string> missing = new List<string>();
                List<string> strselect = new List<string>();

                foreach (TBrQueryCriteriaCode code in codes)
                {
                    if (qc.HasValue(TBrQueryCriteriaCodes.GetNameCode(code)))
                    {
                        strselect.Add($"Selected {TBrQueryCriteriaCodes.GetQualifierDisplayText(code)}: " +
                            $"{qc.GetValue(TBrQueryCriteriaCodes.GetNameCode(code))}");
                    }
                    else
                    {
                        missing.Add(TBrQueryCriteriaCodes.GetQualifierDisplayText(code));
                    }
                }

                strings.AddStrings(strselect);

                strings.Add("Includes all " + string.Join(", ", missing));
            }
        }

        protected virtual TDateTimePicker GetToDatePicker()
        { return _toDatePicker; }

        protected virtual TComboBox GetToHourCombo()
        { return _toHourCombo; }

        /// <summary>
        /// UTC until a report item is set; after that, the item's own time zone.
        /// </summary>
        protected virtual IBcTimeZone GetReportingTimeZone()
        {
            IBcTimeZone timeZone = BrGlobalVariables.TimeZones.Utc;

            if (mv_customReport != null)
            {
                timeZone = mv_customReport.GetReportTimeZone();
            }

            return timeZone;
        }

        protected virtual void Init()
        {

        }

        protected bool IsCustomSqlUsed()
        {
            return mv_customReport.Attributes.GetAttributeValue<bool>(TBrCustomReportAttribute.usersqlyesnoflag);
        }

        /// <summary>
        /// The caption falls back to the report type when the name is blank. IsCustomSqlUsed reads
        /// mv_customReport, which both callers set to customReport before calling. With
        /// includeCriteria false the date controls keep their current values.
        /// </summary>
        protected void WriteReportObjectToForm(IBrCustomReportItem customReport, bool includeCriteria = true)
        {
            string name = customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reportname);
            if (!string.IsNullOrWhiteSpace(name)) {
                this.Caption = name;
            } else {
                this.Caption = customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.reporttype);
            }
            if (IsCustomSqlUsed())
            {
                string sql = customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.usersql);
                if (!string.IsNullOrWhiteSpace(sql))
                    customReport.Criteria.AddCriteria(TBrQueryCriteriaCode.ReportUserSQL, sql, false);
            }
            if (includeCriteria)
            {                
                UpdateFromQueryCriteria(customReport.Criteria);
            }
            DateRangeType = customReport.Attributes.GetAttributeValue<TDateRangeType>(TBrCustomReportAttribute.daterangetype);
        }

        /// <summary>
        /// Replaces the item's criteria with a fresh set rebuilt from the form. The old set is read
        /// only to carry NumberOfPassengers over when the panel is visible; all its other values
        /// are dropped.
        /// </summary>
        private void WriteFormToReportObject(IBrCustomReportItem customReport)
        {
            IBrScalarQueryCriteriaData qc;
            qc = customReport.Criteria;
            customReport.Criteria = new TBrScalarQueryCriteriaData();
            if (qc.HasValue(TBrQueryCriteriaCode.NumberOfPassengers) && fv_queryCriteria.Visible)
            {
                    customReport.Criteria.AddCriteria(TBrQueryCriteriaCode.NumberOfPassengers,
                            qc.GetValue(TBrQueryCriteriaCode.NumberOfPassengers),
                            qc.IsNegated(TBrQueryCriteriaCode.NumberOfPassengers));
            }

            customReport.Criteria.CopyCriteria(fv_queryCriteria.GetCriteria());
            // The date bounds and UTC offset are added after the panel's criteria have been copied
            // in.
            UpdateQueryCriteria(customReport.Criteria);

            //set report date range as criteria
            customReport.Attributes.SetAttributeValue(TBrCustomReportAttribute.daterangetype, DateRangeType.ToString());

            customReport.Criteria.AddCriteria(TBrQueryCriteriaCode.DateRangeType,
                customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.daterangetype), false);

            // update report object with the caption
            customReport.Attributes.SetAttributeValue(TBrCustomReportAttribute.reportname, Caption);

            // Without custom SQL, the model builds its query from the new criteria, and that SQL
            // is stored in the usersql attribute. With custom SQL, the criterion and the attribute
            // are kept in step: the attribute fills the criterion when it is absent, and otherwise
            // the criterion's text is stored in the attribute.
            if (!IsCustomSqlUsed())
            {
                var model = GetModel() as TBrStoppableModel;
                model.SetQueryCriteria(customReport.Criteria);
                customReport.Attributes.SetAttributeValue(TBrCustomReportAttribute.usersql,
                         model.GetLastSQL());
            }
            else
            {
                if (!customReport.Criteria.HasValue(TBrQueryCriteriaCode.ReportUserSQL))
                {
                    customReport.Criteria.AddCriteria(TBrQueryCriteriaCode.ReportUserSQL,
                        customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.usersql), false);
                }
                else
                {
                    customReport.Attributes.SetAttributeValue(TBrCustomReportAttribute.usersql,
                        customReport.Criteria.GetValue(TBrQueryCriteriaCode.ReportUserSQL));
                }
            }
        }


        // Gets the day intervals on a per-report basis from the options.
        // Report code is the collection key.
        private IStringHashMap GetReportDayIntervals()
        {
            // Turns the option text into a map that Initialize looks up by the report code's
            // integer text.
            return TStringHashMap.Hash(BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.ReportDayIntervals));
        }

        private void SetDateRangeType(TDateRangeType value)
        {
            FDateRangeType = value;
        }


        /// <summary>
        /// Pushes edited options only when modal input is allowed and the options data is dirty,
        /// then calls FreeWritableData and ClearDboResult.
        /// </summary>
        private void UpdateOptions()
        {
            if (!BrGlobalVariables.bDisableModalInput && fv_moOptions.GetOptionsData().IsDirty())
            {
                fv_moOptions.RequestUpdate();
                fv_moOptions.FreeWritableData();
                fv_moOptions.ClearDboResult();
            }
        }

        /// <summary>
        /// Combines the picker's date with the combo's ItemIndex as the hour: a date with ItemIndex
        /// 14 gives 14:00 that day. Without an hour combo the result is the date at midnight.
        /// Without a picker it is the current time passed through ToKind(Unspecified).
        /// </summary>
        private static DateTime GetDateTime(TDateTimePicker dateTimePicker, TComboBox hourPicker)
        {
            DateTime time = dateTimePicker != null ? dateTimePicker.DateTime.Date : DateTime.Now.ToKind(DateTimeKind.Unspecified);

            if (dateTimePicker != null && hourPicker != null)
            {
                return time.Date + new TimeSpan(hourPicker.ItemIndex, 0, 0);
            }

            return time;
        }

        /// <summary>
        /// Parses the stored text with Unspecified kind and converts it from UTC into the reporting
        /// zone using the given conversion.
        /// </summary>
        private static void LoadDatePicker(TDateTimePicker datePicker, TReportTimeZoneConversion timeZoneConversion,
            string dateText, IBcTimeZone timeZone)
        {
            if (datePicker != null && !string.IsNullOrWhiteSpace(dateText))
            {
                DateTime? date = dateText.ToDateTime(DateTimeKind.Unspecified);
                if (date != null)
                {
                    datePicker.DateTime =
                        timeZoneConversion.ConvertTimeFromUtc(timeZone, date.Value);
                }
            }
        }

        private static void LoadHourPicker(TComboBox hourPicker, TReportTimeZoneConversion timeZoneConversion,
            string dateText, IBcTimeZone timeZone)
        {
            if (hourPicker != null && !string.IsNullOrWhiteSpace(dateText))
            {
                DateTime? date = dateText.ToDateTime(DateTimeKind.Unspecified);
                if (date != null)
                {
                    if (timeZone.TimeZoneId == LocalTimeZoneId)
                    {
                        // no need to convert from UTC to local time:  the DateTime is already in local time.
                        hourPicker.ItemIndex = date.Value.Hour;
                    }
                    else
                    {
                        // For other zones the hour is taken after conversion. For example, with a
                        // conversion into a UTC+2 zone, a stored 22:00 selects index 0.
                        hourPicker.ItemIndex = timeZoneConversion.ConvertTimeFromUtc(timeZone, date.Value).Hour;
                    }
                }
            }
        }
    }
}
