/*
 * Turns raw report cell values into display text, encodes embedded status icons, and builds HTML
 * fragments for report footers and descriptions. The cell formatters share one signature (value,
 * row, renderer, column name), and only DPMRPStatus reads the row and column name. ByteCount,
 * MegaByteCount and DurationNumber read the unit and base from renderer.Options, divide the parsed
 * number, and then keep a nonzero input from showing as zero. The icon strings are built once, as
 * PNG base64, when the class is first used, and ConvertImageToByteArray and the converters built
 * on it turn such strings back into bitmaps or PDF images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text;

namespace Selrifen.Reporting.Renderers
{
    public static class FormatterUtils
    {
        /// <summary>
        /// Each icon field holds a built-in bitmap resource saved as PNG and base64-encoded; the
        /// encoding runs once during static initialization, so a missing or unreadable resource
        /// fails type initialization for every member of the class.
        /// </summary>
        public static readonly string RedXBase64 = ConvertImageToBase64(global::Selrifen.Reporting.Resources.redx, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string GreenCheckBase64 = ConvertImageToBase64(global::Selrifen.Reporting.Resources.greencheck, ImageFormat.Png);
        public static readonly string HelpCheckBase64 = ConvertImageToBase64(global::Selrifen.Reporting.Resources.help, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string YellowDashBase64 = ConvertImageToBase64(global::Selrifen.Reporting.Resources.yellowdash, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string GreyCheckBase64 = ConvertImageToBase64(global::Selrifen.Reporting.Resources.graycheck, System.Drawing.Imaging.ImageFormat.Png);

        public static readonly string Not_attempted_jobsBase64 = ConvertImageToBase64(global::Selrifen.Reporting.Resources.not_attempted_jobs, System.Drawing.Imaging.ImageFormat.Png);

        public static readonly string IpPartialBase64 = ConvertImageToBase64(Resources.ip_partial, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpFailedBase64 = ConvertImageToBase64(Resources.ip_failed, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpFutureBase64 = ConvertImageToBase64(Resources.ip_future, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpInProgressBase64 = ConvertImageToBase64(Resources.ip_inprogress, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpMissedWindowBase64 = ConvertImageToBase64(Resources.ip_missedwindow, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpQueuedBase64 = ConvertImageToBase64(Resources.ip_queued, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpRestartedBase64 = ConvertImageToBase64(Resources.ip_restarted, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpSeveredBase64 = ConvertImageToBase64(Resources.ip_severed, System.Drawing.Imaging.ImageFormat.Png);
        public static readonly string IpSuccessBase64 = ConvertImageToBase64(Resources.ip_success, System.Drawing.Imaging.ImageFormat.Png);

        public static readonly string NoteBase64 = ConvertImageToBase64(Resources.note_18x18, System.Drawing.Imaging.ImageFormat.Png);
        /// <summary>
        /// Matches only an entire string of the form ~!code!~, capturing the code in the named
        /// group "status"; anything before or after the markers makes the match fail.
        /// </summary>
        public static readonly Regex StatusRegex = new Regex("^~\\!(?'status'F|S|P|E|N|C|UnexpectedMissing|NotScheduled|ipt_Pending|ipt_Running|ipt_FailedIP|ipt_Future|ipt_MissedWindow|ipt_SuccessIP|ipt_Restarted|ipt_Severed|Missed Window){1}\\!~$", RegexOptions.Compiled);
        /// <summary>
        /// Uses the default case-sensitive comparer, and several entries equal regex alternatives
        /// with the ipt_ prefix removed, while "Missed Window" keeps its space.
        /// </summary>
        public static readonly HashSet<string> BackupStates = new HashSet<string> { "Pending", "Running", "FailedIP", "Future", "Missed Window", "SuccessIP", "Restarted", "Severed" };

        /// <summary>
        /// These markers are HTML comments, so any left unreplaced render as nothing in the output.
        /// </summary>
        public const string MessagePlaceholder = "<!-- MESSAGE PLACEHOLDER -->";
        public const string CriteriaFooterPlaceholder = "<!-- CRITERIA FOOTER PLACEHOLDER -->";
        public const string Message_RFX_MailingReportBody_Placeholder = "<!-- MESSAGE_RFX_MAILING_REPORT_BODY PLACEHOLDER -->";

        /// <summary>
        /// Returns 1000 only when the byteCountUnitCalculation option equals DECIMAL(SI) ignoring
        /// case; a missing option or any other text gives the binary base 1024.
        /// </summary>
        private static double GetUnitSizeCalculation(IRenderer renderer )
        {
            double unitsize = 1024;
            if (renderer.Options.ContainsKey("byteCountUnitCalculation")
                    && renderer.Options["byteCountUnitCalculation"].ToUpperInvariant().Equals("DECIMAL(SI)"))
                unitsize = 1000;
            return unitsize;
        }
        /// <summary>
        /// Treats the value as a byte count and divides it by the configured unit's power of the
        /// base, keeping one more decimal per step up from BYTE. For example, 1536 with unit KB and
        /// base 1024 gives 1.5, shown as "1.5". An unknown unit name leaves the divisor 1 and no
        /// decimals, so plain bytes are shown.
        /// </summary>
        public static string ByteCount(object value, Dictionary<string, object> row, IRenderer renderer, string colName, string unavailableByteCountCellValue = "Unavailable", bool unavailableOnAnyNegativeNumber = true)
        {
            string byteCountUnit = "BYTE";
            if (renderer.Options.ContainsKey("byteCountUnit"))
                byteCountUnit = renderer.Options["byteCountUnit"].ToUpperInvariant();

            double denominator = 1;
            int decimalPlaces = 0;    //how many decimals to keep
            double protectionValue = 1; //set the number to display if the calculated number is 0 but the value is not 0

            //unit size calculation: binary base is 1024 (default) and decimal base is 1000
            var unitsize = GetUnitSizeCalculation(renderer);

            switch (byteCountUnit)
            {
                case "BYTE":
                    denominator = 1;
                    decimalPlaces = 0;
                    protectionValue = 1;
                    break;
                case "KB":
                    denominator = unitsize;
                    decimalPlaces = 1;
                    protectionValue = .1;
                    break;
                case "MB":
                    denominator = unitsize * unitsize;
                    decimalPlaces = 2;
                    protectionValue = .01;
                    break;
                case "GB":
                    denominator = unitsize * unitsize * unitsize;
                    decimalPlaces = 3;
                    protectionValue = .001;
                    break;
                case "TB":
                    denominator = unitsize * unitsize * unitsize * unitsize;
                    decimalPlaces = 4;
                    protectionValue = .0001;
                    break;
                case "PB":
                    denominator = unitsize * unitsize * unitsize * unitsize * unitsize;
                    decimalPlaces = 5;
                    protectionValue = .00001;
                    break;
            }
            // A null value gives an empty cell, not the unavailable text.
            string result = "";
            if (value == null)
            {
                return result;
            }
            double doubleValue;
            if (!double.TryParse(value.ToString(), out doubleValue))
            {
                result = unavailableByteCountCellValue;
                return result;
            }
            // With unavailableOnAnyNegativeNumber false, only -1 maps to the unavailable text, and
            // other negatives are divided and shown like any number.
            if ((unavailableOnAnyNegativeNumber && doubleValue < 0) || doubleValue == -1)
            {
                result = unavailableByteCountCellValue;
                return result;
            }

            // If rounding hides a positive value, the smallest step for that unit is shown
            // instead. For example, 50 bytes in KB is 0.0488, which formats as "0.0" and is
            // replaced by "0.1".
            result = (doubleValue / denominator).ToString("F" + decimalPlaces);
            if (double.Parse(result) == 0 && doubleValue > 0)
            {
                result = protectionValue.ToString("F" + decimalPlaces);
            }
            return result;
        }
        /// <summary>
        /// Treats the value as megabytes and rescales it into the configured unit, so units below
        /// MB use a fractional divisor that multiplies. For example, 2 with unit KB divides by
        /// 1/1024 and gives "2048.00", and 512 with unit GB gives "0.500". Unlike ByteCount, any
        /// negative number maps to the unavailable text.
        /// </summary>
        public static string MegaByteCount(object value, Dictionary<string, object> row, IRenderer renderer, string colName, string unavailableByteCountCellValue = "Unavailable")
        {
            string byteCountUnit = "BYTE";
            if (renderer.Options.ContainsKey("byteCountUnit"))
                byteCountUnit = renderer.Options["byteCountUnit"].ToUpperInvariant();

            double denominator = 1;
            int decimalPlaces = 0;    //how many decimals to keep
            double protectionValue = 1; //set the number to display if the calculated number is 0 but the value is not 0

            //unit size calculation: binary base is 1024 (default) and decimal base is 1000
            var unitsize = GetUnitSizeCalculation(renderer);

            switch (byteCountUnit)
            {
                case "BYTE":  
                    denominator = (1 / unitsize) / unitsize;
                    decimalPlaces = 2;
                    protectionValue = 1;
                    break;
                case "KB":
                    denominator = 1 / unitsize;
                    decimalPlaces = 2;
                    protectionValue = 1;
                    break;
                case "MB":
                    denominator = 1;
                    decimalPlaces = 2;
                    protectionValue = 1;
                    break;
                case "GB":
                    denominator =  unitsize;
                    decimalPlaces = 3;
                    protectionValue = .1;
                    break;
                case "TB":
                    denominator = unitsize * unitsize;
                    decimalPlaces = 4;
                    protectionValue = .01;
                    break;
                case "PB":
                    denominator = unitsize * unitsize * unitsize;
                    decimalPlaces = 5;
                    protectionValue = .001;
                    break;
            }
            string result = "";
            if (value == null)
            {
                return result;
            }
            double doubleValue;
            if (!double.TryParse(value.ToString(), out doubleValue))
            {
                result = unavailableByteCountCellValue;
                return result;
            }
            if (doubleValue < 0)
            {
                result = unavailableByteCountCellValue;
                return result;
            }

            result = (doubleValue / denominator).ToString("F" + decimalPlaces);
            // Here the fallback does not always match the unit's last decimal place. For example,
            // 0.0001 MB shown in GB rounds to "0.000" and is replaced by "0.100".
            if (double.Parse(result) == 0 && doubleValue > 0)
            {
                result = protectionValue.ToString("F" + decimalPlaces);
            }
            return result;
        }

        /// <summary>
        /// Maps a protection ratio to a one-letter status: 1 gives "N", a value strictly between 0
        /// and 1 gives "P", and 0 falls back to the companion column named colName plus "_exp".
        /// Empty or non-numeric input is returned unchanged, while negative values or values above
        /// 1 give an empty string.
        /// </summary>
        public static string DPMRPStatus(object value, Dictionary<string, object> row, IRenderer renderer, string colName)
        {
            string strValue = (value ?? "").ToString();
            double protVal; //protection value
            if (String.IsNullOrEmpty(strValue) || !(double.TryParse(strValue, out protVal)))
            {
                return strValue;
            }

            string expValueColName = colName + "_exp";
            double expVal;
            // A missing, null or non-numeric companion value counts as 0, so a zero ratio then
            // yields "F".
            if (!(row.ContainsKey(expValueColName) && double.TryParse((row[expValueColName] ?? "").ToString(), out expVal)))
                expVal = 0;

            string result = "";
            if (protVal == 1)
            {
                result = "N";
            }
            else if (0 < protVal && protVal < 1)
            {
                result = "P";
            }
            else if (protVal == 0)
            {
                if (expVal == 1)
                    result = "E";
                else if (0 < expVal && expVal < 1)
                    result = "P";
                else
                    result = "F";
            }
            return result;
        }

        /// <summary>
        /// Formats a number of hours as H:MM, so 1.5 becomes "1:30". Empty input is returned as is,
        /// and non-numeric input becomes "unavailable".
        /// </summary>
        public static string Minutes(object value, Dictionary<string, object> row, IRenderer renderer, string colName)
        {
            string strValue = (value ?? "").ToString();
            if (String.IsNullOrEmpty(strValue))
            {
                return strValue;
            }
            double doubleValue;
            if (!double.TryParse(strValue, out doubleValue))
            {
                strValue = "unavailable";
            }
            //now convert to HH:MM
            else
            {
                int hours = (int)doubleValue;                                      //get the integeral if this is a fractional number
                int minutes = (int)Math.Round((doubleValue - hours) * 60);        //anything fractional should be converted to minutes
                // Rounding can yield 60 minutes. For example, 1.999 hours gives round(59.94) = 60,
                // which carries into the hour and prints "2:00" instead of "1:60".
                if (minutes == 60)
                {
                    hours++;
                    minutes = 0;
                }
                strValue = hours.ToString() + ":" + minutes.ToString("00");
            }
            return strValue;
        }
        /// <summary>
        /// Treats the value as seconds and converts it into the durationUnit option, which defaults
        /// to MINUTES. For example, 90 seconds gives "1.50". An unknown unit name leaves the
        /// divisor 1 with no decimals.
        /// </summary>
        public static string DurationNumber(object value, Dictionary<string, object> row, IRenderer renderer, string colName)
        {
            string durationUnit = "MINUTES";
            if (renderer.Options.ContainsKey("durationUnit"))
                durationUnit = renderer.Options["durationUnit"].ToUpperInvariant();

            float denominator = 1;
            int decimalPlaces = 0;    //how many decimals to keep
            double protectionValue = 1; //set the number to display if the calculated number is 0 but the value is not 0

            switch (durationUnit)
            {
                case "SECONDS":
                // DD:HH:MM:SS shares the seconds settings, so the division below yields whole
                // seconds that are later split into fields.
                case "DD:HH:MM:SS":
                    denominator = 1;
                    decimalPlaces = 0;
                    protectionValue = 1;
                    break;
                case "MINUTES":
                    denominator = 60;
                    decimalPlaces = 2;
                    protectionValue = .01;
                    break;
                case "HOURS":
                    denominator = 60 * 60;
                    decimalPlaces = 2;
                    protectionValue = .01;
                    break;
                case "DAYS":
                    denominator = 60 * 60 * 24;
                    decimalPlaces = 3;
                    protectionValue = .001;
                    break;
            }
            string result = "";
            if (value == null)
            {
                return result;
            }
            double doubleValue;
            if (!double.TryParse(value.ToString(), out doubleValue))
            {
                result = "unavailable";
            }
            else
            {
                result = (doubleValue / denominator).ToString("F" + decimalPlaces);
                if (double.Parse(result) == 0 && doubleValue > 0)
                {
                    result = protectionValue.ToString("F" + decimalPlaces);
                }
                // Every unit other than DD:HH:MM:SS returns the rounded number here, so the split
                // into fields below only runs for that format.
                if (durationUnit != "DD:HH:MM:SS")
                {
                    return result;
                }
                if (result == "NaN")
                    return "00:00:00:00";
                // The result here has no decimals, so it parses as whole seconds. For example,
                // 90061 splits into 1 day, 1 hour, 1 minute and 1 second and prints "01:01:01:01",
                // each field padded to at least two digits.
                var rawDigitVal = int.Parse(result);
                int days = rawDigitVal / (60 * 60 * 24);
                int hours = (rawDigitVal / (60 * 60)) % 24;
                int minutes = (rawDigitVal / 60) % 60;
                int seconds = (rawDigitVal) % 60;
                result = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}:{3,2:D2}", days, hours, minutes, seconds);
            }

            return result;
        }
        /// <summary>
        /// Draws the source into a new Bitmap before saving, then returns the encoded bytes of the
        /// chosen format as one base64 string with no data-URI prefix.
        /// </summary>
        public static string ConvertImageToBase64(Bitmap original, ImageFormat imageFormat)
        {
            var image = new Bitmap(original);
            Byte[] imageBytes;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, imageFormat);
                imageBytes = stream.ToArray();
            }
            return Convert.ToBase64String(imageBytes, 0, imageBytes.Length);
        }
        /// <summary>
        /// Returns null for null or blank input. Everything up to and including the first comma is
        /// dropped, so both bare base64 and data-URI strings such as data:image/png;base64,...
        /// decode. Invalid base64 throws a FormatException from Convert.FromBase64String.
        /// </summary>
        public static byte[] ConvertImageToByteArray(string imageBase64)
        {
            if (string.IsNullOrWhiteSpace(imageBase64)) return null;
            int offset = imageBase64.IndexOf(',');
            offset = offset >= 0 ? offset + 1 : 0;
            byte[] imageBytes = Convert.FromBase64String(imageBase64.Substring(offset));
            return imageBytes;
        }
        /// <summary>
        /// Decodes through ConvertImageToByteArray and returns null where that method returns null.
        /// </summary>
        public static Bitmap ConvertBase64ToBitmap(string imageBase64)
        {
            var imageBytes = ConvertImageToByteArray(imageBase64);
            if (imageBytes == null) return null;
            // The returned copy does not hold the stream, which is disposed once it is built.
            using (MemoryStream ms = new MemoryStream(imageBytes))
            using (Bitmap source = new Bitmap(ms))
            {
                return new Bitmap(source);
            }
        }

        /// <summary>
        /// Wraps the decoded bytes in an iTextSharp image for placing in a PDF, returning null for
        /// blank input.
        /// </summary>
        public static iTextSharp.text.Image ConvertBase64ToImage(string imageBase64)
        {
            var imageBytes = ConvertImageToByteArray(imageBase64);
            if (imageBytes == null) return null;
            return iTextSharp.text.Image.GetInstance(imageBytes);
        }

        /// <summary>
        /// Writes a bold "Report Selection Criteria" heading, the encoded date line, and then one
        /// bold key and its value per criterion, ordered by key.
        /// </summary>
        private static string BuildCriteriaFooterHtmlLegacy(string dateString, IDictionary<string, string> criteria)
        {
            var sb = new StringBuilder();
            sb.AppendLine(@"<span class=""criteria"" style=""font-weight: bold"">Report Selection Criteria</span><br />");
            sb.AppendLine(@"<span class=""criteria"">" + System.Net.WebUtility.HtmlEncode(dateString) + "</span><br />");
            var sortedKeys = criteria.OrderBy(item => item.Key).Select(item => item.Key);
            foreach (string key in sortedKeys)
            {
                var encodedValue = System.Net.WebUtility.HtmlEncode(criteria[key]);
                // The Filters: value is HTML-encoded before the line breaks are inserted, so the
                // inserted <BR/> tags stay markup while the rest of the value is escaped.
                var value = (key == "Filters:" && encodedValue != null) ? encodedValue.Replace("AND", @"<BR/>   AND") : encodedValue;
                sb.AppendLine(@"<span class=""criteria"" style=""font-weight: bold"">" + System.Net.WebUtility.HtmlEncode(key) + "</span>");
                sb.AppendLine(@"<span class=""criteria"">" + value + "</span><br />");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Picks the legacy layout when the flag is false. Otherwise it writes a "Report Criteria"
        /// heading and underlines each key, with its trailing colon moved outside the span.
        /// </summary>
        public static string BuildCriteriaFooterHtml(string dateString, IDictionary<string, string> criteria, bool useNewLookInEmailAndExports)
        {
            if (!useNewLookInEmailAndExports)
                return BuildCriteriaFooterHtmlLegacy(dateString, criteria);
            
            var sb = new StringBuilder();
            sb.AppendLine(@"<span class=""criteria"" style=""font-weight: bold"">Report Criteria</span><br />");
            sb.AppendLine(@"<span class=""criteria"">" + System.Net.WebUtility.HtmlEncode(dateString) + "</span><br />");
            var sortedKeys = criteria.OrderBy(item => item.Key).Select(item => item.Key);
            foreach (string key in sortedKeys)
            {
                var encodedValue = System.Net.WebUtility.HtmlEncode(criteria[key]);
                var value = (key == "Filters:" && encodedValue != null) ? encodedValue.Replace("AND", @"<BR/>   AND") : encodedValue;
                var keyName = key;
                // Strips one or more trailing colons so the key prints once followed by a single
                // colon. For example, "Filters:" renders as an underlined "Filters" followed by
                // ":", while the check for Filters: above still uses the unstripped key.
                if (keyName.TrimEnd().EndsWith(":")) //if the last char is :
                    keyName = keyName.TrimEnd().TrimEnd(':'); //get rid of :
                sb.AppendLine(@"<span class=""criteria"" style=""text-decoration: underline;"">" + System.Net.WebUtility.HtmlEncode(keyName) + "</span>:");
                sb.AppendLine(@"<span class=""criteria"">" + value + "</span><br />");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns a bold heading and the HTML-encoded description, followed by two line breaks
        /// that separate it from whatever comes after.
        /// </summary>
        public static string BuildReportDescriptionHtml(string reportDescription)
        {
            var sb = new StringBuilder();
            sb.AppendLine(@"<span class=""criteria"" style=""font-weight: bold"">Report Description</span><br />");
            sb.AppendLine(@"<span class=""criteria"">" + System.Net.WebUtility.HtmlEncode(reportDescription) + "</span><br /><br />");
            return sb.ToString();
        }

        /// <summary>
        /// Compares ignoring case with invariant culture, so "backup day" matches and null does
        /// not.
        /// </summary>
        public static bool IsBackupDayColumn(string columnName)
        {
            return string.Equals(columnName, "Backup Day", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Passes a non-negative number through as its original text, unreformatted, so "007" stays
        /// "007". A null value, non-numeric text or a negative number gives the unavailable text,
        /// while an empty string stays empty.
        /// </summary>
        public static string UnavailableFormat(object value, Dictionary<string, object> row, IRenderer renderer, string colName, string unavailableCellValue = "Unavailable")
        {
            string result = "";
            if (value == null)
            {
                return unavailableCellValue;
            }
            string valueAsStr = value.ToString();
            if (valueAsStr == string.Empty)
            {
                return result;
            }
            double doubleValue;
            if (!(double.TryParse(valueAsStr, out doubleValue)))
            {
                result = unavailableCellValue;
                return result;
            }
            if (doubleValue < 0)
            {
                result = unavailableCellValue;
                return result;
            }
            return valueAsStr;
        }
        /// <summary>
        /// Only whole numbers are accepted, so null, empty or fractional input such as "1.5" gives
        /// an empty cell. The two special codes are -1 for unavailable and -2 for forever, and any
        /// other integer is shown as is.
        /// </summary>
        public static string RetentionCount(object value, Dictionary<string, object> row, IRenderer renderer, string colName)
        {
            int intValue;
            if (value == null || (!int.TryParse(value.ToString(), out intValue)))
            {
                return "";
            }
            if (intValue == -1)
            {
                return "unavailable";
            }
            if (intValue == -2)
            {
                return "forever";
            }
            return intValue.ToString();
        }

    }
}
