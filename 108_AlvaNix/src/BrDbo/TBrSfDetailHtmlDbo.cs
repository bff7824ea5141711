/*
 * Builds the HTML for the backup detail report. It can produce a summary page, a details page, job
 * error and info message pages, and server error and info message pages. SetQueryCriteria must be
 * called first: it stores the criteria and turns them into link fragments and flags. WaitUpdate
 * then reads the data and calls GeneratePage once, or several times with consecutive page indexes
 * for a shared multi-page report. GeneratePage writes a page in four steps through PutLine: the
 * top block, the navigation tabs, the table rows and the bottom block. mv_anGeneratedPopups lists
 * the error-set popups already written to the current page, and CloseOutput clears it between
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.Imports;

namespace AlvaNix.BrDbo
{
    /// <summary>
    /// Generate an HTML report for SF backup jobs.
    /// </summary>
    public class TBrSfDetailHtmlDbo : TLegacyHtmlDbo
    {
        #region Static Data
        // --------- ALWAYS READ THESE NOTES FIRST ------------
        // Parameterizable strings are surrounded with braces: {nLen}
        //  These items will be replaced by some other text when the default 
        //  strings are used to format a report.
        // If you replace the default reports with custom reports that have
        //  different style definitions, you will need to change:
        //  - the color definitions, e.g., uc_strColorWhite.
        //  - the element replacements, e.g., <b> to {b}
        // --------------------------------------------------------------

        // Command URL fragments
        const string uc_strCmdSummary = "summary";
        /// <summary>
        /// These command values fill slot {1} of the CGI link templates in PrintDetailsTabs, so
        /// each tab's link asks for its own page type.
        /// </summary>
        const string uc_strCmdDetails = "details";
        const string uc_strCmdJobMsgs = "jobmessages";
        const string uc_strCmdInfoMsgs = "infomessages";
        const string uc_strCmdServer = "server";
        const string uc_strCmdServerInfo = "serverinfo";

        // Query parameters for report
        const string uc_strAdjustByteCounts = "&adjbytcnt=y";
        /// <summary>
        /// Both query fragments are added to slot {7} of the CGI links after mv_strExtraStuff, so
        /// pages reached through the tabs keep the byte-count and server-message options of the
        /// current page.
        /// </summary>
        const string uc_strOmitServerMsgs = "&svrmsgs=n";

        // Colors
        const string uc_strColorWhite = "white";
        /// <summary>
        /// The light gray is the background for message rows and for every other server message
        /// row; white is the background for job rows and the indent cells.
        /// </summary>
        const string uc_strColorLtGray = "#F6F6F6";

        // Formatting elements
        const string uc_strNonBreakSpace = "&nbsp;";
        const string uc_strTableRowStart = "<tr>";
        const string uc_strTableRowEnd = "</tr>";
        const string uc_strTableEnd = "</table>";

        // Content fragments
        const string uc_strDetailLinkCgi =
              "http://{0}?cmd={1}&groupby={2}&jobdate={3}&date={4}&gmask={5}&dthr={6}{7}&reportid={8}&jobs={9}&backupid{10}={11}";
        /// <summary>
        /// Shared reports use the PHP link, where {1} is the shared report id and {2} is the page
        /// index of the target tab. In the CGI detail template, {10} is joined onto the parameter
        /// name itself, so a partial job list produces "backupidx=" and a full list produces
        /// "backupid=".
        /// </summary>
        const string uc_strDetailLinkPhp =
              "{0}?reportid={1}&textid={2}";
        /// <summary>
        /// The server link matches the detail link except that the backup id is a plain parameter
        /// and a serverid parameter follows it. Server pages use it for both of their tabs.
        /// </summary>
        const string uc_strServerLinkCgi =
              "http://{0}?cmd={1}&groupby={2}&jobdate={3}&date={4}&gmask={5}&dthr={6}{7}&reportid={8}&jobs={9}&backupid={10}&serverid={11}";
        /// <summary>
        /// A 2-pixel spacer cell. Every row writes one between each pair of data cells so that
        /// heading, job and message rows keep the same number of columns.
        /// </summary>
        const string uc_strHeadingSep = "  <td valign=top align=center width=2><font size=-1><img width=2 height=1 alt=\"\"></font></td>";
        /// <summary>
        /// In the detail cell templates, {0} is the background color and {1} is an extra font
        /// attribute that includes its own leading space, such as " color=red", or is empty. The
        /// last slot is the cell text, which callers filter or format before passing it in.
        /// </summary>
        const string uc_strDetailLeft = "  <td valign=top align=left nowrap bgcolor={0}><font face=\"Arial\"{1} size=-1>&nbsp;{2}&nbsp;</font></td>";
        const string uc_strDetailLeftW = "  <td valign=top align=left bgcolor={0}><font face=\"Arial\"{1} size=-1>&nbsp;{2}&nbsp;</font></td>";
        const string uc_strDetailLeftWB = "  <td valign=top align=left bgcolor={0}><font face=\"Arial\"{1} size=-1><b>&nbsp;{2}&nbsp;</b></font></td>";
        const string uc_strDetailSpan = "  <td valign=top align=left nowrap colspan={0} bgcolor={1}><font face=\"Arial\"{2} size=-1><b>&nbsp;{3}&nbsp;</b></font></td>";
        const string uc_strDetailSpanI = "  <td valign=top align=left nowrap colspan={0} bgcolor={1}><font face=\"Arial\"{2} size=-1><i>&nbsp;{3}&nbsp;</i></font></td>";
        /// <summary>
        /// The mouse handlers refer to the element named errorset{0}. PrintErrorSetPopup must
        /// already have written a div with the same number on the page for ViewData to find it.
        /// </summary>
        const string uc_strDetailErrSet = "  <td valign=top onMouseOver=\"ViewData(errorset{0},'visible')\" onMouseOut=\"ViewData(errorset{0},'hidden')\" align=right nowrap bgcolor={1}><font face=\"Arial\"{2} size=-1>&nbsp;{3}&nbsp;</font></td>";
        const string uc_strDetailRight = "  <td valign=top align=right nowrap bgcolor={0}><font face=\"Arial\"{1} size=-1>&nbsp;{2}&nbsp;</font></td>";
        const string uc_strParagraph = "<p>";
        const string uc_strLineBreak = "<br>";
        const string uc_strTabStart =
       "<table width=\"100%\" border=0 cellpadding=0 cellspacing=0>\r\n" +
       "<tr>";
        /// <summary>
        /// The active tab is written without a link; the other tabs get an href that has already
        /// been HTML-encoded.
        /// </summary>
        const string uc_strTabActive = "  <td align=center width=\"15%%\" bgcolor=#6699cc nowrap><font face=\"Arial\" size=-1><b>{0}</b></font></td>";
        const string uc_strTabOther = "  <td align=center width=\"15%%\" bgcolor=#b6cbeb nowrap><font face=\"Arial\" size=-1><a href=\"{0}\"><b>{1}</b></a></font></td>";
        const string uc_strTabSep = "  <td width=\"1%\">&nbsp;</td>";
        const string uc_strTabNone = "  <td>&nbsp;</td>";
        const string uc_strTabBottom =
            "</tr>\r\n" +
            "<tr>\r\n" +
            "  <td width=\"100%\" colspan=7 bgcolor=#6699cc nowrap><font size=-2>&nbsp;</font></td>\r\n" +
            "</tr>\r\n";
        const string uc_strMessageLink = "  <font face=\"Arial\" size=-1><a href={0}><b>{1}</b></a></font>";
        const string uc_strTableStart = "<table border=0 cellpadding=0 cellspacing=0>";
        const string uc_strTable100 = "<table width=\"100%\" border=0 cellpadding=0 cellspacing=0>";
        /// <summary>
        /// One label/value line of the top block, used for the date, the server or servers, and any
        /// user-defined level labels. A colon is added after the label.
        /// </summary>
        const string uc_strTopLabelRow =
            "<tr>\r\n" +
            "  <td><font size=-1 face=\"Arial\">{0}:</font></td>" +
            "  <td>&nbsp;</td>" +
            "  <td><font size=-1 face=\"Arial\">{1}</font></td>\r\n" +
            "</tr>";

        /// <summary>
        /// ViewData shows or hides the popup element it is given and moves it to the mouse
        /// position. PrintDetailsTop writes this script on every page before any error-set cell can
        /// refer to it.
        /// </summary>
        const string uc_strMouseOverPop =
        "\r\n" +
        "<script language=\"JavaScript\">\r\n" +
        "<!-- Begin\r\n" +
        "function ViewData(user,ValueShow) {\r\n" +
        "    var mousex = window.event.x + document.body.scrollLeft;\r\n" +
        "    var mousey = window.event.y + document.body.scrollTop;\r\n" +
        "    user.style.visibility = ValueShow;  // show or hide\r\n" +
        "    user.style.left = mousex + 2;       // place popup at the mouse X (left) location\r\n" +
        "    user.style.top = mousey;            // place popup at the mouse Y (top) location\r\n" +
        "}\r\n" +
        "  //  End -->\r\n" +
        "</script>\r\n";
        const string uc_strReportTitle = "<h3>{0}</h3>";
        const string uc_strHeadingLeft = "  <td align=left nowrap bgcolor=#b6cbeb><font face=\"Arial\" size=-1>&nbsp;{0}&nbsp;</font></td>";
        const string uc_strHeadingLeftS = "  <td align=left nowrap colspan={0} bgcolor=#b6cbeb><font face=\"Arial\" size=-1>&nbsp;{1}&nbsp;</font></td>";
        const string uc_strHeadingLeftW = "  <td align=left bgcolor=#b6cbeb><font face=\"Arial\" size=-1>&nbsp;{0}&nbsp;</font></td>";
        const string uc_strHeadingRight = "  <td align=right nowrap bgcolor=#b6cbeb><font face=\"Arial\" size=-1>&nbsp;{0}&nbsp;</font></td>";
        /// <summary>
        /// Opens a row with one cell spanning 9 columns for the server messages heading.
        /// PrintMessageRows closes it with uc_strMessagesEnd and then the row end.
        /// </summary>
        const string uc_strMessagesCell =
            "<tr>\r\n" +
            "  <td valign=top align=left colspan=9 bgcolor={0}>";
        const string uc_strMessagesHead = "<font face=\"Arial\" size=-1><b>&nbsp;{0} ({1})&nbsp;&nbsp;</b>";
        const string uc_strMessagesTag = "&nbsp;&nbsp;<i>{0}</i>&nbsp;&nbsp;";
        const string uc_strMessagesEnd = "</font></td>\r\n";
        /// <summary>
        /// A labelled line under a job on the details page: a 15-pixel indent, a spacer, the label,
        /// a spacer, and the value spanning 7 columns. The first three cells fall under the date
        /// heading, which spans 3 columns, so this row has the same 11 columns as the heading row.
        /// </summary>
        const string uc_strDetailLevel2 =
            "<tr>\r\n" +
            "  <td valign=top align=center width=15><font size=-2><img width=15 height=1 alt=\"\"></font></td>\r\n" +
            "  <td valign=top align=center width=2><font size=-2><img width=2 height=1 alt=\"\"></font></td>\r\n" +
            "  <td valign=top align=left nowrap colspan=1 bgcolor=#F6F6F6><font face=\"Arial\" size=-2>&nbsp;{0}&nbsp;</font></td>\r\n" +
            "  <td valign=top align=center width=2><font size=-2><img width=2 height=1 alt=\"\"></font></td>\r\n" +
            "  <td valign=top align=left nowrap colspan=7 bgcolor=#F6F6F6><font face=\"Arial\" size=-2>&nbsp;{1}&nbsp;</font></td>\r\n" +
            "</tr>";
        /// <summary>
        /// The CSS braces are doubled because the string passes through string.Format; only {0},
        /// the error-set number, is filled in. The popup starts hidden and absolutely positioned
        /// until ViewData shows it.
        /// </summary>
        const string uc_strStyle =
            "\r\n" +
            "<style>\r\n" +
            "#errorset{0} {{\r\n" +
            "position:absolute;\r\n" +
            "color:black;\r\n" +
            "background-color:cyan;\r\n" +
            "text-align:left;\r\n" +
            "visibility:hidden;\r\n" +
            "border:1px solid black;\r\n" +
            "padding:2px;\r\n" +
            "z-index:10;\r\n" +
            "}}\r\n" +
            "</style>";
        /// <summary>
        /// The div id must match the errorset{0} name used in uc_strDetailErrSet.
        /// </summary>
        const string uc_strDiv =
            "<div id=\"errorset{0}\">";
        const string uc_strErrorLine =
            "<font face=\"Arial\" size=-1>&nbsp;&nbsp;{0}&nbsp;&nbsp;</font><br>";
        const string uc_strEndDiv = "</div>";
        /// <summary>
        /// The last-refreshed line written by PrintDetailsBottom: label, local time, and the time
        /// zone name.
        /// </summary>
        const string uc_strTimeZone =
            "<font face=\"Arial\" size=\"-1\">{0}: {1} ({2})</font><br>";
        #endregion Static Data

        #region Local Declarations
        /// <summary>
        /// Error-set numbers whose popup div has already been written to the current page. A zero
        /// entry is treated as the end of the list, which lets CloseOutput clear the list by
        /// zeroing it without removing entries.
        /// </summary>
        List<int> mv_anGeneratedPopups = new List<int>();

        // BEGIN: Definitions - do not change without reading notes above
        const string uc_strErrNoPageIndex = "No page index given for a shared report. Cannot generate page.";
        const string uc_strErrWriting = "Error writing file {0}: {1}";
        /// <summary>
        /// Formats the trace line that CloseOutput logs, as TypeName.MethodName().
        /// </summary>
        const string uc_strTraceEntry = "{0}.{1}()";
        const string uc_strHeadingTarget = "Target";
        const string uc_strHeadingTargets = "Targets";
        const string uc_strHeadingDateTime = "Date/Time";
        const string uc_strHeadingDate = "Date";
        const string uc_strHeadingErrn = "Errors";
        const string uc_strHeadingErrs = "Error set";
        const string uc_strHeadingBytes = "Bytes";
        const string uc_strHeadingMessage = "Message";
        const string uc_strServerMessages = "Server Messages";
        const string uc_strShowingErrors = "Showing only error messages";
        const string uc_strShowingFirstMsgs = "Showing first {0} messages";
        const string uc_strNoServerMessages = "No Server Messages found.";
        const string uc_strNoErrorMessages = "No Server Error Messages found.";
        const string uc_strNoInfoMessages = "No Server Informational Messages found.";
        const string uc_strTooManyMessages = "More messages found, but only showing the first {0}. These messages can be accessed using the console application.";
        /// <summary>
        /// {0} is the job's total message count of every kind, and {1} is the per-job cap computed
        /// in PrintMessageRows.
        /// </summary>
        const string uc_strTooManyJobMsgs = "{0} messages found, but only showing the last {1}. All of the messages can be accessed using the console application.";
        const string uc_strTooManyJobs = "Not all of the backup jobs analyzed for the report could be included in the Details display. These jobs can be accessed using the console application.";
        const string uc_strServer = "Server";
        const string uc_strServers = "Servers";
        const string uc_strClient = "Client";
        const string uc_strErrors = "Errors";
        const string uc_strJobs = "Jobs";
        const string uc_strFiles = "Files";
        const string uc_strErrorCount = "Error Count";
        const string uc_strJobStartTime = "Job Start Time";
        const string uc_strGroupStartTime = "Group Start Time";
        const string uc_strExpiresTime = "Expires";
        const string uc_strJobDetails = "Description";
        const string uc_strLevelName = "Level";
        const string uc_strDescription = "Description";
        const string uc_strGroupName = "Group Name";
        const string uc_strSessionName = "Group Session";
        const string uc_strExpireDate = "Expires";
        const string uc_strJobDuration = "Job Duration";
        const string uc_strGroupDuration = "Group Duration";
        const string uc_strPageHead = "Backup Details";
        const string uc_strUnavailable = "unavailable";
        const string uc_strUnknown = "Unknown";
        const string uc_strUnknownCode = "";
        const string uc_strSummaryTab = "Summary";
        const string uc_strDetailsTab = "Details";
        const string uc_strErrMessagesTab = "Error Messages";
        const string uc_strInfoMessagesTab = "Info Messages";
        const string uc_strDateLabel = "Date";
        // Format: ": LevelCode"
        const string uc_strLevelCodeFormat = ": {0}";
        // Format: "LevelName LevelCode"
        const string uc_strLevelFormat1 = "{0}{1}";
        // Format: "LevelName LevelCode (LevelProprietaryName)
        const string uc_strLevelFormat2 = "{0}{1} ({2})";
        // Format: "0 seconds (0:00:00)"
        const string uc_strDurationFmt = "{0} seconds ({1})";
        // Numbers with thousands separator
        const string uc_strNumberFormat = "#,##0";
        // Add parentheses
        const string uc_strUncertainNumberFormat = "(#,##0)";
        /// <summary>
        /// Used on server pages for the heading row, for example "12 jobs", after the job count
        /// text has been HTML-encoded.
        /// </summary>
        const string uc_strJobCount = "{0} jobs";
        // END: Definitions - do not change without reading notes above

        TBrSfDetailPageType mv_nCurrentPageType;
        /// <summary>
        /// Read from the criteria in SetQueryCriteria. Level3 is the default when no level is
        /// given.
        /// </summary>
        TSfDetailLevel mv_nDetailLevel;
        /// <summary>
        /// mv_nPagesToEmit limits how many pages WaitUpdate writes for a shared report.
        /// mv_nMaxMessagesPerJob is recalculated by PrintMessageRows before each job message page.
        /// </summary>
        int mv_nPagesToEmit, mv_nMaxMessagesPerJob;
        /// <summary>
        /// Page numbers for the four tab links of a shared report. WaitUpdate sets them from
        /// mv_nPageIndex before the first page is written, so every page in the set links to the
        /// same pages.
        /// </summary>
        int mv_nPage1Index, mv_nPage2Index, mv_nPage3Index, mv_nPage4Index;
        /// <summary>
        /// Taken from the data in WaitUpdate and passed on unchanged as the gmask link parameter.
        /// </summary>
        int mv_nAlwaysGreenMask;

        string mv_strCommandUrl;

        string mv_strGroupBy;
        string mv_strReportId;
        string mv_strServerId;
        string mv_strJobDate;
        string mv_strJobCount;
        /// <summary>
        /// Kept as text so it can be copied into the dthr link parameter, and parsed with
        /// ToInteger(0) when it is passed to FindCustomDate.
        /// </summary>
        string mv_strDateBoundary;        // adjust date boundaries by this much
        /// <summary>
        /// Raw query-string text from the criteria, written into the CGI links ahead of the
        /// byte-count and server-message fragments.
        /// </summary>
        string mv_strExtraStuff;
        /// <summary>
        /// The detail date in yyyyMMdd form, used for the date link parameter.
        /// </summary>
        string mv_strDetailDate;
        string mv_strBackupId;
        /// <summary>
        /// The report's from-date, converted to the requested time zone and then adjusted by the
        /// date boundary in WaitUpdate. It is shown in the top block.
        /// </summary>
        DateTime mv_dtDetailDate;
        /// <summary>
        /// Set at the start of WaitUpdate. Every Print method reads from it, so none of them can
        /// run before WaitUpdate.
        /// </summary>
        IBrSfDetailData mv_detailData;
        /// <summary>
        /// When set, job rows show the group start time instead of the job start time, and the
        /// jobdate link parameter is "g" instead of "j".
        /// </summary>
        Boolean mv_bUseJobGroupDatetime;
        Boolean mv_bUseUncertainByteCounts;
        /// <summary>
        /// Each of the two options is kept both as a flag for rendering and as a ready-made query
        /// fragment for the links; the fragment is empty when the option is off.
        /// </summary>
        string mv_strUseUncertainByteCounts;
        Boolean mv_bShowServerMessages;
        string mv_strOmitServerMsgsCmd;
        IBrQueryCriteriaSet mv_brQueryCriteria;
        #endregion Local Declarations

        #region Local Methods
        // Generate the specified kind of SF details page
        void GeneratePage(TBrSfDetailPageType nCurrentPageType)
        {
            // The page type is stored first because PrintDetailsTabs, PrintMessageRows and
            // PrintServerMessage all read it while the page is written.
            mv_nCurrentPageType = nCurrentPageType;

            // Page content is written only when OpenOutput succeeds. CloseOutput is called in
            // either case and also resets the popup list for the next page.
            if (OpenOutput())
            {
                switch (mv_nCurrentPageType)
                {
                    case TBrSfDetailPageType.Summary:
                        PrintSummaryPage();
                        break;
                    case TBrSfDetailPageType.Details:
                        PrintDetailPage();
                        break;
                    case TBrSfDetailPageType.JobMessages:
                        PrintMessagesPage(true);
                        break;
                    case TBrSfDetailPageType.InfoMessages:
                        PrintMessagesPage(false);
                        break;
                    case TBrSfDetailPageType.Server:
                        PrintServerMessagesPage(true);
                        break;
                    case TBrSfDetailPageType.ServerInfo:
                        PrintServerMessagesPage(false);
                        break;
                    default:
                        throw mv_nCurrentPageType.UnknownException(nameof(mv_nCurrentPageType));
                }
            }
            CloseOutput();
        }

        // Details page has summary items and backup details for each backup item
        void PrintDetailPage()
        {
            // Every page type uses the same four-step layout. Only the rows step differs, and the
            // tabs step marks the current page as active.
            PrintDetailsTop();
            PrintDetailsTabs();
            PrintDetailRows();
            PrintDetailsBottom();
        }

        // Job and Info messages pages have just a list of messages
        void PrintMessagesPage(Boolean bErrorsOnly)
        {
            PrintDetailsTop();
            PrintDetailsTabs();
            PrintMessageRows(bErrorsOnly);
            PrintDetailsBottom();
        }

        // Job and Info messages pages have just a list of messages
        void PrintServerMessagesPage(Boolean bErrorsOnly)
        {
            // Identical to PrintMessagesPage. PrintMessageRows uses mv_nCurrentPageType to decide
            // that server pages get no job rows, a server heading row, and no indent cells.
            PrintDetailsTop();
            PrintDetailsTabs();
            PrintMessageRows(bErrorsOnly);
            PrintDetailsBottom();
        }

        // Summary page has a single line for each backup item
        void PrintSummaryPage()
        {
            PrintDetailsTop();
            PrintDetailsTabs();
            PrintSummaryRows();
            PrintDetailsBottom();
        }

        // Print out the details for just one backup job item
        void PrintDetailItem(int nJobIndex, IBrSfDetailItem sfDetailItem)
        {
            // Writes a job header row through PrintItemSummary, with the date spanning 3 columns,
            // followed by one labelled uc_strDetailLevel2 line for each attribute. Values are
            // computed into locals first, then written in a fixed order: server, client, times,
            // counts, durations, level, names, errors, and then any extra targets.
            string strErrorSet;
            string strLevelCode;
            string strLevelProprietaryName;
            string strLevelName;
            string strLevelDisplayName;
            string strJobDuration;
            string strGroupDuration;
            string strMultiTargetFormat = "{0}: {1}";

            // Print summary headline first
            PrintItemSummary(nJobIndex, sfDetailItem, true, true);

            // Column 1
            int nErrorSet = sfDetailItem.GetErrorSet();
            // An error set of -1 is shown as "unavailable". Otherwise the error names, which
            // GetListOfErrors returns one per line, are joined with commas into one line.
            if (nErrorSet != -1)
            {
                strErrorSet = TBrBackupErrors.GetListOfErrors((UInt32)nErrorSet).Replace("\r\n", ", ");
            }
            else
            {
                strErrorSet = uc_strUnavailable;
            }

            // Column 3
            int nLevelCode = sfDetailItem.GetProprietaryLevelCode();
            // A level code of -32767 leaves the code part out. Any other code becomes ": 5" for a
            // code of 5 and is added after the level name.
            if (nLevelCode == -32767)
            {
                strLevelCode = uc_strUnknownCode;
            }
            else
            {
                strLevelCode = string.Format(uc_strLevelCodeFormat, nLevelCode);
            }
            // Column 4
            strLevelProprietaryName = sfDetailItem.GetProprietaryLevelName();
            // Column 5
            strLevelName = sfDetailItem.GetLevelName();
            // For example, name "Full" with code 5 and proprietary name "Full" gives "Full: 5",
            // while proprietary name "F" gives "Full: 5 (F)". When the code is -32767 and the name
            // is blank the result is "Unknown". Note that string.Compare is case-sensitive here.
            if (nLevelCode == -32767 && string.IsNullOrWhiteSpace(strLevelName))
            {
                strLevelDisplayName = uc_strUnknown;
            }
            else if (string.Compare(strLevelProprietaryName, strLevelName) != 0)
            {
                strLevelDisplayName = string.Format(uc_strLevelFormat2, strLevelName, strLevelCode, strLevelProprietaryName);
            }
            else
            {
                strLevelDisplayName = string.Format(uc_strLevelFormat1, strLevelName, strLevelCode);
            }
            // Column 6
            if (sfDetailItem.GetJobDurationSec() >= 0)
            {
                // A duration of 3725 seconds is shown as "3725 seconds (" followed by
                // SecsToTimeString of 3725 and ")". A negative duration is shown as "unavailable";
                // group duration below works the same way.
                strJobDuration = string.Format(uc_strDurationFmt,
                           sfDetailItem.GetJobDurationSec(), sfDetailItem.GetJobDurationSec().SecsToTimeString());
            }
            else
            {
                strJobDuration = uc_strUnavailable;
            }
            // Column 7
            if (sfDetailItem.GetGroupDurationSec() >= 0)
            {
                strGroupDuration = string.Format(uc_strDurationFmt,
                           sfDetailItem.GetGroupDurationSec(), sfDetailItem.GetGroupDurationSec().SecsToTimeString());
            }
            else
            {
                strGroupDuration = uc_strUnavailable;
            }

            // Put HTML for each row - put each form element value on its own row
            PutLine(string.Format(uc_strDetailLevel2, uc_strServer, 
                             sfDetailItem.GetServerDisplayName().FilterTags()));
            // Free text from the data goes through FilterTags before it is placed in the HTML.
            // Dates, numbers and the strings built above are inserted as they are.
            PutLine(string.Format(uc_strDetailLevel2, uc_strClient,
                             sfDetailItem.GetClientName().FilterTags()));
            PutLine(string.Format(uc_strDetailLevel2, uc_strJobStartTime,
                             sfDetailItem.GetJobDateTime().ToSelrifenString()));
            PutLine(string.Format(uc_strDetailLevel2, uc_strGroupStartTime,
                             sfDetailItem.GetGroupDateTime().ToSelrifenString()));
            PutLine(string.Format(uc_strDetailLevel2, uc_strExpireDate,
                             sfDetailItem.GetExpireDate().ToSelrifenString()));
            PutLine(string.Format(uc_strDetailLevel2, uc_strFiles,
                             FormatNumber(sfDetailItem.GetFileCount())));
            PutLine(string.Format(uc_strDetailLevel2, uc_strJobDuration,
                             strJobDuration));
            PutLine(string.Format(uc_strDetailLevel2, uc_strGroupDuration,
                             strGroupDuration));
            PutLine(string.Format(uc_strDetailLevel2, uc_strLevelName,
                             strLevelDisplayName));
            PutLine(string.Format(uc_strDetailLevel2, uc_strDescription,
                             sfDetailItem.GetDescription().FilterTags()));
            PutLine(string.Format(uc_strDetailLevel2, uc_strGroupName,
                             sfDetailItem.GetGroupName().FilterTags()));
            PutLine(string.Format(uc_strDetailLevel2, uc_strSessionName,
                             sfDetailItem.GetGroupSessionName().FilterTags()));
            // The details row lists the full error names, while the header row shows only error
            // numbers through FormatErrorSet.
            PutLine(string.Format(uc_strDetailLevel2, uc_strErrors,
                             strErrorSet));

            // Put multiple targets out as if each were one of the rows
            //  First target has heading of "Targets" the others are blank.
            if (sfDetailItem.GetTargetNames().Count > 1)
            {
                // Only jobs with two or more targets get this list. The first line is labelled
                // "Targets" and reads "1: name". A single target already appears in the header
                // row, and for it the loop below writes nothing because it starts at index 1.
                PutLine(string.Format(uc_strDetailLevel2, uc_strHeadingTargets,
                            string.Format(strMultiTargetFormat, 1,
                                sfDetailItem.GetTargetNames()[0].FilterTags())));
            }
            // The following targets get a blank label and numbers from 2 upwards, so they read as
            // a continuation of the "Targets" line.
            for (int i = 1; i < sfDetailItem.GetTargetNames().Count; i++)
            {
                PutLine(string.Format(uc_strDetailLevel2, "",
                    string.Format(strMultiTargetFormat, i + 1,
                            sfDetailItem.GetTargetNames()[i].FilterTags())));
            }

        }

        // Put out all the rows for each backup item
        void PrintDetailRows()
        {
            // The heading row has 11 columns. The date heading spans 3 so that it sits above both
            // the 3-column date cell of each job header and the indent, spacer and label cells of
            // the labelled lines.
            PutLine(uc_strTableStart);
            PutLine(uc_strTableRowStart);
            PutLine(string.Format(uc_strHeadingLeftS, 3, uc_strHeadingDateTime));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingLeft, uc_strErrors));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingRight, uc_strHeadingErrs));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingRight, uc_strHeadingBytes));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingLeftW, uc_strHeadingTarget));
            PutLine(uc_strTableRowEnd);

            // Jobs are written in the order the data's index gives them, each as a header row
            // followed by its labelled lines.
            int cItems = mv_detailData.CountBackupItems();
            for (int i = 0; i < cItems; i++)
            {
                PrintDetailItem(i, mv_detailData.GetBackupItem(i));
            }

            PutLine(uc_strTableEnd);
        }

        // Put out the bottom of the Summary or Detail report
        void PrintDetailsBottom()
        {
            // Closes the page in order: a line break, a note if only part of the job list was
            // loaded, a horizontal rule, the last-refreshed time in the local zone, and the
            // closing tags. The body and html tags are closed only for standalone pages, matching
            // PrintDetailsTop.
            PutLine(gc_strLineBreak);

            if (mv_detailData.HavePartialJobList())
            {
                PutLine(string.Format(uc_strErrorLine, uc_strTooManyJobs));
            }

            PutLine(gc_strHorizRule);
            PutLine(string.Format(uc_strTimeZone,
                uc_strLastRefreshed, DateTime.Now.ToSelrifenString(),
                BrGlobalVariables.TimeZones.Local.TimeZoneInfo.DisplayNameWhen(DateTime.Now).FilterTags()));
            if (IsSharedReport() == false)
            {
                PutLine("</body>");
                PutLine("</html>");
            }
        }

        // Put out the (HTML) tabs to allow navigation among the report variants
        void PrintDetailsTabs()
        {
            string strTab1File;
            string strTab2File;
            // Tabs 3 and 4 start empty because server pages build and show only two tabs.
            string strTab3File = "";
            string strTab4File = "";

            PutLine(uc_strParagraph);

            PutLine(uc_strTabStart);

            // Get the report files for the tabs of this report
            if (IsSharedReport())
            {
                // For a shared report each tab points to a page of the same shared report by
                // index. The four indexes are consecutive and WaitUpdate assigns them.
                strTab1File = string.Format(uc_strDetailLinkPhp,
                       mv_strCommandUrl, mv_nSharedReportId, mv_nPage1Index);
                strTab2File = string.Format(uc_strDetailLinkPhp,
                       mv_strCommandUrl, mv_nSharedReportId, mv_nPage2Index);
                strTab3File = string.Format(uc_strDetailLinkPhp,
                       mv_strCommandUrl, mv_nSharedReportId, mv_nPage3Index);
                strTab4File = string.Format(uc_strDetailLinkPhp,
                       mv_strCommandUrl, mv_nSharedReportId, mv_nPage4Index);
            }
            else
            {
                // The two server tabs differ only in their cmd value. Both carry the server id so
                // that the linked page queries the same server.
                if (mv_nCurrentPageType == TBrSfDetailPageType.Server ||
                    mv_nCurrentPageType == TBrSfDetailPageType.ServerInfo)
                {
                    strTab1File = string.Format(uc_strServerLinkCgi,
                       mv_strCommandUrl, uc_strCmdServer,
                       mv_strGroupBy, mv_strJobDate,
                       mv_strDetailDate, mv_nAlwaysGreenMask,
                       mv_strDateBoundary, mv_strExtraStuff,
                       mv_strReportId, mv_strJobCount, mv_strBackupId, mv_strServerId);
                    strTab2File = string.Format(uc_strServerLinkCgi,
                       mv_strCommandUrl, uc_strCmdServerInfo,
                       mv_strGroupBy, mv_strJobDate,
                       mv_strDetailDate, mv_nAlwaysGreenMask,
                       mv_strDateBoundary, mv_strExtraStuff,
                       mv_strReportId, mv_strJobCount, mv_strBackupId, mv_strServerId);
                }
                else
                {
                    // The backup id list is compacted with ToCompressedString before it goes into
                    // the link; 2080 is passed to that call as given.
                    string strTargetIds = mv_strBackupId.ToIntegerList().ToCompressedString(2080);
                    string strPartialList = "";
                    if (mv_detailData.HavePartialJobList())
                    {
                        // The "x" is joined onto the backupid parameter name, which marks on the
                        // linked page that only part of the job list was loaded.
                        strPartialList = "x";
                    }
                    // All four detail tabs share every parameter except cmd. Slot {7} joins the
                    // extra text, the adjbytcnt fragment and the svrmsgs fragment in that order.
                    strTab1File = string.Format(uc_strDetailLinkCgi,
                       mv_strCommandUrl, uc_strCmdSummary,
                       mv_strGroupBy, mv_strJobDate,
                       mv_strDetailDate, mv_nAlwaysGreenMask,
                       mv_strDateBoundary, mv_strExtraStuff + mv_strUseUncertainByteCounts + mv_strOmitServerMsgsCmd,
                       mv_strReportId, mv_strJobCount, strPartialList, strTargetIds);
                    strTab2File = string.Format(uc_strDetailLinkCgi,
                       mv_strCommandUrl, uc_strCmdDetails,
                       mv_strGroupBy, mv_strJobDate,
                       mv_strDetailDate, mv_nAlwaysGreenMask,
                       mv_strDateBoundary, mv_strExtraStuff + mv_strUseUncertainByteCounts + mv_strOmitServerMsgsCmd,
                       mv_strReportId, mv_strJobCount, strPartialList, strTargetIds);
                    strTab3File = string.Format(uc_strDetailLinkCgi,
                       mv_strCommandUrl, uc_strCmdJobMsgs,
                       mv_strGroupBy, mv_strJobDate,
                       mv_strDetailDate, mv_nAlwaysGreenMask,
                       mv_strDateBoundary, mv_strExtraStuff + mv_strUseUncertainByteCounts + mv_strOmitServerMsgsCmd,
                       mv_strReportId, mv_strJobCount, strPartialList, strTargetIds);
                    strTab4File = string.Format(uc_strDetailLinkCgi,
                       mv_strCommandUrl, uc_strCmdInfoMsgs,
                       mv_strGroupBy, mv_strJobDate,
                       mv_strDetailDate, mv_nAlwaysGreenMask,
                       mv_strDateBoundary, mv_strExtraStuff + mv_strUseUncertainByteCounts + mv_strOmitServerMsgsCmd,
                       mv_strReportId, mv_strJobCount, strPartialList, strTargetIds);
                }
            }

            // Link targets are written into HTML attributes
            strTab1File = System.Net.WebUtility.HtmlEncode(strTab1File);
            // The links go into href attributes, so characters such as "&" must be encoded as
            // "&amp;". Empty tab strings stay empty.
            strTab2File = System.Net.WebUtility.HtmlEncode(strTab2File);
            strTab3File = System.Net.WebUtility.HtmlEncode(strTab3File);
            strTab4File = System.Net.WebUtility.HtmlEncode(strTab4File);

            // Then emit tabs for the variations
            // One will be active, and the others will have a link.
            switch (mv_nCurrentPageType)
            {
                // Each case writes one active tab and links for the others, with separators
                // between them, and ends with a filler cell that takes up the remaining width.
                case TBrSfDetailPageType.Summary:
                    PutLine(string.Format(uc_strTabActive, uc_strSummaryTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab2File, uc_strDetailsTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab3File, uc_strErrMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab4File, uc_strInfoMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(uc_strTabNone);
                    break;
                case TBrSfDetailPageType.Details:
                    PutLine(string.Format(uc_strTabOther, strTab1File, uc_strSummaryTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabActive, uc_strDetailsTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab3File, uc_strErrMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab4File, uc_strInfoMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(uc_strTabNone);
                    break;
                case TBrSfDetailPageType.JobMessages:
                    PutLine(string.Format(uc_strTabOther, strTab1File, uc_strSummaryTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab2File, uc_strDetailsTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabActive, uc_strErrMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab4File, uc_strInfoMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(uc_strTabNone);
                    break;
                case TBrSfDetailPageType.InfoMessages:
                    PutLine(string.Format(uc_strTabOther, strTab1File, uc_strSummaryTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab2File, uc_strDetailsTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab3File, uc_strErrMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabActive, uc_strInfoMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(uc_strTabNone);
                    break;
                // Server pages have only two tabs. They reuse the error and info tab labels and
                // link through strTab1File and strTab2File from the server branch above.
                case TBrSfDetailPageType.Server:
                    PutLine(string.Format(uc_strTabActive, uc_strErrMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabOther, strTab2File, uc_strInfoMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(uc_strTabNone);
                    break;
                case TBrSfDetailPageType.ServerInfo:
                    PutLine(string.Format(uc_strTabOther, strTab1File, uc_strErrMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(string.Format(uc_strTabActive, uc_strInfoMessagesTab));
                    PutLine(uc_strTabSep);
                    PutLine(uc_strTabNone);
                    break;
                default:
                    throw mv_nCurrentPageType.UnknownException(nameof(mv_nCurrentPageType));
            }

            // Ends the tab row and adds a colored bar row beneath the tabs before the table is
            // closed.
            PutLine(uc_strTabBottom);

            PutLine(uc_strTableEnd);
        }

        void PrintDetailsTop()
        {
            // Shared report pages are embedded in another page, so the html and body tags are
            // written only for standalone output.
            if (IsSharedReport() == false)
            {
                PutLine("<html>");
                PutLine("<body>");
            }

            // The popup script must come before any error-set cell, because those cells call
            // ViewData when the mouse moves over them.
            PutLine(uc_strMouseOverPop);
            PutLine(string.Format(gc_strTitleFormat,
                BrGlobalVariables.Product.ProductName.FilterTags() + " Backup Details"));
            PutLine(string.Format(uc_strReportTitle, uc_strPageHead));
            PutLine(uc_strTableStart);

            // Shows mv_dtDetailDate, which WaitUpdate has already converted and adjusted, in short
            // date form.
            PutLine(string.Format(uc_strTopLabelRow, uc_strDateLabel, mv_dtDetailDate.ToShortDateString()));

            // Server
            if (mv_detailData.CountServerNames() == 1)
            {
                // One server name gets the singular label and several get "Servers" with the name
                // list. No server line is written when the count is zero.
                PutLine(string.Format(uc_strTopLabelRow, uc_strServer, mv_detailData.GetServerNameList().FilterTags()));
            }
            else if (mv_detailData.CountServerNames() > 1)
            {
                PutLine(string.Format(uc_strTopLabelRow, uc_strServers, mv_detailData.GetServerNameList().FilterTags()));
            }

            // Show user defined level names/values, if they are assigned
            if (!string.IsNullOrWhiteSpace(mv_detailData.GetLevelLabel(1)))
            {
                // Up to three user-defined levels are shown. A level is skipped when its label is
                // blank, and only the level names are filtered.
                PutLine(string.Format(uc_strTopLabelRow, mv_detailData.GetLevelLabel(1), mv_detailData.GetLevelName(1).FilterTags()));
            }
            if (!string.IsNullOrWhiteSpace(mv_detailData.GetLevelLabel(2)))
            {
                PutLine(string.Format(uc_strTopLabelRow, mv_detailData.GetLevelLabel(2), mv_detailData.GetLevelName(2).FilterTags()));
            }
            if (!string.IsNullOrWhiteSpace(mv_detailData.GetLevelLabel(3)))
            {
                PutLine(string.Format(uc_strTopLabelRow, mv_detailData.GetLevelLabel(3), mv_detailData.GetLevelName(3).FilterTags()));
            }

            PutLine(uc_strTableEnd);
        }

        /// <summary>
        /// Non-negative values get thousands separators in the current culture, for example 1234567
        /// becomes "1,234,567". A negative value shows "unavailable" unless bUseUncertainValues is
        /// set, in which case it is decoded as an uncertain count.
        /// </summary>
        String FormatNumber(double nAmount, Boolean bUseUncertainValues = false)
        {
            string strResult = string.Empty;
            if (nAmount >= 0.0)
            {
                strResult = nAmount.ToString(uc_strNumberFormat);
            }
            else if (bUseUncertainValues)
            {
                // A negative input n stands for the count -(n+1), shown in parentheses. For
                // example, -5 gives 4, shown as "(4)", and -1 gives "(0)".
                strResult = (-1.0 * (nAmount + 1.0)).ToString(uc_strUncertainNumberFormat);
            }
            else
            {
                strResult = uc_strUnavailable;
            }

            return strResult;
        }

        /// <summary>
        /// An error set of 0 gives an empty cell, -1 gives "unavailable", and any other value gives
        /// the error numbers the set holds.
        /// </summary>
        string FormatErrorSet(int nErrorSet)
        {
            string strResult = string.Empty;

            if (nErrorSet == 0)
            {
                strResult = string.Empty;
            }
            else if (nErrorSet == -1)
            {
                strResult = uc_strUnavailable;
            }
            else
            {
                strResult = TBrBackupErrors.GetListOfErrorNumbers((UInt32)nErrorSet);
            }
            return strResult;
        }

        // Print out the first line item for a a given backup job item
        void PrintItemSummary(int nJobIndex, IBrSfDetailItem sfDetailItem, Boolean bAsHeader = false, Boolean bWithBytes = true)
        {
            // Writes one job row: date, error count, error set, an optional bytes cell, and the
            // target. When bAsHeader is set the date spans 3 columns to line up with the indented
            // rows beneath it; otherwise it takes one column. nJobIndex is not read here.
            int nColumns, nErrorSet;
            string strResultsText;

            // Assume no red text
            string strHtmlBgColor = uc_strColorWhite;
            string strHtmlTextColor = string.Empty;

            // Set up for header item or summary or details items
            if (bAsHeader)
            {
                nColumns = 3;
            }
            else
            {
                nColumns = 1;
            }

            // The date shown follows the group-date option, so the rows use the same date basis as
            // the jobdate link parameter.
            if (mv_bUseJobGroupDatetime)
            {
                strResultsText = sfDetailItem.GetGroupDateTime().ToSelrifenString();
            }
            else
            {
                strResultsText = sfDetailItem.GetJobDateTime().ToSelrifenString();
            }
            // Column 1: Date and Time - with group/expires and target on details version
            PutLine(uc_strTableRowStart);
            PutLine(string.Format(uc_strDetailSpan,
                nColumns, strHtmlBgColor, "", strResultsText));

            // Column 2 width 2 sized gap
            PutLine(uc_strHeadingSep);

            // Column 3: Error count
            PutLine(string.Format(uc_strDetailRight,
                     strHtmlBgColor, "", FormatNumber(sfDetailItem.GetErrorCount())));

            // Column 4 width 2 sized gap
            PutLine(uc_strHeadingSep);

            // Column 5: Error set
            nErrorSet = sfDetailItem.GetErrorSet();
            strResultsText = FormatErrorSet(nErrorSet);
            // Red marks an error job and gray a filtered error; any other job keeps the default
            // color. This color applies only to the error-set cell.
            if (sfDetailItem.IsError())
            {
                strHtmlTextColor = " color=red";
            }
            else if (sfDetailItem.IsFilteredError())
            {
                strHtmlTextColor = " color=gray";
            }

            // Only real error sets, meaning neither 0 nor -1, get a popup and mouse handlers. The
            // popup style and div are written just before the cell that uses them.
            if (nErrorSet != -1 && nErrorSet != 0)
            {
                TStringList stlErrorList = new TStringList();

                TBrBackupErrors.GetListOfErrors((UInt32)nErrorSet, stlErrorList);
                PrintErrorSetPopup(nErrorSet, stlErrorList);
                PutLine(string.Format(uc_strDetailErrSet,
                      nErrorSet, strHtmlBgColor, strHtmlTextColor, strResultsText));
            }
            else
            {
                PutLine(string.Format(uc_strDetailRight,
                     strHtmlBgColor, strHtmlTextColor, strResultsText));
            }
            // Message pages pass bWithBytes false, which leaves out both the bytes cell and its
            // spacer so the row matches their 9-column heading.
            if (bWithBytes)
            {
                // Column 6: Bytes - formatted
                if (sfDetailItem.IndicateZeroBytes())
                {
                    // The bytes text is red when the item reports IndicateZeroBytes. The
                    // uncertain-count flag lets negative byte counts be shown in parentheses
                    // instead of as "unavailable".
                    strHtmlTextColor = " color=red";
                }
                else
                {
                    strHtmlTextColor = string.Empty;
                }

                PutLine(uc_strHeadingSep);
                PutLine(string.Format(uc_strDetailRight,
                     strHtmlBgColor, strHtmlTextColor,
                     FormatNumber(sfDetailItem.GetByteCount(), mv_bUseUncertainByteCounts)));
            }

            // Column 7 width 2 sized gap
            PutLine(uc_strHeadingSep);

            // Column 7: Target
            PutLine(string.Format(uc_strDetailLeftWB,
                 strHtmlBgColor, "", sfDetailItem.GetTargetDisplayName().FilterTags()));

            // The target name is written in bold and passed through FilterTags.
            PutLine(uc_strTableRowEnd);
        }

        // Put out a single Job/Info message row
        void PrintJobMessageRows(int nJobIndex, IBrSfDetailItem sfDetailItem, Boolean bErrorsOnly)
        {
            // The job header row leaves out the bytes cell so that it fits the 9-column message
            // table.
            PrintItemSummary(nJobIndex, sfDetailItem, true, false);

            // If there are too many messages, avoid handling all of them
            // by trucating the output to the last N messages
            int nBeginningMessage = 0;
            // When a job has more messages than the cap, the loop searches backwards from the end
            // for the cap-th message of the wanted kind, errors or non-errors, and starts printing
            // there.
            int nMessages = sfDetailItem.CountJobMessages();
            if (nMessages > mv_nMaxMessagesPerJob)
            {
                // Find the Nth error message (if we're only doing errors),
                // or the Nth informational message, counting back from the end
                // and set the starting point to there.
                int nFound = 0;
                // Trace with a cap of 5 and 12 messages, where the errors are at indexes 2, 4, 6,
                // 7, 8, 9 and 11: counting back 11, 9, 8, 7, 6 reaches the fifth error at index 6,
                // so the start is 6. Index 4 is the sixth match, so the loop breaks. Rows 6 to 11
                // print five errors and a too-many note.
                for (int nMessage = nMessages - 1; nMessage >= 0; nMessage--)
                {
                    IBrSfBackupMessage msgItem = sfDetailItem.GetJobMessage(nMessage);
                    if ((bErrorsOnly && msgItem.IsError()) || (!bErrorsOnly && !msgItem.IsError()))
                    {
                        nFound++;

                        // We find the Nth message (e.g., the 200th)
                        // but need to continue to see if there are 
                        // mv_nMaxMessagesPerJob + 1 matches
                        if (nFound == mv_nMaxMessagesPerJob && nBeginningMessage == 0)
                        {
                            nBeginningMessage = nMessage;
                        }
                        // We found there are more than Nth messages,
                        // so also print the too-many-messages message
                        if (nFound > mv_nMaxMessagesPerJob && nBeginningMessage != 0)
                        {
                            break;
                        }
                    }
                }
                // There were fewer than mv_nMaxMessagesPerJob messages,
                // so reset the starting index to 0.
                if (nFound == mv_nMaxMessagesPerJob)
                {
                    // If the count of matching messages comes to exactly the cap, nothing was left
                    // out, so the start returns to 0 and no too-many note is written.
                    nBeginningMessage = 0;
                }
            }

            // The same error/non-error test used in the backward scan decides which messages print
            // from the start index onward.
            for (int i = nBeginningMessage; i < nMessages; i++)
            {
                IBrSfBackupMessage msgItem = sfDetailItem.GetJobMessage(i);
                if ((bErrorsOnly && msgItem.IsError()) || (!bErrorsOnly && !msgItem.IsError()))
                {
                    PrintMessageItem(nJobIndex, i, sfDetailItem.GetJobMessage(i));
                }
            }

            // If there were too many job messages,
            // put out a "there were too many messages to fit" message
            // after the first N messages
            if (nBeginningMessage != 0)
            {
                // A nonzero start index means some earlier messages were skipped. This row states
                // the job's total message count and the cap, and spans 7 columns after the white
                // indent and spacer.
                string strRowColor = uc_strColorLtGray;
                string strExtraColor = string.Empty;

                PutLine(uc_strTableRowStart);

                // Column 1: the backup item is white if this is an error message
                PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "", uc_strNonBreakSpace));
                PutLine(uc_strHeadingSep);
                PutLine(string.Format(uc_strDetailSpanI, 7, strRowColor, strExtraColor,
                      string.Format(uc_strMessagesTag, string.Format(uc_strTooManyJobMsgs,
                          sfDetailItem.CountJobMessages(), mv_nMaxMessagesPerJob))));

                PutLine(uc_strTableRowEnd);
            }
        }

        // Put out a single Job/Info message row
        void PrintMessageItem(int nJobIndex, int nMessageIndex, IBrSfBackupMessage jobMessageItem)
        {

            // Column colors: Date and Error Set; the backup item is white
            string strRowColor = uc_strColorLtGray;
            // Red marks an error message and gray a filtered error. The color is applied to every
            // cell after the white indent.
            string strExtraColor = string.Empty;
            // Backgound: Message (previous columns combined)
            if (jobMessageItem.IsError())
            {
                strExtraColor = " color=red";
            }
            else if (jobMessageItem.IsFilteredError())
            {
                strExtraColor = " color=gray";
            }

            // The row has a white indent cell, then date, error code, error set and message text,
            // with spacers between them: 9 columns. The indent and the date fall under the date
            // heading, which spans 3 columns.
            PutLine(uc_strTableRowStart);

            // Column 1: the backup item is white if this is an error message
            PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "", uc_strNonBreakSpace));
            PutLine(uc_strHeadingSep);

            // Column 1: Date and time
            PutLine(string.Format(uc_strDetailLeft, strRowColor, strExtraColor,
                   jobMessageItem.GetDateTime().ToSelrifenString()));
            PutLine(uc_strHeadingSep);


            // Column 2: Error message number
            PutLine(string.Format(uc_strDetailLeft, strRowColor, strExtraColor,
                   jobMessageItem.GetProprietaryErrorCode()));
            PutLine(uc_strHeadingSep);

            // Column 3: Error set
            int nErrorSet = jobMessageItem.GetErrorSet();
            string strResultsText = FormatErrorSet(nErrorSet);

            // As in PrintItemSummary, only real error sets get a popup and the mouse handlers. Any
            // other value gives a plain right-aligned cell.
            if (nErrorSet != -1 && nErrorSet != 0)
            {
                TStringList stlErrorList = new TStringList();

                TBrBackupErrors.GetListOfErrors((UInt32)nErrorSet, stlErrorList);
                PrintErrorSetPopup(nErrorSet, stlErrorList);

                PutLine(string.Format(uc_strDetailErrSet,
                    nErrorSet, strRowColor, strExtraColor, strResultsText));
            }
            else
            {
                PutLine(string.Format(uc_strDetailRight,
                          strRowColor, strExtraColor, strResultsText));
            }

            PutLine(uc_strHeadingSep);

            // Column 4: Message string
            PutLine(string.Format(uc_strDetailLeftW, strRowColor, strExtraColor,
                      jobMessageItem.GetMessageText().FilterTags()));

            PutLine(uc_strTableRowEnd);
        }

        // Put out the rows for message lists
        void PrintMessageRows(Boolean bErrorsOnly)
        {
            // Job message pages widen the date heading to 3 columns to cover the indent cell that
            // their rows start with. Server pages have no indent, so their date heading takes one
            // column.
            int nHeadingColumns = 1;
            if (mv_nCurrentPageType == TBrSfDetailPageType.JobMessages ||
                mv_nCurrentPageType == TBrSfDetailPageType.InfoMessages)
            {
                nHeadingColumns = 3;
            }

            PutLine(uc_strTableStart);
            PutLine(uc_strTableRowStart);
            PutLine(string.Format(uc_strHeadingLeftS, nHeadingColumns, uc_strHeadingDateTime));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingLeft, uc_strErrors));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingRight, uc_strHeadingErrs));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingLeftW, uc_strHeadingMessage));
            PutLine(uc_strTableRowEnd);

            // If pending job messages are wanted, do them first
            // This may also generate error set popups
            if (mv_nCurrentPageType == TBrSfDetailPageType.JobMessages ||
                mv_nCurrentPageType == TBrSfDetailPageType.InfoMessages)
            {
                int nCountJobs = mv_detailData.CountBackupItems();
                // When the report holds more than 4000 job messages, the 4000-row budget is
                // divided evenly among the jobs, with at least 5 per job. For example, 10 jobs get
                // 400 each, while 1000 jobs would get 4, which is raised to 5.
                if (mv_detailData.CountJobMessages() > 4000)
                {
                    mv_nMaxMessagesPerJob = 4000 / nCountJobs;
                    if (mv_nMaxMessagesPerJob < 5)
                    {
                        mv_nMaxMessagesPerJob = 5;
                    }
                }
                else
                {
                    mv_nMaxMessagesPerJob = 4000;
                }
                // Each job writes its header row and its messages before any server messages,
                // which keeps all job rows above the server section.
                for (int nJob = 0; nJob < nCountJobs; nJob++)
                {
                    PrintJobMessageRows(nJob, mv_detailData.GetBackupItem(nJob), bErrorsOnly);
                }
            }

            // For server items send a header row for the pending messages to come
            if (mv_nCurrentPageType == TBrSfDetailPageType.Server ||
                mv_nCurrentPageType == TBrSfDetailPageType.ServerInfo)
            {
                // Server pages get a bold heading row with the adjusted from-date and, if the
                // criteria gave one, the job count. It keeps the 7-column layout of the server
                // table.
                PutLine(uc_strTableRowStart);
                PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "",
                string.Format("<b>{0}</b>", mv_detailData.GetFromDate().FindCustomDate(mv_strDateBoundary.ToInteger(0)))));
                PutLine(uc_strHeadingSep);
                PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "", ""));
                PutLine(uc_strHeadingSep);
                PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "", ""));
                PutLine(uc_strHeadingSep);
                if (mv_strJobCount != "")
                {
                    // The job count comes straight from the criteria text, so it is HTML-encoded
                    // before it is inserted into the cell.
                    PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "",
                    string.Format("<b>{0}</b>", string.Format(uc_strJobCount, System.Net.WebUtility.HtmlEncode(mv_strJobCount)))));
                }
                else
                {
                    PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "", ""));
                }
                PutLine(uc_strTableRowEnd);
            }

            // Server messages are always presented
            Int32 nServerMsgsCount = 0;
            // The count CountServerMessages(true, false) is used as the number of error messages;
            // the info heading shows the total minus that number.
            Int32 nTotalCount = mv_detailData.CountServerMessages(true, true);
            Int32 nMsgIndex = 0;
            if (mv_bShowServerMessages)
            {
                PutLine(string.Format(uc_strMessagesCell, uc_strColorWhite));
                if (bErrorsOnly)
                {
                    PutLine(string.Format(uc_strMessagesHead, uc_strServerMessages,
                        mv_detailData.CountServerMessages(true, false)));
                }
                else
                {
                    PutLine(string.Format(uc_strMessagesHead, uc_strServerMessages,
                        (nTotalCount - mv_detailData.CountServerMessages(true, false))));
                }
                PutLine(uc_strMessagesEnd);
                PutLine(uc_strTableRowEnd);
                // After the heading the counter starts at 1. The first message row therefore gets
                // light gray (1 % 2 is 1) and colors alternate after it, and a final value of 1
                // means that no message matched.
                nServerMsgsCount++;
                nMsgIndex = 0;
                // nMsgIndex is declared outside the loop so that the position where the loop
                // stopped is still available for the check after the table.
                for (; nMsgIndex < nTotalCount; nMsgIndex++)
                {
                    IBrSfBackupMessage msgItem = mv_detailData.GetServerMessage(nMsgIndex);
                    if ((bErrorsOnly && msgItem.IsError()) || (!bErrorsOnly && !msgItem.IsError()))
                    {
                        PrintServerMessage(nMsgIndex,
                            (nServerMsgsCount % 2 == 0) ? uc_strColorWhite : uc_strColorLtGray, msgItem);
                        nServerMsgsCount++;
                        // The loop stops once the counter passes 2000, so at most 2000 server
                        // message rows are written.
                        if (nServerMsgsCount > 2000) break;
                    }
                }
            }

            PutLine(uc_strTableEnd);

            PutLine(uc_strParagraph);

            if (mv_bShowServerMessages)
            {
                // If there were no server messages, say so in the report HTML
                if (nTotalCount == 0)
                {
                    // Only one closing note is written: no server messages at all, none of the
                    // requested kind, or a note that more than 2000 existed.
                    PutLine(string.Format(uc_strErrorLine, uc_strNoServerMessages));
                }
                // If there were no displayed server messages, say so in the report HTML
                else if (nServerMsgsCount == 1)
                {
                    if (bErrorsOnly)
                    {
                        PutLine(string.Format(uc_strErrorLine, uc_strNoErrorMessages));
                    }
                    else
                    {
                        PutLine(string.Format(uc_strErrorLine, uc_strNoInfoMessages));
                    }
                }
                // If there were more than 2000 server messages, say there are more
                else if (nMsgIndex < nTotalCount - 1)
                {
                    PutLine(string.Format(uc_strErrorLine, string.Format(uc_strTooManyMessages, 2000)));
                }
            }
        }

        /// <summary>
        /// Writes an error set's style and hidden div only the first time that set appears on the
        /// current page, so later cells with the same number reuse it. The scan stops at the first
        /// zero entry, which CloseOutput leaves behind when it clears the list.
        /// </summary>
        void PrintErrorSetPopup(int nErrorSet, TStringList stlErrorList)
        {
            // Is this error set already printed? If so, don't print it again.
            Boolean bErrorSetAlreadyPrinted = false;
            foreach (int nGeneratedPopup in mv_anGeneratedPopups)
            {
                if (nGeneratedPopup == 0)
                {
                    // End of list
                    break;
                }
                if (nErrorSet == nGeneratedPopup)
                {
                    bErrorSetAlreadyPrinted = true;
                    break;
                }
            }
            if (!bErrorSetAlreadyPrinted)
            {
                // The style gives the div an id-specific rule. Each error name then goes on its
                // own line inside the div, which ViewData later shows when the mouse is over the
                // cell.
                PutLine(string.Format(uc_strStyle, nErrorSet));
                PutLine(string.Format(uc_strDiv, nErrorSet));
                for (int nError = 0; nError < stlErrorList.Count; nError++)
                {
                    PutLine(string.Format(uc_strErrorLine, stlErrorList[nError]));
                }
                PutLine(uc_strEndDiv);
                bErrorSetAlreadyPrinted = false;
                for (int nGeneratedPopup = 0; nGeneratedPopup < mv_anGeneratedPopups.Count; nGeneratedPopup++)
                {
                    if (mv_anGeneratedPopups[nGeneratedPopup] == 0)
                    {
                        // End of list
                        mv_anGeneratedPopups[nGeneratedPopup] = nErrorSet;
                        bErrorSetAlreadyPrinted = false;
                    }
                }
                if (!bErrorSetAlreadyPrinted)
                {
                    // Need to add it on if not found
                    mv_anGeneratedPopups.Add(nErrorSet);
                }
            }
        }

        // Put out a single server message row
        void PrintServerMessage(int nMessageIndex, string strRowColor, IBrSfBackupMessage messageItem)
        {
            // Red marks an error message and gray a filtered error. The alternating background
            // comes from the caller as strRowColor.
            string strExtraColor = "";
            if (messageItem.IsError())
            {
                strExtraColor = " color=red";
            }
            else if (messageItem.IsFilteredError())
            {
                strExtraColor = " color=gray";
            }

            // On job message pages a white indent cell and a spacer go first, so that server rows
            // line up with the 9-column job message rows. Server pages start directly with the
            // date.
            PutLine(uc_strTableRowStart);

            // Skip columns when the date/index are included in the Server Message heading
            if (mv_nCurrentPageType == TBrSfDetailPageType.JobMessages ||
                mv_nCurrentPageType == TBrSfDetailPageType.InfoMessages)
            {
                // Column 1: the backup item is white if this is an error message
                PutLine(string.Format(uc_strDetailLeft, uc_strColorWhite, "", uc_strNonBreakSpace));
                PutLine(uc_strHeadingSep);
            }

            // Column 1: Date and time
            PutLine(string.Format(uc_strDetailLeft, strRowColor, strExtraColor,
                  messageItem.GetDateTime().ToSelrifenString()));
            PutLine(uc_strHeadingSep);

            // Column 2: Error message number
            PutLine(string.Format(uc_strDetailLeft, strRowColor, strExtraColor,
                 messageItem.GetProprietaryErrorCode()));
            PutLine(uc_strHeadingSep);

            // Column 3: Error set
            int nErrorSet = messageItem.GetErrorSet();
            string strResultsText = FormatErrorSet(nErrorSet);

            if (nErrorSet != -1 && nErrorSet != 0)
            {
                TStringList stlErrorList = new TStringList();

                TBrBackupErrors.GetListOfErrors((UInt32)nErrorSet, stlErrorList);
                PrintErrorSetPopup(nErrorSet, stlErrorList);

                PutLine(string.Format(uc_strDetailErrSet,
                    nErrorSet, strRowColor, strExtraColor, strResultsText));
            }
            else
            {
                // Cells without a popup are left-aligned here, unlike the right-aligned cells in
                // PrintMessageItem.
                PutLine(string.Format(uc_strDetailLeft,
                          strRowColor, strExtraColor, strResultsText));
            }

            PutLine(uc_strHeadingSep);

            // Column 4: Message string
            PutLine(string.Format(uc_strDetailLeftW, strRowColor, strExtraColor,
                      messageItem.GetMessageText().FilterTags()));

            PutLine(uc_strTableRowEnd);
        }

        // Put out rows for the Summary page - each backup item
        void PrintSummaryRows()
        {
            // The summary heading has 9 columns, with the date in a single column, matching
            // PrintItemSummary with its default arguments.
            PutLine(uc_strTableStart);
            PutLine(uc_strTableRowStart);
            PutLine(string.Format(uc_strHeadingLeft, uc_strHeadingDateTime));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingLeft, uc_strErrors));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingRight, uc_strHeadingErrs));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingRight, uc_strHeadingBytes));
            PutLine(uc_strHeadingSep);
            PutLine(string.Format(uc_strHeadingLeftW, uc_strHeadingTarget));
            PutLine(uc_strTableRowEnd);

            // Writes one row per job, including bytes, and no detail lines.
            int cItems = mv_detailData.CountBackupItems();
            for (int i = 0; i < cItems; i++)
            {
                PrintItemSummary(i, mv_detailData.GetBackupItem(i));
            }

            PutLine(uc_strTableEnd);
        }

        // Read server messages from an associated restore data class instance
        Boolean ReadServerMessageRecords(IBrSfDetailData theData)
        {
            // Loads server messages into the data when the data lacks them. If the criteria hold
            // no backup server id, one is added first, from mv_strServerId or otherwise from the
            // data's own server id. This changes the shared criteria object itself, so the
            // addition remains for later use.
            TBrSfServerMessageDbo brDbo = new TBrSfServerMessageDbo();
            IBrScalarQueryCriteriaData viewData = (IBrScalarQueryCriteriaData)mv_brQueryCriteria;

            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.BackupServerId) == false)
            {
                if (!String.IsNullOrEmpty(mv_strServerId))
                {
                    viewData.AddCriteria(TBrQueryCriteriaCode.BackupServerId, mv_strServerId, false);
                }
                else
                {
                    viewData.AddCriteria(TBrQueryCriteriaCode.BackupServerId, theData.GetServerId().ToString(), false);
                }
            }
            brDbo.SetQueryCriteria(viewData);

            // The data is updated only when the query succeeds. The result also tells WaitUpdate
            // whether the message pages should be written.
            bool bResult = brDbo.WaitUpdate();
            if (bResult)
            {
                theData.SetServerMessages((IBrSfServerMessages)brDbo.GetResult());
            }

            return bResult;
        }
        #endregion Local Methods

        #region Overrides
        protected override void CloseOutput()
        {
            // For a standalone page the whole page text becomes this object's result. For a shared
            // report no result is set here and output is left to the base class.
            Logger.LogInfo(string.Format(uc_strTraceEntry, GetType().Name, nameof(CloseOutput)));
            if (IsSharedReport() == false)
            {
                TBrReportOutputTextData resultData = new TBrReportOutputTextData();
                resultData.SetText(GetPageText());
                SetResult(resultData);
                mv_strHtmlOutputFile = "";
            }

            // Empty out the list
            for (int nGeneratedPopup = 0; nGeneratedPopup < mv_anGeneratedPopups.Count; nGeneratedPopup++)
            {
                // The list is zeroed in place rather than cleared, and PrintErrorSetPopup treats
                // zero as the end of the list, so the next page writes its popups again.
                mv_anGeneratedPopups[nGeneratedPopup] = 0;
            }

            base.CloseOutput();
        }

        // This takes note of the report-specific parameters passed in before processing
        public override void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
        {
            // The criteria are stored before the base call because later steps, including
            // WaitUpdate and ReadServerMessageRecords, read them from this field.
            mv_brQueryCriteria = brQueryCriteria;

            base.SetQueryCriteria(brQueryCriteria);

            // A shared report needs a page index for its links. If a shared report id is present
            // without one, setup fails immediately.
            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailPageIndex))
            {
                mv_nPageIndex = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailPageIndex).ToInteger(0);
            }
            else if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SharedReportId))
            {
                throw new TBrException(uc_strErrNoPageIndex);
            }

            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailLevel))
            {
                // Without a level value the default is Level3. A value that ToEnum cannot convert
                // falls back to Level1.
                mv_nDetailLevel = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailLevel).ToEnum<TSfDetailLevel>(TSfDetailLevel.Level1);
            }
            else
            {
                mv_nDetailLevel = TSfDetailLevel.Level3;
            }

            // Without a value, one page is written; a value that cannot be parsed becomes 0.
            mv_nPagesToEmit = 1;
            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailPageCount))
            {
                mv_nPagesToEmit = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailPageCount).ToInteger(0);
            }

            mv_nCurrentPageType = TBrSfDetailPageType.Summary;
            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailPageType))
            {
                // A page type that cannot be parsed becomes Unknown, which makes GeneratePage
                // throw.
                mv_nCurrentPageType = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailPageType).ToEnum<TBrSfDetailPageType>(TBrSfDetailPageType.Unknown);
            }

            // These options depend only on whether the criterion is present, not on its value.
            mv_bUseJobGroupDatetime = mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfSelectByGroupDate);
            mv_strJobDate = "j";
            if (mv_bUseJobGroupDatetime)
            {
                mv_strJobDate = "g";
            }

            mv_bUseUncertainByteCounts = mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.IncludeUncertainBytes);
            mv_strUseUncertainByteCounts = "";
            if (mv_bUseUncertainByteCounts)
            {
                mv_strUseUncertainByteCounts = uc_strAdjustByteCounts;
             }

            mv_bShowServerMessages = !mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfDetailOmitServerMsgs);
            mv_strOmitServerMsgsCmd = "";
            if (!mv_bShowServerMessages)
            {
                mv_strOmitServerMsgsCmd = uc_strOmitServerMsgs;
            }

            // These raw criteria values are copied into the tab links, and the server id is also
            // used by ReadServerMessageRecords.
            mv_strCommandUrl = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailAppUrl);
            mv_strBackupId = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.DetailBackupId);
            mv_strServerId = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.BackupServerId);
            mv_strReportId = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportId);
            mv_strJobCount = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailJobCount);
            mv_strExtraStuff = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailExtra);
            mv_strDateBoundary = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfDetailDateBoundary);
        }


        public override Boolean WaitUpdate()
        {
            Logger.LogDebug("TBrSfDetailHtmlDbo.WaitUpdate: BEGIN");
            // The data comes from GetWritableData through an "as" cast, and everything after this
            // line uses it.
            mv_detailData = GetWritableData() as IBrSfDetailData;

            mv_strGroupBy = mv_detailData.GetGroupBy();
            mv_nAlwaysGreenMask = mv_detailData.GetErrorFilterAlwaysGreen();

            // The from-date is converted only when a named time zone is given and it differs from
            // the backup server's zone. The conversion treats GetFromDate as UTC.
            if (mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.TimeZone) &&
             BrGlobalVariables.TimeZones.GetTimeZoneByName(mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone)).
                 TimeZoneInfo.Id != TBcTimeZones.GetInstance().BackupServer.TimeZoneInfo.Id)
            {
                string timeZoneName = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone);
                IBcTimeZone bcTimeZone = BrGlobalVariables.TimeZones.GetTimeZoneByName(timeZoneName);
                mv_dtDetailDate = bcTimeZone.ConvertTimeFromUtc(mv_detailData.GetFromDate());
            }
            else
            {
                mv_dtDetailDate = mv_detailData.GetFromDate();
            }
            // The date is then moved by the date boundary through FindCustomDate, and the result
            // is also formatted for the date link parameter.
            mv_dtDetailDate = (DateTime)mv_dtDetailDate.FindCustomDate(mv_strDateBoundary.ToInteger(0));
            mv_strDetailDate = mv_dtDetailDate.ToString("yyyyMMdd");

            // Shared reports asking for more than one page are written in sequence: Summary and
            // Details, then Error Messages only if server messages exist or can be read and at
            // least 3 pages were asked for, then Info Messages if at least 4 were asked for.
            if (IsSharedReport() && mv_nPagesToEmit > 1)
            {
                if (mv_nCurrentPageType == TBrSfDetailPageType.Summary)
                {
                    // All four link indexes are fixed before the first page is written. For
                    // example, a page index of 10 gives 10, 11, 12 and 13, and mv_nPageIndex then
                    // moves forward with each page written.
                    mv_nPage1Index = mv_nPageIndex;
                    mv_nPage2Index = mv_nPageIndex + 1;
                    mv_nPage3Index = mv_nPageIndex + 2;
                    mv_nPage4Index = mv_nPageIndex + 3;
                    GeneratePage(TBrSfDetailPageType.Summary);
                    mv_nPageIndex++;
                    GeneratePage(TBrSfDetailPageType.Details);
                    mv_nPageIndex++;
                    bool bServerMessages = mv_detailData.HaveServerMessages();

                    // Even if we don't show server messages, need to read and check them
                    if (mv_nPagesToEmit > 2)
                    {
                        // Server messages are read here only when the data does not already hold
                        // them. The success of the read decides whether the message pages exist.
                        if (!bServerMessages)
                        {
                            bServerMessages = ReadServerMessageRecords(mv_detailData);
                        }
                        if (bServerMessages)
                        {
                            GeneratePage(TBrSfDetailPageType.JobMessages);
                            mv_nPageIndex++;
                        }
                    }

                    // If there are no server messages, don't generate an info page
                    if (bServerMessages && mv_nPagesToEmit > 3)
                    {
                        // The info page is written only when server messages exist. It needs no
                        // increment because it is the last page in the set.
                        GeneratePage(TBrSfDetailPageType.InfoMessages);
                    }
                }
                if (mv_nCurrentPageType == TBrSfDetailPageType.Server)
                {
                    // A shared server report uses two consecutive indexes, one for the error page
                    // and one for the info page.
                    mv_nPage1Index = mv_nPageIndex;
                    mv_nPage2Index = mv_nPageIndex + 1;

                    GeneratePage(TBrSfDetailPageType.Server);
                    mv_nPageIndex++;

                    if (mv_nPagesToEmit > 1)
                    {
                        GeneratePage(TBrSfDetailPageType.ServerInfo);
                    }
                }
            }
            else
            {
                // This is not multipage - just emit at most one page.
                GeneratePage(mv_nCurrentPageType);
            }
            // Returns true whatever pages were written. Failures surface only as exceptions, such
            // as the one thrown for an unknown page type.
            return true;
        }
        #endregion Overrides


    }
}
