/*
 * Contract for a disposable report renderer. Initialize takes the output stream, saved report, XML
 * metadata and extra export info. RenderRow receives each row as a column-name dictionary with a
 * group level and a final-record flag. RenderSummaryRow and RenderCriteriaExport emit summary and
 * criteria content, and grouping, options and footer operations are exposed as properties.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;

using Entities.Reports;

namespace Selrifen.Reporting.Renderers
{
    public interface IRenderer : IDisposable
    {
        string Title { get; }
        string TimeZone { get; }
        int TimeZoneID { get; }
        AdditionalInfoExportReport additionalInfo { get; }
        string[] Captions { get; }
        /// <summary>
        /// Formatters are stored as untyped Delegate values, so callers must cast them before
        /// invoking.
        /// </summary>
        Dictionary<string, Delegate> CellFormatters { get; }
        Stream Output { get; }
        string ByteCalculationType { set; get;  }
        string OutputBase64 { get; set; }

        HashSet<string> GroupBy { get; }
        string[] GroupByArr { get; }
        bool GroupRollup { get; }

        Dictionary<string, string> Options { get; }
        Dictionary<string, object> FooterOps { get; }

        bool HasFooterOps { get; set; }
        bool HasDrillDownMouseOver { get; set; }

        void RenderRow(int groupLevel, Dictionary<string, object> row, bool isLastRecord);
        void RenderSummaryRow();

        void RenderCriteriaExport(string dateString, Dictionary<string, string> criteria);

        void Initialize(Stream output, SavedReport savedReport, XElement metadata, AdditionalInfoExportReport additionalInfo);
        void CleanUp();
    }
}
