/*
 * Holds the display settings for a dashboard chart as plain settable properties, with no logic of
 * its own.
 */
using Common;
using DAL;
using Entities;
using Entities.Enumerators;
using System.Diagnostics.CodeAnalysis;

namespace BLL.Dashboard.Charts
{
    public class DashboardChartOptions
    {
        #region ENUMERATOR OPTIONS

        /// <summary>
        /// Allowed string values for BarStyle.
        /// </summary>
        public const string BarStyleUndefined = "undefined";
        public const string BarStyleNormal = "normal";
        public const string BarStyleNormal3D = "normal3d";

        #endregion

        #region PROPERTIES

        public string BarStyle { get; set; }
        public string YAxisUnit { get; set; }
        public bool XAxisIsCategory { get; set; }
        public bool Options3DEnabled { get; set; }
        public string Stacking { get; set; }
        public string YAxisLabelFormat { get; set; }
        public string ChartReportType { get; set; }
        public string SortBy { get; set; }

        #endregion
    }
}
