/*
 * Builds Highcharts option text for saved reports and can render such text to a PNG image with an
 * external phantomjs process. GetHighChartsData loads the report definition and derives a
 * ChartOptions from the saved criteria and the report's shared metadata XML. It then fetches the
 * report's first data table and turns its rows into series and categories with
 * ConvertDataTableToJson. GetReportJson then picks a per-chart-type template and substitutes its
 * $...$ tokens. The templates are single-quoted option text with placeholders, not objects, so
 * every value is spliced in by plain string replacement and must already be in the text form its
 * slot expects. RenderChart writes given option text to a uniquely named temp file, runs the
 * converter on it and returns the path of the image it asked for.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Linq;
using Common;
using Entities;
using Entities.Reports;
using Newtonsoft.Json;
using Entities.Sla;

namespace BLL
{
    /// <summary>
    /// Every member is static and the only fields are constants, so calls share no mutable state
    /// and can run side by side.
    /// </summary>
    public static class HighChartsBLL
    {
        #region public

        /// <summary>
        /// Placeholder tokens that GetReportJson swaps for computed values with string.Replace.
        /// Each appears literally inside the templates below, so renaming a token means editing
        /// every template that holds it. Not every template contains every token, and replacing a
        /// token a template lacks leaves that template unchanged.
        /// </summary>
        public const string Options3dEnabled = "$options3dEnabled$";
        public const string XAxisType = "$xAxisType$";
        public const string XAxisCategories = "$xAxisCategories$";
        public const string YAxisLabelFormat = "$YAxisLabelFormat$";
        public const string YAxisTitle = "$YAxisTitle$";
        public const string Stacking = "$stacking$";
        public const string ChartType = "$chartType$";
        public const string Series = "$series$";
        public const string SortBy = "$sortby$";
        public const string ConnectNulls = "$connectNulls$";
        public const string showAllXAxisLabels = "$showAllXAxisLabels$";
        public const string ToolTipFormat = "$ToolTipFormat$";
        public const string ChartHeightToken = "$chartHeight$";        
        public const string ChartWidthToken = "$chartWidth$";
        public const string DisablePointerFlag = "$disablePointer$";
        /// <summary>
        /// Name of the folder under the common application data directory where RenderChart writes
        /// its input and output files.
        /// </summary>
        public const string HighChartsTempFolderName = "SelrifenHighChartsTemp";

        #endregion public

        #region private

        private const string Common = @"
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
            ,";

        private const string Colors = @"'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],";

        private const string XAxisBar = @"
          'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$},";

        /// <summary>
        /// Label fragment chosen by GetChartOptions when the showAllXAxisLabels render option is
        /// TRUE. It lands inside xAxis through the $showAllXAxisLabels$ token, which only the Line,
        /// Scatter and Combined templates contain.
        /// </summary>
        private const string allXAxisLabels = @"
                'labels': {
                    'step': 1,
                    'autoRotation': false,
                    'rotation': -45,
                    'autoSkip': false,
                    'autoSkipPadding': 0
                }";

        /// <summary>
        /// Fragment put into the same xAxis slot when showAllXAxisLabels is missing or anything but
        /// TRUE.
        /// </summary>
        private const string MinTickInterval = @"'minTickInterval': 86400000";

        private const string XAxisLine = @"
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,                
                'gridLineWidth': 1,
                $showAllXAxisLabels$
            },";

        private const string YAxis = @"
            'yAxis': {
                'min': 0,
                'title': {
                    'text': '$YAxisTitle$'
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

        /// <summary>
        /// Default fragment for the $ToolTipFormat$ slot, used unless UseToolTipFormat is TRUE. It
        /// ends in a comma because the templates follow that token directly with plotOptions.
        /// </summary>
        private const string LineAndCombinedTooltip = @"
            'tooltip': {
                'xDateFormat': '%Y-%m-%d',
                'pointFormat': '{series.name}: {point.y}'
            },";

        //'' is included in the shared options for both line and combined chart for now, but if needed it can be separated
        private const string LineAndCombinedSharedOptions =
            @"  
            $ToolTipFormat$
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    },
                    'connectNulls': $connectNulls$,
                'marker': {
                        'radius' : 3,
                        'enabled': true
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
        /// Complete pie template with its own three-entry palette and fixed tooltip. It has no
        /// axis, $ToolTipFormat$, $connectNulls$ or $showAllXAxisLabels$ tokens, so those
        /// replacements do nothing here. Slice labels and tooltips show the point name, its
        /// percentage to one decimal and the raw count.
        /// </summary>
        private const string Pie = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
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
        /// Template for horizontal bars. The Column template below has the same text; the two
        /// differ only through $chartType$, which fills both chart.type and the per-type
        /// plotOptions key that caps point width at 20.
        /// </summary>
        private const string Bar = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
          'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$},
            'yAxis': {
                'min': 0,
                'title': {
                    'text': '$YAxisTitle$'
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
        /// Chosen when GetChartReportType yields column. Its stacking token becomes 'normal' for
        /// either stacked bar style and null otherwise.
        /// </summary>
        private const string Column = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
          'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$},
            'yAxis': {
                'min': 0,
                'title': {
                    'text': '$YAxisTitle$'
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
        /// Template for line charts; Scatter and Combined below have the same text. The tooltip
        /// comes entirely from $ToolTipFormat$, so that value must be a whole 'tooltip' entry
        /// ending in a comma. $showAllXAxisLabels$ follows a comma inside xAxis, so it must be a
        /// single key fragment.
        /// </summary>
        private const string Line = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,                
                'gridLineWidth': 1,
                $showAllXAxisLabels$
            },
            'yAxis': {
                'min': 0,
                'title': {
                    'text': '$YAxisTitle$'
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
            $ToolTipFormat$
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    },
                    'connectNulls': $connectNulls$,
                'marker': {
                        'radius' : 3,
                        'enabled': true
                        }
                }
            }}";

        /// <summary>
        /// Chosen when the base type maps to scatter; axis, tooltip and plot options are the same
        /// as in the Line template.
        /// </summary>
        private const string Scatter = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,                
                'gridLineWidth': 1,
                $showAllXAxisLabels$
            },
            'yAxis': {
                'min': 0,
                'title': {
                    'text': '$YAxisTitle$'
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
            $ToolTipFormat$
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    },
                    'connectNulls': $connectNulls$,
                'marker': {
                        'radius' : 3,
                        'enabled': true
                        }
                }
            }}";
        /// <summary>
        /// Used whenever the metadata holds a StyleMapping element. Each series then carries its
        /// own type from GetSeriesType (line, column or scatter), while chart.type receives the
        /// text combined.
        /// </summary>
        private const string Combined = @"{
            'chart': {
                'style': {
                'fontFamily': 'Barlow, sans-serif'
                },
                'reflow': true,
                'type': '$chartType$',
                'height': $chartHeight$,
                'width': $chartWidth$,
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
            'disablePointer': $disablePointer$
            ,'colors': ['#F33431', '#8FC667', '#FF9635', '#2DAFFB', '#89410D', '#009689', '#BE58CC', '#FFE961', '#4157B0', '#60EACF',
                  '#DF7091', '#617F8C', '#BA852E', '#00641B', '#7C6BE6', '#ADADAD', '#A30476', '#222588', '#FFB6C1', '#DCDCDC',
                  '#ED1C74', '#9EE2ED', '#FFD058', '#52D3BA', '#EE793F', '#4E4F54', '#C6E023', '#FFAD9A', '#3ECDDC', '#DA93E3'],
            'xAxis': {
                'type': '$xAxisType$',
                'categories': $xAxisCategories$,                
                'gridLineWidth': 1,
                $showAllXAxisLabels$
            },
            'yAxis': {
                'min': 0,
                'title': {
                    'text': '$YAxisTitle$'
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
            $ToolTipFormat$
            'plotOptions': {
                'series': {
                    'cursor': null,
                    'point': {
                        'events': { 'click': null }
                    },
                    'connectNulls': $connectNulls$,
                'marker': {
                        'radius' : 3,
                        'enabled': true
                        }
                }
            }}";

        #endregion

        #region protected



        #endregion

        #region methods

        /// <summary>
        /// Order matters here. Chart options come first because GetData receives them, and
        /// ConvertDataTableToJson needs their ChartReportType and XAxisIsCategory before any JSON
        /// is produced.
        /// </summary>
        public static string GetHighChartsData(SavedReport savedReport, bool unzonedClientsVisible, ReportSecurityContext rsc, System.Security.Principal.WindowsIdentity personalizationSecurityContext)
        {
            var report = BLL.Reports.ReportBLL.GetReportById(savedReport.reportderivedtype_id);

            ChartOptions chartOptions = GetChartOptions(savedReport, report);

            // Only the first table of the returned DataSet is charted; any further tables are
            // ignored.
            DataTable reportData = BLL.Reports.ReportBLL.GetData(
                report.GUID, null, savedReport.criteria,
                unzonedClientsVisible, rsc, personalizationSecurityContext, chartOptions).DataSet.Tables[0];

            XmlDocument sharedMetadataXml = new XmlDocument();
            sharedMetadataXml.LoadXml(report.SharedMetadataXml);

            // ConvertDataTableToJson appends to this list only on a category x axis. Left empty,
            // it makes GetReportJson fall back to a datetime axis with null categories.
            List<dynamic> categories = new List<dynamic>();
            var series = ConvertDataTableToJson(reportData, chartOptions, sharedMetadataXml, ref categories, savedReport, report);
            return GetReportJson(chartOptions, series, categories);
        }

        /// <summary>
        /// Gathers every value the templates need from two sources: the saved report's criteria
        /// (bar style, units) and the RenderOptions and criteria nodes of the report's shared
        /// metadata XML. Most render-option flags are compared to TRUE ignoring case, so a missing
        /// node or other text means false.
        /// </summary>
        private static ChartOptions GetChartOptions(SavedReport savedReport, Report report)
        {
            ChartOptions chartOptions = new ChartOptions();

            if (savedReport.criteria.ContainsKey("BarReportStyles"))
            {
                // Only the first value of the criterion counts: 2D Stacked gives normal, 3D
                // Stacked gives normal3d and any other value gives undefined. A report without
                // this criterion keeps the BarStyle the new ChartOptions started with.
                var barStyle = savedReport.criteria["BarReportStyles"].Values[0].ToString();
                if (barStyle.Equals("2D Stacked"))
                {
                    chartOptions.BarStyle = "normal";
                }
                else if (barStyle.Equals("3D Stacked"))
                {
                    chartOptions.BarStyle = "normal3d";
                }
                else
                {
                    chartOptions.BarStyle = "undefined";
                }
            }

            XmlDocument sharedMetadataXml = new XmlDocument();            
            sharedMetadataXml.LoadXml(report.SharedMetadataXml);

            chartOptions.YAxisUnit = GetMeasurementUnit(savedReport.criteria, sharedMetadataXml);
            chartOptions.YAxisTitle = GetRenderOptionValue(sharedMetadataXml, "YAxisTitle");
            // different charts must have different x axis behaviors (whether x axis is a list of categories or an interval)
            var isCategory = GetRenderOptionValue(sharedMetadataXml, "HcXAxisIsCategory");            
            // Only TRUE, in any letter case, selects a category x axis. Otherwise the datetime
            // path in ConvertDataTableToJson runs, and it needs DateTime values in column 0.
            if ("TRUE".Equals(isCategory, StringComparison.InvariantCultureIgnoreCase))
            {
                chartOptions.XAxisIsCategory = true;
            }

            bool options3DEnabled = false;
            string stacking = null;
            // Turns the bar style into template values. normal stacks flat; normal3d stacks and
            // enables the 3D options; undefined or any other non-empty value leaves stacking null.
            // A null or empty BarStyle skips the block, so 3D stays off and stacking stays null.
            if (!string.IsNullOrEmpty(chartOptions.BarStyle))
            {
                if (chartOptions.BarStyle == "normal")
                {
                    stacking = "normal";
                }
                else if (chartOptions.BarStyle == "normal3d")
                {
                    options3DEnabled = true;
                    stacking = "normal";
                }
                else
                {
                    stacking = null;
                }
            }

            chartOptions.Options3DEnabled = options3DEnabled;
            chartOptions.Stacking = stacking;
            // The TB default survives only when the unit is null or empty. GetMeasurementUnit's
            // own fallback is a single space, which is not empty, so with no matching criteria the
            // format becomes {value} followed by two spaces. MB gives {value} MB, while $ goes in
            // front with two decimals: ${value:.2f}.
            string yAxisLabelFormat = "{value} TB";
            if (!string.IsNullOrEmpty(chartOptions.YAxisUnit))
            {
                if (chartOptions.YAxisUnit != "$")
                {
                    yAxisLabelFormat = "{value} " + chartOptions.YAxisUnit;
                }
                else
                {
                    yAxisLabelFormat = chartOptions.YAxisUnit + "{value:.2f}";
                }
            }           

            chartOptions.YAxisLabelFormat = yAxisLabelFormat;            
            chartOptions.ChartReportType = GetChartReportType(report);
            chartOptions.SortBy = GetChartSortBy(report);

            var connectNulls = GetRenderOptionValue(sharedMetadataXml, "ConnectNulls");
            // A missing or empty ConnectNulls option means false. Any other text goes to
            // bool.Parse, which accepts only true or false in any letter case and throws on
            // anything else.
            chartOptions.ConnectNulls = !string.IsNullOrEmpty(connectNulls) && bool.Parse(connectNulls);

            var showAllLabels = GetRenderOptionValue(sharedMetadataXml, "showAllXAxisLabels");
            if ("TRUE".Equals(showAllLabels, StringComparison.InvariantCultureIgnoreCase))
            {
                chartOptions.showAllXAxisLabels = allXAxisLabels;
            }
            else
            {
                chartOptions.showAllXAxisLabels = MinTickInterval;
            }

            var useToolTipFormat = GetRenderOptionValue(sharedMetadataXml, "UseToolTipFormat");            
            var defaultToolTipFormat = GetRenderOptionValue(sharedMetadataXml, "ToolTipFormat");
            if ("TRUE".Equals(useToolTipFormat, StringComparison.InvariantCultureIgnoreCase))
            {                
                // When UseToolTipFormat is TRUE, the ToolTipFormat option text is inserted raw
                // between the tooltip braces, so it must already be valid body text for a tooltip
                // object. If no ToolTipFormat node exists, concatenating null leaves the body
                // empty.
                chartOptions.ToolTipFormat =
                    @"
                'tooltip': {
                    " + defaultToolTipFormat + @"
                },";
            }
            else
            {
                chartOptions.ToolTipFormat = LineAndCombinedTooltip;
            }

            // Size options stay as raw strings; GetReportJson decides whether each goes out as a
            // number, a quoted string or null.
            chartOptions.ChartHeight = GetRenderOptionValue(sharedMetadataXml, "ChartHeight");
            chartOptions.ChartWidth = GetRenderOptionValue(sharedMetadataXml, "ChartWidth");
            var disablePointer = GetRenderOptionValue(sharedMetadataXml, "DisablePointer");
            chartOptions.DisablePointer = "TRUE".Equals(disablePointer, StringComparison.InvariantCultureIgnoreCase);
            return chartOptions;
        }

        /// <summary>
        /// Maps the report base type name to a Highcharts type, then applies two metadata overrides
        /// in order. HcIsHorizontalBar turns column into bar, and a StyleMapping element turns any
        /// result into combined, pie included. A base type name not listed leaves chartType null
        /// unless the combined override applies.
        /// </summary>
        private static string GetChartReportType(Report report)
        {
            ReportBaseType reportBaseType = BLL.Reports.ReportBaseTypeBLL.GetReportBaseTypeById(report.ReportBaseTypeId);
            string chartType = null;

            switch (reportBaseType.Name)
            {
                case "MSPieChart":
                case "PieChart":
                    chartType = "pie";
                    break;

                case "MSBarChart":
                case "BarChart":
                    chartType = "column";
                    break;

                case "MSLineChart":
                    chartType = "line";
                    break;

                case "MSScatterChart":
                    chartType = "scatter";
                    break;
            }

            XmlDocument sharedMetadataXml = new XmlDocument();
            sharedMetadataXml.LoadXml(report.SharedMetadataXml);
            if (chartType == "column" && "TRUE".Equals(GetRenderOptionValue(sharedMetadataXml, "HcIsHorizontalBar"), StringComparison.InvariantCultureIgnoreCase))
            {
                chartType = "bar";
            }

            if(IsCombinedChart(sharedMetadataXml))
            {
                chartType = "combined";
            }
            return chartType;
        }

        /// <summary>
        /// Reads the first sort column from the report interface metadata. With no such node it
        /// returns the four-character text null. Otherwise it returns a JSON object such as
        /// {"col":"Date","type":"DateTime"} built from the Name and Type attributes. Either result
        /// is spliced unquoted into the sortby slot.
        /// </summary>
        private static string GetChartSortBy(Report report)
        {
            string sortByColumn = null;
            string sortByColumnType = null;

            XmlDocument reportInterface = new XmlDocument();
            reportInterface.LoadXml(report.ReportInterfaceMetadataXml);

            var ss = reportInterface.SelectSingleNode("DataSchema/DataSet/DataTable/Sort/Column");
            if (ss == null)
            {
                return "null";
            }

            sortByColumn = ss.Attributes["Name"].Value;            
            sortByColumnType = ss.Attributes["Type"].Value;

            return JsonConvert.SerializeObject(new
            {
                col = sortByColumn,
                type = sortByColumnType
            });
        }

        private static string ParseToUnixTimeStamp(DateTime datetime)
        {
            var dateTimeOffset = new DateTimeOffset(datetime);
            return dateTimeOffset.ToUnixTimeMilliseconds().ToString();
        }        

        /// <summary>
        /// Any StyleMapping element anywhere in the document marks the report as combined; what it
        /// contains is not checked here.
        /// </summary>
        private static bool IsCombinedChart(XmlDocument sharedMetadataXML)
        {
            return sharedMetadataXML.SelectSingleNode("//StyleMapping") != null;
        }

        /// <summary>
        /// Returns the inner text of the first RenderOptions child with this name found anywhere in
        /// the document, or null when there is none. Callers treat null as not set.
        /// </summary>
        private static string GetRenderOptionValue(XmlDocument sharedMetadataXML, string nodeName)
        {
            var node = sharedMetadataXML.SelectSingleNode("//RenderOptions/" + nodeName);
            return node != null ? node.InnerText : null;
        }

        /// <summary>
        /// Picks the y-axis unit from the criteria in a fixed priority: DurationUnits, Anomaly
        /// Type, LargestXCount, MeasurementUnit, ByteUnit. After those comes the DefaultValue of a
        /// MeasurementUnit criteria control in the metadata, and finally a single space. The first
        /// key present wins even if later ones exist, and only the first value of each criterion is
        /// read.
        /// </summary>
        private static string GetMeasurementUnit(Dictionary<string, QueryCriteriaItem> criteria, XmlDocument sharedMetadataXML = null)
        {
            if (criteria.ContainsKey("DurationUnits"))
            {
                return criteria["DurationUnits"].Values[0].ToString();
            }
            if (criteria.ContainsKey("Anomaly Type"))
            {
                var anomalyType = criteria["Anomaly Type"].Values[0].ToString();
                switch (anomalyType)
                {
                    case "Job Duration":
                        return "s";
                    case "Byte Count":
                        return "MB";
                    case "Throughput":
                        return "MB/s";
                    default:
                        // An unlisted anomaly type returns a space and ends the search without
                        // checking the criteria further down.
                        return " ";
                }
            }
            if (criteria.ContainsKey("LargestXCount"))
            {
                var units = criteria["LargestXCount"].Values[0].ToString();
                switch (units)
                {
                    case "Media Volumes":
                        return "Volumes";
                    default:
                        // Any value other than Media Volumes yields TB.
                        return "TB";
                }
            }
            if (criteria.ContainsKey("MeasurementUnit"))
            {
                return criteria["MeasurementUnit"].Values[0].ToString();
            }
            if (criteria.ContainsKey("ByteUnit"))
            {
                return criteria["ByteUnit"].Values[0].ToString();
            }
            
            if (sharedMetadataXML != null)
            {
                // The path starts at the document node, so it matches only when the root element
                // is named root. The spelling CriteriaShema must match the metadata exactly.
                var x = sharedMetadataXML.SelectNodes("root/CriteriaShema/CriteriaControl/Criteria");
                foreach(XmlNode node in x)
                {
                    if (node != null && node.Attributes != null && node.Attributes["CriteriaName"] != null && node.Attributes["DefaultValue"] != null)
                    {
                        var criName = node.Attributes["CriteriaName"].InnerText;
                        if (criName == "MeasurementUnit")
                        {
                            var dss = node.Attributes["DefaultValue"].InnerText;
                            return dss;
                        }
                    }
                }
            }

            return " ";
        }

        /// <summary>
        /// ConvertDataTableToJson calls this only for combined charts. It finds the StyleMapping
        /// column whose Name equals the series name and maps its Style: Line to line, Bar to
        /// column, Text to scatter. A missing mapping, an empty style or any other style returns an
        /// empty string.
        /// </summary>
        public static string GetSeriesType(XmlDocument sharedMetadataXML, string columnName)
        {
            // The name is compared to the Name attribute exactly, so it must be the series name
            // after any tilde split in the caller.
            var x = sharedMetadataXML.SelectSingleNode("//StyleMapping/Column[@Name='" + columnName + "']");
            var style = x != null ? x.Attributes["Style"].Value : null;
            if (string.IsNullOrEmpty(style))
                return string.Empty;

            if (style == "Line")
                return "line";

            if (style == "Bar")
                return "column";

            if (style == "Text")
                return "scatter";

            return string.Empty;
        }

        /// <summary>
        /// Chooses a template by chart type, ignoring case, then replaces each token in turn.
        /// Values are spliced in as text, not encoded. Series and categories are serialized with
        /// Json.NET, booleans are lower-cased, and strings are quoted only where the template does
        /// not quote them.
        /// </summary>
        public static string GetReportJson(ChartOptions chartOptions, List<dynamic> series, List<dynamic> categories)
        {
            string reportJson = string.Empty;
            string chartType = chartOptions.ChartReportType;

            if (chartType.Equals("pie", StringComparison.InvariantCultureIgnoreCase))
            {
                reportJson = Pie;
            }
            else if (chartType.Equals("bar", StringComparison.InvariantCultureIgnoreCase))
            {
                reportJson = Bar;
            }
            else if (chartType.Equals("column", StringComparison.InvariantCultureIgnoreCase))
            {
                reportJson = Column;
            }
            else if (chartType.Equals("line", StringComparison.InvariantCultureIgnoreCase))
            {
                reportJson = Line;
            }
            else if (chartType.Equals("scatter", StringComparison.InvariantCultureIgnoreCase))
            {
                reportJson = Scatter;
            }
            else if (chartType.Equals("combined", StringComparison.InvariantCultureIgnoreCase))
            {
                reportJson = Combined;
            }
            else
            {
                // Any type other than the six known ones stops here with an ApplicationException.
                throw new ApplicationException("Unknown chart report type");
            }

            List<dynamic> c;
            string xAxisProperty;

            // A non-empty category list selects a category axis with those labels; null or empty
            // gives a datetime axis, and the categories token becomes null. For example, a list of
            // Mon and Tue serializes to ["Mon","Tue"].
            if (categories != null && categories.Any()) {
                xAxisProperty = "category";
                c = categories;
            }
            else {
                xAxisProperty = "datetime";
                c = new List<dynamic>();
            }

            // Anonymous-type and ExpandoObject points serialize by member name, so the property
            // names chosen in ConvertDataTableToJson become the point keys in the output.
            var seriesJson = JsonConvert.SerializeObject(series);

            var categoriesJson = c != null && c.Any() ?
                            (JsonConvert.SerializeObject(c) ?? "") : "null";

            reportJson = reportJson.Replace(Options3dEnabled, chartOptions.Options3DEnabled.ToString().ToLower());
            // Stacking is the one string token quoted here; a null or empty value becomes the bare
            // literal null.
            reportJson = reportJson.Replace(Stacking, string.IsNullOrEmpty(chartOptions.Stacking) ? "null" : "'" + chartOptions.Stacking + "'");
            reportJson = reportJson.Replace(YAxisLabelFormat, chartOptions.YAxisLabelFormat);
            // string.Replace with a null replacement removes the token, so a report without a
            // YAxisTitle option ends up with an empty title text.
            reportJson = reportJson.Replace(YAxisTitle, chartOptions.YAxisTitle);
            // In the bar and column templates this fills both chart.type and the plotOptions key;
            // for combined charts chart.type receives the text combined.
            reportJson = reportJson.Replace(ChartType, chartOptions.ChartReportType);            
            reportJson = reportJson.Replace(XAxisType, xAxisProperty);
            reportJson = reportJson.Replace(XAxisCategories, categoriesJson);
            reportJson = reportJson.Replace(Series, seriesJson);
            reportJson = reportJson.Replace(SortBy, chartOptions.SortBy);
            reportJson = reportJson.Replace(ConnectNulls, chartOptions.ConnectNulls.ToString().ToLower());
            reportJson = reportJson.Replace(showAllXAxisLabels, chartOptions.showAllXAxisLabels.ToString());
            reportJson = reportJson.Replace(ToolTipFormat, chartOptions.ToolTipFormat.ToString());
            // Digits-only sizes go in as numbers, anything else is quoted, and empty or missing
            // becomes null: 400 stays 400, 80% becomes '80%'. The empty check must come first,
            // because All(char.IsDigit) is true for an empty string.
            reportJson = reportJson.Replace(ChartHeightToken, string.IsNullOrEmpty(chartOptions.ChartHeight) ? "null" :
                chartOptions.ChartHeight.All(char.IsDigit) ? chartOptions.ChartHeight : "'" + chartOptions.ChartHeight + "'");
            reportJson = reportJson.Replace(ChartWidthToken, string.IsNullOrEmpty(chartOptions.ChartWidth) ? "null" :
                chartOptions.ChartWidth.All(char.IsDigit) ? chartOptions.ChartWidth : "'" + chartOptions.ChartWidth + "'");
            reportJson = reportJson.Replace(DisablePointerFlag, chartOptions.DisablePointer.ToString().ToLower());
            return reportJson;
        }

        public static string RenderChart()
        {
            return null;
        }

        /// <summary>
        /// Renders option text to a PNG through the three-argument overload and returns the image
        /// path. The input file is removed; the image is left for the caller to use and delete. The
        /// GUID in both file names keeps concurrent calls from overwriting each other's files.
        /// </summary>
        public static string RenderChart(string highChartsJson, int width)
        {
            string tempId = Guid.NewGuid().ToString();

            string inputFileName = "HighChart-input-" + tempId + ".json";
            string outputFileName = "HighChart-output-" + tempId + ".png";

            // The folder is CommonApplicationData, then DalneNo, then the HighChartsTempFolderName
            // constant.
            string tempChartsFolderPath = System.IO.Path.Combine(
                System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DalneNo", HighChartsTempFolderName);

            //required permissions have to be set to avoid permission issues on production
            FileSystemPermissionManager.GrantReadAndDeletePermissionsToNetworkService(tempChartsFolderPath);

            string phantomInputFileFullPath = System.IO.Path.Combine(tempChartsFolderPath, inputFileName);
            string phantomOutputFileFullPath = System.IO.Path.Combine(tempChartsFolderPath, outputFileName);

            //some charts displayed in emails have the css color option passed to it
            //js lib doesn't recognize the variable so we need to pass the actual hex code
            highChartsJson = highChartsJson.Replace("var(--selrifen-highcharts-color-job-duration)", "#1c191a")
                .Replace("var(--selrifen-highcharts-color-anomaly)", "rgba(255, 0, 0, 1)")
                .Replace("var(--selrifen-highcharts-color-anomaly-out-range)", "rgba(255, 191, 191, 1)")
                .Replace("var(--selrifen-highcharts-color-not-anomaly)", "rgba(0, 0, 0, 1)")
                .Replace("var(--selrifen-highcharts-color-not-anomaly-out-range)", "rgba(203, 203, 203, 1)");

            // The CSS-variable replacements above must happen before this write.
            // ConvertDataTableToJson assigns the job-duration variable as a series color, and this
            // file is the only input the converter sees.
            File.WriteAllText(phantomInputFileFullPath, highChartsJson);

            // The overload already deletes the input file. File.Delete does not throw for a path
            // that no longer exists, so the second delete completes without effect.
            RenderChart(phantomInputFileFullPath, phantomOutputFileFullPath, width);
            File.Delete(phantomInputFileFullPath);

            return phantomOutputFileFullPath;
        }

        /// <summary>
        /// Runs phantomjs with the highcharts-convert.js script, which is resolved against the
        /// working directory set to this assembly's folder. It blocks until the process exits, then
        /// deletes the input file. Both paths are quoted in the arguments so spaces in them
        /// survive, and the width is passed as a plain integer.
        /// </summary>
        public static void RenderChart(string inputFilePath, string outputFilePath, int width)
        {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo
            {
                FileName = "phantomjs",
                Arguments = string.Format(@"highcharts-convert.js -infile ""{0}"" -outfile ""{1}"" -width {2}", inputFilePath, outputFilePath, width),
                WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                RedirectStandardError = true,
            };

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = psi;
            p.Start();
            // Starting asynchronous reads on the redirected streams keeps their pipes drained, so
            // the child does not stall on a full buffer before exiting. No handlers are attached,
            // so the text read is discarded.
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            // Waits with no timeout, so the caller blocks for as long as the converter runs.
            p.WaitForExit();
            File.Delete(inputFilePath);
        }

        /// <summary>
        /// Builds one series per data column, then fills them row by row. A pie table (TableName
        /// PieData) gets a single Count series with one point per row. Other tables use column 0 as
        /// the x value, either a category label or a DateTime, and make every later column except
        /// one named color into a series. Category labels are appended to the caller's list. Bar
        /// and combined charts have every series and the category list reversed at the end.
        /// </summary>
        public static List<dynamic> ConvertDataTableToJson(DataTable reportData, ChartOptions chartOptions, XmlDocument sharedMetadataXML,
            ref List<dynamic> categories, SavedReport savedReport, Report report)
        {
            var series = new List<dynamic>();

            if (reportData.TableName == "PieData")
            {
                // The single pie series starts empty; the row loop adds one point per row to it.
                series.Add(new
                {
                    name = "Count",
                    data = new List<dynamic>()
                });
            }
            else
            {
                // Columns are walked in table order, so series order, and index i in the row loop,
                // follow column order minus the skipped columns.
                foreach (object col in reportData.Columns)
                {
                    string columnName = col.ToString();

                    //Excluding the first column because it has the series name/dates
                    if (reportData.Columns.IndexOf((DataColumn)col) == 0 || columnName.Equals("color"))
                    {
                        // A column named color is skipped wherever it sits; its values are
                        // attached to points later instead.
                        continue;
                    }

                    // A composite name keeps only its third tilde-separated part, so a~b~Success
                    // becomes Success. Such names need at least three parts, or the index throws.
                    if (columnName.Contains("~"))
                        columnName = columnName.Split("~".ToCharArray())[2];

                    string color = null;
                    #region color
                    // The first match wins, so the order of tests matters. Partial Success
                    // contains both Partial and Success and gets #EFC901 because Partial is tested
                    // first; Failure matches Fail. A name matching none of these keeps a null
                    // color.
                    if (columnName.Contains("Fail"))
                        color = "#FF3F02";
                    else if (columnName.Contains("Partial"))
                        color = "#EFC901";
                    else if (columnName.Contains("Success"))
                        color = "#27AE60";
                    else if (columnName.Contains("Job Duration"))
                        color = "var(--selrifen-highcharts-color-job-duration)";
                    else if (columnName.Contains("Byte Count"))
                        color = "#625a5e";
                    else if (columnName.Contains("Throughput"))
                        color = "#9a8155";

                    //for sector chart (colors are coming from columns so need to get style from column name)
                    else if (columnName.Contains("Size in MB") || columnName.Contains("Anomalies"))
                        color = "var(--selrifen-highcharts-color-job-duration)";
                    #endregion

                    // For the report with this GUID, every series gets the same color, overriding
                    // the name-based choice above; the scatter white set below still takes
                    // precedence.
                    if ("B9966580-F02C-4A5E-943C-D387A197115C".Equals(report.GUID.ToString().ToUpper()))
                    {
                        color = "#C5DCF3";
                    }

                    string seriesType = null;
                    bool isScatter = false;

                    // Only combined charts read per-series types. For all other charts seriesType
                    // stays null and is serialized as the series type.
                    if (chartOptions.ChartReportType == "combined")
                    {
                        seriesType = GetSeriesType(sharedMetadataXML, columnName);
                        isScatter = "scatter".Equals(seriesType, StringComparison.InvariantCultureIgnoreCase);
                        if (isScatter)
                            color = "#FFFFFF";
                    }

                    // Scatter series of a combined chart label points with point.name to two
                    // decimals followed by x, and draw markers of radius 20.
                    if (isScatter)
                        series.Add(
                            new
                            {
                                type = seriesType,
                                name = columnName,
                                data = new List<dynamic>(),
                                color = color,
                                dataLabels = new
                                {
                                    enabled = true,
                                    format = "{point.name:.2f}x"
                                },
                                marker = new
                                {
                                    radius = 20
                                },
                                tooltip = new
                                {
                                    xDateFormat = "%Y-%m-%d",
                                    pointFormat = "{series.name}: {point.name:.2f}x"
                                }
                            }
                        );
                    else if ("00E54430-D05E-428A-AEDD-9E6A0307042D".Equals(report.GUID.ToString().ToUpper()))
                    {
                        // For the report with this GUID, the series carries a properties list. It
                        // holds the value DateTimeExtensions.ToDate returns for the current time,
                        // as UTC milliseconds since the Unix epoch, plus a marker entry. Its type
                        // is the fixed text x, and seriesType holds the combined-chart type if
                        // there is one.
                        var t = (DateTime)global::Common.DateTimeExtensions.ToDate(DateTime.Now);

                        var dataLabel = new List<dynamic>();
                        dataLabel.Add(new { value = (long)(t.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds, show = 2 });
                        dataLabel.Add(new { marker = "dot" });

                        series.Add(
                        new
                        {
                            type = "x",
                            seriesType = seriesType,
                            name = columnName,
                            data = new List<dynamic>(),
                            color = color,
                            properties = dataLabel
                        }
                    );
                    }
                    else
                        series.Add(
                            new
                            {
                                type = seriesType,
                                name = columnName,
                                data = new List<dynamic>(),
                                color = color
                            }
                        );
                }
            }

            // The outer loop runs over rows and the inner one over series, so each row adds one
            // point to every series and points end up in row order before any reversal. With no
            // series, as for a non-pie table holding only column 0, nothing is added, not even
            // categories.
            for (var rowIndex = 0; rowIndex < reportData.Rows.Count; rowIndex++)
            {
                for (var i = 0; i < series.Count; i++)
                {
                    // When column 1 is "color" the series list was built without it, so index 1
                    // here refers to a data series.

                    if (reportData.TableName == "PieData")
                    {
                        // Pie rows hold the slice name, which must be a string, in column 0 and
                        // its value in column 1. Pie tables have exactly one series, so i is
                        // always 0 and each row adds one point. Failure, Success and Partial
                        // Success get a fixed hex in color2, other names leave it null, and
                        // colorByPoint carries the row index.
                        var (seriesName, seriesValue, colName) = ((string)reportData.Rows[rowIndex][0], reportData.Rows[rowIndex][1], (string)null);
                        switch (seriesName)
                        {
                            case "Failure":
                                colName = "#FF3F02";
                                break;
                            case "Success":
                                colName = "#27AE60";
                                break;
                            case "Partial Success":
                                colName = "#EFC901";
                                break;
                        }

                        series[0].data.Add(new { name = seriesName, y = seriesValue, colorByPoint = rowIndex, color = i, color2 = colName });
                    }
                    else
                    {
                        int colorIndex = -1;

                        // Every series shape built above has a color property, so this branch runs
                        // for each non-pie series. #27AE60 maps to 2 and #EFC901 to 1; a null or
                        // unlisted color falls to the default case and gets 0.
                        var properties = series[i].GetType().GetProperties() as PropertyInfo[];
                        var seriesHasColor = properties != null &&
                                             properties.Any(p => "color".Equals(p.Name, StringComparison.InvariantCultureIgnoreCase));
                        if (seriesHasColor)
                        {
                            var dynColor = series[i].color;
                            
                            object color = dynColor;
                            var stringcolor = color as string;

                            //want to use selrifen css color variables to retrieve the color because highcharts doesn't use them on the color option,
                            //so get the appropriate index number based on the color variable (assuming that the same color will always be used if it's the case)
                            switch (stringcolor)
                            {
                                case "#27AE60":                                        
                                    colorIndex = 2;
                                    break;
                                case "#EFC901":                                        
                                    colorIndex = 1;
                                    break;
                                case "#FF3F02":
                                default:
                                    colorIndex = 0;
                                    break;
                            }
                        }
                        
                        if (colorIndex == -1)
                        {
                            //a specific color wasn't assigned, use default color index
                            colorIndex = i;
                        }

                        // On a category axis the label comes from column 0 and is added once per
                        // row, while the first series is handled, so categories line up with each
                        // series' points.
                        if (chartOptions.XAxisIsCategory)
                        {
                            var r = reportData.Rows[rowIndex][0].ToString();

                            if (i == 0)
                            {
                                categories.Add(r);
                            }

                            // An ExpandoObject lets color be added only when the table has a color
                            // column; Json.NET writes its members as ordinary keys. Series i reads
                            // its y from column i+1.
                            dynamic dyn = new ExpandoObject();
                            dyn.y = reportData.Rows[rowIndex][i + 1];
                            dyn.rowIndex = rowIndex;
                            dyn.cellIndex = colorIndex;
                            if (reportData.Columns.Contains("color"))
                            {
                                dyn.color = reportData.Rows[rowIndex]["color"];
                            }
                            series[i].data.Add(dyn);
                        }
                        else
                        {
                            // On a datetime axis column 0 must hold DateTime values, or the cast
                            // throws.
                            var r = (DateTime)reportData.Rows[rowIndex][0];

                            // For these two reports the DateTime is subtracted from the epoch as
                            // is; all others go through ToUniversalTime first, which treats Local
                            // and Unspecified values as local time. At UTC+2, a Local or
                            // Unspecified value gives an x 7,200,000 ms larger on the first path
                            // than on the second. Utc values give the same result on both paths.
                            var x = "CB3AF988-F323-4ED6-80CA-357D79E3D496".Equals(report.GUID.ToString().ToUpper()) ||
                                //Run metrics, Job Volume chart
                                "6F0CF3A6-6C00-407B-AEF8-D643986B3133".Equals(report.GUID.ToString().ToUpper())
                                ? (long)(r - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds
                                : (long)(r.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;

                            // Only combined-chart scatter series have the type scatter. Their
                            // points carry colorIndex and a counter of 0 instead of cellIndex.
                            if (series[i].type == "scatter")
                            {
                                series[i].data.Add(new { x = x, counter = 0, rowIndex = rowIndex, colorIndex = colorIndex, y = reportData.Rows[rowIndex][i + 1] });
                            }
                            else
                            {
                                // When column 1 is color, the data columns start at 2, so series i
                                // reads column i+2 and takes its point color from column 1. For
                                // columns Date, color, A, B, series A reads column 2 and series B
                                // column 3.
                                if (reportData.Columns[1].ColumnName.Equals("color"))
                                {
                                    series[i].data.Add(new
                                    {
                                        x = x,
                                        y = reportData.Rows[rowIndex][i + 2],
                                        rowIndex = rowIndex,
                                        color = reportData.Rows[rowIndex][1],
                                        marker = 4,

                                        cellIndex = colorIndex
                                    });
                                }
                                else
                                {
                                    // Without a leading color column, series i reads column i+1.
                                    series[i].data.Add(new { x = x, y = reportData.Rows[rowIndex][i + 1], rowIndex = rowIndex, cellIndex = colorIndex });
                                }
                            }
                        }
                    }


                }
            }

            // Only bar and combined charts are reversed after filling; pie tables are excluded.
            if (reportData.TableName != "PieData" && (chartOptions.ChartReportType == "bar" || chartOptions.ChartReportType == "combined"))
            {
                foreach (var seriesType in series)
                {
                    // data is a List<dynamic> reached through dynamic, so this call binds to
                    // List.Reverse and reverses in place; LINQ's Reverse extension is not
                    // available to dynamic calls.
                    seriesType.data.Reverse();
                }

                if (chartOptions.XAxisIsCategory)
                {
                    // Categories are reversed together with the points so each label stays with
                    // its values. On a datetime axis the list is empty and is left alone.
                    categories.Reverse();
                }
            }

            return series;
        }

        #endregion
    }
}
