/*
 * Renders report cells for an HTML email, where plain cells carry only their text and attributes.
 * Status cells show an inline image referenced by content id. Once the image limit is reached, or
 * when the status has no image, they become an empty cell styled by an ALT* CSS class instead.
 * Grouped status cells are always empty cells whose class is the status value. The image counter
 * lives per renderer instance and is not reset here.
 */
using Selrifen.Reporting.Renderers.Icons;
using System.Text;
using Entities.Reports;

namespace Selrifen.Reporting.Renderers
{
    internal class NewEmailHtmlRenderer : NewHtmlRenderer
    {
        /// <summary>
        /// Upper bound on status cells that may get an image; 0 or less means none do.
        /// </summary>
        private readonly int _maxImages;
        /// <summary>
        /// Counts every status cell rendered, whether or not it received an image.
        /// </summary>
        private int _embeddedImageCount = 0;
        private readonly string _contentPrefix = MailMessageImageEmbedder.ContentPrefix;
        internal NewEmailHtmlRenderer(ICssAppender cssAppender,
            IJsAppender jsAppender,
            IReportIconRepository<string> iconRepo,
            ICellFormatterFactory<string> formatterFactory,
            int maxImages)
            : base(cssAppender, jsAppender, iconRepo, formatterFactory)
        {
            _maxImages = maxImages;
        }

        protected override StringBuilder BuildCell(StringBuilder sb, string valueStr, string cellAttributes, string mouseOver)
        {
            // The mouseover argument is not emitted in email cells.
            return sb.Append("<td " + cellAttributes + ">" + valueStr + "</td>");
        }

        protected override StringBuilder BuildStatusCell(StringBuilder sb, string valueStr, string cellAttributes, string mouseOver)
        {
            // The counter rises before the test, so with _maxImages 2 the first two status cells
            // can carry images and the third gets only a CSS class; a status without an image
            // still uses up one count.
            var td = ((++_embeddedImageCount) <= _maxImages) && GetImageTag(valueStr).Length != 0 ? 
                "<td class=\"chartcell\"" + cellAttributes + ">" + GetImageTag(valueStr) + "</td>"
                : "<td class=\"" + GetStyle(valueStr) + "\"" + cellAttributes + "></td>";

            return sb.Append(td);
        }

        protected override string GetGroupedStatusCellFormat(long rowSpan, string statusValue)
        {
            // Row-spanning grouped status cell; e.g. rowSpan 3 and status S give <td valign="top"
            // rowspan="3" class="S"></td>.
            return string.Format(@"<td valign=""top"" rowspan=""{0}"" class=""{1}""></td>", rowSpan, statusValue);
        }

        protected override string GetGroupedStatusCellFormat(int indentationPx, string statusValue)
        {
            // Indented grouped status cell; e.g. 20 gives padding-left:20px.
            return string.Format(@"<td style=""padding-left:{0}px"" class=""{1}""></td>", indentationPx, statusValue);
        }

        /// <summary>
        /// Each status maps to an image content id made from the prefix and an index, for example
        /// "S" gives prefix + "1". These indexes must match the order in which the images are
        /// embedded in the mail. An unknown status yields an empty string, so its cell falls back
        /// to the CSS class.
        /// </summary>
        private string GetImageTag(string valueStr)
        {
            switch (valueStr)
            {
                case "F":
                    return "<img src=\"cid:" + _contentPrefix + $"0\"/>";
                case "S":
                    return "<img src=\"cid:" + _contentPrefix + $"1\"/>";
                case "P":
                    return "<img src=\"cid:" + _contentPrefix + $"2\"/>";
                case "E":
                    return "<img src=\"cid:" + _contentPrefix + $"3\"/>";
                case "C":
                    return "<img src=\"cid:" + _contentPrefix + $"4\"/>";
                case "FailedIP":
                    return "<img src=\"cid:" + _contentPrefix + $"5\"/>";
                case "Pending":
                    return "<img src=\"cid:" + _contentPrefix + $"6\"/>";
                case "Running":
                    return "<img src=\"cid:" + _contentPrefix + $"7\"/>";
                case "MissedWindow":
                    return "<img src=\"cid:" + _contentPrefix + $"8\"/>";
                case "Future":
                    return "<img src=\"cid:" + _contentPrefix + $"9\"/>";
                case "Restarted":
                    return "<img src=\"cid:" + _contentPrefix + $"10\"/>";
                case "Severed":
                    return "<img src=\"cid:" + _contentPrefix + $"11\"/>";
                case "SuccessIP":
                    return "<img src=\"cid:" + _contentPrefix + $"12\"/>";
                default:
                    return "";
            }
        }

        private static string GetStyle(string valueStr)
        {
            // Statuses with no case here get ALTDefault, including C, Pending and Running, which
            // do have images.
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
                case "NotScheduled":
                    return "ALTNotScheduled";
                default:
                    return "ALTDefault";
            }
        }
    }
}
