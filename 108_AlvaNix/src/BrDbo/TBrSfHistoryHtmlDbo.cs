/*
 * Renders a backup-history report as paged HTML: a grid of coloured squares with one column per
 * day and rows for level-1, level-2 and level-3 items taken from an IBrSfHistoryData source.
 * SetQueryCriteria needs to run first, because it turns the report options into the flags,
 * separators and link formats that everything else reads. WaitUpdate then takes the data, prepares
 * the output folder and the drill-down base URL, builds the shared day-header row in
 * FormatDayHeader, and writes the grid. WriteSfHistoryGrid counts pages, opens the first page
 * through StartSfHistoryGrid and calls WriteRowsOfSquares for each level-1 item. StartGridRow
 * counts every row and closes and reopens pages when mv_nLinesPerPage rows are reached.
 * WriteSquare writes each day cell, either as a bare image or as a link to a detail page, in PHP
 * form for shared reports and CGI form otherwise, with an optional flyover hint built by
 * FormatHtmlHint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.Imports;
using Logger = AlvaNix.Common.Logger;

namespace AlvaNix.BrDbo {
  public partial class TBrSfHistoryHtmlDbo : TLegacyHtmlDbo {

    /// <summary>
    /// Page-title templates. The report title goes in an h2, and the group title reads
    /// "&lt;group-by name&gt;: &lt;group name&gt; -". Date lines and every status note reuse the
    /// generationtext div.
    /// </summary>
    private const string uc_strReportTitle = "<h2 class=\"reporttitle\">{0}</h2>";
    private const string uc_strTitleGroup = "{0}: {1} -";
    private const string uc_strTitleDay = "<div class=\"generationtext\">{0}</div>";

    /// <summary>
    /// One entry in the server update list, "name: date". Entries are sorted as whole strings, so
    /// the name decides the order.
    /// </summary>
    private const string uc_strServerUpdAge = "{0}: {1}";

    /// <summary>
    /// Wrapper div and table opened by StartSfHistoryGrid. The table id mouseovers is where the
    /// visited-highlight script looks for images, and the #mouseovers CSS rule targets it.
    /// </summary>
    private const string uc_strTableDiv =
      "\r\n" +
      "<div style=\"letter-spacing: 0em; zoom=100%\">";
    private const string uc_strTableInner =
      "\r\n" +
      "<table id=\"mouseovers\" class=\"sfgrid\">";

    /// <summary>
    /// Header-row cells. The first cell shows "Grouped by" and the level-0 group-by name. Each day
    /// cell shows the month (left blank when unchanged), the weekday and the day of the month.
    /// </summary>
    private const string uc_strCellBackedUp =
      "<td class=\"gridheader\"><span class=\"gridheader\">{0} {1}</span></td>\r\n";
    private const string uc_strCellDayTop =
      "<td{0}><div class=\"tdheader\">{1}<br/>{2}<br/>{3}</div></td>\r\n";
    private const string uc_strEmptyCell =
      "<td></td>";

    private const string uc_strTableRow =
      "<tr class=\"gridheaderrow\">\r\n{0}</tr>";

    /// <summary>
    /// Row openers and name cells for the three levels. StartGridRow writes an opener and its name
    /// cell together, and the caller then appends the day squares and the row end.
    /// </summary>
    private const string uc_strServerRowFmt =
      "<tr class=\"level1\">";
    private const string uc_strServerFmt =
      "\r\n" +
      "<td class=\"firstitem\"><span class=\"level1\">{0}</span></td>";
    private const string uc_strClientRowFmt =
      "<tr class=\"level2\">";
    private const string uc_strClientFmt =
      "\r\n" +
      "<td class=\"seconditem\"><span class=\"level2\">{0}</span></td>";
    private const string uc_strTargetRowFmt =
      "<tr class=\"level3\">";
    private const string uc_strTargetFmt =
      "\r\n" +
      "<td class=\"thirditem\"><span class=\"level3\">&#8226;&nbsp;{0}</span></td>";

    /// <summary>
    /// Index navigation link; the two non-breaking spaces separate consecutive links on one line.
    /// </summary>
    private const string uc_strIndexLink =
      "<a href=\"{0}\">{1}</a>&nbsp;&nbsp;";

    /// <summary>
    /// Drill-down links for shared reports point at a PHP page whose detaildata uses ';' between
    /// commands and ':' between name and value, matching the separators SetQueryCriteria picks for
    /// shared reports. Placeholder {5} follows the date directly, so any column extra must start
    /// with its own separator, as in date:&lt;yyyyMMdd&gt; followed by ;sthr:6. The backup id comes
    /// last so WriteSquare can append a long list after it.
    /// </summary>
    private const string uc_strPhpExe = "sfdetail.php";
    private const string uc_strTargetPhpLink =
      "{0}?reportid={1}&textid={2}&detaildata="
      + "pgcnt:{3};"
      + "date:{4}{5};"
      + "groupby:{6};"
      + "jobs:{7};"
      + "backupid:{8}";
    private const string uc_strClientPhpLink =
      "{0}?reportid={1}&textid={2}&detaildata="
      + "pgcnt:{3};"
      + "date:{4}{5};"
      + "groupby:{6};"
      + "jobs:{7};"
      + "backupid:{8}";
    /// <summary>
    /// Server form of the PHP link: it adds serverid after backupid and is used with a single
    /// backup id.
    /// </summary>
    private const string uc_strServerPhpLink =
      "{0}?reportid={1}&textid={2}&detaildata="
      + "pgcnt:{3};"
      + "date:{4}{5};"
      + "groupby:{6};"
      + "jobs:{7};"
      + "backupid:{8};"
      + "serverid:{9}";

    /// <summary>
    /// Program name appended to the configured CGI URL. In the CGI link formats {6} follows dthr
    /// directly, so hour hints and the byte-count and server-message switches each carry a leading
    /// '&amp;'. The client and target formats end in backupid= so a compressed id list can be
    /// appended. The server format sends cmd=server and a serverid.
    /// </summary>
    private const string uc_strCgiExe = "/brcgis.exe";
    private const string uc_strTargetCgiLink =
      "{0}?"
      + "cmd=summary&"
      + "groupby={1}&"
      + "date={2}&"
      + "jobdate={3}&"
      + "gmask={4}&"
      + "dthr={5}"
      + "{6}&"
      + "reportid={7}&"
      + "jobs={8}&"
      + "backupid={9}";
    private const string uc_strClientCgiLink =
      "{0}?"
      + "cmd=summary&"
      + "groupby={1}&"
      + "date={2}&"
      + "jobdate={3}&"
      + "gmask={4}&"
      + "dthr={5}"
      + "{6}&"
      + "reportid={7}&"
      + "jobs={8}&"
      + "backupid={9}";
    private const string uc_strServerCgiLink =
      "{0}?"
      + "cmd=server&"
      + "groupby={1}&"
      + "date={2}&"
      + "jobdate={3}&"
      + "gmask={4}&"
      + "dthr={5}"
      + "{6}&"
      + "reportid={7}&"
      + "jobs={8}&"
      + "backupid={9}&"
      + "serverid={10}";

    private const string uc_strStartHourHint =
      "{0}sthr{1}{2}"; // command separator, value separator, hour value
    private const string uc_strToHourHint =
      "{0}enhr{1}{2}"; // command separator, value separator, hour value

    /// <summary>
    /// Extra switches appended to each link's column extra, for non-shared reports only; each
    /// starts with its own '&amp;'.
    /// </summary>
    private const string uc_strAdjByteCount = "&adjbytcnt=y";
    private const string uc_strOmitServerMsgs = "&svrmsgs=n";

    /// <summary>
    /// Value of the jobdate parameter: "g" when SfSelectByGroupDate is set, otherwise "j".
    /// </summary>
    private const string uc_strJobDateJob = "j";
    private const string uc_strJobDateGroup = "g";
    /// <summary>
    /// Image base names for the legend. With uc_strLegendSquare they become &lt;image
    /// path&gt;&lt;name&gt;.gif, and the alt text doubles as the visible label.
    /// </summary>
    private const string uc_strRedSquare = "red";
    private const string uc_strGreenSquare = "green";
    private const string uc_strOrangeSquare = "partialgray";
    private const string uc_strPartRedSquare = "partialred";
    private const string uc_strGraySquare = "gray";
    private const string uc_strLegendSquare =
      "<img src=\"{0}{1}.gif\" alt=\"{2}\"/> {2}";

    /// <summary>
    /// Prefix passed to GetSubFileUrl when building group sub-file links for page navigation.
    /// </summary>
    private const string uc_strGroupPrefixCode = "G";

    /// <summary>
    /// Per-page script and style for highlighting visited squares. A clicked image inside
    /// #mouseovers gets "_depressed" inserted before its extension, and only once. The {0}, {1} and
    /// {2} markers are filled with Replace rather than String.Format, because the script and CSS
    /// braces would break Format.
    /// </summary>
    private const string uc_strHighlightVisitedCode =
      "\r\n" +
      "<SCRIPT LANGUAGE=\"JavaScript\" TYPE=\"text/javascript\">\r\n" +
      "<!--\r\n" +
      "\r\n" +
      "window.onload = init;\r\n" +
      "\r\n" +
      "function init() {\r\n" +
      "  var nav = document.getElementById(\"mouseovers\");\r\n" +
      "  var imgs = nav.getElementsByTagName(\"img\");\r\n" +
      "  for ( var i = 0; i < imgs.length; i++ ) {\r\n" +
      "      imgs[i].onclick = mouseIsClicked;\r\n" +
      "  }\r\n" +
      "}\r\n" +
      "\r\n" +
      "function mouseIsClicked(){\r\n" +
      "  if ( this.src.indexOf(\"_depressed\") < 0 ) {\r\n" +
      "    var suffix = this.src.substring( this.src.lastIndexOf('.') );\r\n" +
      "    this.src = this.src.substring( 0, this.src.lastIndexOf('.') ) + \"_depressed\" + suffix;\r\n" +
      "  }\r\n" +
      "}\r\n" +
      "\r\n" +
      "// -->\r\n" +
      "</script>\r\n" +
      "\r\n" +
      "<style type=\"text/css\">\r\n" +
      "  <!--\r\n" +
      "    A:hover IMG { border-color: {0}; }\r\n" +
      "    A:visited IMG { background-color: #AAAAAA; }\r\n" +
      "    A:active IMG { border-color: {1}; }\r\n" +
      "    A:link IMG { border-color: {2}; }\r\n" +
      "    IMG { border-color: {2}; }\r\n" +
      "  -->\r\n" +
      "</style>\r\n";

    /// <summary>
    /// Flyover support. showHint fills the hintbox div with the given HTML and places it 20px right
    /// of and below the cell. The cell's page position is found by summing offsetParent offsets,
    /// and the box hides again on mouseout. WriteSquare passes FormatHtmlHint output as the second
    /// argument, already written as a quoted JavaScript string.
    /// </summary>
    private const string uc_strShowHintsCode =
      "\r\n" +
      "<SCRIPT LANGUAGE=\"JavaScript\" TYPE=\"text/javascript\">\r\n" +
      "<!--\r\n" +
      "function findPos(obj)\r\n" +
      "{\r\n" +
      "    var curleft = curtop = 0;\r\n" +
      "    if (obj.offsetParent) {\r\n" +
      "        curleft = obj.offsetLeft\r\n" +
      "        curtop = obj.offsetTop\r\n" +
      "        while (obj = obj.offsetParent) {\r\n" +
      "            curleft += obj.offsetLeft\r\n" +
      "            curtop += obj.offsetTop\r\n" +
      "        }\r\n" +
      "    }\r\n" +
      "    return [curleft,curtop];\r\n" +
      "}\r\n" +
      "\r\n" +
      "function showHint(celltodesc,texttoshow) {\r\n" +
      "    var divhandle = document.getElementById( \"hintbox\" );\r\n" +
      "    divhandle.style.visibility = 'visible';\r\n" +
      "    divhandle.innerHTML = texttoshow;\r\n" +
      "\r\n" +
      "    var coors = findPos( celltodesc );\r\n" +
      "    coors[0] += 20;\r\n" +
      "    coors[1] += 20;\r\n" +
      "    divhandle.style.top = coors[1] + 'px';\r\n" +
      "    divhandle.style.left = coors[0] + 'px';\r\n" +
      "\r\n" +
      "    celltodesc.onmouseout = hideHint\r\n" +
      "}\r\n" +
      "\r\n" +
      "function hideHint() {\r\n" +
      "    var divhandle = document.getElementById( \"hintbox\" );\r\n" +
      "    divhandle.style.visibility = 'hidden';\r\n" +
      "}\r\n" +
      "// -->\r\n" +
      "</script>\r\n" +
      "\r\n" +
      "<div id=\"hintbox\" class=\"hintbox\" style=\"visibility:hidden;\"></div>\r\n";

    /// <summary>
    /// Number of report text indices a linked square reserves in a shared report. The value is sent
    /// as pgcnt and added to mv_nNextReportTextIndex after each such square.
    /// </summary>
    private const int uc_nServerPageCount = 2;
    private const int uc_nClientPageCount = 4;
    private const int uc_nTargetPageCount = 4;
    private const int uc_nNameColumnWidthStart = 420;
    private const int uc_nNameColumnWidthMin = 244;
    private const int uc_nDayColumnWidth = 22;
    private const int uc_nDayColumnWidthBorder = 24;

    // square images
    private const string uc_strImgRedSrc = "images\\web\\red.gif";
    /// <summary>
    /// Source paths of the square, minus and logo images. When SfCopyImages is set they are copied
    /// into the output folder under the plain file names below.
    /// </summary>
    private const string uc_strImgGreenSrc = "images\\web\\green.gif";
    private const string uc_strImgOrangeSrc = "images\\web\\partialgray.gif";
    private const string uc_strImgPartRedSrc = "images\\web\\partialred.gif";
    private const string uc_strImgGraySrc = "images\\web\\gray.gif";
    private const string uc_strImgMinusSrc = "images\\web\\minus.gif";
    private const string uc_strImgLogoSrc = "images\\web\\weblogo.gif";

    private const string uc_strImgRed = "red.gif";
    private const string uc_strImgGreen = "green.gif";
    private const string uc_strImgOrange = "partialgray.gif";
    private const string uc_strImgPartRed = "partialred.gif";
    private const string uc_strImgGray = "gray.gif";
    private const string uc_strImgMinus = "minus.gif";
    private const string uc_strImgLogo = "weblogo.gif";

    /// <summary>
    /// Alt text and legend labels per status. For the orange status, the legend, the hints and
    /// linked squares take the label from the SfOrangeStatusName option instead.
    /// </summary>
    private const string uc_strLegendRed = "Failure";
    private const string uc_strLegendGreen = "Success";
    private const string uc_strLegendOrange = "Orange";
    private const string uc_strLegendPartRed = "Partial Success";
    private const string uc_strLegendGray = "No Backup Attempt";

    /// <summary>
    /// Margin added when a drill-down link is checked against the 2080-character limit in
    /// WriteSquare.
    /// </summary>
    private const int uc_nCommandFudge = 10;

    private const string uc_strGroupedBy = "Grouped by";

    /// <summary>
    /// Day-boundary notes chosen by StartSfHistoryGrid from the range's boundary hour. An hour
    /// below 12 reads as that hour AM, exactly 12 as noon, and an hour above 12 as (hour - 12) PM
    /// of the previous date.
    /// </summary>
    private const string uc_strBoundarySameDay = "(each day begins at {0}:00 AM)";
    private const string uc_strBoundarySameDayNoon = "(each day begins at 12:00 PM)";
    private const string uc_strBoundaryPrevDay = "(each day begins at {0}:00 PM of the previous date)";

    private const string uc_strPageCaption = "Report";

    private const string uc_strErrCreateDir =
      "Error creating directory {0}: {1}";

    /// <summary>
    /// Navigation labels, for example "Previous &lt;group-by name&gt; (&lt;item name&gt;)".
    /// </summary>
    private const string uc_strIndexLinkLabel = "Return to index";
    private const string uc_strPrevGroup = "Previous {0} ({1})";
    private const string uc_strNextGroup = "Next {0} ({1})";

    private const string uc_strUnavailable = "Unavailable";

    /// <summary>
    /// Notes written when only-errors mode leaves the grid with no rows. This pair covers plain
    /// only-errors; the sets below are used when mv_nFailuresOnlyDays is 1 or more.
    /// </summary>
    private const string uc_strAllSuccess1 =
      "The report results do not include any errors.";
    private const string uc_strAllSuccess2 =
      "Note: This report is configured to only show lines containing an error on any day.";

    private const string uc_strNoConsecutiveFailures1 =
      "The report results do not include errors on the most recent day.";
    private const string uc_strNoConsecutiveFailuresNote1 =
      "Note: This report is configured to only show lines when errors are found on the most recent day.";

    private const string uc_strNoConsecutiveFailures2 =
      "The report results do not include consecutive error days.";
    private const string uc_strNoConsecutiveFailuresNote2 =
      "Note: this report is configured to only show lines when errors are found on each of the most recent {0} days.";

    private const string uc_strNoConsecutiveFailures3 =
      "The report contains {0} days.";

    private const string uc_strServerUpdAgeHead =
      "Most Recent Successful Server Update";

    /// <summary>
    /// Flyover hint body. The leading quote opens a JavaScript string literal, which FormatHtmlHint
    /// closes by appending one of the endings below, or a bare quote for a success.
    /// </summary>
    private const string uc_strDayHintHtmlFmt =
      "'<b>{0}</b>\r\n" +
      "{1} job{2}\r\n" +
      "{3} file{4}\r\n" +
      "{5} bytes";
    private const string uc_strDayHintPlural = "s";
    private const string uc_strDayHintAddErrorsI =
      "\r\n" +
      "\r\n" +
      "<i>Errors:" +
      "\r\n{0}</i>'";
    private const string uc_strDayHintAddNoErrorsI =
      "\r\n" +
      "\r\n" +
      "<i>No unfiltered errors</i>'";

    /// <summary>
    /// Maps a status to its image base name. A status that is not in this map makes the lookup in
    /// WriteSquare throw, which ends in SetOutputError.
    /// </summary>
    private static readonly Dictionary<TBrBackupStatus, string> uc_astrSquares =
      new Dictionary<TBrBackupStatus, string>() {
        { TBrBackupStatus.BR_NO_BACKUP, "gray" },
        { TBrBackupStatus.BR_FAILED_BACKUP, "red" },
        { TBrBackupStatus.BR_PARTIAL_BACKUP, "partialred" },
        { TBrBackupStatus.BR_ORANGE_BACKUP, "partialgray" },
        { TBrBackupStatus.BR_SUCCESSFUL_BACKUP, "green" }
      };
    /// <summary>
    /// Maps a status to its alt text and label, used in hints and in unlinked squares.
    /// </summary>
    private static readonly Dictionary<TBrBackupStatus, string> uc_astrSquareAlts =
      new Dictionary<TBrBackupStatus, string>() {
        { TBrBackupStatus.BR_NO_BACKUP, uc_strLegendGray },
        { TBrBackupStatus.BR_FAILED_BACKUP, uc_strLegendRed },
        { TBrBackupStatus.BR_PARTIAL_BACKUP, uc_strLegendPartRed },
        { TBrBackupStatus.BR_ORANGE_BACKUP, uc_strLegendOrange },
        { TBrBackupStatus.BR_SUCCESSFUL_BACKUP, uc_strLegendGreen }
      };

    /// <summary>
    /// Data source taken from the writable data in WaitUpdate; the writers below all read it.
    /// </summary>
    private IBrSfHistoryData mv_theData;
    /// <summary>
    /// Base drill-down URL built in WaitUpdate. When it is blank, WriteSquare writes no links at
    /// all.
    /// </summary>
    private string mv_strCgiURL;
    /// <summary>
    /// Day-header row built once in FormatDayHeader, then written at every page start and at each
    /// repeat point.
    /// </summary>
    private string mv_strDayHeader;
    private string mv_strReportId;
    private string mv_strUseJobDate;

    /// <summary>
    /// Separators for hour hints, set in SetQueryCriteria and read by FormatDayHeader: ';' and ':'
    /// for shared reports, '&amp;' and '=' otherwise.
    /// </summary>
    private string mv_strCmdSeparator;
    private string mv_strValSeparator;
    /// <summary>
    /// Start and end hour hints, empty unless the range's hours differ from the boundary hour. They
    /// are attached to the first and last day squares.
    /// </summary>
    private string mv_strStartHourHint;
    private string mv_strEndHourHint;
    private string mv_strAdjustByteCountCmd;
    private bool mv_bIncludeUncertainBytes;
    private string mv_strOmitServerMsgsCmd;
    private string mv_strGroupBy1;
    private string mv_strGroupBy2;
    private string mv_strGroupBy3;
    private string mv_strGroupName;
    private string mv_strImagePath;
    private string mv_strServerLink;
    private string mv_strClientLink;
    private string mv_strTargetLink;

    /// <summary>
    /// Always-green mask from the data, sent as gmask in CGI links.
    /// </summary>
    private uint mv_nAlwaysGreenMask;
    private int mv_nDateBoundaryHour;
    private int mv_nFailuresOnlyDays;
    /// <summary>
    /// Count of grid rows started so far across all pages. StartGridRow takes it modulo
    /// mv_nLinesPerPage to find page breaks, and a value of zero after writing means no row was
    /// emitted.
    /// </summary>
    private int mv_nGridLineIndex;
    private int mv_nLinesPerPage;
    private IBrSfLevel1Item mv_ServerItem;
    /// <summary>
    /// Rows between repeated day headers, and the countdown to the next repeat. When repeating is
    /// off, the count exceeds a page, so the countdown never reaches zero inside one.
    /// </summary>
    private int mv_nRepeatDateLineCount;
    private int mv_nDateLineCountDown;

    private bool mv_bTreeOutput;
    private bool mv_bEmitDrillDown;
    private bool mv_bShowServerMsgs;
    private bool mv_bOnlyShowErrors;
    private bool mv_bCopyImages;
    private bool mv_bHighlightVisited;
    private bool mv_bShowFlyovers;
    private bool mv_bRepeatDateHeading;
    private bool mv_bDatesDescending;
    private bool mv_bShowServerUpdateAge;
    private TSfDetailLevel mv_nDetailLevel;
    private IBrQueryCriteriaSet mv_queryCriteria;
    /// <summary>
    /// Optional index writer. When it is null, the group title, index links, client-row writes and
    /// server-file updates are all skipped.
    /// </summary>
    private TBrSfHistIndexHtmlDbo mv_dboIndex;

    public TBrSfHistoryHtmlDbo() {
      mv_strGroupName = null;
      mv_dboIndex = null;
    }

    /// <summary>
    /// Builds the day-header row and the hour hints, and caches the group-by strings and the green
    /// mask for WriteSquare. It must run before any row is written.
    /// </summary>
    private void FormatDayHeader() {
      int nDayCount;
      int nDayIndex;
      string strTR, strDay, strPriorMo, strMo;

      // strPriorMo holds the last month shown, so a month label appears only on the first day of
      // that month in display order. A range running from the end of one month into the next reads
      // "Jan", "", "Feb".
      strPriorMo = strMo = String.Empty;

      mv_strGroupBy1 = mv_theData.GetGroupByString( 1 );
      mv_strGroupBy2 = mv_theData.GetGroupByString( 2 );
      mv_strGroupBy3 = mv_theData.GetGroupByString( 3 );

      mv_nAlwaysGreenMask = mv_theData.GetAlwaysGreenMask();

      nDayCount = mv_theData.CountDays();

      strTR = String.Format( uc_strCellBackedUp, uc_strGroupedBy, mv_theData.GetGroupByName( 0 ) );
      for ( nDayIndex = 0; nDayIndex < nDayCount; nDayIndex++ ) {
        DateTime theDate;

        // In descending order, display column i shows data day nDayCount - i - 1; with 7 days,
        // column 0 shows data index 6.
        if ( mv_bDatesDescending ) {
          theDate = (DateTime) mv_theData.GetDate( nDayCount - nDayIndex - 1 );
        } else {
          theDate = (DateTime) mv_theData.GetDate( nDayIndex );
        }

        strMo = theDate.ToString( "MMM" );
        if ( strMo == strPriorMo ) {
          strMo = String.Empty;
        } else {
          strPriorMo = strMo;
        }

        string weekend;
        if ( theDate.DayOfWeek.IsOneOf(DayOfWeek.Saturday, DayOfWeek.Sunday) ) {
          weekend = " class=\"weekendsquare\"";
        } else {
          weekend = " class=\"weekdaysquare\"";
        }

        strTR += String.Format(
          uc_strCellDayTop,
          weekend,
          strMo,
          theDate.ToString( "ddd" ),
          theDate.Day );
      }
      mv_strDayHeader = String.Format( uc_strTableRow, strTR );
      mv_strStartHourHint = String.Empty;
      mv_strEndHourHint = String.Empty;

      // An hour hint is added only when an end of the range differs from the configured boundary
      // hour. With boundary 0 and a range starting at 6:00, a CGI report gets "&sthr=6" and a
      // shared one ";sthr:6".
      IBcDateRange dateRange = mv_theData.GetDateRange();
      if ( dateRange != null ) {
        int nHour = dateRange.GetFromDateTime().Hour;

        if ( nHour != mv_nDateBoundaryHour ) {
          mv_strStartHourHint = String.Format( uc_strStartHourHint,
          mv_strCmdSeparator, mv_strValSeparator, nHour );
        }
        nHour = dateRange.GetToDateTime().Hour;
        if ( dateRange.GetToDateTime().Hour != mv_nDateBoundaryHour ) {
          mv_strEndHourHint = String.Format( uc_strToHourHint,
          mv_strCmdSeparator, mv_strValSeparator, nHour );
        }
      }
    }

    /// <summary>
    /// Builds the flyover text for one square as a JavaScript string literal. For BR_NO_BACKUP it
    /// returns an empty string. Otherwise it lists the status name and the job, file and byte
    /// counts, then an error list or a no-errors note for any status other than success.
    /// </summary>
    private string FormatHtmlHint( IBrSfTreeItem treeItem, int nDayIndex, TBrBackupStatus backupStatus, bool bUseUncertainValues ) {
      StringBuilder hint = new StringBuilder( string.Empty );

      // Renders a count. Non-negative values get thousands separators, so 1234567 becomes
      // 1,234,567. A negative value encodes an uncertain count as -(n+1): with uncertain values
      // allowed, -1235 shows as (1,234) and -1 as (0); otherwise it shows Unavailable. Job and
      // file counts always pass false.
      Func<double, bool, string> formatByteCount = (nAmount, bUseUncertainValuesFunc) => {
        string strJustAmount = string.Empty;

        if (nAmount >= 0) {
          strJustAmount = nAmount.ToString("#,##0");
        } else if (bUseUncertainValuesFunc) {
          strJustAmount = (-1 * (nAmount + 1)).ToString("(#,##0)");
        } else {
          strJustAmount = uc_strUnavailable;
        }

        return strJustAmount;
      };

      if ( backupStatus != TBrBackupStatus.BR_NO_BACKUP ) {
        string plural1;
        string plural2;
        string strStatusName;

        plural1 = plural2 = string.Empty;
        // The suffix is added whenever the count is not exactly 1, so both 0 jobs and 2 jobs read
        // plural.
        if ( treeItem.CountBackupJobs( nDayIndex ) != 1 ) plural1 = uc_strDayHintPlural;
        if ( treeItem.GetFileCount( nDayIndex ) != 1 ) plural2 = uc_strDayHintPlural;
        // The orange status label comes from the SfOrangeStatusName option, not from the fixed
        // map.
        if ( backupStatus != TBrBackupStatus.BR_ORANGE_BACKUP ) {
          strStatusName = uc_astrSquareAlts[backupStatus];
        } else {
          strStatusName = BrGlobalVariables.GetOptionValue<string>( TBrOptionCode.SfOrangeStatusName );
        }

        hint.Append(
          // format the day of the week, count of jobs, and bytes backed up for the day
          String.Format(
            uc_strDayHintHtmlFmt,
            strStatusName,
            formatByteCount(treeItem.CountBackupJobs( nDayIndex ), false),
            plural1,
            formatByteCount(treeItem.GetFileCount( nDayIndex ), false),
            plural2,
            formatByteCount(treeItem.GetByteCount( nDayIndex ), bUseUncertainValues)
          )
        );

        // Statuses other than success get an error section. When the day's error set compares
        // equal to zero, a no-errors note is used instead.
        if ( backupStatus != TBrBackupStatus.BR_SUCCESSFUL_BACKUP ) {
          if ( treeItem.GetErrorSet( nDayIndex ) == 0 ) {
            hint.Append( uc_strDayHintAddNoErrorsI );
            //look for zero bytes and set it to red if found
            if(hint.IndexOf("\r\n0 bytes") >= 0) {
              hint.Replace("0 bytes", "<font color=red><b>0</b></font> bytes");
            }
          } else {
            // The day's error set is turned into a mask, and TBrBackupErrors turns the mask into
            // readable text.
            string strErrorSet = TBrBackupErrors.GetListOfErrors(
              treeItem.GetErrorSet( nDayIndex ).ToMaskUInt()
            );
            hint.Append( String.Format( uc_strDayHintAddErrorsI, strErrorSet ) );
          }
        } else {
          // A success needs only the closing quote of the literal.
          hint.Append( "'" );
        }
        // Each line break becomes <br/> followed by quote, plus, newline, quote, which turns the
        // literal into concatenated JavaScript strings. For example, '<b>Success</b> then a break
        // then 3 jobs becomes '<b>Success</b><br/>'+ newline '3 jobs. This step runs last because
        // the appended endings contain breaks too.
        hint.Replace( "\r\n", "<br/>'+\r\n'" );
      }

      return hint.ToString();
    }

    /// <summary>
    /// Style sheet for the report. Its class names match those in the templates above: sfgrid,
    /// level1 to level3, weekendsquare, weekdaysquare and hintbox.
    /// </summary>
    protected override string GetCssHeader() {
      return @"
<style type=""text/css"">
  #exported p {
    font-size: 9pt;
    font-weight: normal;
    text-align: left;
  }
  body#exported {
    font-family: Arial, Helvetica, sans-serif;
    background-color: white;
  }
  div.generationtext {
    font-family: Arial, Helvetica, sans-serif;
    font-size: 9pt;
  }
  #exported h2.reporttitle {
    padding-left: 0;
    font-size: 14pt;
    font-weight: normal;
  }
  #exported h3 {
    font-size:10pt;
    font-weight: bold;
  }
  ul.legend {
    font-family: Arial, Helvetica, sans-serif;
    padding: 0em;
    margin: 0em;
  }
  ul.legend li {
    font-size: 9pt;
  }
  ul.legend li {
    display: block;
    float: left;
    list-style-type: none;
    margin-right: 1em;
    margin-bottom: 0em;
    padding: 0em;
  }
  span.level1, span.level2, span.level3 {
    display: block;
        white-space: nowrap;
  }
  span.level1 {
    margin-left: 1em;
  }
  span.level2 {
    margin-left: 2em;
  }
  span.level3 {
    margin-left: 3em;
  }
  span.gridheader {
    margin-left: 1em;
    white-space: nowrap;
  }
  table.sfgrid td.gridheader {
    color: #003366;
    font-size:10pt;
    font-weight: bold;
  }
  table.sfgrid tr.gridheaderrow {
    background-color: white;
    font-size:7pt;
    font-weight: normal;
  }
  table.sfgrid tr.level1 {
    background-color: white;
    font-size: 10pt;
  }
  table.sfgrid tr.level2 {
    background-color: white;
    font-size: 10pt;
  }
  table.sfgrid tr.level3 {
    background-color: white;
    font-size: 10pt;
  }
  #exported div.legend {
    font-family: arial;
    font-size: 8pt;
    font-weight: normal;
    text-align: left;
  }
  table.sfgrid {
    border: 1px solid grey;
    border-collapse: collapse;
    background-color: #C0C0C0;
    border-color: #DEDEDE;
    font-family: Arial, Helvetica, sans-serif;
  }
  table.sfgrid td {
    height: 18px;
  }
  table.sfgrid tr, table.sfgrid th, table.sfgrid td {
    border: 1px solid #DEDEDE;
    padding: 0em;
  }
  div.tdheader {
    width: 18px;
  }
  table.sfgrid td.weekendsquare {
    background-color: #DAEBFA;
    height: 22px;
    width: 22px;
    min-width: 22px;
    vertical-align:middle;
    text-align:center;
    margin-top:0px;
    margin-bottom:0px;
    padding-top: 3px;
  }
  table.sfgrid td.weekdaysquare {
    height: 22px;
    width: 22px;
    min-width: 22px;
    vertical-align:middle;
    text-align:center;
    margin-top:0px;
    margin-bottom:0px;
    padding-top: 3px;
  }
  table.sfgrid td.firstitem, td.seconditem, td.thirditem {
    padding-right:.5em;
  }
  table.sfgrid td.firstitem {
    background-color: #DAEBFA;
    color: #003366;
    font-size: 10pt;
    font-weight: bold;
  }
  table.sfgrid td.seconditem {
    font-weight: bold;
  }
  #mouseovers {
   clear: both;
  }
  div.hintbox {
    position:absolute;
    color:black;
    background-color:beige;
    white-space: nowrap;
    visibility:hidden;
    font-size:8pt;
    text-align:left;
    border:1px solid black;
    padding:2px;
    z-index:10;
  }
</style>
";
    }


    /// <summary>
    /// Reads the report options into fields. It needs to run before WaitUpdate, because
    /// FormatDayHeader and every writer use the separators, link formats and flags set here.
    /// </summary>
    public override void SetQueryCriteria( IBrQueryCriteriaSet brQueryCriteria ) {
      mv_queryCriteria = brQueryCriteria;

      base.SetQueryCriteria( brQueryCriteria );

      // A missing detail level means full three-level output, and tree output is possible only at
      // Level3.
      if ( brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfDetailLevel ) ) {
        mv_nDetailLevel = brQueryCriteria.GetValue( TBrQueryCriteriaCode.SfDetailLevel ).ToEnum(TSfDetailLevel.Level1);
      } else {
        mv_nDetailLevel = TSfDetailLevel.Level3;
      }
      if ( mv_nDetailLevel == TSfDetailLevel.Level3 ) {
        mv_bTreeOutput = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfHtmlTree );
      } else {
        mv_bTreeOutput = false;
      }

      mv_bEmitDrillDown = !brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfNoDrillDown );
      // Visited highlighting is only switched on when drill-down links are emitted.
      mv_bHighlightVisited = mv_bEmitDrillDown && brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfHighlightVisited );
      mv_bShowFlyovers = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfShowFlyovers );
      mv_bRepeatDateHeading = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfRepeatDateHeading );
      mv_nRepeatDateLineCount = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.SfRepeatDateLineCount );
      mv_bDatesDescending = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfDateOrderDesc );
      mv_bOnlyShowErrors = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfOnlyShowErrors );
      // The failures-only day count matters only in only-errors mode. Elsewhere it is 0, which
      // selects the first pair of no-error notes.
      if ( mv_bOnlyShowErrors && brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfFailuresOnlyDays ) ) {
        mv_nFailuresOnlyDays = brQueryCriteria.GetValue( TBrQueryCriteriaCode.SfFailuresOnlyDays ).ToInteger( 0 );
      } else {
        mv_nFailuresOnlyDays = 0;
      }
      mv_bCopyImages = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfCopyImages );
      mv_bShowServerUpdateAge = brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfShowServerUpdateAge );
      mv_bShowServerMsgs = !brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfDetailOmitServerMsgs );

      if ( brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfSelectByGroupDate ) ) {
        mv_strUseJobDate = uc_strJobDateGroup;
      } else {
        mv_strUseJobDate = uc_strJobDateJob;
      }
      // Lines per page come from the criteria when given, otherwise from the HtmlMaxLinesPerPage
      // option.
      if ( brQueryCriteria.HasValue( TBrQueryCriteriaCode.LinesPerPage ) ) {
        mv_nLinesPerPage = brQueryCriteria.GetValue( TBrQueryCriteriaCode.LinesPerPage ).ToInteger( 0 );
      } else {
        mv_nLinesPerPage = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.HtmlMaxLinesPerPage );
      }
      // With 50 lines per page and a repeat count of 20, the header repeats before rows 20 and 40.
      // With repeating off, or a count of 60, the count becomes 51, one more than any page holds.
      if ( !mv_bRepeatDateHeading || mv_nRepeatDateLineCount >= mv_nLinesPerPage ) {
        mv_nRepeatDateLineCount = mv_nLinesPerPage + 1;
      } //avoid a function call for every line if out of bounds
      mv_nDateBoundaryHour = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.DateBoundaryHour );

      if ( brQueryCriteria.HasValue( TBrQueryCriteriaCode.ReportId ) ) {
        mv_strReportId = brQueryCriteria.GetValue( TBrQueryCriteriaCode.ReportId );
      } else {
        mv_strReportId = string.Empty;
      }

      // Shared reports link to the PHP page with ';' and ':' separators; others link to the CGI
      // program with '&' and '='. The format and the separators have to match, because hour hints
      // are spliced into the format's column extra.
      if ( IsSharedReport() ) {
        mv_strServerLink = uc_strServerPhpLink;
        mv_strClientLink = uc_strClientPhpLink;
        mv_strTargetLink = uc_strTargetPhpLink;
        mv_strCmdSeparator = ";";
        mv_strValSeparator = ":";
      } else {
        mv_strServerLink = uc_strServerCgiLink;
        mv_strClientLink = uc_strClientCgiLink;
        mv_strTargetLink = uc_strTargetCgiLink;
        mv_strCmdSeparator = "&";
        mv_strValSeparator = "=";
      }

      /* the following additional command line options should NOT be allowed for shared reports */
      mv_bIncludeUncertainBytes = false;
      mv_strAdjustByteCountCmd = string.Empty;
      mv_strOmitServerMsgsCmd = string.Empty;
      if ( !IsSharedReport() ) {
        // The uncertain-bytes flag drives both the parenthesised byte counts in hints and the
        // &adjbytcnt=y switch on each link.
        mv_bIncludeUncertainBytes = brQueryCriteria.HasValue( TBrQueryCriteriaCode.IncludeUncertainBytes );
        if ( mv_bIncludeUncertainBytes ) {
          mv_strAdjustByteCountCmd = uc_strAdjByteCount;
        }

        // The server-message switch joins the column extra of every link in non-shared reports.
        if ( brQueryCriteria.HasValue( TBrQueryCriteriaCode.SfDetailOmitServerMsgs ) ) {
          mv_strOmitServerMsgsCmd = uc_strOmitServerMsgs;
        }
      }
    }


    public override void SetWritableData( IBrWritableData brWritableData ) {
      base.SetWritableData( brWritableData );
    }


    /// <summary>
    /// Writes one row opener and its name cell, and handles paging. When the row count reaches a
    /// multiple of mv_nLinesPerPage past the first row, it closes the table, writes navigation and
    /// the bottom legend, moves to the next page, reopens the grid and passes the new page URL to
    /// the index writer. Callers add the squares and the row end afterwards, so page breaks fall
    /// only between rows.
    /// </summary>
    private void StartGridRow( string strRow, string strTableRowBegin ) {
      try {
        if ( OpenOutput() ) {
          if ( mv_nGridLineIndex % mv_nLinesPerPage == 0 ) {
            if ( mv_nGridLineIndex != 0 ) {
              PutLine( gc_strEndTable );
              PutLine( "</div>" );
              WriteSfPageNavigation( mv_ServerItem );
              WriteSfHistoryLegendBottom();
              WriteNextPage();
              StartSfHistoryGrid();
              if ( mv_dboIndex != null ) {
                mv_dboIndex.UpdateServerFile( GetFileURL( mv_nPageIndex ) );
              }
            }
            // Every page start writes the day header and restarts the repeat countdown.
            PutLine( mv_strDayHeader );
            mv_nDateLineCountDown = mv_nRepeatDateLineCount;
          }

          // Repeats the day header mid-page when the countdown reaches zero. The modulo test stops
          // a second header right after the one written at a page start.
          if ( mv_nDateLineCountDown == 0 && mv_nGridLineIndex % mv_nLinesPerPage != 0 ) {
            PutLine( mv_strDayHeader );
            mv_nDateLineCountDown = mv_nRepeatDateLineCount;
          }

          PutLine( strTableRowBegin + strRow );
          // Both counters change only after the row is written, so the row index counts rows
          // actually emitted.
          mv_nGridLineIndex += 1;
          mv_nDateLineCountDown -= 1;
        } // end if OpenOutput()
      } catch ( Exception e ) {
        // Errors are recorded through SetOutputError rather than thrown, so the calling loop
        // continues with the next row.
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes the top of a page: the optional scripts, the title (non-shared only), the group title
    /// when indexing, the date range with its day count, the boundary note, the top legend, and the
    /// opening div and table. The day-header row comes later, from StartGridRow.
    /// </summary>
    private void StartSfHistoryGrid() {
      try {
        if ( OpenOutput() ) {
          if ( mv_bHighlightVisited ) {
            PutLine( uc_strHighlightVisitedCode.Replace( "{0}", uc_strRedSquare ).Replace( "{1}", "yellow" ).Replace( "{2}", "silver" ) );
          }
          if ( mv_bShowFlyovers ) {
            PutLine( uc_strShowHintsCode );
          }
          if ( !IsSharedReport() ) {
            PutLine( String.Format( uc_strReportTitle, mv_strTitle.Replace( "&", "&amp;" ) ) );
          }
          if ( mv_dboIndex != null ) {
            PutLine( String.Format(
              uc_strTitleGroup,
              mv_theData.GetGroupByName( 1 ),
              TBrFileUtils.FilterTags( mv_strGroupName ) ) );
          }

          // Date line example: a 7-day range reads "<from> - <to> (7 days)", and a 1-day range
          // ends in "(1 day)".
          IBcDateRange dateRange = mv_theData.GetDateRange();
          int nDayCount = mv_theData.CountDays();
          PutLine( String.Format( uc_strTitleDay,
            string.Format( "{0} - {1}", dateRange.GetFromDateTime().ToSelrifenString(), dateRange.GetToDateTime().ToSelrifenString() )
            + string.Format( " ({0} day{1})", nDayCount, nDayCount != 1 ? "s" : String.Empty )
            )
          );

          // Hour 0 writes no note. Hour 6 gives 6:00 AM, hour 12 gives the noon text, and hour 20
          // gives 8:00 PM of the previous date.
          int nHour = dateRange.GetBoundaryHour();
          if ( nHour != 0 ) {
            String strDateBoundaryText = String.Empty;
            if ( nHour < 12 ) {
              strDateBoundaryText = String.Format( uc_strBoundarySameDay, nHour );
            } else if ( nHour == 12 ) {
              strDateBoundaryText = uc_strBoundarySameDayNoon;
            } else if ( nHour > 12 ) {
              strDateBoundaryText = String.Format( uc_strBoundaryPrevDay, nHour - 12 );
            }
            PutLine( gc_strLineBreak );
            PutLine( String.Format( uc_strTitleDay, strDateBoundaryText ) );
          }
  
          WriteSfHistoryLegendTop();
          PutLine( uc_strTableDiv );
          PutLine( uc_strTableInner );
        } // OpenOutput()
      } catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes the whole report and returns true when no exception escapes. It fetches the data,
    /// prepares the folder and images, settles the drill-down URL, builds the header and chooses
    /// tree or grid output. The output is closed on every path.
    /// </summary>
    public override bool WaitUpdate() {
      bool bResult = false;

      // The as-cast leaves mv_theData null when the data is of another type. FormatDayHeader then
      // throws on first use, after CloseOutput has run.
      mv_theData = GetWritableData() as IBrSfHistoryData;

      mv_strImagePath = GetImagePath();
      // Only non-shared reports get a local folder. A failure to create it is only logged, and
      // writing goes on.
      if ( !IsSharedReport() ) {
        try {
          Directory.CreateDirectory( mv_strFilePath );
        } catch ( Exception e ) {
          Logger.LogError(
            String.Format( uc_strErrCreateDir, mv_strFilePath, e.Message )
          );
        }
        // After copying the images, the image path is emptied so that image sources become bare
        // file names relative to the page.
        if ( mv_bCopyImages ) {
          CopyImageFile( uc_strImgGreen, uc_strImgGreenSrc );
          CopyImageFile( uc_strImgRed, uc_strImgRedSrc );
          CopyImageFile( uc_strImgGray, uc_strImgGraySrc );
          CopyImageFile( uc_strImgPartRed, uc_strImgPartRedSrc );
          CopyImageFile( uc_strImgOrange, uc_strImgOrangeSrc );
          CopyImageFile( uc_strImgMinus, uc_strImgMinusSrc );
          CopyImageFile( uc_strImgLogo, uc_strImgLogoSrc );
          mv_strImagePath = String.Empty;
        }
      }
      if ( IsSharedReport() ) {
        mv_strCgiURL = uc_strPhpExe;
      } else {
        // The hostname placeholder URL counts as unset. An empty URL leaves every square without a
        // link, since WriteSquare checks for a blank URL. Otherwise the URL is path-encoded and
        // /brcgis.exe is appended.
        mv_strCgiURL = BrGlobalVariables.GetOptionValue<string>( TBrOptionCode.CgiUrl );
        if ( mv_strCgiURL == "http://www.hostname.com/cgi-bin" ) {
          mv_strCgiURL = String.Empty;
        }
        if ( !String.IsNullOrEmpty( mv_strCgiURL ) ) {
          mv_strCgiURL = TBrFileUtils.PathCombine( TBrFileUtils.UrlEncodePath( mv_strCgiURL ), uc_strCgiExe );
        }
      }

      try {
        FormatDayHeader();
        mv_ServerItem = null;
        // Tree output falls back to the grid when there are fewer than two level-1 items.
        if ( mv_bTreeOutput && mv_theData.CountLevel1() < 2 ) {
          mv_bTreeOutput = false;
        }
        if ( mv_bTreeOutput ) {
          WriteSfHistoryTree();
        } else {
          WriteSfHistoryGrid();
        }
        bResult = true;
      } finally {
        CloseOutput();
      }

      return bResult;
    }


    /// <summary>
    /// Writes every row for one level-1 item: its own row, then one row per level-2 child at Level2
    /// and above. At Level3 each level-2 row is followed directly by its level-3 rows. Each row has
    /// one square per day, in display order.
    /// </summary>
    private void WriteRowsOfSquares( IBrSfLevel1Item level1Item ) {
      try {
        if ( OpenOutput() ) {
          // One configured name width is used for all three levels.
          int nServerNameColumnWidth = BrGlobalVariables.GetOptionValue<int>( TBrOptionCode.SfNameColumnWidth );
          int nClientNameColumnWidth = nServerNameColumnWidth;
          int nTargetNameColumnWidth = nServerNameColumnWidth;
          int nDayCount = mv_theData.CountDays();
          // Hour hints go only on the first and last data days; the other slots stay null, which
          // concatenates as empty. With 7 days, index 0 gets the start hint and index 6 the end
          // hint, and with 1 day index 0 gets both. The index is the data day, so in descending
          // order the start hint lands in the last column.
          String[] astrHourHints = new String[nDayCount];
          
          if ( nDayCount == 1 ) {
            astrHourHints[0] = mv_strStartHourHint + mv_strEndHourHint;
          } else {
            astrHourHints[0] = mv_strStartHourHint;
            astrHourHints[nDayCount - 1] = mv_strEndHourHint;
          }

          // The level-1 name is trimmed before FilterAndSplit, while level-2 and level-3 names are
          // trimmed after it.
          StartGridRow(
            String.Format( uc_strServerFmt, TBrFileUtils.FilterAndSplit( level1Item.GetName().Trim(), nServerNameColumnWidth ) ),
            uc_strServerRowFmt
          );
          for ( int i = 0; i < nDayCount; i++ ) {
            int nDayIndex;

            if ( mv_bDatesDescending ) {
              nDayIndex = nDayCount - i - 1;
            } else {
              nDayIndex = i;
            }

            // Level 1 row content
            TBrBackupStatus backupStatus = mv_theData.GetBackupStatus( level1Item, nDayIndex );
            // Server squares link only when server messages are shown and the first grouping is by
            // backup server. Otherwise the empty link data makes WriteSquare write an image with no
            // link.
            if ( mv_bShowServerMsgs && mv_theData.GetGroupBy( 1 ).Grouping == TBrSfHistoryGrouping.ByServer ) {
              // Server-link arguments: page count 2, group-by string 1, the hour hint plus
              // switches, the level-1 job count from the data source, a single backup id, and the
              // item's id as serverid.
              WriteSquare(
                backupStatus,
                FormatHtmlHint( level1Item, nDayIndex, backupStatus, mv_bIncludeUncertainBytes ),
                (DateTime) mv_theData.GetDate( nDayIndex ),
                uc_nServerPageCount,
                mv_strServerLink,
                mv_strGroupBy1,
                astrHourHints[nDayIndex] + mv_strAdjustByteCountCmd + mv_strOmitServerMsgsCmd,
                mv_theData.CountJobsForLevel1Day( level1Item, nDayIndex ),
                level1Item.GetSingleBackupId( nDayIndex ),
                level1Item.GetId().ToString()
              );
            } else {
              WriteSquare(
                backupStatus,
                FormatHtmlHint( level1Item, nDayIndex, backupStatus, mv_bIncludeUncertainBytes ),
                (DateTime) mv_theData.GetDate( nDayIndex ),
                uc_nServerPageCount,
                String.Empty,
                String.Empty,
                String.Empty,
                0,
                String.Empty,
                String.Empty
              );
            }
          }
          PutLine( gc_strEndTableRow );

          // Level-2 rows are written only at detail Level2 or Level3.
          if ( mv_nDetailLevel >= TSfDetailLevel.Level2 ) {
            foreach ( IBrSfLevel2Item level2Item in level1Item.GetItems() ) {
              // Tags are filtered from the client name once, and the result feeds both the grid
              // row and the index writer.
              String strClientName = TBrFileUtils.FilterTags( level2Item.GetName() );

              StartGridRow(
                String.Format( uc_strClientFmt, TBrFileUtils.FilterAndSplit( strClientName, nClientNameColumnWidth ).Trim() ),
                uc_strClientRowFmt
              );
              // The index writer gets the same client name so its listing follows the grid.
              if ( mv_dboIndex != null ) {
                mv_dboIndex.WriteClientRow( strClientName );
              }
              for ( int i = 0; i < nDayCount; i++ ) {
                int nDayIndex;

                if ( mv_bDatesDescending ) {
                  nDayIndex = nDayCount - i - 1;
                } else {
                  nDayIndex = i;
                }

                // Level 2 row content
                TBrBackupStatus backupStatus = mv_theData.GetBackupStatus( level1Item, level2Item, nDayIndex );
                // When grouped by backup server, a client square uses the server-style link with a
                // single backup id and its own id. Otherwise it uses the client link with a full
                // backup id list.
                if ( mv_theData.GetGroupBy( 2 ).Grouping == TBrSfHistoryGrouping.ByServer ) {
                  WriteSquare(
                    backupStatus,
                    FormatHtmlHint( level2Item, nDayIndex, backupStatus, mv_bIncludeUncertainBytes ),
                    (DateTime) mv_theData.GetDate( nDayIndex ),
                    uc_nClientPageCount,
                    mv_strServerLink,
                    mv_strGroupBy2,
                    astrHourHints[nDayIndex] + mv_strAdjustByteCountCmd + mv_strOmitServerMsgsCmd,
                    level2Item.CountBackupJobs( nDayIndex ),
                    level2Item.GetSingleBackupId( nDayIndex ),
                    level2Item.GetId().ToString()
                  );
                } else {
                  // GetBackupIdList is told whether the report is shared. WriteSquare then
                  // compresses the list and may switch the parameter to backupidx.
                  WriteSquare(
                    backupStatus,
                    FormatHtmlHint( level2Item, nDayIndex, backupStatus, mv_bIncludeUncertainBytes ),
                    (DateTime) mv_theData.GetDate( nDayIndex ),
                    uc_nClientPageCount,
                    mv_strClientLink,
                    mv_strGroupBy2,
                    astrHourHints[nDayIndex] + mv_strAdjustByteCountCmd + mv_strOmitServerMsgsCmd,
                    level2Item.CountBackupJobs( nDayIndex ),
                    level2Item.GetBackupIdList( nDayIndex, IsSharedReport() ),
                    String.Empty
                  );
                }
              }
              PutLine( gc_strEndTableRow );

              // Level-3 rows come only at Level3, right under their level-2 row.
              if ( mv_nDetailLevel == TSfDetailLevel.Level3 ) {
                foreach ( IBrSfLevel3Item level3Item in level2Item.GetItems() ) {

                  /*
                   * draw Level 3 row heading: Storage Target Name
                   */
                  StartGridRow(
                    String.Format( uc_strTargetFmt, TBrFileUtils.FilterAndSplit( level3Item.GetName(), nTargetNameColumnWidth ).Trim() ),
                    uc_strTargetRowFmt
                  );
                  for ( int i = 0; i < nDayCount; i++ ) {
                    int nDayIndex;

                    if ( mv_bDatesDescending ) {
                      nDayIndex = nDayCount - i - 1;
                    } else {
                      nDayIndex = i;
                    }

                    // Level 3 row content
                    TBrBackupStatus backupStatus = mv_theData.GetBackupStatus( level1Item, level2Item, level3Item, nDayIndex );
                    // The same server-or-target choice as level 2, here driven by group-by level 3
                    // and using the target link format.
                    if ( mv_theData.GetGroupBy( 3 ).Grouping == TBrSfHistoryGrouping.ByServer ) {
                      WriteSquare(
                        backupStatus,
                        FormatHtmlHint( level3Item, nDayIndex, backupStatus, mv_bIncludeUncertainBytes ),
                        (DateTime) mv_theData.GetDate( nDayIndex ),
                        uc_nTargetPageCount,
                        mv_strServerLink,
                        mv_strGroupBy3,
                        astrHourHints[nDayIndex] + mv_strAdjustByteCountCmd + mv_strOmitServerMsgsCmd,
                        level3Item.CountBackupJobs( nDayIndex ),
                        level3Item.GetSingleBackupId( nDayIndex ),
                        level3Item.GetId().ToString()
                      );
                    } else {
                      WriteSquare(
                        backupStatus,
                        FormatHtmlHint( level3Item, nDayIndex, backupStatus, mv_bIncludeUncertainBytes ),
                        (DateTime) mv_theData.GetDate( nDayIndex ),
                        uc_nTargetPageCount,
                        mv_strTargetLink,
                        mv_strGroupBy3,
                        astrHourHints[nDayIndex] + mv_strAdjustByteCountCmd + mv_strOmitServerMsgsCmd,
                        level3Item.CountBackupJobs( nDayIndex ),
                        level3Item.GetBackupIdList( nDayIndex, IsSharedReport() ),
                        String.Empty
                      );
                    }
                  }
                  PutLine( gc_strEndTableRow );

                  // Level 3 row end
                } // foreach level3Item
              } // level3Item code
              // Level 2 row end
            }  // foreach Client
          }  // level2Item code
        }
      }
      catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Lists the most recent successful update per server as "name: date" lines, sorted without
    /// regard to case, under a heading below a horizontal rule. Nothing is written when there are
    /// no entries.
    /// </summary>
    private void WriteServerUpdateAges() {
      try {
        if ( OpenOutput() ) {
          int nChildCount = mv_theData.CountServerUpdateEntries();
          if ( nChildCount > 0 ) {
            List<string> theNames = new List<string>();
            for ( int i = 0; i < nChildCount; i++ ) {
              String strChild = String.Format( uc_strServerUpdAge,
                mv_theData.GetServerUpdateName( i ),
                mv_theData.GetServerUpdateSuccessDate( i ).ToSelrifenString()
              );
              theNames.Add( strChild );
            }
            // Compares the whole formatted strings without regard to case, so the name orders the
            // list.
            theNames.Sort( ( s1, s2 ) => {
              return String.Compare( s1, s2, true );
            } );

            PutLine( gc_strHorizRule );
            //Note: an h3 header is used to offset the reporttitle
            PutLine( "<h3 class=\"lastupdatesheader\">" );
            PutLine( uc_strServerUpdAgeHead );
            PutLine( "</h3>" );
            //paragraph with all the lines below
            PutLine( "<p class=\"lastupdates\">" );
            foreach ( string strChild in theNames) {
              PutLine( "- " + strChild + gc_strLineBreak );
            }
            PutLine( "</p>" );
          } // fi nChildCount
        } // fi OpenOutput
      }
      catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes the top legend with the success, partial success and failure squares. The orange
    /// square is added only when the data asks for it, using the configured label. No-backup cells
    /// are empty, so they have no legend entry.
    /// </summary>
    private void WriteSfHistoryLegendTop() {
      try {
        if ( OpenOutput() ) {
          PutLine( gc_strLineBreak );
          PutLine( "<div class=\"legend\">" );
          PutLine( String.Format( uc_strLegendSquare, mv_strImagePath, uc_strGreenSquare, uc_strLegendGreen ) ); 
          PutLine( "&nbsp;&nbsp;" );
          PutLine( String.Format( uc_strLegendSquare, mv_strImagePath, uc_strPartRedSquare, uc_strLegendPartRed ) ); 
          PutLine( "&nbsp;&nbsp;" );
          PutLine( String.Format( uc_strLegendSquare, mv_strImagePath, uc_strRedSquare, uc_strLegendRed ) ); 
          PutLine( "&nbsp;&nbsp;" );
          if ( mv_theData.GetIndicateOrangeStatus() ) {
            PutLine( String.Format( uc_strLegendSquare, mv_strImagePath, uc_strOrangeSquare,BrGlobalVariables.GetOptionValue<string>( TBrOptionCode.SfOrangeStatusName ) ) ); 
            PutLine( "&nbsp;&nbsp;" );
          }
          PutLine( "</div>" );
        } // fi OpenOutput()
      } catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes the page bottom: the criteria description, the update list when SfShowServerUpdateAge
    /// is set, and the logo.
    /// </summary>
    private void WriteSfHistoryLegendBottom() {
      try {
        if ( OpenOutput() ) {
          WriteCriteriaDescription();
          if ( mv_bShowServerUpdateAge ) {
            WriteServerUpdateAges();
          }
          PutLine( GetLogoBlock( mv_strImagePath ) );
        } // fi OpenOutput()
      }
      catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes the grid report: the header block, the page count, the first page start, the rows for
    /// each level-1 item, the table close, the no-rows notes, then navigation, the bottom legend
    /// and the footer.
    /// </summary>
    private void WriteSfHistoryGrid() {
      try {
        if ( OpenOutput() ) {
          PutLine( GetHeaderBlock() );

          // Row counting and text indices restart here, because StartGridRow and WriteSquare
          // depend on them.
          mv_nGridLineIndex = 0;
          mv_nNextReportTextIndex = 1;
          // Rows are counted at the chosen detail level to size the page count. An unknown level
          // throws, and the catch below records it.
          switch ( mv_nDetailLevel ) {
          case TSfDetailLevel.Level1:
            ComputePageCount( mv_theData.CountLevel1Rows(), mv_nLinesPerPage );
            break;
          case TSfDetailLevel.Level2:
            ComputePageCount( mv_theData.CountLevel2RowsByLevel1(), mv_nLinesPerPage );
            break;
          case TSfDetailLevel.Level3:
            ComputePageCount( mv_theData.CountLevel2and3RowsByLevel1(), mv_nLinesPerPage );
            break;
          default:
            throw mv_nDetailLevel.UnknownException( nameof( mv_nDetailLevel ) );
          }
          // In shared reports, drill-down text indices start after the page indices. With 3 pages,
          // the first linked square gets textid 4, and a server square reserving 2 moves the next
          // one to 6.
          mv_nNextReportTextIndex += mv_nPageCount;

          StartSfHistoryGrid();
  
          int nLevel1ItemCount = mv_theData.CountLevel1();
          foreach ( IBrSfLevel1Item level1Item in mv_theData.GetItems() ) {
            WriteRowsOfSquares( level1Item );
          }

          PutLine( gc_strEndTable );
          PutLine( "</div>" );
          // Notes are written only when no row was emitted even though level-1 items exist, in
          // only-errors mode. For example, a failures-only count of 3 reads "each of the most
          // recent 3 days" and then states how many days the report contains.
          if ( mv_nGridLineIndex == 0 && mv_theData.CountLevel1() != 0 && mv_bOnlyShowErrors ) {
            if ( mv_nFailuresOnlyDays == 0 ) {
              PutLine( String.Format( uc_strTitleDay, uc_strAllSuccess1 ) );
              PutLine( String.Format( uc_strTitleDay, uc_strAllSuccess2 ) );
            } else if ( mv_nFailuresOnlyDays == 1 ) {
              PutLine( String.Format( uc_strTitleDay, uc_strNoConsecutiveFailures1 ) );
              PutLine( String.Format( uc_strTitleDay, uc_strNoConsecutiveFailuresNote1 ) );
              PutLine( String.Format( uc_strTitleDay, String.Format( uc_strNoConsecutiveFailures3, mv_theData.CountDays() ) ) );
            } else {
              PutLine( String.Format( uc_strTitleDay, uc_strNoConsecutiveFailures2 ) );
              PutLine( String.Format( uc_strTitleDay,
              String.Format( uc_strNoConsecutiveFailuresNote2, mv_nFailuresOnlyDays ) ) );
              PutLine( String.Format( uc_strTitleDay, String.Format( uc_strNoConsecutiveFailures3, mv_theData.CountDays() ) ) );
            }
          }

          // The last page gets the same navigation and bottom legend that StartGridRow writes at
          // each break.
          WriteSfPageNavigation( mv_ServerItem );
          WriteSfHistoryLegendBottom();
        } // fi OpenOutput()
  
        PutLine( GetFooterBlock() );
        CloseOutput();
      }
      catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes the page navigation block. When an index writer is attached, it also writes a
    /// return-to-index link, flanked by group links built from level1Item when one is given.
    /// </summary>
    private void WriteSfPageNavigation( IBrSfLevel1Item level1Item ) {
      try {
        if ( OpenOutput() ) {
          WriteNavigationBlock( uc_strPageCaption, false );

          if ( mv_dboIndex != null ) {
            PutLine( gc_strLineBreak );
            if ( level1Item != null ) {
              PutLine(
                String.Format( uc_strIndexLink, GetSubFileUrl( uc_strGroupPrefixCode, level1Item.GetId() ),
                  String.Format( uc_strPrevGroup, mv_theData.GetGroupByName( 1 ), TBrFileUtils.FilterTags( level1Item.GetName() ) )
                )
              );
            }
            PutLine(
              String.Format( uc_strIndexLink, mv_dboIndex.GetIndexFileURL(), uc_strIndexLinkLabel )
            );
            if ( level1Item != null ) {
              PutLine(
                String.Format( uc_strIndexLink, GetSubFileUrl( uc_strGroupPrefixCode, level1Item.GetId() ),
                String.Format( uc_strNextGroup, mv_theData.GetGroupByName( 1 ), TBrFileUtils.FilterTags( level1Item.GetName() ) )
                )
              );
            }
            PutLine( gc_strLineBreak );
          }
  
        } // fi OpenOutput()
      }
      catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


    /// <summary>
    /// Writes one day cell. A no-backup status gives an empty cell. Otherwise it writes the status
    /// image, linked to a detail page when drill-down is on, the URL is set, and backup ids or a
    /// server id are given, with an optional flyover hint.
    /// </summary>
    private void WriteSquare(
      TBrBackupStatus nSquareStatus, string strSquareHint, DateTime dtTheDate, int nPageCount, 
      string strLinkFmt, string strGroupBy,
      string strColumnExtra, int nJobCount, string strBackupIds, string strServerId
    ) {
      int nBorderSize = 0;
      string strBorder = string.Empty;
      // The border is needed only for the visited-highlight CSS, which colours image borders.
      if ( mv_bHighlightVisited ) {
        nBorderSize = 1;
        strBorder = "border=\"1\" ";
      }

      try {
        if ( OpenOutput() ) {
          string strWeekend;
          if (dtTheDate.DayOfWeek.IsOneOf(DayOfWeek.Sunday, DayOfWeek.Saturday)) {
            strWeekend = " class=\"weekendsquare\"";
          } else {
            strWeekend = " class=\"weekdaysquare\"";
          }

          // The alt text follows the same orange rule as the hint: the configured name for orange,
          // and the fixed map for the rest.
          string alt;
          if (nSquareStatus != TBrBackupStatus.BR_ORANGE_BACKUP) {
            alt = uc_astrSquareAlts[nSquareStatus];
          } else {
            alt = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.SfOrangeStatusName);
          }


          if (nSquareStatus == TBrBackupStatus.BR_NO_BACKUP) {
            PutLine($"<td{strWeekend}></td>");
          } else {
            // A link needs drill-down enabled, a non-blank base URL, and either backup ids or a
            // server id; otherwise the image is written unlinked.
            if (mv_bEmitDrillDown && !string.IsNullOrWhiteSpace(mv_strCgiURL)) {
              if (!string.IsNullOrWhiteSpace(strBackupIds)
                  || !string.IsNullOrWhiteSpace(strServerId)
              ) {
                string strTargetLink = string.Empty;

                // Shared links take the shared report id and the next text index; CGI links take
                // the group-by, date, jobdate, mask, boundary hour and report id instead.
                if ( IsSharedReport() ) {
                  if (string.IsNullOrWhiteSpace(strServerId)) {
                    // Without a server id the link is built with an empty backupid, and the
                    // compressed id list is appended afterwards.
                    string strCompressedList = strBackupIds.ToIntegerList().ToCompressedString(2080);
                    strTargetLink = string.Format(strLinkFmt,
                      mv_strCgiURL,
                      mv_nSharedReportId,
                      mv_nNextReportTextIndex,
                      nPageCount,
                      dtTheDate.ToString("yyyyMMdd"),
                      strColumnExtra,
                      strGroupBy,
                      nJobCount,
                      string.Empty
                    );
                    // Example: a 1900-character link with a 300-character list gives 1900 + 10 +
                    // 300 = 2210, which is over 2080. The parameter becomes backupidx (1901
                    // characters), and the list is compressed again into 2080 - (1901 + 10) = 169
                    // characters.
                    if (strTargetLink.Length + uc_nCommandFudge + strCompressedList.Length > 2080) {
                      strTargetLink = strTargetLink.Replace("backupid", "backupidx");
                      strTargetLink += strBackupIds.ToIntegerList()
                        .ToCompressedString(2080 - (strTargetLink.Length + uc_nCommandFudge));
                    } else {
                      strTargetLink += strCompressedList;
                    }
                  } else {
                    // With a server id, the ids and server id fill the format directly, with no
                    // length check.
                    strTargetLink = string.Format(strLinkFmt,
                      mv_strCgiURL,
                      mv_nSharedReportId,
                      mv_nNextReportTextIndex,
                      nPageCount,
                      dtTheDate.ToString("yyyyMMdd"),
                      strColumnExtra,
                      strGroupBy,
                      nJobCount,
                      strBackupIds,
                      strServerId
                    );
                  }
                  // Reserves this square's page count of text indices, so the next shared link
                  // gets a fresh textid.
                  mv_nNextReportTextIndex += nPageCount;
                } else {
                  // The CGI branch follows the same length rule as the shared one, with the
                  // argument order of the CGI formats.
                  if (string.IsNullOrWhiteSpace(strServerId)) {
                    string strCompressedList = strBackupIds.ToIntegerList().ToCompressedString(2080);
                    strTargetLink = string.Format(strLinkFmt,
                      mv_strCgiURL,
                      strGroupBy,
                      dtTheDate.ToString("yyyyMMdd"),
                      mv_strUseJobDate,
                      mv_nAlwaysGreenMask,
                      mv_nDateBoundaryHour,
                      strColumnExtra,
                      mv_strReportId,
                      nJobCount,
                      string.Empty
                    );
                    if (strTargetLink.Length + uc_nCommandFudge + strCompressedList.Length > 2080) {
                      strTargetLink = strTargetLink.Replace("backupid", "backupidx");
                      strTargetLink += strBackupIds.ToIntegerList()
                        .ToCompressedString(2080 - (strTargetLink.Length + uc_nCommandFudge));
                    } else {
                      strTargetLink += strCompressedList;
                    }
                  } else {
                    strTargetLink = string.Format(strLinkFmt,
                      mv_strCgiURL,
                      strGroupBy,
                      dtTheDate.ToString("yyyyMMdd"),
                      mv_strUseJobDate,
                      mv_nAlwaysGreenMask,
                      mv_nDateBoundaryHour,
                      strColumnExtra,
                      mv_strReportId,
                      nJobCount,
                      strBackupIds,
                      strServerId
                    );
                  }
                }
                // Linked cell: the weekend class, the link, the border size, the image path plus
                // base name, the alt text and the optional showHint handler.
                PutLine(
                  String.Format(
                    "<td{0}><a href=\"{1}\"><img border=\"{2}\" src=\"{3}{4}.gif\" title=\"\" alt=\"{5}\" {6} /></a></td>",
                    strWeekend,
                    strTargetLink,
                    nBorderSize,
                    mv_strImagePath,
                    uc_astrSquares[nSquareStatus],
                    alt,
                    mv_bShowFlyovers ? "onMouseOver=\"showHint(this," + strSquareHint + ")\"" : string.Empty
                  )
                );
              } else {
                // Unlinked cell when there are no ids or server id; the alt text comes straight
                // from the fixed status map.
                PutLine(
                  String.Format(
                    "<td{0}><img {1} src=\"{2}{3}.gif\" title=\"\" alt=\"{4}\" {5} /></td>",
                    strWeekend,
                    strBorder,
                    mv_strImagePath,
                    uc_astrSquares[nSquareStatus],
                    uc_astrSquareAlts[nSquareStatus],
                    mv_bShowFlyovers ? "onMouseOver=\"showHint(this," + strSquareHint + ")\"" : String.Empty
                  )
                );
              }
            } else {
              // Unlinked cell when drill-down is off or no base URL is set.
              PutLine(
                String.Format(
                  "<td{0}><img {1} src=\"{2}{3}.gif\" title=\"\" alt=\"{4}\" {5} /></td>",
                  strWeekend,
                  strBorder,
                  mv_strImagePath,
                  uc_astrSquares[nSquareStatus],
                  uc_astrSquareAlts[nSquareStatus],
                  mv_bShowFlyovers ? "onMouseOver=\"showHint(this," + strSquareHint + ")\"" : string.Empty
                )
              );
            }
          }
        } // fi OpenOutput
      } catch ( Exception e ) {
        SetOutputError( e.Message );
      }
    }


  } // class TBrSfHistoryHtmlDbo
} // namespace AlvaNix.BrDbo
