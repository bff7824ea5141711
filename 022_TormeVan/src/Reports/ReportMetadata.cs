/*
 * Holds the settings BaseMonitor reads from a report's shared metadata and relations XML on each
 * load; they are then copied onto the report control.
 */
using System.Collections.Generic;
using TormeVan.PelroRix;
using TormeVan.Controls.DashboardFX;

namespace TormeVan.Reports {
    public class ReportMetadata {
        /// <summary>
        /// Outer XML of the metadata element named by RootNodeName.
        /// </summary>
        public string Layout { get; set; }
        public string AdditionalSettings { get; set; }
        public int RenderOptionHeight { get; set; }
        public int RenderOptionWidth { get; set; }
        public string RenderOptionLabelFormat { get; set; }
        public string RenderOptionYLabelFormat { get; set; }
        public string RenderOptionToolTipFormat { get; set; }
        /// <summary>
        /// The values are parsed from hex colour strings.
        /// </summary>
        public Dictionary<string, int> ColorMapping { get; set; }
        public Dictionary<string, string> StyleMapping { get; set; }
        public bool IsStacked { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public ReportBaseType BaseType { get; set; }
        /// <summary>
        /// Either "MasterDetail" or the base type name; it decides which control is loaded.
        /// </summary>
        public string ReportType { get; set; }
        public string RootNodeName { get; set; }
        public DashboardFXHelper.ChartAreaAvailable ChartAreaAvailable { get; set; }
    }
}
