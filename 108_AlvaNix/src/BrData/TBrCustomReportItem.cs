/*
 * Holds a client-side custom report: an id, SQL text, query criteria, a report-set list and a
 * keyed attribute collection. The constructor fills every attribute enum value with a default from
 * GetAttributeDefault, and some of those defaults are read from global options, so
 * BrGlobalVariables must be ready before construction. Dirty tracking looks only at the attribute
 * collection. Static helpers convert date range types to and from their names. GetReportTimeZone
 * resolves a zone from the report type, the timezone_id attribute, a global option and finally the
 * backup server zone.
 */
using System;
using System.IO;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
    #region TBrCustomReportItem class definition

	/// <summary>
	/// Represents a client instance of a custom report
	/// </summary>
    public class TBrCustomReportItem : TInterfacedObject, IBrCustomReportItem
	{
        #region ClassConstructor

        /// <summary>
        /// Builds a report with empty SQL, new criteria, empty report sets and every attribute
        /// preset to its default; the id is stored as given without any check.
        /// </summary>
        public TBrCustomReportItem(int nCustomReportId)
		{
            CustomReportId = nCustomReportId;
            Criteria = new TBrScalarQueryCriteriaData();
            SQL = string.Empty;

            //Populate the default values for all the attributes (not for user definable attribute values)
            TBrCustomReportAttributeData oAttributeList = new TBrCustomReportAttributeData();
            // Enum.GetValues yields each declared attribute, so adding an enum member without a
            // matching case in GetAttributeDefault makes this constructor throw.
            foreach (TBrCustomReportAttribute eAttribute in Enum.GetValues(typeof(TBrCustomReportAttribute)))
            {
                oAttributeList[eAttribute] = GetAttributeDefault(eAttribute);
            }

            //Initialize the attributes collection property
            Attributes = oAttributeList;
            ReportSets = new TBrReportSets();
		}

        #endregion

        #region IBrWritableData implementation

        /// <summary>
        /// Resets only the attribute collection's dirty state; Criteria, SQL and ReportSets are
        /// left untouched, even though ReportSets keeps its own dirty flag.
        /// </summary>
        public void ClearDirty()
        {
            Attributes.ClearDirty();
        }

        /// <summary>
        /// Reflects attribute changes only; edits to SQL, Criteria, CustomReportId or ReportSets
        /// never make this return true.
        /// </summary>
        public bool IsDirty()
        {
            return Attributes.IsDirty();
        }

        #endregion

        #region IBrCustomReportItem implementation

        /// <summary>
        /// Report Attributes
        /// </summary>
        public IBrCustomReportAttributeData Attributes { get; private set; }

        /// <summary>
        /// Report Query and Criteria
        /// </summary>
        public IBrScalarQueryCriteriaData Criteria { get; set; }

        /// <summary>
        /// Report Template ID #
        /// </summary>
        public int CustomReportId { get; set; }

        /// <summary>
        /// Report SQL
        /// </summary>
        public string SQL { get; set; }

        /// <summary>
        /// Created empty in the constructor and replaceable only from inside the class; its dirty
        /// flag is separate from IsDirty here.
        /// </summary>
        public IBrReportSets ReportSets { get; private set; }
        #endregion

        #region ClassMethods

        /// <summary>
		/// Default values for all report attributes are established for the new report.  
		/// No database access is invoked.
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
        private object GetAttributeDefault(TBrCustomReportAttribute attribute)
        {
            // Null is a real default: reporttype, schedule_id and querycriteriaset_id all receive
            // null. Values are mixed types, with flags as "Yes"/"No" strings and some ids as ints.
            object returnValue = null;

            switch (attribute)
            {
                case TBrCustomReportAttribute.reportname:
                    returnValue = string.Empty;
                    break;

                case TBrCustomReportAttribute.reporttype:
                    returnValue = null;
                    break;

                case TBrCustomReportAttribute.reportdesc:
                    returnValue = string.Empty;
                    break;

                case TBrCustomReportAttribute.exporttype:
                    returnValue = "Disabled";
                    break;

                case TBrCustomReportAttribute.daterangetype:
                    // Stored as the name "Floating" rather than the enum value, so
                    // GetDateRangeTypeByName can read it back.
                    returnValue = GetDateRangeTypeName(TDateRangeType.drFloating);
                    break;

                case TBrCustomReportAttribute.reportlocation:
                    string strPath = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlExportPath);
                    // A blank or whitespace HTML export path option falls back to a "reports"
                    // folder under the product install path.
                    if (string.IsNullOrWhiteSpace(strPath) == true)
                    {
                        strPath = Path.Combine(BrGlobalVariables.Product.InstallPath, "reports");
                    }
                    returnValue = strPath;
                    break;

                case TBrCustomReportAttribute.notifyaddress:
                    returnValue = string.Empty;
                    break;

                case TBrCustomReportAttribute.notifysubject:
                    returnValue = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.EmailSubj);
                    break;

                case TBrCustomReportAttribute.notifyurlyesno:
                    returnValue = "Yes";
                    break;

                case TBrCustomReportAttribute.notifyyesno:
                    returnValue = "No";
                    break;

                case TBrCustomReportAttribute.schedule_id:
                    returnValue = null;
                    break;

                case TBrCustomReportAttribute.timezone_id:
                    // Stored as the string "0"; GetReportTimeZone treats a zero id as "no zone on
                    // the report" and falls back to the global option.
                    returnValue = "0";
                    break;

                case TBrCustomReportAttribute.scheduledyesno:
                    returnValue = "Yes";
                    break;

                case TBrCustomReportAttribute.priority:
                    returnValue = 3;
                    break;

                case TBrCustomReportAttribute.usersqlyesnoflag:
                    returnValue = "No";
                    break;

                case TBrCustomReportAttribute.usersql:
                    returnValue = string.Empty;
                    break;

                case TBrCustomReportAttribute.reportqualifiertype_id:
                    returnValue = 0;
                    break;

                case TBrCustomReportAttribute.notifymessage:
                    returnValue = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.EmailBody);
                    break;

                case TBrCustomReportAttribute.criteriadesc:
                    returnValue = string.Empty;
                    break;

                case TBrCustomReportAttribute.querycriteriaset_id:
                    returnValue = null;
                    break;

                case TBrCustomReportAttribute.emailreportcontenttype:
                    returnValue = 0;
                    break;

                case TBrCustomReportAttribute.emailreportzipyesno:
                    // The zip default follows the boolean email option, turned into the same
                    // "Yes"/"No" strings that the other flag attributes use.
                    bool bZipAttachment = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.EmailZipAttachment);
                    returnValue = bZipAttachment ? "Yes" : "No";
                    break;

                case TBrCustomReportAttribute.jobtypekeyword:
                    returnValue = string.Empty;
                    break;

                case TBrCustomReportAttribute.descending:
                    returnValue = "No";
                    break;

                default:
                    // Any attribute without a case throws here, and the constructor loop raises
                    // that error when the report is created.
                    throw attribute.UnknownException("attribute");
            }


            return returnValue;
        }

        /// <summary>
        /// Maps the enum to the names "Fixed" and "Floating"; any other value throws through
        /// UnknownException.
        /// </summary>
        public static string GetDateRangeTypeName(TDateRangeType dateRangeType)
        {
            string dateRangeTypeName = null;

            switch (dateRangeType)
            {
                case TDateRangeType.drFixed:
                    dateRangeTypeName = "Fixed";
                    break;

                case TDateRangeType.drFloating:
                    dateRangeTypeName = "Floating";
                    break;

                default:
                    throw dateRangeType.UnknownException("dateRangeType");
            }

            return dateRangeTypeName;
        }

        /// <summary>
        /// Inverse of GetDateRangeTypeName that also accepts the enum member spellings, e.g.
        /// "drFloating" gives drFloating. Matching is case sensitive, and null or any other text
        /// goes to the default branch and throws.
        /// </summary>
        public static TDateRangeType GetDateRangeTypeByName(string name)
        {
            TDateRangeType type = TDateRangeType.drFixed;

            switch (name)
            {
                case "Fixed":
                case "drFixed":
                    type = TDateRangeType.drFixed;
                    break;

                case "Floating":
                case "drFloating":
                    type = TDateRangeType.drFloating;
                    break;

                default:
                    throw new Exception("GetDateRangeTypeName: type not found");
            }

            return type;
        }

        /// <summary>
        /// Get the time zone for the current report, as specified in the schedule
        /// or as declared in global options.
        /// </summary>
        /// <returns></returns>
        public IBcTimeZone GetReportTimeZone()
        {
            // UTC is the result when reporttype is absent or is one of the report types listed
            // below.
            IBcTimeZone timezone = BrGlobalVariables.TimeZones.Utc;
            if (Attributes.Exists(TBrCustomReportAttribute.reporttype) == true)
            {
                TBrReportCode eReportType = Attributes.GetAttributeValue<TBrReportCode>(TBrCustomReportAttribute.reporttype);
                switch (eReportType)
                {
                    // These report types keep UTC and ignore any timezone setting.
                    case TBrReportCode.DailyStatisticsReport:
                    case TBrReportCode.JobHistoryReport:
                    case TBrReportCode.BackupHistoryReport:
                    case TBrReportCode.ClientFallOffReport:
                    case TBrReportCode.OccupancyTrendReport:
                    case TBrReportCode.MediaTrends:
                    case TBrReportCode.DriveUtilizationDetailReport:
                    case TBrReportCode.DriveUtilizationTrendReport:
                        break;

                    default:
                        // When timezone_id is absent, the result stays UTC even for the other
                        // report types.
                        if (Attributes.Exists(TBrCustomReportAttribute.timezone_id) == true)
                        {
                            int nTimeZoneId = Attributes.GetAttributeValue<Int32>(TBrCustomReportAttribute.timezone_id);
                            // Example: a timezone_id of 5 looks up zone 5 directly; 0 defers to
                            // the HtmlReportTimeZone option, and if that is also 0 the backup
                            // server zone is used.
                            if (nTimeZoneId != 0)
                            {
                                timezone = BrGlobalVariables.TimeZones.GetTimeZoneById(nTimeZoneId);
                            }
                            else
                            {
                                int nTimeZoneOption = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.HtmlReportTimeZone);
                                if (nTimeZoneOption != 0)
                                {
                                    timezone = BrGlobalVariables.TimeZones.GetTimeZoneById(nTimeZoneOption);
                                }
                                else
                                {
                                    timezone = BrGlobalVariables.TimeZones.BackupServer;
                                }
                            }
                        }
                        break;
                }
            }

            return timezone;
        }

        #endregion
    }

    #endregion
}
