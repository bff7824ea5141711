/*
 * Exposes the assembly's embedded resources through a static facade. String members return the
 * text stored under the same name, and image members fetch the stored object and cast it to a
 * Bitmap. Public members are mail message texts, error texts and the embedded HTML styles. The
 * HTML templates, the embedded JavaScript and all images stay internal to the assembly. Nothing is
 * cached here, so every read goes back to the generated resource class.
 */
namespace Selrifen.Reporting
{
    /// <summary>
    /// Members mirror the resource keys by name, so adding a resource here means adding a
    /// forwarding property with the same key.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Reads through on every access; if the stored object is not a Bitmap the cast throws
        /// InvalidCastException, and a null object is returned as null.
        /// </summary>
        internal static System.Drawing.Bitmap SELRIFEN
        {
            get
            {
                // Every image getter in this class follows this shape: read as object, then cast,
                // so a type mismatch surfaces at the getter rather than at the caller.
                object obj = Selrifen.Reporting.Properties.Resources.SELRIFEN;
                return (System.Drawing.Bitmap) obj;
            }
        }

        /// <summary>
        /// Internal, unlike the style strings below, so the script text can only be read inside
        /// this assembly.
        /// </summary>
        internal static string EmbeddedHtmlJavascript => Selrifen.Reporting.Properties.Resources.EmbeddedHtmlJavascript;

        /// <summary>
        /// EmbeddedHtmlStyles and EmbeddedHtmlStylesLegacy are separate texts; this class does not
        /// choose between them.
        /// </summary>
        public static string EmbeddedHtmlStyles => Selrifen.Reporting.Properties.Resources.EmbeddedHtmlStyles;

        public static string EmbeddedHtmlStylesLegacy => Selrifen.Reporting.Properties.Resources.EmbeddedHtmlStylesLegacy;

        /// <summary>
        /// Error texts are returned exactly as stored; this class applies no formatting to them.
        /// </summary>
        public static string ErrorMessage_Mail => Selrifen.Reporting.Properties.Resources.ErrorMessage_Mail;

        public static string ErrorMessage_RFX_Criteria_Missing => Selrifen.Reporting.Properties.Resources.ErrorMessage_RFX_Criteria_Missing;

        public static string ErrorMessage_RFX_SavedReport_NoEmailAddress => Selrifen.Reporting.Properties.Resources.ErrorMessage_RFX_SavedReport_NoEmailAddress;

        public static string ErrorMessage_RFX_WrongDuration => Selrifen.Reporting.Properties.Resources.ErrorMessage_RFX_WrongDuration;

        public static string ErrorMessage_UIMetadata_CustomizationInvalid => Selrifen.Reporting.Properties.Resources.ErrorMessage_UIMetadata_CustomizationInvalid;

        public static string ErrorMessage_UIMetadataIsNotFound => Selrifen.Reporting.Properties.Resources.ErrorMessage_UIMetadataIsNotFound;

        /// <summary>
        /// Same read-and-cast pattern as SELRIFEN, with the name kept exactly as the resource key.
        /// </summary>
        internal static System.Drawing.Bitmap graycheck
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.graycheck;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap greencheck
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.greencheck;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap help
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.help;
                return (System.Drawing.Bitmap) obj;
            }
        }

        /// <summary>
        /// Format string filled positionally with thirteen icon images by
        /// HighChartsReportExporter.BuildDocumentStartHtml; its placeholders must stay in step with
        /// that argument list.
        /// </summary>
        internal static string HtmlEmailReports_CssStyleBlock => Selrifen.Reporting.Properties.Resources.HtmlEmailReports_CssStyleBlock;

        internal static string HtmlEmailReports_CssTableCellIconFormat => Selrifen.Reporting.Properties.Resources.HtmlEmailReports_CssTableCellIconFormat;

        /// <summary>
        /// Closing markup that BuildDocumentCloseHtml writes last; it must pair with
        /// HtmlEmailReports_HtmlStartTags.
        /// </summary>
        internal static string HtmlEmailReports_HtmlEndTags => Selrifen.Reporting.Properties.Resources.HtmlEmailReports_HtmlEndTags;

        /// <summary>
        /// Opening markup written first by BuildDocumentStartHtml, before the head and style block
        /// it appends itself.
        /// </summary>
        internal static string HtmlEmailReports_HtmlStartTags => Selrifen.Reporting.Properties.Resources.HtmlEmailReports_HtmlStartTags;

        internal static string HtmlEmailReports_TableCellFormat => Selrifen.Reporting.Properties.Resources.HtmlEmailReports_TableCellFormat;

        internal static string HtmlEmailReports_TableStatusCellFormat => Selrifen.Reporting.Properties.Resources.HtmlEmailReports_TableStatusCellFormat;

        /// <summary>
        /// The ip_ images each come as a base entry plus _18x18 and _56x56 entries, and each is
        /// fetched and cast separately.
        /// </summary>
        internal static System.Drawing.Bitmap ip_failed
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_failed;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_failed_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_failed_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_failed_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_failed_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_future
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_future;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_future_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_future_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_future_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_future_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_inprogress
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_inprogress;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_inprogress_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_inprogress_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_inprogress_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_inprogress_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_missedwindow
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_missedwindow;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_missedwindow_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_missedwindow_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_missedwindow_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_missedwindow_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_queued
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_queued;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_queued_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_queued_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_queued_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_queued_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_restarted
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_restarted;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_restarted_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_restarted_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_restarted_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_restarted_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_severed
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_severed;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_severed_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_severed_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_severed_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_severed_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_success
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_success;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_success_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_success_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap ip_success_56x56
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_success_56x56;
                return (System.Drawing.Bitmap) obj;
            }
        }

        /// <summary>
        /// Message texts are public, so code outside this assembly can read them directly.
        /// </summary>
        public static string Message_Annt_MailingAnnotationBody => Selrifen.Reporting.Properties.Resources.Message_Annt_MailingAnnotationBody;

        public static string Message_Annt_MailingEditedAnnotationSubj => Selrifen.Reporting.Properties.Resources.Message_Annt_MailingEditedAnnotationSubj;

        public static string Message_Annt_MailingNewAnnotationSubj => Selrifen.Reporting.Properties.Resources.Message_Annt_MailingNewAnnotationSubj;

        public static string Message_RFX_DashboardTitle => Selrifen.Reporting.Properties.Resources.Message_RFX_DashboardTitle;

        public static string Message_RFX_LinkToSavedReportText_Format => Selrifen.Reporting.Properties.Resources.Message_RFX_LinkToSavedReportText_Format;

        public static string Message_RFX_MailingDashboardBody => Selrifen.Reporting.Properties.Resources.Message_RFX_MailingDashboardBody;

        public static string Message_RFX_MailingReportAttachmentFYI => Selrifen.Reporting.Properties.Resources.Message_RFX_MailingReportAttachmentFYI;

        public static string Message_RFX_MailingReportBody => Selrifen.Reporting.Properties.Resources.Message_RFX_MailingReportBody;

        public static string Message_RFX_MailingReportSubj => Selrifen.Reporting.Properties.Resources.Message_RFX_MailingReportSubj;

        public static string Message_RFX_MalingDashboardSubj => Selrifen.Reporting.Properties.Resources.Message_RFX_MalingDashboardSubj;

        internal static System.Drawing.Bitmap not_attempted_jobs
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.not_attempted_jobs;
                return (System.Drawing.Bitmap) obj;
            }
        }

        /// <summary>
        /// Unlike the other ip_ images, ip_partial has no sized entries in this class.
        /// </summary>
        internal static System.Drawing.Bitmap ip_partial
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.ip_partial;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap note_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.note_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        /// <summary>
        /// The Old images form a separate set beside redx, greencheck, graycheck and yellowdash;
        /// this class does not choose between the sets.
        /// </summary>
        internal static System.Drawing.Bitmap OldGreenCheck
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OldGreenCheck;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap OldGreenCheck_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OldGreenCheck_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap OldGreyCheck
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OldGreyCheck;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap OldRedX
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OldRedX;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap OldYellowDash
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OldYellowDash;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap OldYellowDash_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OldYellowDash_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap OoldGreyCheck_18x18
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.OoldGreyCheck_18x18;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap PdfLogo
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.PdfLogo;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap redx
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.redx;
                return (System.Drawing.Bitmap) obj;
            }
        }

        internal static System.Drawing.Bitmap yellowdash
        {
            get
            {
                object obj = Selrifen.Reporting.Properties.Resources.yellowdash;
                return (System.Drawing.Bitmap) obj;
            }
        }
    }
}
