/*
 * Supplies every report icon as a base64 string of PNG bytes, for outputs that embed images as
 * text. Property initializers encode the fixed icons from built-in resources once per instance.
 * The custom failure icon and the page logo are encoded again on each read from a Bitmap cached in
 * a field.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Selrifen.Reporting.Renderers.Icons
{
    using System.Drawing;

    internal class ReportIconRepository : BaseReportIconRepository<string>
    {
        /// <summary>
        /// Filled from the constructor arguments, or on the first read of the matching property.
        /// </summary>
        private Bitmap _customRedX;
        private Bitmap _imageLogo;

        public override string RedX { get; } = ConvertImageToBase64Png((Resources.redx));

        public override string GrayCheck { get; } = ConvertImageToBase64Png((Resources.graycheck));

        public override string GreenCheck { get; } = ConvertImageToBase64Png((Resources.greencheck));

        public override string UnexpectedMissing { get; } = ConvertImageToBase64Png(Resources.not_attempted_jobs);

        public override string NotScheduled { get; } = ConvertImageToBase64Png(Resources.ip_partial);

        public override string YellowDash { get; } = ConvertImageToBase64Png((Resources.yellowdash));

        public override string IpFailed { get; } = ConvertImageToBase64Png((Resources.ip_failed));

        public override string IpFuture { get; } = ConvertImageToBase64Png((Resources.ip_future));

        public override string IpInProgress { get; } = ConvertImageToBase64Png((Resources.ip_inprogress));

        public override string IpMissedWindow { get; } = ConvertImageToBase64Png((Resources.ip_missedwindow));

        public override string IpQueued { get; } = ConvertImageToBase64Png((Resources.ip_queued));

        public override string IpRestarted { get; } = ConvertImageToBase64Png((Resources.ip_restarted));

        public override string IpSuccess { get; } = ConvertImageToBase64Png((Resources.ip_success));

        public override string IpSevered { get; } = ConvertImageToBase64Png((Resources.ip_severed));

        public override string MissingMapping { get; } = ConvertImageToBase64Png((Resources.note_18x18));

        public ReportIconRepository()
        {
          
        }

        /// <summary>
        /// Decodes the supplied base64 strings into the cached bitmaps that CustomRedX and PageLogo
        /// read.
        /// </summary>
        public ReportIconRepository(string imageLogo, string customRedX)
        {
            _imageLogo = FormatterUtils.ConvertBase64ToBitmap(imageLogo);
            _customRedX = FormatterUtils.ConvertBase64ToBitmap(customRedX);
        }

        /// <summary>
        /// While the cached bitmap is null, it is loaded once through GetAlternateImage with the
        /// built-in red X as the default; after that the same bitmap is re-encoded on every read.
        /// </summary>
        public override string CustomRedX => ConvertImageToBase64Png(_customRedX ?? (_customRedX = GetAlternateImage(Resources.redx, @"\..\WebUI\Images\custom_failure_icon.png")));

        public override string PageLogo => ConvertImageToBase64Png(_imageLogo ?? (_imageLogo = GetAlternateImage(Resources.SELRIFEN, @"\..\WebUI\Images\pdflogo.png")));


        protected static string ConvertImageToBase64Png(Image original)
        {
            return ConvertImageToBase64(original, ImageFormat.Png);
        }

        /// <summary>
        /// Draws the image into a new Bitmap and encodes that copy, so the caller's image is only
        /// read; the copy and the stream are disposed before returning. The result is plain base64
        /// with no data-URI prefix.
        /// </summary>
        protected static string ConvertImageToBase64(Image original, ImageFormat imageFormat)
        {
            using (var clone = new Bitmap(original))
            using (var ms = new MemoryStream())
            {
                clone.Save(ms, imageFormat);
                var imageBytes = ms.ToArray();
                return Convert.ToBase64String(imageBytes, 0, imageBytes.Length);
            }
        }
    }
}
