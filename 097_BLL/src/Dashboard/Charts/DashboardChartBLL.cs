/*
 * Turns a saved report into a Highcharts options string, and separately renders such a string to a
 * PNG through PhantomJS. GetChartData drives the flow. It loads the report definition, derives a
 * ChartOptions from the saved criteria and the report's metadata XML, fetches the data, converts
 * the first result table into series and x-axis categories, and passes both to GetReportJson.
 * GetReportJson picks one full template by chart type and fills its dollar-delimited placeholders
 * by plain string replacement, so every filled value must already be a valid literal for its
 * position. The render path writes the options to a uniquely named file in a shared temp folder,
 * runs the converter synchronously and returns the PNG path, which the caller then owns.
 */
using BLL.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Entities;
using Entities.Reports;
using System.Security.Principal;

namespace BLL.Dashboard.Charts
{
    /// <summary>
    /// Holds only static members and constants, so it keeps no state between calls; each method
    /// rebuilds what it needs from its arguments.
    /// </summary>
    public class DashboardChartBLL
    {
        /// <summary>
        /// Placeholder tokens that GetReportJson replaces in the chosen template. string.Replace
        /// swaps every occurrence, so $chartType$ is filled both in the chart section and as the
        /// plotOptions key. Matching is case-sensitive, so $YAxisLabelFormat$ must keep its mixed
        /// case in the templates.
        /// </summary>
        public const string Options3dEnabled = "$options3dEnabled$";
        public const string XAxisType = "$xAxisType$";
        public const string XAxisCategories = "$xAxisCategories$";
        public const string YAxisLabelFormat = "$YAxisLabelFormat$";
        public const string Stacking = "$stacking$";
        public const string ChartType = "$chartType$";
        public const string Series = "$series$";
        public const string SortBy = "$sortby$";

        /// <summary>
        /// Last folder of the temp path where RenderChart writes its input JSON and output PNG.
        /// </summary>
        public const string HighChartsTempFolderName = "SelrifenHighChartsTemp";

        private const string Common = @"
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'options3d': {
                    'enabled': $options3dEnabled$,
                    'alpha': 15,
                    'beta': 15,
                    'depth': 50,
                    'viewDistance': 25
                }
            },
            'legend': {
                'align': 'right',
                'verticalAlign': 'middle',
                'layout': 'vertical',
                'itemMarginTop': 4,
                'itemMarginBottom': 4
            },
            'responsive': {
                'rules': [
                    {
                        'condition': {
                            'maxWidth': 700
                        },
                        'chartOptions': {
                            'legend': {
                            'align': 'center',
                            'verticalAlign': 'bottom',
                            'layout': 'horizontal'
                            }
                        }
                    }
                        ]
            },
            'exporting': {
                'enabled': false
            },
            'title': {
                'style': {
                    'display': 'none'
                }
            },
            'credits': {
                'enabled': false
            },
            'sortby' : $sortby$
            ,
            'series' :$series$
            ,";

        private const string Colors = @"'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],";

        private const string XAxisBar = @"
          'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$},";

        private const string XAxisLine = @"
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,
                'minTickInterval': 86400000,
                'gridLineWidth': 1
            },";

        private const string YAxis = @"
            'yAxis': {
                'min': 0,
                'title': {
                    'text': ''
                },
                'labels': {
                    'format': '$YAxisLabelFormat$'
                },
                'stackLabels': {
                    'enabled': false,
                    'style': {
                        'fontWeight': 'bold'
                    }
                }
            },";

        private const string Tooltip = @"
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}<br/>Total: {point.stackTotal}'
        },";

        private const string LineAndCombinedSharedOptions = @"
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}'
            },
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    }
                }
            }";

        private const string BarAndColumnPlotOptions = @"
            'plotOptions': {
                'series': {
                    'stacking': $stacking$,
                    'dataLabels': {
                        'enabled': false
                    }
                },'$chartType$': {
                    'maxPointWidth': 20
                }
            }";

        /// <summary>
        /// Full pie options with no axis sections, so the x-axis replacements find nothing to
        /// change here. It uses a three-colour palette, while status slices get their own colours
        /// from ConvertDataTableToJson. Data labels and tooltip show the slice name, its percentage
        /// to one decimal and its raw count, e.g. a slice of 5 out of 8 reads 62.5% and Count: 5.
        /// </summary>
        private const string Pie = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'options3d': {
                    'enabled': $options3dEnabled$,
                    'alpha': 15,
                    'beta': 15,
                    'depth': 50,
                    'viewDistance': 25
                }
            },
            'legend': {
                'align': 'right',
                'verticalAlign': 'middle',
                'layout': 'vertical',
                'itemMarginTop': 4,
                'itemMarginBottom': 4
            },
            'responsive': {
                'rules': [
                    {
                        'condition': {
                            'maxWidth': 700
                        },
                        'chartOptions': {
                            'legend': {
                            'align': 'center',
                            'verticalAlign': 'bottom',
                            'layout': 'horizontal'
                            }
                        }
                    }
                        ]
            },
            'exporting': {
                'enabled': false
            },
            'title': {
                'style': {
                    'display': 'none'
                }
            },
            'credits': {
                'enabled': false
            },
            'sortby' : $sortby$
            ,
            'series' :$series$
            ,
            'colors': [
                '#FF0000',
                '#00FF00',
                '#FFFF00'
            ],
            'responsive': null,
            'plotOptions': {
                'series': {
                    'stacking': $stacking$
                },
                'pie': {
                    'allowPointSelect': true,
                    'cursor': 'pointer',
                    'dataLabels': {
                         'enabled': true,
                         'format': '<b>{point.name}: {point.percentage:.1f}</b>%<br/><b>Count: {point.y}</b>'
                     },
                    'showInLegend': true,
                    'depth': 35
                }
            },
            'tooltip': {
                'headerFormat': null,
                'pointFormat': '<b>{point.name}: {point.percentage:.1f}</b>%<br/><b>Count: {point.y}</b>'
            }
        }";

        /// <summary>
        /// Full bar options: the 30-colour palette, a category or datetime x-axis filled at
        /// runtime, and a y-axis starting at zero whose labels use the unit format. The tooltip
        /// shows each series value plus the stack total. $chartType$ also names the plotOptions
        /// key, so 'bar' receives the maxPointWidth of 20.
        /// </summary>
        private const string Bar = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'options3d': {
                    'enabled': $options3dEnabled$,
                    'alpha': 15,
                    'beta': 15,
                    'depth': 50,
                    'viewDistance': 25
                }
            },
            'legend': {
                'align': 'right',
                'verticalAlign': 'middle',
                'layout': 'vertical',
                'itemMarginTop': 4,
                'itemMarginBottom': 4
            },
            'responsive': {
                'rules': [
                    {
                        'condition': {
                            'maxWidth': 700
                        },
                        'chartOptions': {
                            'legend': {
                            'align': 'center',
                            'verticalAlign': 'bottom',
                            'layout': 'horizontal'
                            }
                        }
                    }
                        ]
            },
            'exporting': {
                'enabled': false
            },
            'title': {
                'style': {
                    'display': 'none'
                }
            },
            'credits': {
                'enabled': false
            },
            'sortby' : $sortby$
            ,
            'series' :$series$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
          'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$},
            'yAxis': {
                'min': 0,
                'title': {
                    'text': ''
                },
                'labels': {
                    'format': '$YAxisLabelFormat$'
                },
                'stackLabels': {
                    'enabled': false,
                    'style': {
                        'fontWeight': 'bold'
                    }
                }
            },
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}<br/>Total: {point.stackTotal}'
        },
            'plotOptions': {
                'series': {
                    'stacking': $stacking$,
                    'dataLabels': {
                        'enabled': false
                    }
                },'$chartType$': {
                    'maxPointWidth': 20
                }
            }}";

        /// <summary>
        /// Same text as Bar; only the filled $chartType$ differs, so the maxPointWidth block lands
        /// under 'column' instead.
        /// </summary>
        private const string Column = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'options3d': {
                    'enabled': $options3dEnabled$,
                    'alpha': 15,
                    'beta': 15,
                    'depth': 50,
                    'viewDistance': 25
                }
            },
            'legend': {
                'align': 'right',
                'verticalAlign': 'middle',
                'layout': 'vertical',
                'itemMarginTop': 4,
                'itemMarginBottom': 4
            },
            'responsive': {
                'rules': [
                    {
                        'condition': {
                            'maxWidth': 700
                        },
                        'chartOptions': {
                            'legend': {
                            'align': 'center',
                            'verticalAlign': 'bottom',
                            'layout': 'horizontal'
                            }
                        }
                    }
                        ]
            },
            'exporting': {
                'enabled': false
            },
            'title': {
                'style': {
                    'display': 'none'
                }
            },
            'credits': {
                'enabled': false
            },
            'sortby' : $sortby$
            ,
            'series' :$series$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
          'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$},
            'yAxis': {
                'min': 0,
                'title': {
                    'text': ''
                },
                'labels': {
                    'format': '$YAxisLabelFormat$'
                },
                'stackLabels': {
                    'enabled': false,
                    'style': {
                        'fontWeight': 'bold'
                    }
                }
            },
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}<br/>Total: {point.stackTotal}'
        },
            'plotOptions': {
                'series': {
                    'stacking': $stacking$,
                    'dataLabels': {
                        'enabled': false
                    }
                },'$chartType$': {
                    'maxPointWidth': 20
                }
            }}";

        /// <summary>
        /// Line options: the x-axis adds grid lines and a minimum tick interval of 86400000
        /// milliseconds, which is one day. The tooltip drops the stack total, and point clicks and
        /// the pointer cursor are switched off. There is no $stacking$ token here, so the stacking
        /// setting has no effect on line charts.
        /// </summary>
        private const string Line = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'options3d': {
                    'enabled': $options3dEnabled$,
                    'alpha': 15,
                    'beta': 15,
                    'depth': 50,
                    'viewDistance': 25
                }
            },
            'legend': {
                'align': 'right',
                'verticalAlign': 'middle',
                'layout': 'vertical',
                'itemMarginTop': 4,
                'itemMarginBottom': 4
            },
            'responsive': {
                'rules': [
                    {
                        'condition': {
                            'maxWidth': 700
                        },
                        'chartOptions': {
                            'legend': {
                            'align': 'center',
                            'verticalAlign': 'bottom',
                            'layout': 'horizontal'
                            }
                        }
                    }
                        ]
            },
            'exporting': {
                'enabled': false
            },
            'title': {
                'style': {
                    'display': 'none'
                }
            },
            'credits': {
                'enabled': false
            },
            'sortby' : $sortby$
            ,
            'series' :$series$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,
                'minTickInterval': 86400000,
                'gridLineWidth': 1
            },
            'yAxis': {
                'min': 0,
                'title': {
                    'text': ''
                },
                'labels': {
                    'format': '$YAxisLabelFormat$'
                },
                'stackLabels': {
                    'enabled': false,
                    'style': {
                        'fontWeight': 'bold'
                    }
                }
            },
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}'
            },
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    }
                }
            }}";

        /// <summary>
        /// Same text as Line. It is chosen for reports whose metadata has a StyleMapping, and there
        /// each series carries the type GetSeriesType found for its column alongside the
        /// chart-level 'combined' value.
        /// </summary>
        private const string Combined = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'options3d': {
                    'enabled': $options3dEnabled$,
                    'alpha': 15,
                    'beta': 15,
                    'depth': 50,
                    'viewDistance': 25
                }
            },
            'legend': {
                'align': 'right',
                'verticalAlign': 'middle',
                'layout': 'vertical',
                'itemMarginTop': 4,
                'itemMarginBottom': 4
            },
            'responsive': {
                'rules': [
                    {
                        'condition': {
                            'maxWidth': 700
                        },
                        'chartOptions': {
                            'legend': {
                            'align': 'center',
                            'verticalAlign': 'bottom',
                            'layout': 'horizontal'
                            }
                        }
                    }
                        ]
            },
            'exporting': {
                'enabled': false
            },
            'title': {
                'style': {
                    'display': 'none'
                }
            },
            'credits': {
                'enabled': false
            },
            'sortby' : $sortby$
            ,
            'series' :$series$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,
                'minTickInterval': 86400000,
                'gridLineWidth': 1
            },
            'yAxis': {
                'min': 0,
                'title': {
                    'text': ''
                },
                'labels': {
                    'format': '$YAxisLabelFormat$'
                },
                'stackLabels': {
                    'enabled': false,
                    'style': {
                        'fontWeight': 'bold'
                    }
                }
            },
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}'
            },
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    }
                }
            }}";


        /// <summary>
        /// Entry point for dashboard charts. The saved report's derived-type id selects the report
        /// definition, and the saved criteria plus the built options go to ReportBLL.GetData.
        /// Exceptions from the lookup, the XML load or the data call are not caught here. Failures
        /// while filling the template come back from GetReportJson as an error JSON object.
        /// </summary>
        public static string GetChartData(SavedReport savedReport, bool unzonedClientsVisible, ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext)
        {

            var report = ReportBLL.GetReportById(savedReport.reportderivedtype_id);

            // Options are built before the data call because GetData receives them as well.
            var chartOptions = GetChartOptions(savedReport, report);

            var dataset = ReportBLL.GetData(report.GUID, null, savedReport.criteria, unzonedClientsVisible, rsc, personalizationSecurityContext, chartOptions);

            // Only the first table is charted. Its TableName decides between the pie path
            // ('PieData') and the one-series-per-column path.
            var data = dataset.DataSet.Tables[0];

            var sharedMetadataXml = new XmlDocument();
            // LoadXml throws on malformed metadata, so every charted report needs well-formed
            // SharedMetadataXml.
            sharedMetadataXml.LoadXml(report.SharedMetadataXml);

            // Filled through the ref parameter only when the x-axis is a category axis. Left
            // empty, it makes GetReportJson choose a datetime axis.
            List<object> categories = new List<object>();

            var series = ConvertDataTableToJson(data, chartOptions, sharedMetadataXml, ref categories);

            return GetReportJson(chartOptions, series, categories);
        }

        /// <summary>
        /// Derives every chart setting from the saved criteria and the report's metadata. Bar style
        /// is resolved in two steps: BarReportStyles first becomes BarStyle ('normal', 'normal3d'
        /// or 'undefined'), then BarStyle becomes the stacking and 3D flags. Example: '3D Stacked'
        /// gives normal3d, then Options3DEnabled true and Stacking 'normal'. Any other style text
        /// gives 'undefined' and no stacking.
        /// </summary>
        private static ChartOptions GetChartOptions(SavedReport savedReport, Report report)
        {
            var chartOptions = new ChartOptions();

            if (savedReport.criteria.ContainsKey("BarReportStyles"))
            {
                // Only the first value counts. Values must be a List<object> with at least one
                // item, or the cast or the index throws.
                string barReportStyles = ((List<object>)savedReport.criteria["BarReportStyles"].Values)[0].ToString();
                if ("2D Stacked".Equals(barReportStyles))
                    chartOptions.BarStyle = "normal";
                else if ("3D Stacked".Equals(barReportStyles))
                    chartOptions.BarStyle = "normal3d";
                else
                    chartOptions.BarStyle = "undefined";
            }

            var sharedMetadataXml = new XmlDocument();
            sharedMetadataXml.LoadXml(report.SharedMetadataXml);

            // The unit found here becomes the y-axis label suffix further down.
            chartOptions.YAxisUnit = GetMeasurementUnit(savedReport.criteria, sharedMetadataXml);

            // The render option is read as text, and only a case-insensitive TRUE turns on the
            // category axis. A missing node leaves XAxisIsCategory as ChartOptions initialises it.
            var HcXAxisIsCategory = GetRenderOptionValue(sharedMetadataXml, "HcXAxisIsCategory");
            if ("TRUE".Equals(HcXAxisIsCategory, StringComparison.InvariantCultureIgnoreCase))
            {
                chartOptions.XAxisIsCategory = true;
            }

            var options3dEnabled = false;
            string stacking = null;
            // With no BarReportStyles criterion, BarStyle stays as ChartOptions initialises it.
            // When it is null or empty, 3D stays off and stacking stays null, which GetReportJson
            // writes as a script null.
            if (!string.IsNullOrEmpty(chartOptions.BarStyle))
            {
                if (chartOptions.BarStyle == "normal")
                    stacking = "normal";
                else if (chartOptions.BarStyle == "normal3d")
                {
                    options3dEnabled = true;
                    stacking = "normal";
                }
                else
                    stacking = null;
            }
            chartOptions.Options3DEnabled = options3dEnabled;
            chartOptions.Stacking = stacking;

            // TB is used only when the unit is null or empty. GetMeasurementUnit's fallback is a
            // single space, which is not empty, so that case yields '{value}  ' with no unit; a
            // unit of GB yields '{value} GB'.
            var yAxisLabelFormat = "{value} TB";
            if (!string.IsNullOrEmpty(chartOptions.YAxisUnit))
                yAxisLabelFormat = "{value} " + chartOptions.YAxisUnit;
            chartOptions.YAxisLabelFormat = yAxisLabelFormat;

            // Chart type and sort order come from the report definition, not from the saved
            // criteria.
            chartOptions.ChartReportType = GetChartReportType(report);

            chartOptions.SortBy = GetChartSortBy(report);

            return chartOptions;
        }

        /// <summary>
        /// Maps the base type name to a Highcharts type, then applies two metadata overrides in
        /// order. A column becomes bar when HcIsHorizontalBar is TRUE, and any report whose
        /// metadata holds a StyleMapping becomes combined, whatever its base type. A name outside
        /// the listed cases leaves the type null, which GetReportJson later rejects as an unknown
        /// chart type.
        /// </summary>
        private static string GetChartReportType(Report report)
        {
            var reportBaseType = ReportBaseTypeBLL.GetReportBaseTypeById(report.ReportBaseTypeId);
            string reportType = null;
            switch (reportBaseType.Name)
            {
                case "MSPieChart":
                case "PieChart":
                    reportType = "pie";
                    break;

                case "MSBarChart":
                case "BarChart":
                    reportType = "column"; // by default column; will be bar if "HcIsHorizontalBar" true.
                    break;

                case "MSLineChart":
                    reportType = "line";
                    break;
            }

            // extra render options
            var sharedMetadataXml = new XmlDocument();

            // Parses its own copy of the metadata because only the report object is passed in.
            sharedMetadataXml.LoadXml(report.SharedMetadataXml);
            if (reportType == "column")
            {
                var isHorizontalBar = GetRenderOptionValue(sharedMetadataXml, "HcIsHorizontalBar");
                if ("TRUE".Equals(isHorizontalBar, StringComparison.InvariantCultureIgnoreCase)) {
                    reportType = "bar";
                }
            }
            // Checked last, so combined overrides pie, bar, column and line alike.
            if (IsCombinedChart(sharedMetadataXml))
            {
                reportType = "combined";
            }

            return reportType;
        }

        /// <summary>
        /// Returns a fragment ready to paste into the template rather than a plain value. With no
        /// sort column in the interface metadata it returns the text null. Otherwise it returns a
        /// JSON object of the form {"column":&lt;Name&gt;,"type":&lt;Type&gt;} built from the
        /// node's attributes.
        /// </summary>
        private static string GetChartSortBy(Report report)
        {
            string name = null;
            string type = null;

            var reportInterfaceXML = new XmlDocument();

            reportInterfaceXML.LoadXml(report.ReportInterfaceMetadataXml);
            // Only the first matching Sort/Column node is used, so any further sort columns are
            // ignored.
            var sortColumnNode = reportInterfaceXML.SelectSingleNode("DataSchema/DataSet/DataTable/Sort/Column");
            if (sortColumnNode == null)
            {
                return "null";
            }

            // Once the node is found, both attributes must exist; a missing one makes the Value
            // access throw.
            name = sortColumnNode.Attributes["Name"].Value;
            type = sortColumnNode.Attributes["Type"].Value;

            return JsonConvert.SerializeObject(new { column = name, type = type });
        }

        /// <summary>
        /// Any StyleMapping element anywhere in the document marks the chart as combined. Its
        /// contents are not checked here.
        /// </summary>
        private static bool IsCombinedChart(XmlDocument sharedMetadataXML)
        {
            return (sharedMetadataXML.SelectSingleNode("//StyleMapping") != null);
        }

        /// <summary>
        /// Looks under any RenderOptions element for a child named nodeName and returns its inner
        /// text, or null when none exists. The name is pasted into the XPath, so it must be a plain
        /// element name.
        /// </summary>
        private static string GetRenderOptionValue(XmlDocument sharedMetadataXML, string nodeName)
        {
            var renderOptionElement = sharedMetadataXML.SelectSingleNode("//RenderOptions/" + nodeName);
            return renderOptionElement != null ? renderOptionElement.InnerText : null;
        }

        /// <summary>
        /// Resolves the y-axis unit by criteria key in a fixed priority: DurationUnits,
        /// LargestXCount, MeasurementUnit, ByteUnit, then the metadata default of a MeasurementUnit
        /// criterion. The first key present wins even if a later one is also set. When nothing
        /// matches it returns a single space, not null or empty.
        /// </summary>
        private static string GetMeasurementUnit(Dictionary<string, QueryCriteriaItem> criteria, XmlDocument sharedMetadataXML = null)
        {
            if (criteria.ContainsKey("DurationUnits"))
            { // hours, days
                return ((List<object>)criteria["DurationUnits"].Values)[0].ToString();
            }
            else if (criteria.ContainsKey("LargestXCount"))
            { // large backups, large media
                // LargestXCount is mapped rather than passed through: Media Volumes gives Volumes,
                // and any other rollup gives TB.
                string largestXTypeRollup = ((List<object>)criteria["LargestXCount"].Values)[0].ToString();
                switch (largestXTypeRollup)
                {
                    case "Media Volumes":
                        return "Volumes";

                    default:
                        return "TB"; // large backups use TB
                }
            }
            else if (criteria.ContainsKey("MeasurementUnit"))
            { // %, TB/GB counts
                return ((List<object>)criteria["MeasurementUnit"].Values)[0].ToString();
            }
            else if (criteria.ContainsKey("ByteUnit"))
            { // media / backup-page report : Total Bytes Stored
                return ((List<object>)criteria["ByteUnit"].Values)[0].ToString();
            }
            else if (sharedMetadataXML != null)
            {
                //Backup Attempt Elements
                XmlNodeList criterias = sharedMetadataXML.SelectNodes("root/CriteriaShema/CriteriaControl/Criteria");
                // Takes the DefaultValue of the first Criteria element whose CriteriaName is
                // MeasurementUnit. Elements lacking either attribute are skipped rather than
                // failing.
                foreach (XmlNode elemnt in criterias)
                {
                    if (elemnt != null
                        && elemnt.Attributes != null
                        && elemnt.Attributes["CriteriaName"] != null
                        && elemnt.Attributes["DefaultValue"] != null
                        )
                    {
                        string c = elemnt.Attributes["CriteriaName"].InnerText;
                        if (c == "MeasurementUnit")
                        {
                            string defaultV = elemnt.Attributes["DefaultValue"].InnerText;
                            return defaultV;
                        }
                    }
                }
                return " ";
            }
            else
            {
                return " ";
            }
        }

        /// <summary>
        /// Finds the first StyleMapping Column whose Name equals columnName exactly and maps its
        /// Style to a Highcharts series type: Line to line, Bar to column, Text to scatter. No
        /// match, an empty Style or any other style gives an empty string. A matching column must
        /// carry a Style attribute, or the Value access throws.
        /// </summary>
        public static string GetSeriesType(XmlDocument sharedMetadataXML, string columnName)
        {
            XmlNode xmlNode = null;
            foreach (XmlNode styleColumn in sharedMetadataXML.SelectNodes("//StyleMapping/Column"))
            {
                if (styleColumn.Attributes != null && styleColumn.Attributes["Name"] != null && styleColumn.Attributes["Name"].Value == columnName)
                {
                    xmlNode = styleColumn;
                    break;
                }
            }
            string styleName = (xmlNode != null) ? xmlNode.Attributes["Style"].Value : null;
            if (string.IsNullOrEmpty(styleName))
                return string.Empty;
            else if (styleName == "Line")
                return "line";
            else if (styleName == "Bar")
                return "column";
            else if (styleName == "Text")
                return "scatter";   // highcharts do not have a system type for this, will need to use custom logic
            else
                return string.Empty;
        }

        /// <summary>
        /// Fills the chosen template by text substitution, not by building an object, so each
        /// inserted value must already fit the template's quoting. Any exception raised inside,
        /// including an unknown chart type, becomes a small error object instead of propagating.
        /// </summary>
        public static string GetReportJson(ChartOptions chartOptions, List<object> series, List<object> categories)
        {
            string json = string.Empty;

            try
            {
                //set the name space to use proper options for the chart rendering.
                string hcReportType = chartOptions.ChartReportType ?? "";
                // A null ChartReportType becomes empty and falls through to the exception. The
                // only types accepted are pie, bar, column, line and combined, in any letter case.
                if (hcReportType.Equals("pie", StringComparison.InvariantCultureIgnoreCase)) json = Pie;
                else if (hcReportType.Equals("bar", StringComparison.InvariantCultureIgnoreCase)) json = Bar;
                else if (hcReportType.Equals("column", StringComparison.InvariantCultureIgnoreCase)) json = Column;
                else if (hcReportType.Equals("line", StringComparison.InvariantCultureIgnoreCase)) json = Line;
                else if (hcReportType.Equals("combined", StringComparison.InvariantCultureIgnoreCase)) json = Combined;
                else throw new ApplicationException("Unknown chart report type");

                string xAxisType;
                List<object> xAxisCategories;
                // Non-empty categories mean a category axis. Otherwise the axis is datetime, and
                // the series points carry their own x values in epoch milliseconds.
                if (categories != null && categories.Any())
                {
                    xAxisType = "category";
                    xAxisCategories = categories;
                }
                else
                {
                    xAxisType = "datetime";
                    xAxisCategories = new List<object>(); // overriden by series data
                }

                string jSeries = JsonConvert.SerializeObject(series);
                // An empty list is written as the literal null rather than [], so in the datetime
                // case the template gets 'categories': null.
                string jXAxisCategories = (xAxisCategories != null && xAxisCategories.Any()) ? JsonConvert.SerializeObject(xAxisCategories) : "null";

                // bool.ToString gives True or False, so lowering it yields the script literals
                // true and false.
                json = json.Replace(Options3dEnabled, chartOptions.Options3DEnabled.ToString().ToLower());
                // The template leaves $stacking$ bare, so the value is quoted here: normal becomes
                // 'normal', and null or empty becomes null.
                json = json.Replace(Stacking, (string.IsNullOrEmpty(chartOptions.Stacking)) ? "null" : "'" + chartOptions.Stacking + "'");
                json = json.Replace(YAxisLabelFormat, chartOptions.YAxisLabelFormat);
                // ChartReportType is inserted as given, so its case is kept even though the match
                // above ignores case.
                json = json.Replace(ChartType, chartOptions.ChartReportType);
                json = json.Replace(XAxisType, xAxisType);
                json = json.Replace(XAxisCategories, jXAxisCategories);
                json = json.Replace(Series, jSeries);
                // SortBy is already JSON or the text null from GetChartSortBy, so it goes in
                // without quotes.
                json = json.Replace(SortBy, chartOptions.SortBy);
            }
            catch (Exception ex)
            {
                // Both kinds of quote are stripped so the message cannot close the single-quoted
                // literal it is placed in.
                string safeMessage = ex.Message.Replace("'", "").Replace("\"", "");
                json = "{ success: false, message: '" + safeMessage + "'}";
            }
            return json;
        }

        /// <summary>
        /// Renders a filled options string to a PNG. A fresh GUID gives matching input and output
        /// names, so concurrent calls do not collide in the temp folder. Folder permissions are
        /// granted before any file is written. The caller receives the output path and is
        /// responsible for the PNG afterwards.
        /// </summary>
        public static string RenderChart(string highChartsJson, int width)
        {
            var uniqueId = System.Guid.NewGuid().ToString();
            var inputFilename = "HighChart-input-" + uniqueId + ".json";
            var outputFilename = "HighChart-output-" + uniqueId + ".png";

            // CommonApplicationData is a machine-wide location, so this folder is shared by every
            // user and process on the host; the unique names keep their files apart.
            var temp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DalneNo", HighChartsTempFolderName);
            FileSystemPermissionManager.GrantReadAndDeletePermissionsToNetworkService(temp);

            var inputFile = Path.Combine(temp, inputFilename);
            var outputFile = Path.Combine(temp, outputFilename);

            File.WriteAllText(inputFile, highChartsJson);

            RenderChart(inputFile, outputFile, width);

            File.Delete(inputFile); // input deleted but not output (not always sure how long it takes PhantomJS to render the image.)

            return outputFile;
        }

        public static void RenderChart(string inputFilePath, string outputFilePath, int width)
        {
            // UseShellExecute must be false for .NET to allow the stream redirections set here.
            // The working directory is the executing assembly's folder, so the relative script
            // name highcharts-convert.js is looked up there. Paths are wrapped in quotes so spaces
            // in the temp path survive as single arguments.
            ProcessStartInfo psInfo = new ProcessStartInfo
            {
                FileName = @"phantomjs",
                Arguments = string.Format(@"highcharts-convert.js -infile ""{0}"" -outfile ""{1}"" -width {2}", inputFilePath, outputFilePath, width),
                WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                RedirectStandardError = true
            };

            Process process = new Process
            {
                StartInfo = psInfo
            };
            process.Start();
            // Output and error are read asynchronously so the child cannot stall on a full pipe
            // buffer, but their text is not kept anywhere.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Waits with no timeout, so the caller blocks for as long as the converter runs.
            process.WaitForExit();
            // Deletes the input once the converter has exited; File.Delete does nothing if the
            // file no longer exists.
            File.Delete(inputFilePath);
        }

        /// <summary>
        /// Builds Highcharts series as anonymous objects in two passes. The first pass creates one
        /// empty series per data column, or a single Count series for a PieData table. The second
        /// pass adds points row by row. Series c always reads column c + 1, because the first
        /// column holds the x value or category and is skipped when series are created.
        /// </summary>
        public static List<object> ConvertDataTableToJson(DataTable reportData, ChartOptions chartOptions, XmlDocument sharedMetadataXML, ref List<object> categories)
        {
            List<dynamic> json = new List<dynamic>();
            // A PieData table is read as two columns, a slice name and its value, and every slice
            // goes into the one Count series.
            if (reportData.TableName == "PieData")
            {
                json.Add(new { name = "Count", data = new List<object>() });
            }
            else
            {
                foreach (var c in reportData.Columns)
                {
                    string columnName = c.ToString();
                    // The first column holds the x value or category, so it never becomes a
                    // series.
                    if (reportData.Columns.IndexOf((DataColumn)c) == 0) //first column.
                        continue;

                    // Names containing ~ keep only the third ~-separated part, e.g. a~b~Failed
                    // becomes Failed. A name with fewer than two ~ throws on the index.
                    if (columnName.Contains("~"))
                        columnName = columnName.Split("~".ToCharArray())[2];

                    string color = null;
                    // The substring checks run in this order, so Partial Success is coloured
                    // yellow by Partial before Success is tested, and Failed matches Fail.
                    if (columnName.Contains("Fail"))
                        color = "#FF3F02";
                    else if (columnName.Contains("Partial"))
                        color = "#EFC901";
                    else if (columnName.Contains("Success"))
                        color = "#27AE60";

                    string seriesType = null;
                    bool isSeriesScatter = false;
                    if (chartOptions.ChartReportType == "combined")
                    {
                        // Only combined charts take a per-series type. Elsewhere the type stays
                        // null, and Highcharts uses the chart-level type.
                        seriesType = GetSeriesType(sharedMetadataXML, columnName);
                        isSeriesScatter = "scatter".Equals(seriesType, StringComparison.InvariantCultureIgnoreCase);

                        //scatter variables
                        if (isSeriesScatter)
                            color = "#FFFFFF"; //white
                    }

                    // A scatter point shows the row value through point.name, formatted to two
                    // decimals with an x suffix, e.g. 1.5 shows as 1.50x. The point itself is
                    // pinned at y 0 in the row pass.
                    if (isSeriesScatter)
                    { //scatter data should be numeric and cannot be stacked ("stacked: false")
                        json.Add(new
                        {
                            type = seriesType, //scatter
                            name = columnName,
                            data = new List<object>(),
                            color = color,
                            dataLabels = new
                            {
                                enabled = true,
                                format = "{point.name:.2f}x"
                            },
                            pointWidth = 20,
                            tooltip = new
                            {
                                xDateFormat = "%Y-%m-%d",
                                pointFormat = "{series.name}: {point.name:.2f}x"
                            }
                        });
                    }
                    else
                    {
                        // Both object shapes expose type, name, data and color, which the row pass
                        // reads through dynamic access.
                        json.Add(new
                        {
                            type = seriesType, //bar/line
                            name = columnName,
                            data = new List<object>(),
                            color = color
                        });
                    }
                }
            }

            // Rows form the outer loop, so every series receives its points in row order, at most
            // one point per row.
            for (int i = 0; i < reportData.Rows.Count; i++)
            {
                for (int c = 0; c < json.Count; c++)
                {
                    // For pie tables json holds one series, so this runs once per row. The first
                    // column is cast directly to string and must hold one. The second column goes
                    // in unchanged as the slice value.
                    if (reportData.TableName == "PieData")
                    {
                        //Deal With Pie Chart Differently
                        string serieName = (string)reportData.Rows[i][0];
                        string color = null;
                        // Only these exact names get fixed status colours; any other slice keeps a
                        // null colour of its own.
                        switch (serieName)
                        {
                            case "Failure": color = "#FF3F02"; break;
                            case "Success": color = "#27AE60"; break;
                            case "Partial Success": color = "#EFC901"; break;
                        }

                        json[0].data.Add(new
                        {
                            name = serieName,
                            y = reportData.Rows[i][1],
                            id = i,
                            jsonIndex = c,
                            color = color
                        });
                    }
                    else
                    {
                        // jsonIndex encodes the series colour as a status index: #FF3F02 gives 0,
                        // #EFC901 gives 1, #27AE60 gives 2, and white, null or any other colour
                        // gives 0.
                        int? color = null;

                        var isPropertyColor = json[c].GetType().GetProperties() as PropertyInfo[];
                        if (isPropertyColor != null && isPropertyColor.Any(p => "color".Equals(p.Name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            var jsonColor = json[c].color;

                            switch (jsonColor as string)
                            {
                                case "#FF3F02":
                                    color = 0;
                                    break;
                                case "#EFC901":
                                    color = 1;
                                    break;
                                case "#27AE60":
                                    color = 2;
                                    break;
                                default:
                                    color = 0;
                                    break;
                            }
                        }

                        if (color == null)
                        {
                            color = c;
                        }

                        // On a category axis the first column is stored as text with no date
                        // parsing. The point carries only y, so Highcharts places it by its
                        // position against the category list.
                        if (chartOptions.XAxisIsCategory)
                        {
                            // add categories from first column of datatable
                            var strDate = reportData.Rows[i][0].ToString();

                            if (c == 0)
                            { // only first series adds categories (others just use default categories)
                                categories.Add(strDate);
                            }

                            // add data point to series
                            json[c].data.Add(new
                            {
                                y = reportData.Rows[i][c + 1],
                                id = i,
                                jsonIndex = color
                            });
                        }
                        else
                        {
                            // On a datetime axis the first column must parse as a date under the
                            // current culture. A row that fails to parse adds no point to any
                            // series.
                            var strDate = Convert.ToString(reportData.Rows[i][0]);

                            DateTime parsedDateTime;
                            if (DateTime.TryParse(strDate, out parsedDateTime))
                            {
                                var time = parsedDateTime;

                                // Converts to Unix epoch milliseconds, the unit Highcharts
                                // datetime axes expect. An unspecified-kind value is treated as
                                // local time before conversion. Example: 1970-01-02 00:00 UTC
                                // gives 86400000.
                                var dateTime = (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                                // type is null outside combined charts, so only scatter series of
                                // combined charts take this branch.
                                if (json[c].type == "scatter")
                                {
                                    json[c].data.Add(new
                                    {
                                        x = dateTime,
                                        y = 0, //static position on chart
                                        id = i,
                                        jsonIndex = color,
                                        name = reportData.Rows[i][c + 1]
                                    });
                                }
                                else
                                {
                                    json[c].data.Add(new
                                    {
                                        x = dateTime,
                                        y = reportData.Rows[i][c + 1],
                                        id = i,
                                        jsonIndex = color
                                    });
                                }
                            }
                        }
                    }
                }
            }

            if (reportData.TableName != "PieData")
            {
                // Pie, column and line data keep row order, while for bar and combined the last
                // row ends up first. Each point's id still holds its original row number after the
                // reversal.
                if (chartOptions.ChartReportType == "bar" || chartOptions.ChartReportType == "combined")
                {
                    foreach (var serie in json) {
                        // Bar and combined series are reversed after all rows are added.
                        // Categories are reversed with them so labels stay matched.
                        serie.data.Reverse();
                    }
                    if (chartOptions.XAxisIsCategory)
                        categories.Reverse();
                }
            }

            // GetReportJson serialises this list as it stands, so the anonymous property names
            // become the series and point keys in the chart options.
            return json;
        }
    }
}
