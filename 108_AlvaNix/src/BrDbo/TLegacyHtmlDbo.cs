/*
 * Base class for writing reports as HTML pages, either to files or as text pages of a shared
 * report. SetQueryCriteria reads the title, paths and shared report id and resets paging to one
 * page. OpenOutput starts a page buffer, PutString and PutLine fill it, WriteNextPage ends one
 * page and starts the next, and CloseOutput saves the finished page. A page is saved as shared
 * report text, added to captured output, or written to a file. The page index, the page count and
 * the sub file id together decide every file name, URL and navigation link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.Imports;
using System.IO;

namespace AlvaNix.BrDbo
{
    public abstract class TLegacyHtmlDbo : TBrDbo
    {
        #region Constants

        protected const string gc_strHtmlTraceEntry = "{0}.{1}()";
        protected const string gc_strTitleFormat = "<title>{0}</title>";
        protected const string gc_strHorizRule = "<hr/>";
        protected const string gc_strBeginTableRow = "<tr>";
        protected const string gc_strEndTableRow = "</tr>";
        protected const string gc_strEndTableCell = "</td>";
        protected const string gc_strOpenTable = "<table>";
        protected const string gc_strEndTable = "</table>";
        protected const string gc_strNonBreakSpace = "&nbsp;";
        protected const string gc_strLineBreak = "<br/>";
        protected const string gc_strUListStart = "<ul>";
        protected const string gc_strUListEnd = "</ul>";

        /// <summary>
        /// Name used for pages after the first: base name, sub file name, then the index with three
        /// decimals, e.g. sales with an empty sub file name and page 2 gives sales_2.000.html.
        /// </summary>
        protected const string uc_strFileNameFmt = "{0}{1}_{2:0.000}.html";
        protected const string uc_strFileNameExt = ".html";
        /// <summary>
        /// Tag built by FormatSubFileTag: an underscore, the sub file code, then the id as eight
        /// hex digits.
        /// </summary>
        protected const string uc_strSubFileNameFmt = "_{0}{1}";
        /// <summary>
        /// Page address used in shared mode, built from the shared report id and a sub page index
        /// instead of a file name.
        /// </summary>
        protected const string uc_strTextUrlFmt = "report.php?reportid={0}&textid={1}";

        protected const string uc_strNavLinkFmt = "<a href=\"{0}\">{1}</a>&nbsp;&nbsp;";
        protected const string uc_strNavLinkNumFmt = "<a href=\"{0}\">{1}</a>&nbsp;&nbsp;";
        protected const string uc_strNoLinkFmt = "{0}&nbsp;&nbsp;";
        protected const string uc_strNoLinkNumFmt = "{0}&nbsp;&nbsp;";
        protected const string uc_strLogoTime = "<div class=\"generationtext\">{0}: {1} ({2})</div>";

        protected const string uc_strImagesPath = "images/";
        protected const string uc_strImagesInstall = @"images\web\";

        protected const string uc_ErrNoFile = "Warning: Could not find file {0}.";
        protected const string uc_ErrNoOpen = "Error: Could not open file {0}. {1}";
        protected const string uc_ErrNoClose = "Warning: Could not close file {0}: {1}";
        protected const string uc_ErrNoCopy = "Error: Could not copy {0} to {1}.";
        protected const string uc_ErrNoSubFileEntry = "Error: No entry for group (server) id {0}.";
        protected const string uc_ErrException = "{0}.{1}() Error: {2}";
        protected const string uc_ErrWriting = "Error writing file {0}: {1}";
        protected const string uc_ErrInsert = "Error inserting shared report page: {0}";
        protected const string uc_strPrevPage = "Prev";
        protected const string uc_strNextPage = "Next";
        protected const string uc_strPageLabel = "{0} pages:&nbsp;&nbsp;";
        protected const string uc_strCriteriaDesc = "Report Selection Criteria";
        protected const string uc_strLastRefreshed = "Generated";
        protected const string uc_strMessageHeader = "Note:";

        #endregion

        #region Values

        /// <summary>
        /// Collects PutString text until PutLine ends the line. OpenOutput creates it and
        /// CloseOutput releases it.
        /// </summary>
        private StringBuilder mv_sbOutputLine;

        /// <summary>
        /// Lines of the page being built. OpenOutput starts a new page only when this is null,
        /// which is how an open page is told apart from a closed one.
        /// </summary>
        protected TStringList mv_stlOutput;

        /// <summary>
        /// Pages gathered in capture mode. GetOutput returns this, and it stays null if nothing was
        /// captured.
        /// </summary>
        protected TStringList mv_resultOutput;

        protected string mv_strFilePath;

        protected string mv_strFileName;

        protected string mv_strSubFileName;

        protected string mv_strTitle;

        protected string mv_strCriteriaDesc;

        protected string mv_strWarningMessages;

        /// <summary>
        /// Full path of the file the current page is saved to in file mode. SetOutputFileName sets
        /// it, and the error messages also quote it.
        /// </summary>
        protected string mv_strHtmlOutputFile;

        /// <summary>
        /// Page count and current 1-based page index. Together with mv_nSubFileId they decide file
        /// names, sub page indexes and navigation links.
        /// </summary>
        protected int mv_nPageCount;

        protected int mv_nPageIndex;

        /// <summary>
        /// -1 means the main report; any other value is looked up in mv_stlSubPageIndexes.
        /// </summary>
        protected int mv_nSubFileId;

        /// <summary>
        /// 0 or more switches names, URLs, header, footer, logo and saving to shared report mode;
        /// -1 means file output.
        /// </summary>
        protected int mv_nSharedReportId = -1;

        protected int mv_nNextReportTextIndex;

        /// <summary>
        /// First and last page URLs. SetQueryCriteria and ComputePageCount set them, and
        /// WriteNavigationBlock uses them.
        /// </summary>
        protected string mv_strFirstPageUrl;

        protected string mv_strLastPageUrl;

        /// <summary>
        /// Maps a sub file id to the sub page index of its first page; GetSubPageIndex adds the
        /// page offset to it.
        /// </summary>
        protected Dictionary<int, int> mv_stlSubPageIndexes;

        #endregion

        #region Constructor

        protected TLegacyHtmlDbo()
        {
            mv_stlSubPageIndexes = new Dictionary<int, int>();
        } //TLegacyHtmlDbo   

        #endregion

        #region Output File Methods

        protected virtual void CloseOutput()
        {
            // Close the html report and the html file.
            if (mv_stlOutput != null)
            {
                Logger.LogInfo(String.Format(gc_strHtmlTraceEntry, GetType().Name, "CloseOutput"));
                try
                {
                    // Shared reports save each page under the shared report id and the page's sub
                    // page index. This means mv_nSubFileId and mv_nPageIndex must still describe
                    // this page when CloseOutput runs.
                    if (IsSharedReport())
                    {
                        TBrReportOutputDbo.SaveOutputText(mv_nSharedReportId, TExportType.html, mv_stlOutput, GetSubPageIndex(mv_nSubFileId, mv_nPageIndex));
                    }
                    else if (mv_bCaptureOutput)
                    {
                        // Captured pages are handed back (GetOutput) for the caller to save.
                        mv_resultOutput = mv_resultOutput ?? new TStringList();
                        mv_resultOutput.AddStrings(mv_stlOutput);
                    }
                    else if (!String.IsNullOrEmpty(mv_strHtmlOutputFile))
                    {
                        // Reached only when the report is neither shared nor captured. If no
                        // output file name is set either, nothing is saved and the finally block
                        // drops the page.
                        Logger.LogInfo(String.Format("SaveToFile: {0}", mv_strHtmlOutputFile));
                        mv_stlOutput.SaveToFile(mv_strHtmlOutputFile);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and rethrown. The finally block still releases both
                    // buffers, so the next OpenOutput starts a fresh page.
                    Logger.LogError(String.Format(uc_ErrNoClose, mv_strHtmlOutputFile, ex.Message));
                    throw;
                }
                finally
                {
                    // Assigning the DisposeObject result back to the fields is what OpenOutput
                    // later tests to decide whether a page is open.
                    mv_stlOutput = mv_stlOutput.DisposeObject();
                    mv_sbOutputLine = mv_sbOutputLine.DisposeObject();
                }
            } //if
        } //CloseOutput

        protected void ComputePageCount(int nRowCount, int nRowsPerPage)
        {
            // Ceiling division: 25 rows at 10 per page give (25 + 9) / 10 = 3 pages, 20 rows give
            // 2, and 0 rows give 0. An nRowsPerPage of zero throws DivideByZeroException.
            mv_nPageCount = (nRowCount + nRowsPerPage - 1) / nRowsPerPage;

            Logger.LogInfo(String.Format("{0}.{1}( {2}, {3} ): {4}", GetType().Name, "ComputePageCount", nRowCount, nRowsPerPage, mv_nPageCount));

            // Paging restarts at page one, and the first and last URLs are cached for
            // WriteNavigationBlock.
            mv_nPageIndex = 1;
            mv_strFirstPageUrl = GetFileURL(1);
            mv_strLastPageUrl = GetFileURL(mv_nPageCount);
        } // ComputePageCount

        protected void CopyImageFile(string strToName, string strFromName)
        {
            Logger.LogInfo(String.Format("{0}.{1}( {2}, {3} )", GetType().Name, "CopyImageFile", strToName, strFromName));

            // The source is resolved against the install path and the target against the report
            // output folder.
            string strFromPath = TBrFileUtils.PathCombine(BrGlobalVariables.Product.InstallPath, strFromName);
            string strToPath = TBrFileUtils.PathCombine(mv_strFilePath, strToName);

            try
            {
                // A missing source is thrown inside the try, so it is logged like any other copy
                // failure and nothing escapes this method. File.Copy without overwrite also fails
                // when the target already exists, and that failure is logged the same way.
                if (!File.Exists(strFromPath))
                {
                    throw new Exception(String.Format(uc_ErrNoFile, strFromPath));
                } // if
                File.Copy(strFromPath, strToPath);
            }
            catch (Exception ex)
            {
                Logger.LogError(String.Format(uc_ErrException, GetType().Name, "CopyImageFile", ex.Message));
            } //try/catch
        } //CopyImageFile

        private string FormatSubFileTag(string strSubFileCode, int nSubFileId)
        {
            var strResult = String.Empty;
            // A blank code gives an empty tag; e.g. code srv with id 255 gives _srv000000FF.
            if (!String.IsNullOrWhiteSpace(strSubFileCode))
            {
                strResult = String.Format(uc_strSubFileNameFmt, strSubFileCode, nSubFileId.ToString("X8"));
            }
            return strResult;
        } //FormatSubFileTag        

        /// <summary>
        /// Derived classes must override this, because GetHeaderBlock calls it for every page in
        /// both modes.
        /// </summary>
        protected virtual string GetCssHeader()
        {
            throw new NotImplementedException();
        } // GetCssHeader

        protected string GetFileName(int nFileIndex)
        {
            string strFileName = null;
            // Shared mode returns a text address. In file mode page 1 has no number suffix, e.g.
            // sales.html with an empty sub file name, and later pages use uc_strFileNameFmt.
            if (IsSharedReport())
            {
                strFileName = String.Format(uc_strTextUrlFmt, mv_nSharedReportId, GetSubPageIndex(mv_nSubFileId, nFileIndex));
            } //else if
            else if (nFileIndex == 1)
            {
                strFileName = mv_strFileName + mv_strSubFileName + uc_strFileNameExt;
            } //else if
            else
            {
                strFileName = String.Format(uc_strFileNameFmt, mv_strFileName, mv_strSubFileName, nFileIndex);
            } //else
            return strFileName;
        }// GetFileName

        protected string GetFileURL(int nFileIndex)
        {
            string strFileURL = null;
            // Shared addresses are returned as built, while file names are encoded by
            // UrlEncodePath before they are used as links.
            if (IsSharedReport())
            {
                strFileURL = GetFileName(nFileIndex);
            }
            else
            {
                strFileURL = GetFileName(nFileIndex).UrlEncodePath();
            } // else
            return strFileURL;
        } // GetFileURL

        protected virtual string GetFooterBlock()
        {
            var outputFooter = String.Empty;

            // Shared pages get an empty footer. File pages get the configured footer when
            // HtmlHeaderFooterEnabled is on, and otherwise the closing body and html tags.
            if (!IsSharedReport())
            {
                if (BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlHeaderFooterEnabled))
                {
                    outputFooter = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlExportFooter);
                }
                else
                {
                    var sb = new TStringList();
                    sb.Add("</body>");
                    sb.Add("</html>");
                    outputFooter = sb.ToString();
                }
            }
            return outputFooter;
        } // GetFooterBlock

        protected virtual string GetHeaderBlock()
        {
            IStringList sb = new TStringList();
            // A shared page gets only the CSS block. A file page gets the doctype, the html
            // opening, a head with title and CSS, the body tag and a generation time line.
            if (!IsSharedReport())
            {
                // Write the part of the output file that generally does not change unless the report dimensions and filters change
                sb.Add("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.1//EN\" \"http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd\">");
                // When HtmlHeaderFooterEnabled is on, the configured header text takes the place
                // of the default html opening tag; the head and body that follow are still
                // written.
                if (BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlHeaderFooterEnabled))
                {
                    sb.Add(BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlExportHeader));
                } // if
                else
                {
                    sb.Add("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\">");
                }
                sb.Add("<head>");
                sb.Add(String.Format(gc_strTitleFormat, mv_strTitle));
                sb.Add(GetCssHeader());
                sb.Add("</head>");
                sb.Add("<body id=\"exported\">");
                // The line shows the label, the current local time, and the display name of the
                // local time zone at that moment.
                sb.Add(String.Format(uc_strLogoTime, uc_strLastRefreshed, DateTime.Now.ToSelrifenString(), TimeZoneInfo.Local.DisplayNameWhen(DateTime.Now)));
            } // if
            else
            {
                sb.Add(GetCssHeader());
            } // else

            return sb.ToString();
        } // GetHeaderBlock

        protected string GetLogoBlock()
        {
            return this.GetLogoBlock(this.GetImagePath());
        } // GetLogoBlock

        protected string GetLogoBlock(string strImagePath)
        {
            var sb = new StringBuilder(String.Empty);
            // Only shared report pages get the logo footer; file pages get an empty string.
            if (IsSharedReport())
            {
                sb.Append("<div class=\"footer\"><hr/>").Append(String.Format("<img class=\"logographic\" src=\"{0}weblogo.gif\" alt=\"Selrifen, Inc.\"/>", strImagePath)).Append("</div>");
            } // if
            return sb.ToString();
        } // GetLogoBlock

        protected string GetImagePath()
        {
            string strLocalPath = null;
            // Shared pages use a relative images folder. File pages use the configured image URL
            // with a trailing delimiter, URL-encoded. When that URL is blank or equals a fixed
            // default value, a file URL to the images folder under the install path is built
            // instead.
            if (IsSharedReport())
            {
                strLocalPath = uc_strImagesPath;
            }
            else
            {
                strLocalPath = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlImageUrl);
                if (strLocalPath == "http://www.hostname.com/images" || String.IsNullOrWhiteSpace(strLocalPath))
                {
                    strLocalPath = "file:///" + (TBrFileUtils.DosPathToUnixPath(TBrFileUtils.GetUNCname(TBrFileUtils.PathCombine(BrGlobalVariables.Product.InstallPath, uc_strImagesInstall))));
                } //if
                else
                {
                    strLocalPath = TBrFileUtils.IncludeTrailingPathDelimiter(strLocalPath).UrlEncodePath();
                } //else
            } //else
            return strLocalPath;
        } // GetImagePath

        protected string GetSubFileUrl(string strSubFileCode, int nSubFileId)
        {
            string strFileName = null;
            // Links to the first page of a sub file. In shared mode this uses that id's sub page
            // index for page 1. In file mode it is the base name plus the sub file tag, e.g. sales
            // with code srv and id 255 gives sales_srv000000FF.html before encoding.
            if (IsSharedReport())
            {
                strFileName = String.Format(uc_strTextUrlFmt, mv_nSharedReportId, GetSubPageIndex(nSubFileId, 1));
            } //if
            else
            {
                strFileName = (mv_strFileName + FormatSubFileTag(strSubFileCode, nSubFileId) + uc_strFileNameExt).UrlEncodePath();
            } //else
            return strFileName;
        } //GetSubFileUrl

        protected int GetSubPageIndex(int nSubFileId, int nPageIndex)
        {
            var nResult = 0;
            // An id of -1 means no sub file, so the page index is used as it is. A known id adds
            // the page offset to its first index, e.g. first index 7 and page 3 give 9. An unknown
            // id logs a warning and gives 0.
            if (nSubFileId == -1)
            {
                nResult = nPageIndex;
            } //if
            else if (mv_stlSubPageIndexes.TryGetValue(nSubFileId, out var nSubPageIndex))
            {
                nResult = nSubPageIndex + (nPageIndex - 1);
            } //else
            else
            {
                Logger.LogWarn(String.Format(uc_ErrNoSubFileEntry, nSubFileId));
                nResult = 0;
            } //else
            return nResult;
        }//GetSubPageIndex   

        public override IStringList GetOutput()
        {
            // Null unless CloseOutput has run in capture mode at least once.
            return mv_resultOutput;
        }// GetOutput

        public string GetPageText()
        {
            // Needs an open page; mv_stlOutput is null after CloseOutput.
            return mv_stlOutput.CommaText;
        } // GetPageText

        protected bool IsSharedReport()
        {
            return mv_nSharedReportId >= 0;
        } // IsSharedReport

        protected bool OpenOutput()
        {
            // Returns true when a page is already open. Otherwise it creates the line list and the
            // line buffer and returns whether that worked, recording an Unexpected error if it did
            // not.
            bool bResult = true;

            // Initialize the output string array
            if (mv_stlOutput == null)
            {
                bResult = false;
                try
                {
                    mv_stlOutput = new TStringList();
                    mv_sbOutputLine = new StringBuilder(String.Empty);
                    bResult = true;
                    Logger.LogInfo(String.Format(gc_strHtmlTraceEntry, GetType().Name, "OpenOutput"));
                }
                catch (Exception ex)
                {
                    var strError = String.Format(uc_ErrNoOpen, mv_strHtmlOutputFile, ex.Message);
                    Logger.LogError(strError);
                    SetError(new TBrError(TBrErrorCodes.Unexpected, strError));
                }
            } // if
            return bResult;
        } // OpenOutput

        protected void PutLine(string strOutputLine)
        {
            // Pending PutString text and this text become one line, e.g. PutString with an opening
            // cell tag followed by PutLine with the cell text and closing tag gives a single line.
            // With nothing pending, the text is added as its own line. Both need OpenOutput first.
            if (mv_sbOutputLine.Length > 0)
            {
                PutString(strOutputLine);
                mv_stlOutput.Add(mv_sbOutputLine.ToString());
                mv_sbOutputLine.Clear();
            } //if
            else
            {
                mv_stlOutput.Add(strOutputLine);
            } //else
        } // PutLine

        protected void PutString(string strOutput)
        {
            mv_sbOutputLine.Append(strOutput);
        } // PutString

        protected void SetOutputError(string strMessage)
        {
            // Wraps the message together with the current output file path in an Unexpected error.
            SetError(new TBrError(TBrErrorCodes.Unexpected, String.Format(uc_ErrWriting, mv_strHtmlOutputFile, strMessage)));
        } // SetOutputError

        protected void SetOutputFileName(int nFileIndex)
        {
            string strOutputPath = mv_strFilePath.IncludeTrailingPathDelimiter();
            // A lone backslash after adding the delimiter means no folder was given, so the
            // current working directory is used instead.
            if (strOutputPath == @"\")
            {
                strOutputPath = Directory.GetCurrentDirectory().IncludeTrailingPathDelimiter();
            } // if
            // The page index picks the file name, so callers must set the index first;
            // WriteNextPage increments it before calling this.
            mv_strHtmlOutputFile = TBrFileUtils.PathCombine(strOutputPath, GetFileName(nFileIndex));
        } // SetOutputFileName

        public override void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
        {
            Logger.LogInfo(String.Format(gc_strHtmlTraceEntry, GetType().Name, "SetQueryCriteria"));

            // Initialize a default that can be overridden for each Dbo
            mv_strTitle = TBrFileUtils.FilterTags(brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportOutputTitle));
            // The criteria and warning texts, like the title, go through FilterTags before they
            // are written into HTML; the path and file name below are taken as given.
            mv_strCriteriaDesc = TBrFileUtils.FilterTags(brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportCriteriaDesc));
            mv_strWarningMessages = TBrFileUtils.FilterTags(brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportWarningMessages));
            mv_strFilePath = brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportOutputFilePath);
            mv_strFileName = brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportOutputFileName);
            // The shared id is read first because SetOutputFileName and GetFileURL below branch on
            // IsSharedReport, and in shared mode they also read mv_nSubFileId.
            if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.SharedReportId))
            {
                mv_nSharedReportId = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SharedReportId).ToInteger();
            } //if
            else
            {
                mv_nSharedReportId = -1;
            } // else
            // Paging resets to one page until ComputePageCount runs, so the last page URL starts
            // out equal to the first.
            mv_nPageCount = 1;
            mv_nPageIndex = 1;
            mv_nNextReportTextIndex = 1;
            mv_nSubFileId = -1; // no special sub report by default

            SetOutputFileName(1);
            mv_strFirstPageUrl = GetFileURL(1);
            mv_strLastPageUrl = mv_strFirstPageUrl;
        } // SetQueryCriteria

        protected void WriteCriteriaDescription()
        {
            // Writes nothing for shared reports. Warnings come before the selection criteria, and
            // each block starts with a horizontal rule.
            if (OpenOutput() && !IsSharedReport())
            {
                if (!String.IsNullOrWhiteSpace(mv_strWarningMessages))
                {
                    PutLine(gc_strHorizRule);
                    PutLine("<p class=\"warningmessages\">");
                    PutLine(uc_strMessageHeader);
                    PutLine(gc_strLineBreak);
                    // Each CRLF gets an HTML line break placed before it, so the text breaks lines
                    // in the browser and keeps its breaks in the source.
                    PutLine(mv_strWarningMessages.Replace("\r\n", "<br/>\r\n"));
                    PutLine("</p>");
                } // if
                if (!String.IsNullOrWhiteSpace(mv_strCriteriaDesc))
                {
                    PutLine(gc_strHorizRule);
                    PutLine("<h3 class=\"criteriaheader\">");
                    PutLine(uc_strCriteriaDesc);
                    PutLine("</h3>");
                    PutLine("<p class=\"criteria\">");
                    PutLine(mv_strCriteriaDesc.Replace("\r\n", "<br/>\r\n"));
                    PutLine("</p>");
                } // if
            } // if
        } // WriteCriteriaDescription

        protected void WriteNavigationBlock(string strLabel, bool bAsTableRowCell)
        {
            // Writes nothing for a single page. For page 2 of 3, Prev links to the cached first
            // page URL, 1 and 3 are links, 2 is plain text, and Next links to page 3.
            Logger.LogInfo(String.Format(gc_strHtmlTraceEntry, GetType().Name, "WriteNavigationBlock"));

            // Insert a block allowing movement to next, previous or list directly
            if (mv_nPageCount > 1)
            {
                // As a table row cell, the block is wrapped in one row and one cell; otherwise a
                // blank line comes before it.
                if (bAsTableRowCell)
                {
                    PutLine("<tr>" + "<td class=\"navigation\">");
                } // if
                else
                {
                    PutLine("\r\n");
                } // else

                PutLine("<div class=\"navigation\">");
                PutLine(String.Format(uc_strPageLabel, strLabel));
                if (mv_nPageIndex == 1)
                {
                    PutLine(String.Format(uc_strNoLinkFmt, uc_strPrevPage));
                } // if
                else if (mv_nPageIndex == 2)
                {
                    PutLine(String.Format(uc_strNavLinkFmt, mv_strFirstPageUrl, uc_strPrevPage));
                } // else if
                else
                {
                    PutLine(String.Format(uc_strNavLinkFmt, GetFileURL(mv_nPageIndex - 1), uc_strPrevPage));
                } // else

                // Every page number is written, and each one is a link except the current page.
                for (int nSkipIndex = 1, nLastSkipIndex = mv_nPageCount; nSkipIndex <= nLastSkipIndex; nSkipIndex++)
                {
                    if (nSkipIndex != mv_nPageIndex)
                    {
                        PutLine(String.Format(uc_strNavLinkNumFmt, GetFileURL(nSkipIndex), nSkipIndex));
                    } // if
                    else
                    {
                        PutLine(String.Format(uc_strNoLinkNumFmt, nSkipIndex));
                    } // else
                } // for

                // On the last page Next is plain text.
                if (mv_nPageIndex == mv_nPageCount)
                {
                    PutLine(String.Format(uc_strNoLinkFmt, uc_strNextPage));
                } // if
                else
                {
                    PutLine(String.Format(uc_strNavLinkFmt, GetFileURL(mv_nPageIndex + 1), uc_strNextPage));
                } // else 

                PutLine("</div>");
                if (bAsTableRowCell)
                {
                    PutLine("</td>" + "</tr>");
                } // if
            } // if
        } // WriteNavigationBlock            

        protected void WriteNextPage()
        {
            Logger.LogInfo(String.Format(gc_strHtmlTraceEntry, GetType().Name, "WriteNextPage"));

            // Complete the part of the output file that changes if more than one page is created and open the next file
            PutLine(GetFooterBlock());
            // Order matters. The footer above goes into the old page, and CloseOutput saves that
            // page under the old index and file name. The index then grows before OpenOutput and
            // SetOutputFileName, so the header lands in the next page's buffer and file.
            CloseOutput();

            mv_nPageIndex += 1;
            OpenOutput();
            SetOutputFileName(mv_nPageIndex);

            PutLine(GetHeaderBlock());
        } // WriteNextPage
        #endregion
    } // class TLegacyHtmlDbo
} // namespace AlvaNix.BrDbo
