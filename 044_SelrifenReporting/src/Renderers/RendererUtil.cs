/*
 * Provides shared pieces for report output: the opening and closing HTML around a report's table,
 * a default PDF font, and an iTextSharp column layout listing the report criteria.
 * BuildDocumentStartHtml leaves a table element open and BuildDocumentCloseHtml closes it, so
 * callers must write the table rows between those two calls.
 */
namespace Selrifen.Reporting.Renderers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using iTextSharp.text;
    using iTextSharp.text.pdf;

    internal static class RendererUtil
    {
        public static string BuildDocumentStartHtml(
            string reportName,
            string timestamp,
            string dateString,
            ICssAppender cssAppender,
            IJsAppender jsAppender
        )
        {
            var title = reportName + timestamp;

            var sb = new StringBuilder();

            sb.AppendLine(Resources.HtmlEmailReports_HtmlStartTags);
            sb.AppendLine("<head>");
            cssAppender.AppendCss(sb);
            jsAppender.AppendJs(sb);
            // The title and date are HTML-encoded, but the appenders' CSS and script output and
            // the logo data go into the markup unchanged.
            sb.AppendLine("<title>" + System.Net.WebUtility.HtmlEncode(title) + "</title>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine("<!-- MESSAGE PLACEHOLDER -->");
            sb.AppendLine("<div>");
            sb.AppendLine($"<img src=\"data:image/png;base64,{cssAppender.PageLogo}\" width=244 height=41 /><br />");
            sb.AppendLine("<span>" + System.Net.WebUtility.HtmlEncode(title) + "</span><br />");
            sb.AppendLine("<span>" + System.Net.WebUtility.HtmlEncode(dateString) + "</span><br />");
            sb.AppendLine("<table>");

            return sb.ToString();
        }

        public static string BuildDocumentCloseHtml(string criteriaFooterHtml)
        {
            return $@"</table>
                {criteriaFooterHtml}
                {Resources.HtmlEmailReports_HtmlEndTags}
                ";
        }

        public static Font DefaultFont
        {
            // Verdana is used only when the Helvetica lookup returns null.
            get { return FontFactory.GetFont("helvetica", 9) ?? FontFactory.GetFont("verdana", 9); }
        }

        public static MultiColumnText CriteriaToMultiColumnText(
            string dateString,
            Dictionary<string, string> selectedReportCriteria,
            bool useNewLookInEmailAndExports)
        {
            var mct = new MultiColumnText();
            mct.AddRegularColumns(50, PageSize.A4.Height - 50, 24, 1);

            var paragraph = new Paragraph
            {
                Font = new Font(Font.HELVETICA, 6),
                SpacingAfter = -4,
                FirstLineIndent = -16,
                IndentationLeft = 16,
                MultipliedLeading = 1.25F
            };
            paragraph.Add(new Chunk(dateString, paragraph.Font));

            // Criteria are listed in key order. With the new look, a key ending in ": " is
            // underlined and its colon moves into the value text, so key "Site: " with value "A"
            // shows an underlined "Site" followed by ": A". Every other key is bold.
            foreach (var item in selectedReportCriteria.OrderBy(x => x.Key))
            {
                var fontStyle = Font.BOLD;
                var key = item.Key;
                var value = item.Value;

                if (useNewLookInEmailAndExports && key.EndsWith(": "))
                {
                    fontStyle = Font.UNDERLINE;
                    key = key.Replace(": ", "");
                    value = $": {value}";
                }

                var keyChunk = new Chunk(key);
                keyChunk.Font.SetStyle(fontStyle);

                var valueChunk = new Chunk(value);

                paragraph.Add(keyChunk);
                // The value is rebuilt in the paragraph's 6-point font with a line break, so only
                // the key carries the bold or underline style.
                paragraph.Add(new Chunk(valueChunk + "\n", paragraph.Font));

                paragraph.Alignment = Element.ALIGN_JUSTIFIED;
            }

            mct.AddElement(paragraph);

            return mct;
        }
    }
}
