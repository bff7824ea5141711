using AlvaNix.Common;
using System;
using System.Net;
using static AlvaNix.BrDbo.TLegacyUtilities;
namespace AlvaNix.BrDbo {
	// Write the HTML output/index page of a report that shows an index of
	// all email files written into the page directory, where there is a
	// logical division between the sections.
	//
	// The SF* above signifies "SpamfilterQT Report - [S]erver [F]older / [S]ection" as this is only
	// applicable for those type of report. "Hist" is because only [H]istory [c]lient folders are
	// relevant, while "Index" is because it supplements the statistics of a client with an index
	// of the emails for that client. (It kind of had to be called something.)
	public class TBrSfHistIndexHtmlDbo : TLegacyHtmlDbo {
		private const string uc_strReportTitle = "<h2 class=\"reporttitle\">{0} ({1})</h2>";
		private const string uc_strTableDiv = "\r\n<div style=\"letter-spacing: 0em; zoom=100%\">";
		private const string uc_strTableInner = "\r\n<table class=\"sfgrid\">";
		private const string uc_strRowWithClass = "\r\n<tr class=\"{0}\">";
		private const string uc_strClassLevel1 = "level1";
		private const string uc_strClassLevel2 = "level2";
		// Two columns - if someone wants more data in the table gen it yourself
		private const string uc_strServerFmt = "\r\n  <td class=\"firstitem\"><span class=\"level1\"><a href=\"{0}\">{1}</a></span></td>";
		/// <summary>
		/// The image path passed as {0} is not used here; the link is the server report URL plus an
		/// anchor named by the HTML-encoded client name.
		/// </summary>
		private const string uc_strClientFmt = "\r\n  <td class=\"seconditem\"><span class=\"level2\"><a href=\"{1}#{2}\">{2}</a></span></td>";
		private const string uc_strPageCaption = "Index";

		private const string uc_strErrWriting = "Error writing file {0}: {1}";
		private const string uc_strErrCreateDir = "Error creating directory {0}: {1}";

		private string mv_strServerFileURL;
		private int mv_nLineIndex;
		private int mv_nLinesPerPage;

		// Constructor
		public TBrSfHistIndexHtmlDbo() {
			// Zero turns paging off, so all rows go on one page.
			mv_nLinesPerPage = 0;
		}
		//////
		// Close the index page
		private void CloseIndexPage() {
			try {
				if (OpenOutput()) {
					// Finish off the page.
					PutLine(gc_strEndTable);
					PutLine("</div>");

					// Navigation is only needed when there are several pages.
					if (mv_nPageCount > 1) {
						WriteNavigationBlock(uc_strPageCaption, false);
					}

					PutLine(GetLogoBlock());
				}
			} catch (Exception e) {
				Logger.LogInfo(String.Format(uc_strErrWriting, mv_strHtmlOutputFile, e.Message));
			}
		}
		//////
		// Return URL for index file
		public string GetIndexFileURL() {
			return mv_strFirstPageUrl;
		}
		//////
		// Index the page (for now, nothing need be done at the start)
		public void StartIndexPage() {
			if (OpenOutput()) {
				// Not needed and would discomfit if added to the HTML, so don't if embedded.
				if (!IsSharedReport())
					PutLine(String.Format(uc_strReportTitle, mv_strTitle, uc_strPageCaption));

				PutLine(uc_strTableDiv);
				PutLine(uc_strTableInner);
			}
		}
		//////
		// Update server file
		public void UpdateServerFile(string strServerFileURL) {
			Logger.LogInfo(String.Format("TBrSfHistIndexHtmlDbo.UpdateServerFile: {0}", strServerFileURL));
			// Client rows read this URL when they are written, so it must be set before
			// WriteClientRow. Rows formatted while it is null get an empty URL part.
			mv_strServerFileURL = strServerFileURL;
		}
		//////
		// Close the last page of the index and save it (the rows are written by the report's pages)
		public override bool WaitUpdate() {
			CloseIndexPage();
			CloseOutput();
			return true;
		}
		//////
		// Write server file summary: a link to the server's first page
		public void WriteServerRow(string strServerName) {
			WriteIndexRow(
				String.Format(uc_strServerFmt, mv_strServerFileURL, WebUtility.HtmlEncode(strServerName)),
				uc_strClassLevel1);
		}
		//////
		// Write client file summary
		public void WriteClientRow(string strClientName) {
			WriteIndexRow(
				String.Format(
					uc_strClientFmt,
					GetImagePath(),
					mv_strServerFileURL,
					WebUtility.HtmlEncode(strClientName)),
				uc_strClassLevel2);
		}
		//////
		// Write a row of the index
		private void WriteIndexRow(string strRow, string strRowClass) {
			try {
				if (OpenOutput()) {
					// Do block if we have written enough lines
					if (mv_nLinesPerPage > 0 && mv_nLineIndex % mv_nLinesPerPage == 0 && mv_nLineIndex != 0) {
						// The check above breaks a page only when paging is on and a full page's
						// worth of rows has been written, never before the first row. With 50
						// lines per page, new pages start before rows 50, 100 and so on. The order
						// close, next page, start is needed so each page's table is closed before
						// the next page opens its own.
						CloseIndexPage();
						WriteNextPage();
						StartIndexPage();
					}

					PutLine(String.Format(uc_strRowWithClass, strRowClass) + strRow + gc_strEndTableRow);
					++mv_nLineIndex;
				}
			} catch (Exception e) {
				// Write errors are logged and not rethrown, so the page can be left partly
				// written.
				Logger.LogInfo(String.Format(uc_strErrWriting, mv_strHtmlOutputFile, e.Message));
			}
		}
	}
}
