/*
 * Describes one report column using an XElement model: its names, format, width, visibility,
 * alignment and type, with Has flags for the optional attributes. ApplyOp overloads take decimal
 * or DateTime input next to the Value, Count and ValueDT properties, and GetFormattedValue returns
 * text.
 */
using System;
using System.Xml.Linq;

namespace Selrifen.Reporting.Renderers
{
    internal interface IColumnDescriptor
    {
        XElement Model { get; }
        string ColName { get; }
        string RefName { get; }
        string Op { get; }
        /// <summary>
        /// Format is settable even though the descriptor also exposes HasFormat.
        /// </summary>
        string Format { get; set; }
        int Precision { get; }
        int Width { get; }
        bool IsVisible { get; }
        bool ExportHiddenColumn { get; }
        bool DisableColumnSelector { get; }
        string Alignment { get; }
        string Type { get; }
        decimal Value { get; }
        decimal Count { get; }
        DateTime? ValueDT { get; }
        bool HasOp { get; }
        bool HasRefName { get; }
        bool HasFormat { get; }
        bool HasFooterPrecision { get; }
        bool HasType { get; }

        int CriteriaOrdinal { get; set; }

        /// <summary>
        /// Nullable, so a column can have no grouping position.
        /// </summary>
        int? GroupByIndex { get; set; }
        string ColumnLabel { get; set; }

        bool IsGroupByColumn { get; }

        int TableRowCount { get; set; }

        void ApplyOp(decimal value);
        void ApplyOp(DateTime value);
        string GetFormattedValue();
    }
}
