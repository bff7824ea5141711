// The report-data WCF contract ("Reports" on the wire), as the tools' Reports proxies (035, 146) call it.
using AppServer.CaseInsensitiveXmlSerializer;
using AppServer.DataContracts.SystemUtilities;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using AppServer.InterfaceExtensions;
using AppServer.Security;
using AppServer.SecurityLayer;
using AppServer.ServerLayer.Audit;
using AppServer.ServerLayer.DataMapper;
using AppServer.ServerLayer.General;
using AppServer.ServerLayer.Interfaces;
using AppServer.ServerLayer.Properties;
using AppServer.ServerLayer.Security;
using AppServer.ServerLayer.WebServiceProxies;
using BLL.Config.Settings.ExportProvider;
using BLL.Config.Settings.ExportUNCPath;
using BLL.Dashboard.Config;
using BLL.Dashboard.ScheduleDashboard.ManageSetup;
using BLL.Dashboard.ScheduleDashboard;
using BLL.Dashboard;
using BLL.Enums;
using BLL.Group;
using BLL.MachineLearning;
using BLL.Mailing;
using BLL.Obladex.Role;
using BLL.Obladex.User;
using BLL.ProductMetrics;
using BLL.ReportExp.API.DTO;
using BLL.ReportExp;
using BLL.Reports;
using BLL.Security;
using BLL.UIAPI;
using BLL;
using Common.AsyncCallbackProcessor;
using Common.Audit;
using Common.Crypto;
using Common.DataCollectionCommands;
using Common.Enums;
using Common.Messaging;
using Common.Reports;
using Common.Security.Authentication;
using Common.Security;
using Common;
using DAL;
using Entities.AwsMetering;
using Entities.Configuration;
using Entities.Dashboards;
using Entities.Enums;
using Entities.Group;
using Entities.MachineLearning;
using Entities.Metadata.AVGrid;
using Entities.Paging;
using Entities.Reports;
using Entities.Repository;
using Entities.SSO;
using Entities.Security.ReportUtils;
using Entities.Security;
using Entities.Settings;
using Entities.Tag;
using Entities.UI;
using Entities;
using MachineLearning;
using Selrifen.MachineLearning.Services;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System;
using Rule = Entities.Rule;
using Activity = Entities.Activity;
using TicketingSystem = Entities.TicketingSystem;
using TimeZone = Entities.TimeZone;

namespace AppServer.BaseLayer
{
    [ServiceContract(Name = "Reports", Namespace = "")]
    public interface IReportData
    {
        [OperationContract(Action = "urn:Reports/GetReportDataStream", ReplyAction = "urn:Reports/GetReportDataStreamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Reports/GetReportDataStreamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Reports/GetReportDataStreamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Reports/GetReportDataStreamUnsupportedVersionFaultFault")]
        // Synchronous: Mono's WCF can't dispatch a task-based operation (its reply comes back empty).
        Stream GetReportDataStream(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid, string[] savedReport);

        [OperationContract(Action = "urn:Reports/CancelReport", ReplyAction = "urn:Reports/CancelReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Reports/CancelReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Reports/CancelReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Reports/CancelReportUnsupportedVersionFaultFault")]
        bool CancelReport(Guid operationGuid);
    }
}
