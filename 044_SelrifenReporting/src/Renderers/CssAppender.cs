/*
 * Builds the <style> block of an HTML report: a CSS resource given at construction, followed by
 * one icon rule per report status. Each rule is made by formatting one shared resource format
 * string with a status key and an icon string from the icon repository. AppendCss writes the rules
 * into the caller's StringBuilder in a fixed order. The status keys are the same strings
 * EmailHtmlRenderer switches on, such as "F", "S" and "FailedIP". The class also exposes the
 * repository's page logo and lets callers ask whether a status has an icon.
 */
using Selrifen.Reporting.Renderers.Icons;
using System.Text;

namespace Selrifen.Reporting.Renderers
{
    internal class CssAppender : ICssAppender
    {
        /// <summary>
        /// Source of every icon string used in the rules and of the page logo; HasIconNameMapping
        /// also looks statuses up here.
        /// </summary>
        protected readonly IReportIconRepository<string> IconRepository;
        /// <summary>
        /// Stylesheet text written verbatim ahead of the icon rules.
        /// </summary>
        protected readonly string CssResource;

        /// <summary>
        /// Each icon property rebuilds its rule on every read, with the status key as format
        /// argument 0 and the repository icon as argument 1. Because the properties are virtual, a
        /// subclass can swap one rule without touching AppendCss.
        /// </summary>
        protected virtual string IconCellFailed
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "F", IconRepository.RedX); }
        }

        protected virtual string IconCellCustomFailed
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "CustomF",
                    IconRepository.CustomRedX);
            }
        }

        protected virtual string IconCellSuccess
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "S", IconRepository.GreenCheck); }
        }

        protected virtual string IconCellPartial
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "P", IconRepository.YellowDash); }
        }

        protected virtual string IconCellExecuted
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "E", IconRepository.GrayCheck); }
        }

        /// <summary>
        /// Key "N" reuses the green check, so it gets the same icon as "S".
        /// </summary>
        protected virtual string IconCell_N
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "N",
                    IconRepository.GreenCheck);
            }
        }

        protected virtual string IconCell_UnexpectedMissing
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "UnexpectedMissing",
                    IconRepository.UnexpectedMissing);
            }
        }

        protected virtual string IconCell_NotScheduled
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "NotScheduled",
                    IconRepository.NotScheduled);
            }
        }

        /// <summary>
        /// Key "C" shares the missing-mapping icon with IconCellMissingMapping; only the key
        /// differs.
        /// </summary>
        protected virtual string IconCell_C
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "C",
                    IconRepository.MissingMapping);
            }
        }

        protected virtual string IconCellPending
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "Pending", IconRepository.IpQueued); }
        }

        protected virtual string IconCellRunning
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "Running", IconRepository.IpInProgress); }
        }

        protected virtual string IconCellFailedIP
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "FailedIP", IconRepository.IpFailed); }
        }

        protected virtual string IconCellFuture
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "Future", IconRepository.IpFuture); }
        }

        protected virtual string IconCellMissedWindow
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "MissedWindow",
                    IconRepository.IpMissedWindow);
            }
        }

        protected virtual string IconCellSuccessIP
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "SuccessIP", IconRepository.IpSuccess);
            }
        }

        protected virtual string IconCellRestarted
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "Restarted", IconRepository.IpRestarted); }
        }

        protected virtual string IconCellSevered
        {
            get { return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, "Severed", IconRepository.IpSevered); }
        }

        /// <summary>
        /// The key comes from MissingStatus, so with its default value this rule uses the key
        /// "MissingMapping".
        /// </summary>
        protected virtual string IconCellMissingMapping
        {
            get
            {
                return string.Format(Resources.HtmlEmailReports_CssTableCellIconFormat, MissingStatus,
                    IconRepository.MissingMapping);
            }
        }

        public string PageLogo
        {
            get { return IconRepository.PageLogo; }
        }

        /// <summary>
        /// Status key for a missing mapping; it is read-only and fixed when the object is built.
        /// </summary>
        public string MissingStatus { get; } = "MissingMapping";

        public CssAppender(IReportIconRepository<string> iconRepo, string cssResource)
        {
            IconRepository = iconRepo;
            CssResource = cssResource;
        }

        /// <summary>
        /// Writes the whole block into sb and returns the same builder so calls can be chained.
        /// Each rule goes on its own line, and the icon rules follow CssResource in the order
        /// listed.
        /// </summary>
        public StringBuilder AppendCss(StringBuilder sb)
        {
            sb.AppendLine(@"<style>");

            sb.AppendLine(CssResource);
            sb.AppendLine(IconCellFailed);
            sb.AppendLine(IconCellCustomFailed);
            sb.AppendLine(IconCellSuccess);
            sb.AppendLine(IconCellPartial);
            sb.AppendLine(IconCellExecuted);
            sb.AppendLine(IconCell_N);
            sb.AppendLine(IconCell_UnexpectedMissing);
            sb.AppendLine(IconCell_NotScheduled);
            sb.AppendLine(IconCell_C);
            sb.AppendLine(IconCellPending);
            sb.AppendLine(IconCellRunning);
            sb.AppendLine(IconCellFailedIP);
            sb.AppendLine(IconCellFuture);
            sb.AppendLine(IconCellMissedWindow);
            sb.AppendLine(IconCellSuccessIP);
            sb.AppendLine(IconCellRestarted);
            sb.AppendLine(IconCellSevered);
            sb.AppendLine(IconCellMissingMapping);

            sb.AppendLine(@"</style>");

            return sb;
        }

        /// <summary>
        /// True when the repository has an entry for status. It checks the repository only, not the
        /// keys written by AppendCss.
        /// </summary>
        public bool HasIconNameMapping(string status)
        {
            return IconRepository.ContainsKey(status);
        }
    }
}
