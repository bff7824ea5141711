/*
 * Base class for report objects that export to HTML, supplying the document framing around a
 * report body. The header block opens the html and body elements and the footer block closes them.
 * When the header/footer option is enabled, configured header and footer text from global options
 * is written in place of the opening html tag and the closing tags. When IsSharedReport is true,
 * output shrinks to the stylesheet alone, with no doctype, criteria, logo or closing tags, and
 * images resolve relative to images/. The report name and criteria text are read from fields set
 * through the two setters.
 */
using System;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.Imports;

namespace AlvaNix.BrDbo {
	public abstract class TBrHtmlDbo : TBrDbo {
		//the following 2 fields are used for export to HTML
		protected string _criteriaDescription;
		protected string _reportName;

		protected abstract bool IsSharedReport();

		// CssHeader provides the default css stylesheet definition.
		protected virtual string GetCssHeader() {
			return string.Empty;
		}

		/// <summary>
		/// The logo block appends the file name directly to this path, so each branch aims for a
		/// trailing separator: the relative default, the install path ending in images\web\, and
		/// IncludeTrailingPathDelimiter on the option value.
		/// </summary>
		protected string GetImagePath() {
			string ret = "images/";

			if (IsSharedReport()) return ret;

			ret = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlImageUrl);
			//When the image URL is the factory default, or empty, always default to the web server installation path
			if (ret == "http://www.hostname.com/images" || string.IsNullOrEmpty(ret)) {
				ret = string.Format("file:///{0}", TBrFileUtils.DosPathToUnixPath(TBrFileUtils.GetUNCname(TBrFileUtils.PathCombine(BrGlobalVariables.Product.InstallPath, @"images\web\"))));
			} else {
				ret = TBrFileUtils.UrlEncodePath(TBrFileUtils.IncludeTrailingPathDelimiter(ret));
			}
			return ret;
		}

		public void SetCriteriaDescription(string criteriaDescription) {
			_criteriaDescription = criteriaDescription;
		}

		public void SetReportName(string reportName) {
			_reportName = reportName;
		}

		/// <summary>
		/// Line breaks in the criteria text become &lt;br/&gt; tags, so each criterion keeps its
		/// own line on the page.
		/// </summary>
		protected void WriteCriteriaDescription(IStringList strings) {
			if (IsSharedReport()) return;

			strings
				.Add(new[] {
					"<hr/>",
					"<h3 class=\"criteriaheader\">", "Report Selection Criteria", "</h3>",
					"<p class=\"criteria\">",
					_criteriaDescription.FilterTags().Replace("\r\n", "<br/>\r\n"),
					"</p>"
				});
		}

		/// <summary>
		/// With the header/footer option on, the configured footer replaces the closing tags, so
		/// that footer text has to close body and html itself.
		/// </summary>
		protected virtual void WriteFooterBlock(IStringList strings) {
			if (IsSharedReport()) return;

			if (BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlHeaderFooterEnabled)) {
				strings.Add(new[] {
					BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlExportFooter)
				});
			} else {
				strings.Add(new[] { "</body></html>" });
			}
		}

		/// <summary>
		/// Shared reports get only the stylesheet, with no doctype, html, head or body tags.
		/// </summary>
		protected virtual void WriteHeaderBlock(IStringList strings) {
			if (IsSharedReport()) {
				strings.Add(new[]{
					GetCssHeader()
				});
				return;
			}
			strings.Add(new[] {
				"<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.1//EN\" \"http://www.w3.org/TR/xhtml11/DTD/xhtml11.dtd\">"
			});
			if (BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlHeaderFooterEnabled)) {
				strings.Add(new[] {
						BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.HtmlExportHeader)
				});
			} else {
				strings.Add(new[] {"<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\">"});

			}
			// The generation time uses the local clock together with the display name of the local
			// time zone in effect at that moment.
			strings.Add(new[] {
				"<head>",
				string.Format("<title>{0}</title>", _reportName.FilterTags()),
				GetCssHeader(),
				"</head>",
				"<body id=\"exported\">",
				string.Format(
					"<div class=\"generationtext\">Generated: {0} ({1})</div>",
					DateTime.Now.ToSelrifenString(),
					BrGlobalVariables.TimeZones.Local.TimeZoneInfo.DisplayNameWhen(DateTime.Now)),
				string.Format("<h2 class=\"reporttitle\">{0}</h2>", _reportName.FilterTags())
			});
		}

		protected virtual void WriteLogoBlock(IStringList strings) {
			WriteLogoBlock(strings, GetImagePath());
		}

		/// <summary>
		/// Produces the image path joined directly to weblogo.gif, inside a footer div after a
		/// rule.
		/// </summary>
		protected virtual void WriteLogoBlock(IStringList strings, string strImagePath) {
			if (IsSharedReport()) return;

			strings.Add(new[]{
				"<div class=\"footer\"><hr/>",
				string.Format("<img class=\"logographic\" src=\"{0}weblogo.gif\" alt=\"Selrifen, Inc.\"/>", strImagePath),
				"</div>"
			});
		}
	}
}
