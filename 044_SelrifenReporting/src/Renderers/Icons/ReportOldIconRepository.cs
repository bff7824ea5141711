/*
 * Swaps most fixed string icons for older 18x18 resources. It keeps the parent's red X,
 * missing-state icons, fallback icon, custom failure icon and page logo.
 */
namespace Selrifen.Reporting.Renderers.Icons
{
    internal class ReportOldIconRepository : ReportIconRepository
    {
        /// <summary>
        /// RegisterIcons reads these overrides through virtual dispatch; the parent's own
        /// initializers still run and encode the newer images, but the overridden getters no longer
        /// return them.
        /// </summary>
        public override string GrayCheck { get; } = ConvertImageToBase64Png(Resources.OoldGreyCheck_18x18);
        public override string GreenCheck { get; } = ConvertImageToBase64Png(Resources.OldGreenCheck_18x18);
        public override string YellowDash { get; } = ConvertImageToBase64Png(Resources.OldYellowDash_18x18);
        public override string IpFailed { get; } = ConvertImageToBase64Png(Resources.ip_failed_18x18);
        public override string IpFuture { get; } = ConvertImageToBase64Png(Resources.ip_future_18x18);
        public override string IpInProgress { get; } = ConvertImageToBase64Png(Resources.ip_inprogress_18x18);
        public override string IpMissedWindow { get; } = ConvertImageToBase64Png(Resources.ip_missedwindow_18x18);
        public override string IpQueued { get; } = ConvertImageToBase64Png(Resources.ip_queued_18x18);
        public override string IpRestarted { get; } = ConvertImageToBase64Png(Resources.ip_restarted_18x18);
        public override string IpSuccess { get; } = ConvertImageToBase64Png(Resources.ip_success_18x18);
        public override string IpSevered { get; } = ConvertImageToBase64Png(Resources.ip_severed_18x18);


        public ReportOldIconRepository()
        {
        }

        /// <summary>
        /// Passes the logo and failure icon strings straight to the parent, which decodes them.
        /// </summary>
        public ReportOldIconRepository(string pageLogo, string customFailure)
          : base(pageLogo, customFailure)
        {
        }
    }
}
