// The proxy's data types are the application server's own (see Contracts.cs), not copies in TormeVan.PelroRix:
// the files that import TormeVan.PelroRix for them find them through these namespaces.
global using AppServer.DataContracts;
global using BLL.Config.Settings.ExportProvider;
global using BLL.Config.Settings.ExportUNCPath;
global using BLL.Dashboard.Config;
global using BLL.ReportExp;
global using BLL.ReportExp.API.DTO;
global using Common.Enums;
global using Entities;
global using Entities.AwsMetering;
global using Entities.Dashboards;
global using Entities.Group;
global using Entities.MachineLearning;
global using Entities.Reports;
global using AdminTagReportEntity = Entities.Tag.AdminTagReportEntity;
global using Entities.TicketingSystem;
global using PauseResumeScheduleResult = Common.PauseResumeScheduleResult;
