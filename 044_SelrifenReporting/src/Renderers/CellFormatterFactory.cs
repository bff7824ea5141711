/*
 * Keeps a name-to-formatter table in which each formatter turns a raw cell value, its row, the
 * renderer and the column name into an output of type T. Subclasses supply every formatter body,
 * and the constructor registers them under fixed names. Callers look a formatter up through the
 * indexer, which falls back to Default for any name not in the table. The factory also exposes a
 * default iTextSharp font and follows the standard dispose pattern, passing the table to
 * DisposeObject when disposed or finalized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.Reporting.Renderers.Icons;
using Common.Extensions;
using iTextSharp.text;

namespace Selrifen.Reporting.Renderers
{
    /// <summary>
    /// Contains default font and mapping function for cell value.
    /// </summary>
    /// <typeparam name="T">Value type.</typeparam>
    internal abstract class CellFormatterFactory<T> : ICellFormatterFactory<T>, IDisposable
    {
        /// <summary>
        /// Filled only in the constructor; Dictionary.Add throws on a repeated name, so registering
        /// a name twice makes construction fail.
        /// </summary>
        protected readonly IDictionary<string, Formatter<T>> FormattersByName = new Dictionary<string, Formatter<T>>();

        protected CellFormatterFactory()
        {            
            // Each entry is a delegate bound to this instance, so the concrete subclass's
            // overrides are what run.
            this.FormattersByName.Add("Default", Default);
            this.FormattersByName.Add("DataCollectionStatus", this.DataCollectionStatus);
            this.FormattersByName.Add("DataCollectionStatusNoLink", this.DataCollectionStatusNoLink);
            this.FormattersByName.Add("ErrorText", this.ErrorText);
            this.FormattersByName.Add("Severity", this.Severity);
            this.FormattersByName.Add("ImageMapping", this.ImageMapping);
            this.FormattersByName.Add("ImageMissedBackupMapping", this.ImageMissedBackupMapping);
            FormattersByName.Add("DPMRPStatus", DPMRPStatus);
            FormattersByName.Add("ByteCount", ByteCount);
            FormattersByName.Add("ByteCountNullBlank", ByteCountNullBlank);
            FormattersByName.Add("ByteCountUnlimited", ByteCountUnlimited);
            FormattersByName.Add("ByteCountUnavailable", ByteCountUnavailable);
            FormattersByName.Add("ByteCountNegativeUnavailable", ByteCountNegativeUnavailable);
            FormattersByName.Add("CountUnavailable", CountUnavailable);
            FormattersByName.Add("MegaByteCount", MegaByteCount);
            FormattersByName.Add("FileCount", FileCount);
            FormattersByName.Add("Minutes", Minutes);
            FormattersByName.Add("DurationNumber", DurationNumber);
            FormattersByName.Add("PercentageUnlimitedFormat", PercentageUnlimitedFormat);
            FormattersByName.Add("RetentionCount", RetentionCount);
            // Called last, after the table is filled. Because it is virtual and called from the
            // base constructor, an override runs before the subclass constructor body and cannot
            // rely on fields set there.
            InitializeDefaultFont();
        }

        protected virtual void InitializeDefaultFont()
        {
            // Verdana is tried only when the Helvetica lookup returns null; both use size 9.
            DefaultFont = FontFactory.GetFont("helvetica", 9) ?? FontFactory.GetFont("verdana", 9);
        }

        /// <summary>
        /// Match column name with formatting from column-to-formatting mapping.
        /// </summary>
        public Formatter<T> this[string colName]
        {
            get
            {
                // The lookup is exact and case-sensitive; e.g. "ByteCount" finds its formatter,
                // "bytecount" gets Default, and a null name makes ContainsKey throw.
                return FormattersByName.ContainsKey(colName) ? FormattersByName[colName] : Default;
            }
        }

        /// <summary>
        /// The setter is private to this class, so an override of InitializeDefaultFont in a
        /// subclass cannot assign it directly.
        /// </summary>
        public Font DefaultFont { get; private set; }

        /// <summary>
        /// Serves both as the "Default" entry and as the fallback for unknown names.
        /// </summary>
        protected abstract T Default(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T DataCollectionStatus(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T DataCollectionStatusNoLink(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T ErrorText(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T Severity(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T ImageMapping(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T ImageMissedBackupMapping(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T DPMRPStatus(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T ByteCount(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T ByteCountNullBlank(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T ByteCountUnlimited(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T ByteCountUnavailable(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T ByteCountNegativeUnavailable(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T MegaByteCount(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T FileCount(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T Minutes(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T DurationNumber(object value, Dictionary<string, object> row, IRenderer r, string colName);
        /// <summary>
        /// Not in FormattersByName; it is the only abstract formatter with extra parameters, the
        /// short and full date-time format strings.
        /// </summary>
        protected abstract T DateTimeValue(object value, Dictionary<string, object> row, IRenderer r, string colName, string formatterShortDatetimeValue, string formatterDatetimeValue);
        protected abstract T PercentageUnlimitedFormat(object value, Dictionary<string, object> row, IRenderer r, string colName);

        protected abstract T CountUnavailable(object value, Dictionary<string, object> row, IRenderer r, string colName);
        protected abstract T RetentionCount(object value, Dictionary<string, object> row, IRenderer r, string colName);
        // to use in the inheritance
        protected virtual void Dispose(bool disposing)
        {            
            FormattersByName.DisposeObject();
        }

        #region IDisposable Members
        public void Dispose()
        {
            // Suppressing finalization stops the finalizer from running Dispose(false) after an
            // explicit Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~CellFormatterFactory()
        {
            // Runs only when Dispose was never called.
            Dispose(false);
        }
        #endregion
    }
}
