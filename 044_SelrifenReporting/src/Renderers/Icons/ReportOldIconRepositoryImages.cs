/*
 * Replaces the PDF icons with older or 56x56 bitmaps, scaled with the same 0.24 factor and −2
 * pinch as the standard icons. The fallback icon and the custom failure icon come from the parent.
 */
using iTextSharp.text;
using System.Drawing;

namespace Selrifen.Reporting.Renderers.Icons
{
    using Image = iTextSharp.text.Image;

    internal class ReportOldIconRepositoryImages : ReportIconRepositoryImages
    {
        /// <summary>
        /// Each call spells out the standard settings, so a 56-pixel icon fits a 15.44-point box.
        /// </summary>
        public override Image RedX { get; } = GetScaledImage(Resources.OldRedX, BaseColor.White, Scale300dpi, -2);

        public override Image GrayCheck { get; } = GetScaledImage(Resources.OldGreyCheck, BaseColor.White, Scale300dpi, -2);

        public override Image UnexpectedMissing { get; } = GetScaledImage(Resources.not_attempted_jobs, BaseColor.White, Scale300dpi, -2);

        public override Image NotScheduled { get; } = GetScaledImage(Resources.ip_partial, BaseColor.White, Scale300dpi, -2);

        public override Image GreenCheck { get; } = GetScaledImage(Resources.OldGreenCheck, BaseColor.White, Scale300dpi, -2);

        public override Image YellowDash { get; } = GetScaledImage(Resources.OldYellowDash, BaseColor.White, Scale300dpi, -2);

        public override Image IpFailed { get; } = GetScaledImage(Resources.ip_failed_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpFuture { get; } = GetScaledImage(Resources.ip_future_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpInProgress { get; } = GetScaledImage(Resources.ip_inprogress_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpMissedWindow { get; } = GetScaledImage(Resources.ip_missedwindow_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpQueued { get; } = GetScaledImage(Resources.ip_queued_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpRestarted { get; } = GetScaledImage(Resources.ip_restarted_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpSuccess { get; } = GetScaledImage(Resources.ip_success_56x56, BaseColor.White, Scale300dpi, -2);

        public override Image IpSevered { get; } = GetScaledImage(Resources.ip_severed_56x56, BaseColor.White, Scale300dpi, -2);

        /// <summary>
        /// The logo is fixed to the built-in PDF logo here, so the parent's PageLogo getter, with
        /// its file copy lookup, is not used for this class.
        /// </summary>
        public override Image PageLogo { get; } = GetScaledImage(Resources.PdfLogo, BaseColor.White, Scale500dpi);

        /// <summary>
        /// Only a parameterless constructor exists, so no supplied logo or failure icon is decoded.
        /// </summary>
        public ReportOldIconRepositoryImages()
        {
        }
    }
}
