      /*
       * Builds iTextSharp PdfPCell objects for PDF output, one override for each formatter named
       * by CellFormatterFactory. Most overrides put text from FormatterUtils into a Phrase with
       * DefaultFont. Status and severity codes become labelled phrases, some of them colored. The
       * image formatters look up a picture by column name and value in ImageMappings and fall back
       * to text. Most methods treat a null value as an empty string.
       */
      using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Selrifen.Reporting.Renderers
{
    internal class PdfFormatterFactory : CellFormatterFactory<PdfPCell>
    {
        protected override PdfPCell Default(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // A null value gives an empty cell; "≥" and "≤" are written as ">=" and "<=".
            return new PdfPCell(new Phrase((value ?? "").ToString().Replace("≥", ">=").Replace("≤", "<="), DefaultFont));
        }

        protected override PdfPCell DataCollectionStatus(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Matching is on the string form, so the integer 2 and the string "2" both select
            // "Failed".
            var input = (value ?? "").ToString();
            Phrase phrase;
            
            switch (input)
            {
                case "-1":
                    phrase = new Phrase("All", DefaultFont);
                    break;
                case "0":
                    phrase = new Phrase("Successful", DefaultFont);
                    phrase.Font.Color = BaseColor.Green;
                    break;
                case "1":
                    phrase = new Phrase("In Progress", DefaultFont);
                    break;
                case "2":
                    phrase = new Phrase("Failed", DefaultFont);
                    phrase.Font.Color = BaseColor.Red;
                    break;
                case "3":
                    phrase = new Phrase("Pending", DefaultFont);
                    break;
                case "5":
                    phrase = new Phrase("Stopped", DefaultFont);
					phrase.Font.Color = BaseColor.Red;
					break;
                case "1000":
                    phrase = new Phrase("Successful", DefaultFont);
                    phrase.Font.Color = BaseColor.Blue;
                    break;
                case "1001":
                    phrase = new Phrase("Archive File Not Found", DefaultFont);
                    phrase.Font.Color = BaseColor.Orange;
                    break;
                // Any code not listed, an empty value included, shows "Never Processed" in the
                // default color.
                default:
                    phrase = new Phrase("Never Processed", DefaultFont);
                    break;
            }
            
            return new PdfPCell(phrase);
        }

        protected override PdfPCell DataCollectionStatusNoLink(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // The no-link variant has the same PDF output as DataCollectionStatus.
            return DataCollectionStatus(value, row, r, colName);
        }

        protected override PdfPCell ErrorText(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // The whole cell text is red; a null value gives an empty red cell.
            return new PdfPCell(new Phrase((value ?? "").ToString(), DefaultFont) {Font = {Color = BaseColor.Red}});
        }

        protected override PdfPCell Severity(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Only "1" and "2" are labelled specially; null and every other value show "Info".
            var input = (value ?? "").ToString();
            Phrase phrase;
            switch (input)
            {
                case "1":
                    phrase = new Phrase("Error", DefaultFont);
                    phrase.Font.Color = BaseColor.Red;
                    break;
                case "2":
                    // Severity 2 is labeled "Warning" and colored orange.
                    phrase = new Phrase("Warning", DefaultFont);
                    phrase.Font.Color = BaseColor.Orange;
                    break;
                default:
                    phrase = new Phrase("Info", DefaultFont);
                    break;
            }
            return new PdfPCell(phrase);
        }

        /// <summary>
        /// An image table per column name, keyed by the value's string form; a "$default$" entry,
        /// when present, serves values that have no entry of their own.
        /// </summary>
        public Dictionary<string, Dictionary<string, Image>> ImageMappings { get; private set; }

        protected override PdfPCell ImageMapping(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
			// We need value to determine which image to show
            if (!ImageMappings.ContainsKey(colName))
                return Default(value, row, r, colName);

            var imageMapping = ImageMappings[colName];

			// We have a mapping table, but is the value empty? Then there is nothing to show
			var input = (value ?? "").ToString();
            if (string.IsNullOrEmpty(input)) {
				return Default(value, row, r, colName);
			}

			// We have a mapping table and a value, but the mapping is not defined? Replace by default image.
			if (!imageMapping.ContainsKey(input)) {
				input = "$default$";
			}

			// We have a mapping table and a value, but the mapping is not defined, nor a default image found in the mapping? Replace with the value string
			if (!imageMapping.ContainsKey(input)) {
				var value2 = (value ?? "").ToString();
				// When neither the value nor "$default$" has an image, 1 is shown as "yes", 0 as
				// "no", and any other value as its own text.
				if (value2 == "1")
					value2 = "yes";
				else if (value2 == "0")
					value2 = "no";
				return Default(value2, row, r, colName);
			}

			// We have a mapping table and a value, and either the matching image or the default
			return new PdfPCell(imageMapping[input]);
        }

        /// <summary>
        /// Uses the same ImageMappings table and the same lookup order as ImageMapping.
        /// </summary>
        protected override PdfPCell ImageMissedBackupMapping(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
			// We need value to determine which image to show
            if (!ImageMappings.ContainsKey(colName))
                return Default(value, row, r, colName);

            var imageMapping = ImageMappings[colName];

			// We have a mapping table, but is the value empty? Then there is nothing to show
			var input = (value ?? "").ToString();
            if (string.IsNullOrEmpty(input)) {
				return Default(value, row, r, colName);
			}

			// We have a mapping table and a value, but the mapping is not defined? Replace by default image.
			if (!imageMapping.ContainsKey(input)) {
				input = "$default$";
			}

			// We have a mapping table and a value, but the mapping is not defined, nor a default image found in the mapping? Replace with the value string
			if (!imageMapping.ContainsKey(input)) {
				var value2 = (value ?? "").ToString();
				if (value2 == "1")
					value2 = "yes";
				else if (value2 == "0")
					value2 = "no";
				return Default(value2, row, r, colName);
			}

			// We have a mapping table and a value, and either the matching image or the default
			return new PdfPCell(imageMapping[input]);
        }

        protected override PdfPCell DPMRPStatus(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // The translated value, not the raw one, becomes the key in the column's image table.
            var translatedValue = FormatterUtils.DPMRPStatus(value, row, r, colName);
            return ImageMapping(translatedValue, row, r, colName);
        }

        protected override PdfPCell ByteCount(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // The byte-count variants differ only in the placeholder text and the final flag given
            // to FormatterUtils.ByteCount.
            return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value, row, r, colName, "Unavailable", true), DefaultFont));
        }

        protected override PdfPCell ByteCountNullBlank(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Passes an empty placeholder where ByteCount passes "Unavailable".
            return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value, row, r, colName, string.Empty, true), DefaultFont));
        }

        protected override PdfPCell ByteCountUnlimited(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Null is replaced by an empty string before formatting, unlike in ByteCount.
            return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unlimited", true), DefaultFont));
        }
        
        protected override PdfPCell ByteCountUnavailable(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", true), DefaultFont));
        }
        protected override PdfPCell ByteCountNegativeUnavailable(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Same as ByteCountUnavailable except that the final flag is false.
            return new PdfPCell(new Phrase(FormatterUtils.ByteCount(value ?? "", row, r, colName, "Unavailable", false), DefaultFont));
        }
        
        protected override PdfPCell MegaByteCount(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            return new PdfPCell(new Phrase(FormatterUtils.MegaByteCount(value, row, r, colName, string.Empty), DefaultFont));
        }

        protected override PdfPCell FileCount(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            var input = (value ?? "").ToString();
            // Only -1 is replaced, with the lowercase word "unavailable"; every other value is
            // shown as is.
            if (input == "-1")
            {
                input = "unavailable";
            }
            return new PdfPCell(new Phrase(input, DefaultFont));
        }

        protected override PdfPCell Minutes(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            return new PdfPCell(new Phrase(FormatterUtils.Minutes(value, row, r, colName), DefaultFont));
        }

        protected override PdfPCell DurationNumber(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            return new PdfPCell(new Phrase(FormatterUtils.DurationNumber(value, row, r, colName), DefaultFont));
        }

        protected override PdfPCell DateTimeValue(object value, Dictionary<string, object> row, IRenderer r, string colName, string formatterShortDatetimeValue, string formatterDatetimeValue)
        {
            // Null gives an empty cell; any other value is cast to DateTime, so a value of another
            // type throws InvalidCastException. Backup-day columns use the short format.
            var output = (value == null) ? "" : (FormatterUtils.IsBackupDayColumn(colName) ? ((System.DateTime)value).ToString(formatterShortDatetimeValue) : ((System.DateTime)value).ToString(formatterDatetimeValue));
            return new PdfPCell(new Phrase(output, DefaultFont));
        }

        protected override PdfPCell PercentageUnlimitedFormat(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            // Formats with FormatterUtils.UnavailableFormat using "Unlimited" as the placeholder,
            // while CountUnavailable uses "Unavailable".
            return new PdfPCell(new Phrase(FormatterUtils.UnavailableFormat(value, row, r, colName, "Unlimited"), DefaultFont));
        }

        protected override PdfPCell CountUnavailable(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            return new PdfPCell(new Phrase(FormatterUtils.UnavailableFormat(value, row, r, colName, "Unavailable"), DefaultFont));
        }

        protected override PdfPCell RetentionCount(object value, Dictionary<string, object> row, IRenderer r, string colName)
        {
            return new PdfPCell(new Phrase(FormatterUtils.RetentionCount(value, row, r, colName), DefaultFont));
        }
    }
}
