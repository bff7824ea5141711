/*
 * Wraps one XML column definition, reading display settings (name, width, visibility, alignment,
 * export and selector flags) and optional footer settings from its attributes when constructed. A
 * footer aggregate is then built by feeding each row's value to ApplyOp. Depending on the footer
 * operation, ApplyOp sums, takes the maximum, averages, or keeps the min or max date.
 * GetFormattedValue turns the result into text. Group-by position, label, criteria ordinal and row
 * count are settable properties left for the caller to fill.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Common;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Contains all type of information needed to process & format columns.
    /// </summary>
    internal class ColumnDescriptor : IColumnDescriptor
    {
        public XElement Model { get; }
        public string ColName { get; }

        public bool ExportHiddenColumn { get; }
        public bool DisableColumnSelector { get; }

        #region Initialized from Model
       
        /// <summary>
        /// Stay empty unless a footerOp attribute is present, because the constructor returns
        /// before reading them otherwise.
        /// </summary>
        public string RefName { get; } = string.Empty;
        public string Op { get; } = string.Empty;

        public string Format { get; set; } = string.Empty;
        /// <summary>
        /// -1 means no footer precision; HasFooterPrecision is true for 0 and above.
        /// </summary>
        public int Precision { get; } = -1;

        /// <summary>
        /// Kept at 100 when the width attribute is missing or not an integer.
        /// </summary>
        public int Width { get; } = 100;
        public bool IsVisible { get; } = true;
        public string Type { get; } = string.Empty;
        public string Alignment { get; } = string.Empty;
        #endregion

        /// <summary>
        /// Running aggregate state; both start at 0 and only ApplyOp(decimal) changes them.
        /// </summary>
        public decimal Value { get; private set; }
        public decimal Count { get; private set; }
        public DateTime? ValueDT { get; private set; }

        public bool HasOp => !string.IsNullOrEmpty(Op);

        public bool HasRefName => !string.IsNullOrEmpty(RefName);

        public bool HasFormat => !string.IsNullOrEmpty(Format);

        public bool HasFooterPrecision => Precision >= 0;

        public bool HasType => !string.IsNullOrEmpty(Type);

        public int CriteriaOrdinal { get; set; }
        public int? GroupByIndex { get; set; }
        public bool IsGroupByColumn => GroupByIndex.HasValue;
        public string ColumnLabel { get; set; }
        public int TableRowCount { get; set; }

        public ColumnDescriptor(XElement model)
        {
            Model = model;
            ColName = Utils.GetAttrValue(Model, "name");

            string value = Utils.GetAttrValue(Model, "footerPrecision");
            
            // A missing or non-integer precision leaves Precision at -1.
            if (!string.IsNullOrWhiteSpace(value) && int.TryParse(value, out int intValue))
            {
                Precision = intValue;
            }

            value = Utils.GetAttrValue(Model, "width");

            if (int.TryParse(value, out int width))
            {
                Width = width;
            }

            value = Utils.GetAttrValue(Model, "hidden");

            // Only a parseable "true" or "false" (any case) changes visibility; anything else
            // leaves the column visible.
            if (bool.TryParse(value, out bool isHidden))
            {
                IsVisible = !isHidden;
            }

            value = Utils.GetAttrValue(Model, "exportHiddenColumn");

            if (bool.TryParse(value, out bool exportHiddenColumn))
            {
                ExportHiddenColumn = exportHiddenColumn;
            }

            value = Utils.GetAttrValue(Model, "disablecolumnselector");

            if (bool.TryParse(value, out bool disableColumnSelector))
            {
                DisableColumnSelector = disableColumnSelector;
            }


            Alignment = GetAttrOrEmpty(Model, "align");

            value = Utils.GetAttrValue(Model, "footerOp");

            if (string.IsNullOrWhiteSpace(value))
            {
                // Without a footer operation, Op, Format, RefName and Type keep their empty
                // defaults, so HasOp, HasFormat and HasType are false.
                return;
            }

            // Op is trimmed but stays case-sensitive, so ApplyOp matches only the lowercase names
            // it lists.
            Op = value.Trim();
            Format = GetAttrOrEmpty(Model, "footerFormat");
            RefName = GetAttrOrEmpty(Model, "footerGroupId");
            Type = GetAttrOrEmpty(Model, "footerType");
        }

        private static string GetAttrOrEmpty(XElement model, string field)
        {
            var value = Utils.GetAttrValue(model, field);

            return !string.IsNullOrWhiteSpace(value) ? value : string.Empty;
        }

        public void ApplyOp(decimal value)
        {
            switch (Op)
            {
                case "sum":
                case "sumoffootergroupid":
                    {
                        // Negative inputs add nothing; e.g. 5, -3, 2 gives 7.
                        Value += Math.Max(0, value);
                        break;
                    }
                case "max":
                case "maxoffootergroupid":
                    {
                        // Value starts at 0, so with only negative inputs the maximum stays 0.
                        Value = Math.Max(Value, value);
                        break;
                    }
                case "avg":
                case "average":
                    {
                        // Running mean with Count raised before the divide; e.g. after one row
                        // Value is 4, then 10 gives (4*1 + 10) / 2 = 7. Ops not listed leave Value
                        // and Count untouched.
                        Value = (Value * Count + value) / ++Count;
                        break;
                    }
            }
        }

        public void ApplyOp(DateTime value)
        {
            // The first date seeds the result for any Op; later calls change it only for min or
            // max.
            if (ValueDT == null)
            {
                ValueDT = value;
            }

            switch (Op)
            {
                case "min":
                    {
                        if (value < ValueDT)
                        {
                            ValueDT = value;
                        }

                        break;
                    }
                case "max":
                    {
                        if (value > ValueDT)
                        {
                            ValueDT = value;
                        }

                        break;
                    }
            }
        }

        public string GetFormattedValue()
        {
            string result = null;

            // The datetime type takes precedence over Format and Precision; if no date was
            // applied, the result is null.
            if (HasType && Type == "datetime")
            {
                if (ValueDT != null)
                {
                    result = ValueDT.Value.ToString(Format);
                }
            }
            else if (HasFormat)
            {
                // Format is used as a composite format string; e.g. "{0:N2}" with 1234.5 gives
                // 1,234.50 in an en-US culture.
                result = string.Format(Format, Value);
            }
            else if (HasFooterPrecision)
            {
                // e.g. Precision 2 gives N2, so 1234.5 becomes 1,234.50 under the current culture.
                var formatString = $"N{Precision}";

                result = Value.ToString(formatString);
            }
            else
            {
                result = Value.ToString();
            }

            return result;
        }
    }
}
