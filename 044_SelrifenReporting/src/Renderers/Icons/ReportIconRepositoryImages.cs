/*
 * Supplies report icons as iTextSharp images for PDF output, each built from a built-in Bitmap and
 * scaled to a size in points. Property initializers convert the fixed icons once per instance. The
 * custom failure icon and the page logo are built on first read and then cached in fields.
 */
using iTextSharp.text;
using System.Drawing;

namespace Selrifen.Reporting.Renderers.Icons
{
    using Image = iTextSharp.text.Image;

    internal class ReportIconRepositoryImages : BaseReportIconRepository<Image>
    {
        /// <summary>
        /// PDF sizes are in points of 1/72 inch, so one pixel at 300 dpi is 72/300 = 0.24 points
        /// and one pixel at 500 dpi is 72/500 = 0.144 points.
        /// </summary>
        protected const float Scale300dpi = (float)0.24;
        protected const float Scale500dpi = (float)0.144;

        private Image _customRedX;
        private Image _imageLogo;

        public override Image RedX { get; } = GetStandardScaledImage(Resources.redx);

        public override Image GrayCheck { get; } = GetStandardScaledImage(Resources.graycheck);

        public override Image GreenCheck { get; } = GetStandardScaledImage(Resources.greencheck);

        public override Image UnexpectedMissing { get; } = GetStandardScaledImage(Resources.not_attempted_jobs);

        public override Image NotScheduled { get; } = GetStandardScaledImage(Resources.ip_partial);

        public override Image YellowDash { get; } = GetStandardScaledImage(Resources.yellowdash);

        public override Image IpFailed { get; } = GetStandardScaledImage(Resources.ip_failed);

        public override Image IpFuture { get; } = GetStandardScaledImage(Resources.ip_future);

        public override Image IpInProgress { get; } = GetStandardScaledImage(Resources.ip_inprogress);

        public override Image IpMissedWindow { get; } = GetStandardScaledImage(Resources.ip_missedwindow);

        public override Image IpQueued { get; } = GetStandardScaledImage(Resources.ip_queued);

        public override Image IpRestarted { get; } = GetStandardScaledImage(Resources.ip_restarted);

        public override Image IpSuccess { get; } = GetStandardScaledImage(Resources.ip_success);

        public override Image IpSevered { get; } = GetStandardScaledImage(Resources.ip_severed);

        public override Image MissingMapping { get; } = GetStandardScaledImage(Resources.note_18x18);

        public ReportIconRepositoryImages()
        {
          
        }

        /// <summary>
        /// Decodes the supplied base64 strings straight into the cached images; this class does not
        /// scale them.
        /// </summary>
        public ReportIconRepositoryImages(string imageLogo, string customRedX)
        {
            _imageLogo = FormatterUtils.ConvertBase64ToImage(imageLogo); 
            _customRedX = FormatterUtils.ConvertBase64ToImage(customRedX);
        }


        /// <summary>
        /// Reads the failure icon from beside the assembly rather than from the shared copy folder,
        /// then scales it like the standard icons.
        /// </summary>
        public override Image CustomRedX => _customRedX ?? (_customRedX = GetStandardScaledImage(GetAlternateImageCustomFailureIcon(Resources.redx, @"\..\WebUI\images\custom_failure_icon.png")));

        /// <summary>
        /// The logo uses the shared copy from GetAlternateImage and the 500 dpi scale with no
        /// pinch.
        /// </summary>
        public override Image PageLogo => _imageLogo ?? (_imageLogo = GetScaledImage(GetAlternateImage(Resources.PdfLogo, @"\..\WebUI\Images\pdflogo.png"), BaseColor.White, Scale500dpi));

        protected static Image GetStandardScaledImage(Bitmap bmp)
        {
            return GetScaledImage(bmp, BaseColor.White, Scale300dpi, -2);
        }

        /// <summary>
        /// The box is the pixel size times scale minus pinch, so a negative pinch enlarges it, and
        /// ScaleToFit keeps the aspect ratio inside that box. Example: a 56-pixel side with the
        /// standard settings gives 56 × 0.24 − (−2) = 15.44 points.
        /// </summary>
        protected static Image GetScaledImage(Bitmap bmp, BaseColor color, float scale = 1, int pinch = 0)
        {
            var im = PdfImageConverter.GetInstance(bmp, color);
            var desiredWidth = bmp.Width * scale - pinch;
            var desiredHeight = bmp.Height * scale - pinch;

            im.ScaleToFit(desiredWidth, desiredHeight);

            return im;
        }
    }
}
