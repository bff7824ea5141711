/*
 * Turns a requested file type plus a set of feature flags into a concrete renderer, and supplies
 * the plain-text cell formatter those renderers use. CreateRenderer dispatches on the file-type
 * string to private builders. The HTML builders first pick an icon repository through
 * GetIconRepository, then hand that one instance to both a CssAppender and the renderer.
 * TextFormatterFactory registers an extra BackupDate formatter by name when it is constructed, and
 * it overrides the base class's column formatters to turn raw cell values into text. Many of those
 * overrides map numeric codes to words or to ~!key!~ icon markers.
 */
namespace Selrifen.Reporting.Renderers
{
    using System;
    using System.Collections.Generic;
    using Selrifen.Reporting.Renderers.Icons;
    using Entities.Reports;
    using Common;

    /// <summary>
    /// Provides a set of functions for dealing with the creation of IRenderer instances.
    /// </summary>
    public static class RenderFactory
    {
        /// <summary>
        /// Creates a rendering component based off the parameters supplied by the user.
        /// </summary>
        /// <param name="fileType">The type of file to output.</param>
        /// <param name="Use2020ReportExportFormat">Flag to determine if we should use the new export formatting</param>
        /// <param name="MaxImagesInExportEmbeddedHtml">Setting of how many images to show in the export as embeded html formety.</param>
        /// <param name="Use2020ReportExportPDF">Flag to determine if we should use the new PDF export</param>
        /// <param name="Use2020ReportExportText">Flag to determine if we should use the new text export</param>
        /// <param name="Use2020ReportIcons">Flag to determine if we should use the new icons</param>
        /// <param name="isAltaVexReport">Is report called through AltaVex </param>
        /// <param name="logoBase64">Report cover page logo</param>
        /// <param name="customFailure">The custom failure setting for reports</param>
        /// <returns></returns>
        public static IRenderer CreateRenderer(string fileType, bool Use2020ReportExportFormat, string MaxImagesInExportEmbeddedHtml, bool Use2020ReportExportPDF, bool Use2020ReportExportText, bool Use2020ReportIcons, bool useNewLookInEmailAndExports, bool isAltaVexReport = false, string logoBase64 = null, string customFailure = null)
        {
            // Matching is exact and case-sensitive, so "PDF", "Html" or a null fileType reaches
            // the default branch and throws.
            switch (fileType)
            {
                case "pdf":
                    // The PDF path ignores useNewLookInEmailAndExports and
                    // Use2020ReportExportFormat. Only the PDF and icon flags, the logo and the
                    // failure setting reach it.
                    return GetPdfRenderer(Use2020ReportExportPDF, Use2020ReportIcons, logoBase64, customFailure);

                case "csv":
                    // csv and txt differ only in the separator string; both get the text-export
                    // flag and a fresh TextFormatterFactory.
                    return GetTextRenderer(",", Use2020ReportExportText);

                case "txt":
                    return GetTextRenderer(" | ", Use2020ReportExportText);

                case "htm":
                case "html":
                case "html_a":
                    // Web-page exports use the AltaVex renderers only when isAltaVexReport is set; the
                    // same three file types are handled either way.
                    if (!isAltaVexReport)
                        return GetHtmlRenderer(useNewLookInEmailAndExports, Use2020ReportExportFormat, Use2020ReportIcons, logoBase64, customFailure);

                    // AltaVex AJAX reports
                    return GetAltaVexHtmlRenderer(useNewLookInEmailAndExports, Use2020ReportExportFormat, Use2020ReportIcons, logoBase64, customFailure);

                // html_i always goes to the e-mail builder, whatever isAltaVexReport says, and it
                // is the only type that uses MaxImagesInExportEmbeddedHtml.
                case "html_i":
                    return GetEmailHtmlRenderer(useNewLookInEmailAndExports, Use2020ReportExportFormat, MaxImagesInExportEmbeddedHtml, Use2020ReportIcons, logoBase64, customFailure);

                case "xlsx":
                    // Excel output takes only the logo; every feature flag and customFailure is
                    // ignored for xlsx.
                    return new ExcelRenderer(logoBase64);

                default:
                    // The second argument names the offending parameter, so it appears as the
                    // exception's ParamName.
                    throw new ArgumentException("File type is not supported: " + fileType, "fileType");
            }
        }

        /// <summary>
        /// Picks the string-keyed icon repository for the HTML renderers. Both variants receive the
        /// same logo and custom-failure values, so the flag only chooses between the old and new
        /// icon sets.
        /// </summary>
        internal static IReportIconRepository<string> GetIconRepository(bool Use2020ReportIcons, string logoBase64, string customFailure)
        {
            if(!Use2020ReportIcons)
                return new ReportOldIconRepository(logoBase64, customFailure);

            return new ReportIconRepository(logoBase64, customFailure);
        }

        /// <summary>
        /// With Use2020ReportExportPDF off, the old renderer is built with no icons, logo or
        /// failure setting, so those inputs matter only when the flag is on. With it on, the old
        /// image repository still ignores logoBase64 and customFailure; only the new one receives
        /// them.
        /// </summary>
        private static IRenderer GetPdfRenderer(bool Use2020ReportExportPDF, bool Use2020ReportIcons, string logoBase64, string customFailure)
        {
            if (!Use2020ReportExportPDF)
                return new OldPdfRenderer();

            // The cast gives both branches of the conditional the shared interface type, so one
            // expression can yield either repository.
            return new PdfRenderer(!Use2020ReportIcons
                ? (IReportIconRepository<iTextSharp.text.Image>)new ReportOldIconRepositoryImages()
                : new ReportIconRepositoryImages(logoBase64, customFailure));
        }

        private static IRenderer GetTextRenderer(string separater, bool Use2020ReportExportText)
        {
            // Each call builds its own TextFormatterFactory, so no formatter registrations are
            // shared between renderers.
            return new TextRenderer(new TextFormatterFactory(), separater, Use2020ReportExportText);
        }

        private static IRenderer GetHtmlRenderer(
            bool useNewLookInEmailAndExports,
            bool Use2020ReportExportFormat,
            bool Use2020ReportIcons,
            string logoBase64,
            string customFailure
        )
        {
            // With the 2020 format flag off, the old renderer is returned regardless of the look
            // and icon flags. The same rule applies to the AltaVex and e-mail variants.
            if (!Use2020ReportExportFormat)
                return new OldHtmlRenderer();

            // One repository instance goes to both the CssAppender and the renderer, so the
            // stylesheet and the rendered cells draw icons from the same set.
            var iconRepository = GetIconRepository(Use2020ReportIcons, logoBase64, customFailure);

            // The look flag chooses the renderer class and the stylesheet resource:
            // EmbeddedHtmlStyles for the new look, EmbeddedHtmlStylesLegacy otherwise.
            if (useNewLookInEmailAndExports)
                return new NewHtmlRenderer(new CssAppender(iconRepository, Resources.EmbeddedHtmlStyles), new JsAppender(), iconRepository, new TextFormatterFactory());

            return new HtmlRenderer(new CssAppender(iconRepository, Resources.EmbeddedHtmlStylesLegacy), new JsAppender(), iconRepository, new TextFormatterFactory());
        }

        /// <summary>
        /// Follows the same decision path as GetHtmlRenderer and differs only in the two renderer
        /// classes it can return, so flag handling changed in one should be mirrored here.
        /// </summary>
        private static IRenderer GetAltaVexHtmlRenderer(
            bool useNewLookInEmailAndExports,
            bool Use2020ReportExportFormat,
            bool Use2020ReportIcons,
            string logoBase64,
            string customFailure
        )
        {
            if (!Use2020ReportExportFormat)
                return new OldHtmlRenderer();

            var iconRepository = GetIconRepository(Use2020ReportIcons, logoBase64, customFailure);

            if (useNewLookInEmailAndExports)
                return new NewAltaVexHtmlRenderer(new CssAppender(iconRepository, Resources.EmbeddedHtmlStyles), new JsAppender(), iconRepository, new TextFormatterFactory());

            return new AltaVexHtmlRenderer(new CssAppender(iconRepository, Resources.EmbeddedHtmlStylesLegacy), new JsAppender(), iconRepository, new TextFormatterFactory());
        }

        /// <summary>
        /// Differs from the other HTML builders in using EmailJsAppender and in passing an image
        /// limit to both renderer classes.
        /// </summary>
        private static IRenderer GetEmailHtmlRenderer(
            bool useNewLookInEmailAndExports,
            bool Use2020ReportExportFormat,
            string MaxImagesInExportEmbeddedHtml,
            bool Use2020ReportIcons,
            string logoBase64,
            string customFailure
        )
        {
            if (!Use2020ReportExportFormat)
                return new OldHtmlRenderer();

            // A missing or non-numeric setting gives a limit of 0: null or "ten" gives 0, "25"
            // gives 25, and "-3" parses and passes through as -3.
            var imageLimit = int.TryParse(MaxImagesInExportEmbeddedHtml, out int res) ? res : 0;
            var iconRepository = GetIconRepository(Use2020ReportIcons, logoBase64, customFailure);
            if (useNewLookInEmailAndExports)
                return new NewEmailHtmlRenderer(new CssAppender(iconRepository, Resources.EmbeddedHtmlStyles), new EmailJsAppender(), iconRepository, new TextFormatterFactory(), imageLimit);

            return new EmailHtmlRenderer(new CssAppender(iconRepository, Resources.EmbeddedHtmlStylesLegacy), new EmailJsAppender(), iconRepository, new TextFormatterFactory(), imageLimit);
        }
    }

    internal class TextFormatterFactory : CellFormatterFactory<string>
    {
        public TextFormatterFactory()
        {
            // Registers BackupDate in the base class's FormattersByName under the key
            // "BackupDate". No override here calls it, so that name is its only entry point.
            FormattersByName.Add("BackupDate", new Formatter<string>(BackupDate));
        }

        protected override string Default(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Null becomes an empty string; any other value uses its own ToString.
            return (value ?? "").ToString();
        }

        protected string BackupDate(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Keeps the text before the first space, so "day time" gives "day". Split returns at
            // least one element, so an empty or space-free value comes back whole.
            var shortDate = (value ?? "").ToString().Split(' ');
            return shortDate[0];
        }

        protected override string DataCollectionStatus(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            var sValue = (value ?? "").ToString();

            // Matches the value's text exactly. Codes 0 and 1000 both read Successful, while 4, an
            // empty value from null, or a decimal such as 0.0 printing as "0.0" all fall to Never
            // Processed.
            switch (sValue)
            {
                case "-1": return "All";
                case "0": return "Successful";
                case "1": return "In Progress";
                case "2": return "Failed";
                case "3": return "Pending";
                case "5": return "Stopped";
                case "1000": return "Successful";
                case "1001": return "Archive File Not Found";
                default: return "Never Processed";
            }
        }

        protected override string DataCollectionStatusNoLink(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Returns exactly the text DataCollectionStatus gives for the same value.
            return DataCollectionStatus(value, row, r, colName);
        }

        protected override string ErrorText(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Error text is written as it stands through Default, so null becomes empty.
            return Default(value, row, r, colName);
        }

        protected override string Severity(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            var sValue = (value ?? "").ToString();

            // Only "1" and "2" are named; every other value, including null, reads Info.
            switch (sValue)
            {
                case "1":
                    return "Error";
                case "2":
                    return "Warning";
                default:
                    return "Info";
            }
        }

        /// <summary>
        /// Turns a status value into an icon key, or into yes or no for the column named "!".
        /// Numeric text goes through the switch, non-numeric text becomes the key itself, and only
        /// keys on the regular-expression list get wrapped.
        /// </summary>
        protected override string ImageMapping(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            var sValue = (value ?? "").ToString();
            // In the "!" column only the exact text "1" gives yes; "true", "01" or null give no.
            if (colName == "!")
            {
                if (sValue == "1")
                    return "yes";
                return "no";
            }

            // P stays as the key when the value parses as a number the switch does not list: 42
            // keeps "P" and comes back as "~!P!~".
            var iKey = "P";

            // Numeric text such as "1" goes through the switch and becomes S, then "~!S!~". Other
            // text skips the switch: "E" gives "~!E!~", "X" stays "X", and an empty value from
            // null stays empty.
            if (!double.TryParse(sValue, out var dKey))
                iKey = sValue;
            else
                switch (dKey)
                {
                    case 0: iKey = "F"; break;
                    case 1: iKey = "S"; break;
                    case 99: iKey = "C"; break;
                    case 2: iKey = "ipt_Future"; break;
                    case 3: iKey = "ipt_Pending"; break;
                    case 4: iKey = "ipt_Running"; break;
                    case 5: iKey = "ipt_SuccessIP"; break;
                    case 6: iKey = "ipt_FailedIP"; break;
                    case 7: iKey = "ipt_MissedWindow"; break;
                    case 8: iKey = "ipt_Restarted"; break;
                    case 9: iKey = "ipt_Severed"; break;
                    case -999: iKey = "UnexpectedMissing"; break;
                    case -888: iKey = "NotScheduled"; break;
                    // Otherwise, go with what's there, prob. "0"...
                }

            // The ^ and $ anchors accept only a whole key from the list, so partial matches like
            // "SX" are returned unwrapped.
            if (System.Text.RegularExpressions.Regex.IsMatch(iKey, @"^(F|S|P|E|N|C|UnexpectedMissing|NotScheduled|ipt_Pending|ipt_Running|ipt_FailedIP|ipt_Future|ipt_MissedWindow|ipt_SuccessIP|ipt_Restarted|ipt_Severed){1}$"))
            {
                iKey = "~!" + iKey + "!~";
            }

            return iKey;
        }

        // Specific formatter to edit changed colors for ImageMissedBackup
        protected override string ImageMissedBackupMapping(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Repeats ImageMapping step for step, so a key added or changed in one must be copied
            // to the other to keep both columns in agreement.
            var sValue = (value ?? "").ToString();
            if (colName == "!")
            {
                if (sValue == "1")
                    return "yes";
                return "no";
            }

            var iKey = "P";

            if (!double.TryParse(sValue, out var dKey))
                iKey = sValue;
            else
                switch (dKey)
                {
                    case 0: iKey = "F"; break;
                    case 1: iKey = "S"; break;
                    case 99: iKey = "C"; break;
                    case 2: iKey = "ipt_Future"; break;
                    case 3: iKey = "ipt_Pending"; break;
                    case 4: iKey = "ipt_Running"; break;
                    case 5: iKey = "ipt_SuccessIP"; break;
                    case 6: iKey = "ipt_FailedIP"; break;
                    case 7: iKey = "ipt_MissedWindow"; break;
                    case 8: iKey = "ipt_Restarted"; break;
                    case 9: iKey = "ipt_Severed"; break;
                    case -999: iKey = "UnexpectedMissing"; break;
                    case -888: iKey = "NotScheduled"; break;
                    // Otherwise, go with what's there, prob. "0"...
                }

            if (System.Text.RegularExpressions.Regex.IsMatch(iKey, @"^(F|S|P|E|N|C|UnexpectedMissing|NotScheduled|ipt_Pending|ipt_Running|ipt_FailedIP|ipt_Future|ipt_MissedWindow|ipt_SuccessIP|ipt_Restarted|ipt_Severed){1}$"))
            {
                iKey = "~!" + iKey + "!~";
            }

            return iKey;
        }

        protected override string DPMRPStatus(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // The value is first reshaped by FormatterUtils.DPMRPStatus, and the result goes
            // through ImageMapping, so the "!" column and icon-key rules above apply to it.
            var finalValue = FormatterUtils.DPMRPStatus(value, row, r, colName);
            return ImageMapping(finalValue, row, r, colName);
        }

        protected override string ByteCount(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // The ByteCount variants differ in the string handed to FormatterUtils.ByteCount, in
            // whether null is first turned into an empty string, and, for the negative variant, in
            // the extra false argument.
            return FormatterUtils.ByteCount(value, row, r, colName, "Unavailable");
        }

        protected override string ByteCountNullBlank(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.ByteCount(value, row, r, colName, string.Empty);
        }

        protected override string ByteCountUnlimited(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.ByteCount(value, row, r, colName, "Unlimited");
        }

        protected override string ByteCountUnavailable(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable");
        }

        protected override string ByteCountNegativeUnavailable(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Same as ByteCountUnavailable, but negative counts other than -1 are shown.
            return FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", false);
        }

        protected override string MegaByteCount(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.MegaByteCount(value, row, r, colName, "Unavailable");
        }

        protected override string FileCount(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            var sValue = (value ?? "").ToString();
            // Only the exact text "-1" is replaced, and with lowercase "unavailable"; "-2" stays
            // "-2" and null gives an empty string.
            if (sValue == "-1") sValue = "unavailable";

            return sValue;
        }

        protected override string Minutes(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.Minutes(value, row, r, colName);
        }

        protected override string DurationNumber(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.DurationNumber(value, row, r, colName);
        }

        protected override string DateTimeValue(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName, string formatterShortDatetimeValue, string formatterDatetimeValue)
        {
            var dtFormatValue = "";

            // Null gives an empty string, and any non-null value is unboxed as DateTime, so a
            // value of any other type throws InvalidCastException. Columns that
            // FormatterUtils.IsBackupDayColumn accepts get the short format string; all others get
            // the full one.
            if (value != null)
                dtFormatValue = FormatterUtils.IsBackupDayColumn(colName)
                    ? ((System.DateTime)value).ToString(formatterShortDatetimeValue)
                    : ((System.DateTime)value).ToString(formatterDatetimeValue);

            return dtFormatValue;
        }

        protected override string PercentageUnlimitedFormat(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            // This and CountUnavailable both use FormatterUtils.UnavailableFormat and differ only
            // in the placeholder word.
            return FormatterUtils.UnavailableFormat(value, row, r, colName, "Unlimited");
        }

        protected override string CountUnavailable(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.UnavailableFormat(value, row, r, colName, "Unavailable");
        }

        protected override string RetentionCount(object value, System.Collections.Generic.Dictionary<string, object> row, IRenderer r, string colName)
        {
            return FormatterUtils.RetentionCount(value, row, r, colName);
        }
    }
}
