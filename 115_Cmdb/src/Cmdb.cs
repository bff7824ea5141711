/*
 * Exposes configuration for several CMDB sources (ServiceNow over ODBC or REST, SQL Server, custom
 * ODBC, and CSV from a file path or URL), and uses it either to test the connection or to collect
 * client records. Both paths first copy the properties into a CmdbServerProperties snapshot.
 * CollectPolicy sets up capture, then CollectClients opens a data source, runs a
 * ClientDataCollector over it, filters the clients, and bulk-inserts clients, client zones and
 * zones into the repository. Each path creates its data source only when the property holding it
 * is null, then disposes it and sets it back to null in a finally block, so every call starts with
 * a new source. CreateCultureInfo turns the chosen number format into group and decimal separators
 * on a cloned culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Common.Extensions;
using Cmdb.Helpers;
using Cmdb.Utils;
using Gap;

namespace Cmdb
{
    //ReSharper disable once InvalidXmlDocComment
    /// <summary>
    /// The managed API wrapper.
    /// </summary>
    [Plugin("CMDB", "21", "Selrifen", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class CMDB : SelrifenPlugin, ITestConnection, IPolicyCollector
    {
        /// <summary>
        /// Most other properties name "Product" as their MasterPropertyId, so the value picked here
        /// decides which settings are shown.
        /// </summary>
        [PluginProperty(Description = "Product", Default = CmdbProduct.ServiceNow)]
        public CmdbProduct Product { get; set; }

        /// <summary>
        /// Shown only for CSV_FS. FileURL below is the matching setting for CSV_HTTP.
        /// </summary>
        [PluginProperty(Description = "File Path", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.CSV_FS })]
        public string FilePath { get; set; }

        [PluginProperty(Description = "File URL", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.CSV_HTTP })]
        public string FileURL { get; set; }

        /// <summary>
        /// The separator, date format and number format below are shown for both CSV products only.
        /// NumFormat is also turned into the CultureProvider by CreateCultureInfo.
        /// </summary>
        [PluginProperty(Description = "Field Separator (delimiter)", Default = Constants.FieldSeparator.Comma, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.CSV_FS, CmdbProduct.CSV_HTTP })]
        public Constants.FieldSeparator Separator { get; set; }

        [PluginProperty(Description = "Date Format", Default = Constants.CmdbDateFormat.M_D_Y, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.CSV_FS, CmdbProduct.CSV_HTTP })]
        public Constants.CmdbDateFormat DateFormat { get; set; }

        [PluginProperty(Description = "Number Format", Default = Constants.CmdbNumberFormat.GComma_DPeriod, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.CSV_FS, CmdbProduct.CSV_HTTP })]
        public Constants.CmdbNumberFormat NumFormat { get; set; }

        [PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable)]
        public string Username { get; set; }

        /// <summary>
        /// IsPassword marks this value as a password in the property editor. It is copied into the
        /// client properties unchanged.
        /// </summary>
        [PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable)]
        public string Password { get; set; }

        // SQL Server

        [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.MicrosoftSQL })]
        public Authentication DatabaseAuthentication { get; set; }

        /// <summary>
        /// The server, instance and database settings are shown only when Product is MicrosoftSQL,
        /// and DatabaseAuthentication chooses how they are used.
        /// </summary>
        [PluginProperty(Description = "SQL Server Name", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.MicrosoftSQL })]
        public string SQLServerName { get; set; }

        [PluginProperty(Description = "SQL Instance", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.MicrosoftSQL })]
        public string SQLInstance { get; set; }

        [PluginProperty(Description = "SQL Database", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.MicrosoftSQL })]
        public string SQLDatabase { get; set; }

        // Custom ODBC

        [PluginProperty(Description = "ODBC Connection String", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.Custom })]
        public string CustomOdbcConnectionString { get; set; }

        // ServiceNow & Microsoft SQL

        [PluginProperty(Description = "CMDB Instance Name (or full Instance URL)", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfNotEqualToValue = CmdbProduct.MicrosoftSQL)]
        public string Instance { get; set; }

        /// <summary>
        /// Shared by the ServiceNow ODBC, Custom and MicrosoftSQL products. CollectClients logs it
        /// for every product except ServiceNowREST.
        /// </summary>
        [PluginProperty(Description = "SQL Query String", IsTextArea = true, Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNow, CmdbProduct.Custom, CmdbProduct.MicrosoftSQL })]
        public string SQLQueryString { get; set; }

        /// <summary>
        /// Given in seconds, so the default of 7200 allows two hours.
        /// </summary>
        [PluginProperty(Description = "SQL Query Timeout(Seconds)", Default = 7200, DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNow, CmdbProduct.Custom, CmdbProduct.MicrosoftSQL })]
        public int SQLQueryTimeout { get; set; }

        // ServiceNow REST API

        [PluginProperty(Description = "CMDB Table (Class)", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNowREST })]
        public string ServiceNowClass { get; set; }

        /// <summary>
        /// Used by ServiceNowREST only, together with ServiceNowClass and ServiceNowFieldList.
        /// </summary>
        [PluginProperty(Description = "Query Params", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNowREST })]
        public string ServiceNowQueryParams { get; set; }

        [PluginProperty(Description = "Field List", IsTextArea = true, Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNowREST })]
        public string ServiceNowFieldList { get; set; }

        [PluginProperty(Description = "Use OAuth 2.0", Default = ServiceNowOAuth.No, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNowREST })]
        public ServiceNowOAuth ServiceNowUseOAuth { get; set; }

        /// <summary>
        /// The client ID and secret depend on ServiceNowUseOAuth rather than on Product, so they
        /// appear only after OAuth is turned on.
        /// </summary>
        [PluginProperty(Description = "OAuth Client ID", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "ServiceNowUseOAuth", VisibleIfEqualToValue = new object[] { ServiceNowOAuth.Yes })]
        public string ServiceNowOAuthClientId { get; set; }

        [PluginProperty(Description = "OAuth Client Secret", IsPassword = true, Default = "", DropDown = DropDown.Editable, MasterPropertyId = "ServiceNowUseOAuth", VisibleIfEqualToValue = new object[] { ServiceNowOAuth.Yes })]
        public string ServiceNowOAuthClientSecret { get; set; }

        [PluginProperty(Description = "Security Protocol", Default = SecurityProtocolEnum.DefaultTLS_1_2, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNowREST })]
        public SecurityProtocolEnum SecurityProtocol { get; set; }

        [PluginProperty(Description = "Use Proxy Server", Default = ProxyServer.No, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] { CmdbProduct.ServiceNowREST })]
        public ProxyServer ServiceNowUseProxyServer { get; set; }

        /// <summary>
        /// Host and port are shown only when ServiceNowUseProxyServer is Yes. The port is kept as a
        /// string and passed on as typed.
        /// </summary>
        [PluginProperty(Description = "Proxy Server Host", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "ServiceNowUseProxyServer", VisibleIfEqualToValue = new object[] { ProxyServer.Yes })]
        public string ServiceNowProxyServerHost { get; set; }

        [PluginProperty(Description = "Proxy Server Port", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "ServiceNowUseProxyServer", VisibleIfEqualToValue = new object[] { ProxyServer.Yes })]
        public string ServiceNowProxyServerPort { get; set; }

        [PluginProperty(Description = "Autozoning", Default = AutomaticallyCreateZones.AutomaticallyCreateZones, IsHidden = true)]
        public AutomaticallyCreateZones Autozoning { get; set; }

        /// <summary>
        /// This is hidden. Capture records source data, and Playback replays it; see
        /// InitializeCaptureUtil.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// Holds the source opened by CollectClients. It is disposed and set back to null in that
        /// method's finally block.
        /// </summary>
        private OdbcCmdbClientDataSource DataSource { get; set; }

        /// <summary>
        /// Holds the source used by TestConnection. Like DataSource, it is cleared in a finally
        /// block.
        /// </summary>
        private OdbcCmdbClientDataSource TestConnectionDataSource { get; set; }

        /// <summary>
        /// Opens a data source, runs the check for the configured product, and reports any failure
        /// as a TestConnectionException. The data source is released whether the check passes or
        /// fails.
        /// </summary>
        public void TestConnection()
        {
            Logger.LogDomInfo("Testing CMDB Connection...");

            var cmdbClientProperties = GetCmdbClientProperties();

            try
            {
                // The finally block below clears this property, so on a normal call it is null
                // here and a new instance is created.
                if (TestConnectionDataSource is null)
                {
                    TestConnectionDataSource = OdbcCmdbClientDataSource.GetInstance(cmdbClientProperties);
                    VerifyDataSource(TestConnectionDataSource);
                }

                // Each product has its own check. Any product not listed reaches default and
                // throws NotImplementedException, which the catch below wraps like any other
                // failure.
                switch (cmdbClientProperties.Product)
                {
                    case CmdbProduct.ServiceNow:
                    case CmdbProduct.ServiceNowREST:
                        // The ODBC and REST flavours of ServiceNow share one boolean check. A
                        // false result is logged and then thrown, so the catch turns it into a
                        // TestConnectionException.
                        if (!TestConnectionDataSource.TestServiceNowConnection())
                        {
                            var errorMessage = $"Cannot open connection to ServiceNow Instance '{Instance}' with username '{Username}'.{Environment.NewLine} Please verify server properties";
                            Logger.LogDomError(errorMessage);
                            throw new Exception(errorMessage);
                        }
                        break;
                    case CmdbProduct.MicrosoftSQL:
                        // SQL Server needs the plugin's Server and TimeZone in addition to the
                        // snapshot of properties.
                        TestConnectionDataSource.TestMsSqlConnection(Server, TimeZone, cmdbClientProperties);
                        break;
                    case CmdbProduct.Custom:
                        TestConnectionDataSource.TestCustomOdbcConnection();
                        break;
                    case CmdbProduct.CSV_FS:
                        // The CSV products are tested by a new handler built from the properties
                        // and the product description. The ODBC source created above is not used
                        // for them.
                        new CmdbCsvFsHandler(cmdbClientProperties, GetProductDescription()).TestConnection();
                        break;
                    case CmdbProduct.CSV_HTTP:
                        new CmdbCsvHttpHandler(cmdbClientProperties, GetProductDescription()).TestConnection();
                        break;
                    default:
                        throw new NotImplementedException("Test connection not implemented for this collection type");
                }
            }
            catch (Exception ex)
            {
                // Only the message is passed on, so callers get the text but not the original
                // exception type or stack trace.
                throw new TestConnectionException(ex.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so a later test always opens a fresh
                // source.
                CloseDataSource(TestConnectionDataSource);
                TestConnectionDataSource = null;
            }
        }

        /// <summary>
        /// The same build string is written to the log in CollectPolicy and passed to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Turns a null result from GetInstance into an ApplicationException. In TestConnection
        /// that exception is wrapped by the catch.
        /// </summary>
        private void VerifyDataSource(IBackupProductDataSource datasource)
        {
            if (datasource == null)
            {
                throw new ApplicationException("Failed to connect to CMDB. Please verify server properties");
            }
        }

        /// <summary>
        /// A null source is accepted and ignored, so the finally blocks can call this even when
        /// GetInstance failed.
        /// </summary>
        private void CloseDataSource(OdbcCmdbClientDataSource datasource)
        {
            if (datasource != null)
            {
                datasource.Dispose();
            }
        }

        /// <summary>
        /// Capture is set up before the properties are built and before any data source is opened
        /// in CollectClients.
        /// </summary>
        public void CollectPolicy()
        {
            Logger.LogDomInfo("CMDB: Managed Plugin Build 26E34708");

            InitializeCaptureUtil();

            var cmdbClientProperties = GetCmdbClientProperties();

            CollectClients(cmdbClientProperties);
        }

        /// <summary>
        /// Opens the data source if needed and runs the collector. When CollectClientInfo returns
        /// true, its results are written to three repository tables.
        /// </summary>
        public void CollectClients(CmdbServerProperties serverProperties)
        {
            try
            {
                //Collect client info
                if (DataSource is null)
                {
                    DataSource = OdbcCmdbClientDataSource.GetInstance(serverProperties);
                }

                // The collector gets the open source, the property snapshot, and the product's
                // string description.
                var dataCollector = new CmdbDataSource.ClientDataCollector(DataSource, serverProperties, GetProductDescription());

                // For REST there is no SQL query to log, so the instance is logged instead.
                if (serverProperties.Product != CmdbProduct.ServiceNowREST)
                {
                    Logger.LogDebug($"CMDB: Collecting CMDB Client info with query: {SQLQueryString}");
                }
                else
                {
                    Logger.LogDebug($"CMDB: Collecting CMDB Client info using REST API, instance: {Instance}");
                }

                // When this returns false nothing is inserted, but the finally block still
                // disposes the source.
                if (dataCollector.CollectClientInfo(Server, TimeZone, serverProperties))
                {
                    var clients = dataCollector.GetClients();
                    var clientZones = dataCollector.GetClientZones();
                    var zones = dataCollector.GetZones();

                    // Records with an empty record ID or an empty backup client name are dropped,
                    // and one record is kept for each CmdbClientRecordId. For example, IDs A, A
                    // and B plus one record with an empty name become two records, one for A and
                    // one for B.
                    if (clients != null && clients.Any())
                    {
                        //Remove duplicates
                        clients = clients
                            .Where(x => !string.IsNullOrEmpty(x.CmdbClientRecordId) && 
                                        !string.IsNullOrEmpty(x.CmdbBackupClientName))
                            .DistinctBy(y => y.CmdbClientRecordId).ToList();

                        // Filtering can leave nothing, so the list is checked again before the
                        // bulk insert.
                        if (clients.Any())
                        {
                            Repository.CmdbClient.BulkInsert(clients);
                        }
                    }

                    // Client zones and zones are inserted without the filtering applied to
                    // clients, and even when no clients remain.
                    if (clientZones != null && clientZones.Count > 0)
                    {
                        Repository.CmdbClientZone.BulkInsert(clientZones);
                    }

                    if (zones != null && zones.Count > 0)
                    {
                        Repository.CmdbZone.BulkInsert(zones);
                    }
                }

            }
            catch (Exception ex)
            {
                // The message and stack trace are logged here, and the bare throw rethrows the
                // same exception with its original stack.
                Logger.LogError("Failed to collect clients: {0}", ex.Message);
                Logger.LogError("Stack trace: {0}", ex.StackTrace);
                throw;
            }
            finally
            {
                // Runs after success or failure, so the next collection opens a new source.
                CloseDataSource(DataSource);
                DataSource = null;
            }
        }

        /// <summary>
        /// Initializes CaptureUtil
        /// </summary>
        private void InitializeCaptureUtil()
        {
            // The Capture setting becomes "capture" and Playback becomes "playback". Every other
            // value sets an empty flag and writes no log line.
            string mode;
            // Capture maps to "capture" and Playback maps to "playback". Any other mode passes an
            // empty flag.
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    mode = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    mode = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    mode = "";
                    break;
            }

            // The version and directory are set before the flag. The capture directory is the
            // repository's working directory.
            CaptureUtil.SetPluginVersion("CMDB", "26E34708");
            CaptureUtil.SetCaptureDirectory(Repository.WorkingDir);
            CaptureUtil.SetCaptureFlag(mode);
            //Accelerates insert/update performance by an order of magnitude
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Builds a new snapshot from the current property values on every call, and derives
        /// CultureProvider from NumFormat. TestConnection and CollectPolicy each call this once at
        /// their start.
        /// </summary>
        private CmdbServerProperties GetCmdbClientProperties()
        {
            return new CmdbServerProperties
            {
                Product = Product,
                CmdbInstance = Instance,
                UserName = Username,
                Password = Password,
                SQLQueryString = SQLQueryString,
                SQLQueryTimeout = SQLQueryTimeout,

                CustomOdbcConnectionString = CustomOdbcConnectionString,

                DatabaseAuthentication = DatabaseAuthentication,
                SQLServerName = SQLServerName,
                SQLInstance = SQLInstance,
                SQLDatabase = SQLDatabase,

                ServiceNowClass = ServiceNowClass,
                ServiceNowFieldList = ServiceNowFieldList,
                ServiceNowQueryParams = ServiceNowQueryParams,
                SecurityProtocol = SecurityProtocol,
                ServiceNowUseOAuth = ServiceNowUseOAuth,
                ServiceNowOAuthClientId = ServiceNowOAuthClientId,
                ServiceNowOAuthClientSecret = ServiceNowOAuthClientSecret,
                ServiceNowUseProxyServer = ServiceNowUseProxyServer,
                ServiceNowProxyServerHost = ServiceNowProxyServerHost,
                ServiceNowProxyServerPort = ServiceNowProxyServerPort,
                FilePath = FilePath,
                FileURL = FileURL,

                Separator = Separator,
                DateFormat = DateFormat,
                NumFormat = NumFormat,
                TimeZone = TimeZone,
                CultureProvider = CreateCultureInfo(NumFormat),
                captureMode = CaptureMode
            };
        }

        /// <summary>
        /// Creates culture info given a selected CMDB number format
        /// </summary>
        private static CultureInfo CreateCultureInfo(Constants.CmdbNumberFormat format)
        {
            // Works on a clone, so the process's current culture is left unchanged. Any separator
            // that is not set below keeps the current culture's value.
            CultureInfo cultureInfo = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            NumberFormatInfo numberInfo = cultureInfo.NumberFormat;

            var groupIndex = 0;
            // The enum name is lowercased and searched for substrings in a fixed order. For
            // example, GComma_DPeriod becomes "gcomma_dperiod", which gives groupIndex 1 and
            // decimalIndex 1, so the group separator is "," and the decimal separator is ".".
            var formatStr = format.ToString().ToLowerInvariant();
            if (formatStr.Contains("gcomma")) { groupIndex = 1; }
            else if (formatStr.Contains("nogroup")) { groupIndex = 2; }
            else if (formatStr.Contains("gblank")) { groupIndex = 3; }
            else if (formatStr.Contains("gperiod")) { groupIndex = 4; }
            else { groupIndex = 5; }

            var decimalIndex = 0;
            if (formatStr.Contains("dperiod")) { decimalIndex = 1; }
            else if (formatStr.Contains("dcomma")) { decimalIndex = 2; }
            else { decimalIndex = 3; }

            // groupIndex 5 has no case, so the cloned group separator is kept.
            switch(groupIndex)
            {
                case 1: numberInfo.NumberGroupSeparator = ","; break;
                // An empty separator with group sizes of {0} means digits are not grouped at all.
                case 2: numberInfo.NumberGroupSeparator = ""; numberInfo.NumberGroupSizes = new[] { 0 }; break;
                case 3: numberInfo.NumberGroupSeparator = " "; break;
                case 4: numberInfo.NumberGroupSeparator = "."; break;
            }

            // decimalIndex 3 has no case, so the cloned decimal separator is kept.
            switch(decimalIndex)
            {
                case 1: numberInfo.NumberDecimalSeparator = "."; break;
                case 2: numberInfo.NumberDecimalSeparator = ","; break;
            }

            return cultureInfo;
        }

        /// <summary>
        /// The string value of the Product enum is passed to the collector and to the CSV handlers.
        /// </summary>
        private string GetProductDescription()
        {
            return Product.GetStringValue();
        }
    }
}
