/*
 * Turns saved reports into export output: the static Create factories normalise the file type,
 * build a renderer and pick a chart, Excel or tabular exporter subclass, which supplies Export,
 * ExportAsBase64 and GetTotalRows. BuildPDF lays out one chart page in order: logo and title row,
 * optional description, chart image, optional timestamp, then the criteria block. The criteria
 * block is built by BuildCriteriaDateString, which renders the date range in the report's time
 * zone, and BuildFooterCriteria, which runs each criterion through ProcessSelectedCriteria to get
 * a label and display text. ProcessSelectedCriteria reads lookup data from the shared
 * additionalInfo property, so that property must be set first, either by the internal constructor
 * or by BuildPDF.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Web.UI.DataVisualization.Charting;
using System.Xml.Linq;
using System.Xml.XPath;
using Selrifen.Reporting.Renderers;
using Selrifen.Reporting.Renderers.Icons;
using Common.Enums;
using Entities;
using Entities.Reports;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;

namespace Selrifen.Reporting.ReportExporting
{
    /// <summary>
    /// Provides an abstract report exporting interface for specific exporters.
    /// </summary>
    public abstract class ReportExporter
    {
        /// <summary>
        /// A list of values to exclude from lookback when doing report exports.
        /// </summary>
        public static readonly List<string> Exclude = new List<string>() { "alert_id","BackupTrendsUnits","BarReportStyles","CanonicalLevels","CacheGuid","DateRangeType","DisallowedReports","DurationDays","DurationHours",
                                                                           "EndBackupDay","FromBackupDay","FromDatetime","FromDateWithoutTime","GroupBy","IncludeErrorCodes","PersonalizationSid",
                                                                           "Role","ShowUnzonedClients","Sid","StartBackupDay","TextBoxCriteria","TimeZone","ToBackupDay","ToDatetime","ToDateWithoutTime",
                                                                           "TrendsShow","UpdateTypes","UserSid","ViewState","ViewStateDetail","WithoutBackupDayShifting","ZUserId", "HighlightColumn",
                                                                           "HighlightCssClass"
                                                                         };

        /// <summary>
        /// Maps a lower-case file extension to the content type sent with the export; "xls" is sent
        /// as a generic binary stream rather than a spreadsheet type.
        /// </summary>
        public static readonly Dictionary<string, string> FileTypeMap = new Dictionary<string, string>()
        {
            { "pdf", "application/pdf" },
            { "csv", "text/csv" },
            { "xps", "application/vnd.ms-xpsdocument" },
            { "xls", "application/octet-stream" },
            { "txt", "text/plain" },
            { "htm", "text/html" },
            { "zip", "application/zip" },
            { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
        };
        /// <summary>
        /// Maps criteria keys to the labels displayed on the criteria list.
        /// </summary>
        public static readonly Dictionary<string, string> CritGrammar = new Dictionary<string, string>()
        {
            {"BackupDurationTrendsGroupBy","Grouped by"},
            {"BackupErrorTrendsGroupBy","Grouped by"},
            {"BackupTrendsGroupBy","Grouped by"},
            {"ConsecutiveCount","Consecutive Failures (# of backup days)"},
            {"DPMRPShow","RP Show"},
            {"DPMRPStatus","RP Status"},
            {"DPMShowDaysWithNoRPasFailure","Show days with no RP as failure"},
            {"ErrorSet_AlwaysGreen","Always successful filter"},
            {"ErrorSet_AlwaysRed","Always failure filter"},
            {"LargestXCount","Counted by"},
            {"OccupancyTrendsGroupBy","Grouped by"},
            {"SLAProfiles","SLA Profiles" },
            {"VisionBackupClients","Backup Clients"},
            {"VisionBackupProducts","Backup Products"},
            {"VisionBackupServers","Backup Servers"},
            {"ZeroBytes","Zero bytes with zero errors is successful for"},
            {"Zones.VMware","VMware Zones"},
            {"PessimisticRollup","Failure Emphasis"},
            {"SelrifenProductVersion","Selrifen Version"}
        };

        /// <summary>
        /// Report type for MasterDetailTabularReports
        /// </summary>
        public const string MasterDetailTabularReportTypeName = "masterdetailtabularreport";

        /// <summary>
        /// Report type for MSCharts
        /// </summary>
        public const string MSChartTypeName = "mschart";
        /// <summary>
        /// Report type for MSCharts (Pie)
        /// </summary>
        public const string MSPieChartTypeName = "mspiechart";
        /// <summary>
        /// Report type for MSCharts (Bar)
        /// </summary>
        public const string MSBarChartTypeName = "msbarchart";
        /// <summary>
        /// Report type for MSCharts (Line)
        /// </summary>
        public const string MSLineChartTypeName = "mslinechart";
        /// <summary>
        /// Report type for MSCharts (Scatter)
        /// </summary>
        public const string MSScatterChartTypeName = "msscatterchart";

        /// <summary>
        /// Set only by the internal constructor; subclasses read it to decide whether to use the
        /// OBLADEX cache.
        /// </summary>
        protected bool ObladexCacheEnabled;

        /// <summary>
        /// Holds the configured cache folder, or an empty string when caching was requested but no
        /// folder was configured.
        /// </summary>
        protected string OBLADEXCachePath;

        /// <summary>
        /// Retention in days, assigned only when caching is enabled; it stays 0 for exporters built
        /// with caching off or through the parameterless constructor.
        /// </summary>
        private readonly int _obladexCacheRetentionDays;
        /// <summary>
        /// Subclasses produce the finished export here; the optional security context defaults to
        /// null.
        /// </summary>
        public abstract Stream Export(ServiceSecurityContext serviceContext = null);
        public abstract string ExportAsBase64(ServiceSecurityContext serviceContext = null);
        public abstract int GetTotalRows();
        /// <summary>
        /// Assigned only by the internal constructor, so it is null for subclasses that use the
        /// protected parameterless constructor.
        /// </summary>
        protected Report Report { get; }
        /// <summary>
        /// Shared by every criteria helper; BuildPDF replaces it with the object passed in, so the
        /// last value set wins.
        /// </summary>
        protected AdditionalInfoExportReport additionalInfo { get; set; }

        /// <summary>
        /// Leaves Report, additionalInfo and the cache fields at their defaults; callers must
        /// supply additionalInfo, for example through BuildPDF, before criteria lookups can resolve
        /// names.
        /// </summary>
        protected ReportExporter() { }

        /// <summary>
        /// Writes one chart report page into an already opened iTextSharp Document. The layout is a
        /// two-column logo/title table, an optional description table, a one-cell chart table, an
        /// optional timestamp and an optional criteria block, added in that order because
        /// iTextSharp lays elements out in the order they are added.
        /// </summary>
        internal void BuildPDF(string title, Document pdf, SavedReport savedRep, Report rep, ReportBaseType repType, AdditionalInfoExportReport _additionalInfo)
        {
            // Must happen first: ProcessSelectedCriteria, reached through BuildFooterCriteria
            // further down, reads lookup data from this property.
            additionalInfo = _additionalInfo;

            // The 2020 icon set takes the custom logo and failure icon; the older set is used with
            // its built-in images.
            IReportIconRepository<Image> imageHelper = additionalInfo.Use2020ReportIcons
                ? new ReportIconRepositoryImages(_additionalInfo.logoBase64, _additionalInfo.customFailureIconBase64)
                : (IReportIconRepository<Image>)new ReportOldIconRepositoryImages();

            pdf.AddTitle(title);
            pdf.AddSubject(title);

            // PDF Logo calculations
            Image customLogo = imageHelper.PageLogo;
            // A custom logo replaces the repository's default; if decoding or image creation
            // throws, the error is logged and the default logo stays in place, so a bad logo never
            // stops the export.
            if (!string.IsNullOrWhiteSpace(additionalInfo.logoBase64))
            {
                try
                {
                    // A null byte array also leaves the default logo in place.
                    byte[] logoBytes = FormatterUtils.ConvertImageToByteArray(additionalInfo.logoBase64);
                    if (logoBytes != null)
                        customLogo = Image.GetInstance(logoBytes);
                }
                catch (Exception e)
                {
                    Trace.TraceErrorLog("Unable to load custom image, bad file.", e);
                }
            }
            // Fits the logo inside a 110.88 by 18.72 point box while keeping its aspect ratio, so
            // a wide logo is limited by width and a tall one by height.
            customLogo.ScaleToFit(110.88f, 18.72f);

            PdfPCell logo = new PdfPCell(customLogo)
            {
                Border = 0,
                PaddingBottom = 5f,
                PaddingLeft = 5f,
                HorizontalAlignment = Element.ALIGN_LEFT
            };

            // PDF Title Calculations
            if (!additionalInfo.UseNewLookInEmailAndExports)
                title += additionalInfo.timestamp;
            // In the older look the timestamp is appended to the title text; in the new look it is
            // printed under the chart instead, so it appears exactly once.
            Phrase titlePhrase = new Phrase(title, RendererUtil.DefaultFont);
            // Makes the title one point larger than the default renderer font.
            titlePhrase.Font.Size += 1;
            PdfPCell titleCell = new PdfPCell(titlePhrase)
            {
                Border = 0,
                PaddingBottom = 5f,
                HorizontalAlignment = Element.ALIGN_CENTER,
                VerticalAlignment = Element.ALIGN_BOTTOM
            };

            // The logo column width comes from the repository's page logo, and the title column
            // takes the rest of the page width; WidthPercentage 100 then stretches both columns
            // proportionally across the page.
            float titleWidth = imageHelper.PageLogo.ScaledWidth;
            float dynamicContentWidth = pdf.PageSize.Width - titleWidth;

            //Title Render
            PdfPTable titleTable = new PdfPTable(new float[] { titleWidth, dynamicContentWidth })
            {
                DefaultCell = { Border = 0 }
            };
            titleTable.AddCell(logo);
            titleTable.AddCell(titleCell);
            titleTable.WidthPercentage = 100;

            pdf.Add(titleTable);

            #region Report Description
            // The description is printed only when the saved report asks for it and the text is
            // not null or empty.
            if (savedRep.includeReportDescription && !string.IsNullOrEmpty(savedRep.savedreport_description))
            {
                Phrase descriptionPhrase = new Phrase("Report Description: " + savedRep.savedreport_description, RendererUtil.DefaultFont);
                descriptionPhrase.Font.Size += 1;

                PdfPCell descriptionCell = new PdfPCell(descriptionPhrase)
                {
                    Border = 0,
                    PaddingBottom = 5f,
                    PaddingLeft = 0f,
                    HorizontalAlignment = Element.ALIGN_LEFT,
                    VerticalAlignment = Element.ALIGN_BOTTOM,
                };

                //Description Render
                PdfPTable descriptionTable = new PdfPTable(new float[] { pdf.PageSize.Width })
                {
                    DefaultCell = { Border = 0 }
                };
                descriptionTable.AddCell(descriptionCell);
                pdf.Add(descriptionTable);
            }
            #endregion

            // PDF chart placed in single cell of a new pdf table
            PdfPTable chartTable = new PdfPTable(new[] { pdf.PageSize.Width });
            // Stays empty on the MSChart path; it becomes non-empty only when the HighCharts
            // exporter returns a temporary file, and that is what triggers the bitmap disposal at
            // the end.
            string tempfile = string.Empty;
            Bitmap img;
            if (additionalInfo.IsHighChartsExportEnabled)
            {
                img = HighChartsExporter.Export(additionalInfo, out tempfile);
            }
            else
            {
                // The two pixel sizes are the page height less 150 and the page width less 50,
                // each divided by 0.24, rendered at 144 dpi; for an 842 by 595 point page this
                // gives (595-150)/0.24 = 1854 and (842-50)/0.24 = 3300.
                img = MSChartExporter.Export(savedRep, rep, repType, additionalInfo, (int)((pdf.PageSize.Height - 150) / 0.24f), (int)((pdf.PageSize.Width - 50) / 0.24f), 144, ChartImageFormat.Bmp);
            }
            Image chartBitmap;
            using (MemoryStream st = new MemoryStream())
            {
                // The bitmap is re-encoded as PNG in memory so that iTextSharp can build its image
                // from plain bytes.
                img.Save(st, ImageFormat.Png);
                chartBitmap = Image.GetInstance(st.ToArray());
            }

            // Fits the chart into half its pixel size in points; a 3300 by 1854 pixel bitmap fits
            // within 1650 by 927 points, and the one-column table then holds it at page width.
            chartBitmap.ScaleToFit(img.Width * 0.5f, img.Height * 0.5f);
            chartBitmap.Border = 0;
            chartBitmap.BorderWidth = 0f;
            chartTable.AddCell(chartBitmap);
            chartTable.DefaultCell.Border = PdfPCell.NO_BORDER;
            pdf.Add(chartTable);

            // PDF Timestamp text at the bottom of the page.
            if (additionalInfo.UseNewLookInEmailAndExports)
            {
                // Uses a 6 point Helvetica font; Trim removes the leading spacing that the older
                // look relies on when the timestamp is appended to the title.
                pdf.Add(new Paragraph(additionalInfo.timestamp.Trim(), new iTextSharp.text.Font(Font.HELVETICA, 6f)));
            }

            // PDF report criteria at the very end of the report.
            if (savedRep.includeCriteria)
            {
                // The criteria block starts with the date-range line, followed by one label and
                // value entry per criterion that survives filtering.
                Paragraph crit = new Paragraph(@"Report Criteria", new iTextSharp.text.Font(Font.HELVETICA, 6f, Font.BOLD));
                pdf.Add(crit);
                pdf.Add(RendererUtil.CriteriaToMultiColumnText(BuildCriteriaDateString(savedRep, additionalInfo.timeZoneID, additionalInfo.timeZoneName, additionalInfo.timeZone, additionalInfo.formatterDatetimeValue), BuildFooterCriteria(savedRep),
                    additionalInfo.UseNewLookInEmailAndExports));
            }
            // Cleanup runs only on the HighCharts path, which returns a temp file; the MSChart
            // bitmap is not disposed here. The file is shared by all saved reports, so the
            // caller removes it after the last one.
            if (!string.IsNullOrEmpty(tempfile))
            {
                img.Dispose();
            }
        }

        /// <summary>
        /// Builds one label-to-text entry for each criterion; ProcessSelectedCriteria drops
        /// excluded keys and entries with no displayable text, so the result can be empty.
        /// </summary>
        protected Dictionary<string, string> BuildFooterCriteria(SavedReport savedRep)
        {
            Dictionary<string, string> selectedReportCriteria = new Dictionary<string, string>();
            foreach (var kvp in savedRep.criteria)
            {
                ProcessSelectedCriteria(kvp, selectedReportCriteria);
            }

            return selectedReportCriteria;
        }

        /// <summary>
        /// The Filters entry is assigned by indexer, so it overwrites rather than throws if the key
        /// is already present.
        /// </summary>
        protected Dictionary<string, string> BuildFooterCriteria(SavedReport savedRep, string filterData)
        {
            Dictionary<string, string> selectedReportCriteria = BuildFooterCriteria(savedRep);
            // Each " AND " becomes a carriage return, a tab and "AND ", putting every filter
            // clause on its own indented line; for example "A = 1 AND B = 2" prints as two lines.
            if (!string.IsNullOrWhiteSpace(filterData))
            {
                // Tabular reports are allowed to have filters. This makes the export print out
                //  the filter information.
                selectedReportCriteria["Filters:"] = filterData.Replace(" AND ", "\r\tAND ");
            }
            return selectedReportCriteria;
        }

        /// <summary>
        /// Convenience overload that passes the saved report's criteria dictionary to the overload
        /// below.
        /// </summary>
        public static string BuildCriteriaDateString(SavedReport savedRep, int timeZoneID, string timeZoneName, Entities.TimeZone timeZone, string formatterDatetimeValue) =>
            BuildCriteriaDateString(savedRep.criteria, timeZoneID, timeZoneName, timeZone, formatterDatetimeValue);
        /// <summary>
        /// Returns one newline-terminated line describing the report's date range in the report's
        /// time zone, or an empty string when FromDatetime or ToDatetime is missing or null. The
        /// DateRangeType value chooses the wording, and only LastXDays and LastXHours also read a
        /// duration criterion.
        /// </summary>
        public static string BuildCriteriaDateString(Dictionary<string, QueryCriteriaItem> criteria, int timeZoneID, string timeZoneName, Entities.TimeZone timeZone, string formatterDatetimeValue)
        {
            string dateString = "";
            string duration = "";
            string dateType = "";
            string dateRangeType = "";

            // An unknown or missing range type leaves dateType empty, so the line starts with ": "
            // followed by the from and to times.
            if (criteria.ContainsKey("DateRangeType"))
            {
                dateRangeType = criteria["DateRangeType"].Values[0].ToString();
                switch (dateRangeType)
                {
                    case "LastXDays": duration = "DurationDays"; dateType = "days"; break;
                    case "LastXHours": duration = "DurationHours"; dateType = "hours"; break;
                    case "PredefinedMonth": dateType = "Current month-to-day"; break;
                    case "PredefinedWeek": dateType = "Current week-to-day"; break;
                    case "PredefinedToday": dateType = "Current backup day"; break;
                    case "PreviousMonth": dateType = "Previous month"; break;
                    case "PreviousQuarter": dateType = "Previous quarter"; break;
                    case "PreviousWeek": dateType = "Previous week"; break;
                    case "PreviousDay": dateType = "Previous day"; break;
                    case "Custom": dateType = "Custom date range"; break;
                }
            }

            // Both ends must be present and non-null; without them no date line is produced at
            // all.
            if (criteria.ContainsKey("FromDatetime")
                && criteria.ContainsKey("ToDatetime")
                && criteria["FromDatetime"].Values[0] != null
                && criteria["ToDatetime"].Values[0] != null)
            {
                var timeZoneAbbreviation = timeZoneName;

                // Resolved before the conversions below; an unknown system time-zone id throws
                // here.
                TimeZoneInfo winTZInfo = GetTimeZoneInfoByTimeZone(timeZone);

                // Stored values are treated as UTC whatever their Kind, then shifted into the
                // report's zone; both values must be DateTime or the cast throws.
                DateTime fromDateTime = DateTime.SpecifyKind((DateTime)criteria["FromDatetime"].Values[0], DateTimeKind.Utc);
                DateTime toDateTime = DateTime.SpecifyKind((DateTime)criteria["ToDatetime"].Values[0], DateTimeKind.Utc);
                fromDateTime = TimeZoneInfo.ConvertTimeFromUtc(fromDateTime, winTZInfo);
                toDateTime = TimeZoneInfo.ConvertTimeFromUtc(toDateTime, winTZInfo);

                // Ranges without a duration criterion print the range name plus both ends, for
                // example "Previous week: <from> - <to> (<zone>)".
                if (duration == "")
                {
                    // display from/to of range
                    dateString += string.Format("{0}: {1} - {2} ({3})\n", dateType, fromDateTime.ToString(formatterDatetimeValue), toDateTime.ToString(formatterDatetimeValue), timeZoneAbbreviation);
                }
                else
                {
                    // LastXHours omits the ends, giving "Last 24 hours (<zone>)"; LastXDays with
                    // DurationDays 7 gives "Last 7 days: <from> - <to> (<zone>)".
                    switch (dateRangeType)
                    {
                        case "LastXHours": dateString += string.Format("Last {0} {1} ({2})\n", criteria[duration].Values[0], dateType, timeZoneAbbreviation); break;
                        default: dateString += string.Format("Last {0} {1}: {2} - {3} ({4})\n", criteria[duration].Values[0], dateType, fromDateTime.ToString(formatterDatetimeValue), toDateTime.ToString(formatterDatetimeValue), timeZoneAbbreviation); break;
                    }
                }
            }
            return dateString;
        }

        /// <summary>
        /// Adds at most one entry to selectedReportCriteria for the given criterion. The label
        /// comes from CritGrammar or from the key with spaces added, and the text comes from one of
        /// four branches: error-set bit flags, zone display names, raw values, or ids mapped to
        /// names. Because Add is used, two criteria that resolve to the same label, such as two
        /// keys that CritGrammar maps to "Grouped by", make Add throw ArgumentException.
        /// </summary>
        public void ProcessSelectedCriteria(KeyValuePair<string, QueryCriteriaItem> kvp, Dictionary<string, string> selectedReportCriteria)
        {
            // Keys in Exclude are skipped entirely, which is how date, time-zone and internal keys
            // stay out of the printed list.
            if (!Exclude.Contains(kvp.Key))
            {
                string key = kvp.Key;
                string isOrigKey = key;
                key = AddSpacesToCamelCaseWords(key);
                // For example, a negated VisionBackupClients becomes "Backup Clients (excluding):
                // ", and an unmapped SLAProfiles key would become "SLA Profiles: ".
                string reportDescription = (CritGrammar.ContainsKey(kvp.Key) ? CritGrammar[kvp.Key] : key) + (kvp.Value.IsNegated ? " (excluding)" : "") + ": ";
                string reportSpecifics = "";
                CriteriaMetadata crit;
                // Only used to choose a branch below; the ordinal match means keys differing in
                // case find no metadata.
                crit = additionalInfo?.lstCrm?.Find(c => c.CriteriaName.Equals(kvp.Key));
                // The error-set value is an integer bit mask in which bit n (counting from 0)
                // selects the error set with key n+1.
                if (isOrigKey == "ErrorSet_AlwaysGreen" || isOrigKey == "ErrorSet_AlwaysRed")
                {
                    Dictionary<int, string> errorSetsDict = additionalInfo?.errorSets;
                    {
                        // Reversing the binary digits puts the lowest bit first; for example, 5
                        // gives "101" and 6 gives "011". A value that is not an integer makes
                        // int.Parse throw.
                        string className = new string(Convert.ToString(int.Parse(kvp.Value.Values[0].ToString()), 2).Reverse().ToArray());
                        var charTuple = className.Select((ch, i) => new { Ch = ch, Index = i }).Where(x => x.Ch == '1');
                        List<int> indices = charTuple.Select(x => x.Index + 1).ToList();
                        // Continuing the example, 5 selects keys 1 and 3 and 6 selects keys 2 and
                        // 3; names follow the dictionary's own order. Bits with no matching key
                        // are ignored, and a null dictionary leaves the text empty.
                        reportSpecifics += string.Join(", ", errorSetsDict?.Where(x => indices.Contains(x.Key)).Select(x => x.Value).ToArray());
                    }
                }
                else if (reportDescription.Contains("Zones"))
                {
                    #region get zone names/descriptions from selected zone id's
                    StringBuilder zoneNames = new StringBuilder("");
                    // Matches on the label, so "Zones.VMware", labelled "VMware Zones", lands
                    // here. The display names are joined with ", " in their stored order, without
                    // sorting or removing blanks.
                    if (kvp.Value?.DisplayValues?.Count > 0)
                    {
                        zoneNames.Append(kvp.Value.DisplayValues[0]);
                    }
                    for (int j = 1; j < kvp.Value?.DisplayValues?.Count; j++)
                    {
                        zoneNames.Append(", ");
                        zoneNames.Append(kvp.Value.DisplayValues[j]);
                    }
                    reportSpecifics += zoneNames;
                    #endregion
                }
                else if (crit == null || key.Contains("GroupBy"))
                {
                    //There wasn't a lookback item or a zone to lookback, so just add it
                    reportSpecifics += String.Join(", ", kvp.Value?.Values?.Select(x => x?.ToString()).Where(x => !string.IsNullOrEmpty(x)).OrderBy(x => x).ToArray());
                }
                else
                {
                    // First we need to parse out the all the possible values of what we are lookback up that will be saved in the criteria section
                    List<LookupItem> lkpResults = new List<LookupItem>();
                    // Starts empty so that numeric values still fail cleanly to resolve if the
                    // lookup step below throws.
                    Dictionary<int, string> lkp = new Dictionary<int, string>();
                    try
                    {
                        // When no lookup list exists for this key, the map ends up empty and every
                        // numeric value is logged and dropped below.
                        if (additionalInfo.critItems.ContainsKey(isOrigKey))
                            lkpResults = additionalInfo.critItems[isOrigKey];
                        // Duplicate ids keep the first item's name, so ToDictionary never sees a
                        // repeated key.
                        lkp = lkpResults?.GroupBy(x => x.Id).Select(g => g.First()).ToDictionary(x => x.Id, x => x.Name);
                    }
                    catch (Exception e)
                    {
                        Trace.TraceErrorLog("ERROR: " + e.Message + "\nKEY: " + key);
                    }
                    // Now that we've got all the possible values lets compare these to what was stored in the critria and save the display version to a list for printing.
                    List<string> critListValues = new List<string>();
                    foreach (var crtrVal in kvp.Value.Values)
                    {
                        try
                        {
                            // Numeric values are treated as ids; an id missing from the map throws
                            // KeyNotFoundException, which is logged, and that value is left out of
                            // the output.
                            if (int.TryParse(crtrVal.ToString(), out int _id))
                            {
                                critListValues.Add(lkp[_id]);
                            }
                            else if (!string.IsNullOrWhiteSpace(crtrVal.ToString()))
                            {
                                // Non-numeric, non-blank values are printed unchanged, and blank
                                // values are skipped.
                                critListValues.Add(crtrVal.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            Trace.TraceErrorLog("ERROR: " + e.Message + "\nKEY: " + key + "\nITEM: " + crtrVal?.ToString());
                        }
                    }
                    // Get all those truly delicious values back so we can print them out.
                    reportSpecifics += String.Join(", ", critListValues.ToArray());
                }
                // Criteria with nothing to display produce no entry, so an empty selection never
                // prints a bare label.
                if (!string.IsNullOrEmpty(reportSpecifics))
                    selectedReportCriteria.Add(reportDescription, reportSpecifics);
            }
        }

        /// <summary>
        /// Inserts a space before each capital that follows a lower-case letter or is followed by
        /// one, which keeps runs of capitals together. For example, "VisionBackupServers" becomes
        /// "Vision Backup Servers" and "SLAProfiles" becomes "SLA Profiles". Null or empty input is
        /// returned unchanged.
        /// </summary>
        private static string AddSpacesToCamelCaseWords(string origVal)
        {
            if (!String.IsNullOrEmpty(origVal))
            {
                string newVal = string.Join("",
                    origVal.Select((c, i) =>
                    {
                        bool isCurrentCharacterUpper = char.IsUpper(c);
                        // Index bounds are checked so that the first and last characters never
                        // read outside the string.
                        bool isPreviousCharacterLower = (i > 0 && char.IsLower(origVal[i - 1]));
                        bool isNextCharacterLower = (i + 1 < origVal.Length && char.IsLower(origVal[i + 1]));
                        // A capital at the very start can still get a space, because the next
                        // character is lower case; TrimStart removes that leading space.
                        return (
                            isCurrentCharacterUpper &&
                            (
                                isPreviousCharacterLower ||
                                isNextCharacterLower
                            )
                        ) ? " " + c : c.ToString();
                    }
                    )).TrimStart(' ');
                origVal = newVal;
            }
            return origVal;
        }

        /// <summary>
        /// Stores the report and shared export data. The cache path and retention are read only
        /// when caching is requested, so with caching off the path stays null and retention stays
        /// 0.
        /// </summary>
        internal ReportExporter(Report report, AdditionalInfoExportReport _additionalInfo, bool obladexCacheEnabled = false)
        {
            Report = report;
            ObladexCacheEnabled = obladexCacheEnabled;
            additionalInfo = _additionalInfo;
            if (obladexCacheEnabled)
            {
                // A missing path is logged and stored as an empty string while the caching flag
                // stays true; subclasses see both values.
                string cachePath = additionalInfo.ObladexCachePath;
                if (!string.IsNullOrEmpty(cachePath))
                {
                    OBLADEXCachePath = cachePath;
                    Trace.TraceLog("StreamedReportExporter set OBLADEX cache location as " + OBLADEXCachePath);
                }
                else
                {
                    Trace.TraceErrorLog("ERROR: StreamedReportExporter configuration requested OBLADEX caching but cache location not found in zParams ObladexCachePath");
                    OBLADEXCachePath = "";
                }
                // A retention value that is not numeric makes Convert.ToInt32 throw
                // FormatException, which fails construction of the exporter.
                string cacheRetention = additionalInfo.obladexCacheRetention;
                if (!string.IsNullOrEmpty(cacheRetention))
                {
                    _obladexCacheRetentionDays = Convert.ToInt32(cacheRetention);
                    Trace.TraceLog("StreamedReportExporter set OBLADEX cache location as " + cacheRetention);
                }
                else
                {
                    Trace.TraceErrorLog("ERROR: StreamedReportExporter configuration requested OBLADEX caching but cache retention not found in zParams ObladexCacheRetentionDays, using default of 32 days");
                    // Retention falls back to 32 days when the setting is missing or empty.
                    _obladexCacheRetentionDays = 32;
                }
            }
        }

        /// <summary>
        /// Creates a Report Exporter that exports a Text Based report in the specified format
        /// </summary>
        /// <param name="savedRep">The SavedReport to use</param>
        /// <param name="fileType">The desired format</param>
        /// <returns>A ReportExporter instance</returns>
        public static ReportExporter Create(SavedReport savedRep, string fileType, SQLiteConnection reportCache, AdditionalInfoExportReport additionalInfo)
        {
            // This overload always returns a tabular exporter with OBLADEX caching turned off and the
            // shared-report flag false, whatever the report type.
            bool _enableReportExportFormatting = false;
            // The shared-report flag is passed as false and the custom failure icon is passed
            // through; the report comes from additionalInfo rather than from savedRep.
            IRenderer r = RenderFactory.CreateRenderer(fileType, additionalInfo.Use2020ReportExportFormat, additionalInfo.MaxImagesInExportEmbeddedHtml, additionalInfo.Use2020ReportExportPDF, additionalInfo.Use2020ReportExportText, additionalInfo.Use2020ReportIcons, additionalInfo.UseNewLookInEmailAndExports, isAltaVexReport: false, additionalInfo.logoBase64, additionalInfo.customFailureIconBase64);
            Report report = additionalInfo.rep;
            return new TabularReportExporter(r, savedRep, report, reportCache, additionalInfo, _enableReportExportFormatting);
        }
        /// <summary>
        /// Main factory. It uses only the first saved report for settings, normalises the file
        /// type, builds a renderer, optionally turns on drill-down mouse-over, and then chooses a
        /// chart exporter for several reports or chart types, an Excel exporter for xlsx, or a
        /// tabular exporter for everything else. An empty reports array throws at the first line.
        /// </summary>
        public static ReportExporter Create(SavedReport[] reports, string fileType, SQLiteConnection reportCache, AdditionalInfoExportReport additionalInfo, EReportDataActionType requestor, bool obladexCacheEnabled = false, Guid[] drillDownReports = null, long? altaVexSharedReportId = null)
        {
            var savedRep = reports[0];
            Report report;
            report = additionalInfo.rep;
            var repType = additionalInfo.repType;

            // Trimming and lower-casing lets " PDF " and "pdf" select the same renderer and match
            // the "xlsx" check below; a null fileType throws.
            fileType = fileType.Trim().ToLowerInvariant();
            IRenderer r = RenderFactory.CreateRenderer(fileType, additionalInfo.Use2020ReportExportFormat, additionalInfo.MaxImagesInExportEmbeddedHtml, additionalInfo.Use2020ReportExportPDF,
                additionalInfo.Use2020ReportExportText, additionalInfo.Use2020ReportIcons, additionalInfo.UseNewLookInEmailAndExports, altaVexSharedReportId.HasValue, additionalInfo.logoBase64);
            // The shared report id is set only on the AltaVex HTML renderer and only when an id
            // was supplied.
            if (r is AltaVexHtmlRenderer && altaVexSharedReportId.HasValue)
            {
                (r as AltaVexHtmlRenderer).SharedReportId = altaVexSharedReportId.Value;
            }
            // Requires a non-empty drill-down list and relation XML; otherwise the renderer keeps
            // its default mouse-over setting.
            if (drillDownReports != null && drillDownReports.Count() > 0 && !string.IsNullOrWhiteSpace(report.RelationsXml))
            {
                try
                {
                    // Takes only the first RelatedReport element anywhere in the XML; a malformed
                    // document or GUID throws and is logged, and the export continues without
                    // mouse-over.
                    var result = XElement.Parse(report.RelationsXml).XPathSelectElement("//RelatedReport")?.Attribute("GUID")?.Value;
                    if (!string.IsNullOrWhiteSpace(result) && drillDownReports.Contains(Guid.Parse(result)))
                    {
                        r.HasDrillDownMouseOver = true;
                    }
                }
                catch (Exception ex) // E.g., invalid XPath expression, bad cast
                {
                    Trace.TraceErrorLog($"RelatedReport find failed with exception: " + ex.Message);
                }
            }

            // Alert-generated saved reports carry a marker prefix in their name; the name is
            // replaced on the passed-in object with the report's name, so the caller sees the
            // change too.
            if (savedRep.savedreport_name != null && savedRep.savedreport_name.StartsWith("[HIDDEN_ALERT_REPORT]"))
            {
                savedRep.savedreport_name = report.Name;
            }
            // Several saved reports always go to a chart exporter, whatever the report type.
            if (reports.Length > 1)
            {
                return GetChartReportExporter(reports, fileType, report, additionalInfo);
            }
            // Type names are compared in lower case against the constants above; the master-detail
            // type shares the default path with every unrecognised type.
            switch (repType.Name.ToLower())
            {
                case MSChartTypeName:
                case MSPieChartTypeName:
                case MSBarChartTypeName:
                case MSLineChartTypeName:
                case MSScatterChartTypeName:
                    return GetChartReportExporter(reports, fileType, report, additionalInfo);
                case MasterDetailTabularReportTypeName:
                default:
                    // Only xlsx uses the Excel exporter; every other format, including csv and
                    // pdf, uses the tabular exporter with the same renderer and caching flag.
                    if (fileType == "xlsx")
                    {
                        return new ExcelReportExporter(r, savedRep, report, reportCache, additionalInfo,
                                                        obladexCacheEnabled);
                    }

                    return new TabularReportExporter(r, savedRep, report, reportCache, additionalInfo, obladexCacheEnabled);
            }
        }

        /// <summary>
        /// Converts the stored time-zone record into a TimeZoneInfo for the UTC conversions in
        /// BuildCriteriaDateString.
        /// </summary>
        public static TimeZoneInfo GetTimeZoneInfoByTimeZone(Entities.TimeZone tz)
        {
            TimeZoneInfo winTZInfo;
            // These two names are not system zone ids, so a fixed-offset zone is built from the
            // record's full name instead.
            if (tz.DotNetName == "Custom" || tz.DotNetName == "Backup Server Time")
            {
                //Get the timezone that matches this timezoneoffset because .net doesn't know it
                string DisplayName = tz.FullName;
                string StandardName = tz.FullName;
                // The bias is negated to get the UTC offset; for example, a StandardBias of 300
                // minutes gives UTC-05:00. The custom zone has no daylight-saving rules, so the
                // offset never changes during the year.
                var Offset = new TimeSpan(0, -tz.StandardBias, 0);
                winTZInfo = TimeZoneInfo.CreateCustomTimeZone(DisplayName, Offset, DisplayName, StandardName);
            }
            else
            {
                // Any other name must be a system zone id; TimeZoneInfo throws
                // TimeZoneNotFoundException when it is not found.
                winTZInfo = TimeZoneInfo.FindSystemTimeZoneById(tz.DotNetName);
            }
            return winTZInfo;
        }

        /// <summary>
        /// Creates a Report Exporter that exports a Chart Based report in the specified format.
        /// </summary>
        /// <param name="reports">The SavedReports to use.</param>
        /// <param name="fileType">The desired format</param>
        /// <param name="report">Report that contains the charts info.</param>
        /// <returns>A ReportExporter instance</returns>
        private static ReportExporter GetChartReportExporter(SavedReport[] reports, string fileType, Report report, AdditionalInfoExportReport additionalInfo)
        {
            // The HighCharts flag in additionalInfo decides the chart exporter here, the same flag
            // BuildPDF checks when choosing how to draw the chart image.
            if (additionalInfo.IsHighChartsExportEnabled)
            {
                return new HighChartsReportExporter(reports, fileType, report, additionalInfo);
            }
            else
            {
                return new MsChartReportExporter(reports, fileType, report, additionalInfo);
            }
        }
    }//public abstract class ReportExporter
}//namespace
