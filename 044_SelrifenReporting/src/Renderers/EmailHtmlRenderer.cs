/*
 * Renders HTML report tables for email, where status cells show inline images referenced by
 * content id. Status cells get an <img> tag until maxImages of them have been seen; after that,
 * and for statuses without an image, the cell gets a CSS class instead. Plain and grouped cells
 * are written as bare <td> elements.
 */
using Selrifen.Reporting.Renderers.Icons;
using System.Text;

namespace Selrifen.Reporting.Renderers
{
    internal class EmailHtmlRenderer: HtmlRenderer
    {
        /// <summary>
        /// Cap on how many status cells may get an inline image over this renderer's life.
        /// </summary>
        private readonly int _maxImages;
        /// <summary>
        /// Counts status cells seen so far. It is private and only incremented in BuildStatusCell,
        /// so the cap applies across every table this instance renders.
        /// </summary>
        private int _embeddedImageCount;
        /// <summary>
        /// Prefix of the content ids; GetImageTag appends a number to it.
        /// </summary>
        private readonly string _contentPrefix = MailMessageImageEmbedder.ContentPrefix;

        internal EmailHtmlRenderer(ICssAppender cssAppender, IJsAppender jsAppender, IReportIconRepository<string> iconRepo,
            ICellFormatterFactory<string> formatterFactory, int maxImages)
            : base(cssAppender, jsAppender, iconRepo, formatterFactory)
        {
            _maxImages = maxImages;
        }

        /// <summary>
        /// mouseOver is ignored; the cell holds just the attributes and the value.
        /// </summary>
        protected override StringBuilder BuildCell(StringBuilder sb, string valueStr, string cellAttributes, string mouseOver)
        {
            return sb.Append("<td " + cellAttributes + ">" + valueStr + "</td>");
        }

        protected override StringBuilder BuildStatusCell(StringBuilder sb, string valueStr, string cellAttributes, string mouseOver)
        {
            // The counter goes up for every status cell, before the image check, so cells with no
            // image also use up the cap. With maxImages 2 and statuses "F", "Zed", "S": "F" gets
            // an image (count 1), "Zed" has no image and gets ALTDefault (count 2), and "S" gets
            // class ALTS (count 3).
            var cell = ++_embeddedImageCount <= _maxImages && GetImageTag(valueStr).Length != 0
                ? "<td class=\"chartcell\"" + cellAttributes + ">" + GetImageTag(valueStr) + "</td>"
                : "<td class=\"" + GetStyle(valueStr) + "\"" + cellAttributes + "></td>";

            return sb.Append(cell);
        }
        /// <summary>
        /// Grouped status cells always use the status value as their class and never an image, so
        /// they do not count toward the cap.
        /// </summary>
        protected override string GetGroupedStatusCellFormat(long rowSpan, string statusValue)
        {
            return string.Format("<td valign=\"top\" rowspan=\"{0}\" class=\"{1}\"></td>", rowSpan, statusValue);
        }
        protected override string GetGroupedStatusCellFormat(int indentationPx, string statusValue)
        {
            return string.Format("<td style=\"padding-left:{0}px\" class=\"{1}\"></td>", indentationPx, statusValue);
        }
        /// <summary>
        /// Maps a status to an &lt;img&gt; whose src is a cid: URL, which mail clients resolve to
        /// the inline attachment with that content id. The number here must therefore match the id
        /// the image was attached under.
        /// </summary>
        private string GetImageTag(string valueStr)
        {
            switch (valueStr)
            {
                case "F":
                    return "<img src=\"cid:" + _contentPrefix + "0\"/>";
                case "S":
                    return "<img src=\"cid:" + _contentPrefix + "1\"/>";
                case "P":
                    return "<img src=\"cid:" + _contentPrefix + "2\"/>";
                case "E":
                    return "<img src=\"cid:" + _contentPrefix + "3\"/>";
                case "C":
                    return "<img src=\"cid:" + _contentPrefix + "4\"/>";
                case "FailedIP":
                    return "<img src=\"cid:" + _contentPrefix + "5\"/>";
                case "Pending":
                    return "<img src=\"cid:" + _contentPrefix + "6\"/>";
                case "Running":
                    return "<img src=\"cid:" + _contentPrefix + "7\"/>";
                case "MissedWindow":
                    return "<img src=\"cid:" + _contentPrefix + "8\"/>";
                case "Future":
                    return "<img src=\"cid:" + _contentPrefix + "9\"/>";
                case "Restarted":
                    return "<img src=\"cid:" + _contentPrefix + "10\"/>";
                case "Severed":
                    return "<img src=\"cid:" + _contentPrefix + "11\"/>";
                case "SuccessIP":
                    return "<img src=\"cid:" + _contentPrefix + "12\"/>";
                case "NotScheduled":
                    return "<img src=\"cid:" + _contentPrefix + "13\"/>";
                // Unknown statuses give an empty string, so the cell falls back to the CSS class.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Fallback class for status cells without an image. Only seven statuses have their own
        /// class; every other status, such as "C" or "Pending", gets ALTDefault.
        /// </summary>
        private static string GetStyle(string valueStr)
        {
            switch (valueStr)
            {
                case "F":
                    return "ALTF";
                case "S":
                    return "ALTS";
                case "P":
                    return "ALTP";
                case "E":
                    return "ALTE";
                case "FailedIP":
                    return "ALTFailedIP";
                case "SuccessIP":
                    return "ALTSuccessIP";
                case "UnexpectedMissing":
                    return "ALTUnexpectedMissing";
                default:
                    return "ALTDefault";
            }
        }
    }
}
