namespace BLL
{
    /// <summary>
    /// Chart display settings. Most values are carried as strings and read by the chart renderer.
    /// </summary>
    public class ChartOptions
    {
        /// <summary>
        /// Allowed values for BarStyle.
        /// </summary>
        public const string BarStyleUndefined = "undefined";
        public const string BarStyleNormal = "normal";
        public const string BarStyleNormal3D = "normal3d";

        // Style of bar (normal,3d etc)
        public string BarStyle { get; set; }
        // Y Axis unit, such as percentage, Commas separator, currency, bytes. 
        public string YAxisUnit { get; set; }
        // True: XAxis is not show spacing and ordering according to Interval.
        public bool XAxisIsCategory { get; set; }
        // True:to show Borderline and perspective with respective to Bar Style.
        public bool Options3DEnabled { get; set; }
        // Aggregate vs Parallel stacking option.
        public string Stacking { get; set; }
        // Format of Y-Axis labels. such as discrimination separator with / without decimals. 
        public string YAxisLabelFormat { get; set; }
        // Used to specify the Title of Y-Axis. 
        public string YAxisTitle { get; set; }
        // Used to set Chart Report Type which is used set specific style and behaviour Accordingly.
        public string ChartReportType { get; set; }
        // To Sort chart based on value.
        public string SortBy { get; set; }
        // True; to connect points or legends.
        public bool ConnectNulls { get; set; }
        /// <summary>
        /// The name starts with a lowercase letter, unlike the other properties. Renaming it may
        /// change the serialized name.
        /// </summary>
        public string showAllXAxisLabels { get; set; }
        // Used to show the legends on pointer
        public string ToolTipFormat { get; set; }
        /// <summary>
        /// Height and width are strings, so any unit or format is passed through unchanged.
        /// </summary>
        public string ChartHeight { get; set; }
        public string ChartWidth { get; set; }
        public bool DisablePointer { get; set; }
    }
}
