/*
 * Loads client records and zone lists from the CMDB source chosen in the server properties, then
 * returns them through getters that support capture and playback. CollectClientInfo must run
 * first, because it fills the shared client lookup and the two zone lists. The getters only copy
 * those fields into new lists. Each getter goes through ExecuteCapturedMethod, which returns
 * recorded data during playback instead of reading the fields, and writes out its result when
 * capturing. In playback capture mode, collection is skipped and the fields stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Cmdb;
using Cmdb.Utils;
using Gap;

namespace CmdbDataSource
{
    internal class ClientDataCollector
    {
        /// <summary>
        /// Client records from the last collection, keyed by string. Null until CollectClientInfo
        /// has fetched them.
        /// </summary>
        private IDictionary<string, CmdbClient> clientLookup = null;
        /// <summary>
        /// Both zone lists are replaced on each collection with the lists held by the object that
        /// produced the clients.
        /// </summary>
        private IList<CmdbClientZone> _clientZones = null;
        private IList<CmdbZone> _zones = null;
        private OdbcCmdbClientDataSource DataSourceOdbc { get; set; }
        private CmdbCsvFsHandler _cmdbCsvFsHandler { get; set; }
        private CmdbCsvHttpHandler _cmdbCsvHttpHandler { get; set; }

        public ClientDataCollector(OdbcCmdbClientDataSource dataSource, CmdbServerProperties serverProperties, string productDesc)
        {
            DataSourceOdbc = dataSource;
            _cmdbCsvFsHandler = new CmdbCsvFsHandler(serverProperties, productDesc);
            _cmdbCsvHttpHandler = new CmdbCsvHttpHandler(serverProperties, productDesc);
        }

        /// <summary>
        /// Returns true after a completed fetch and also when the fetch is skipped for playback. An
        /// unsupported product throws instead, so the return value never signals failure.
        /// </summary>
        public bool CollectClientInfo(string server, TimeZoneInfo timeZone, CmdbServerProperties serverProperties)
        {
            //Don't query CMDB if Selrifen events are being imported for testing
            if (serverProperties.captureMode == global::Selrifen.Capture.Capture.Playback)
            {
                return true;
            }

            Logger.LogInfo("{0}Fetching clients...{0}", Environment.NewLine);

            // ServiceNow, Custom and ServiceNowREST share the ODBC source's generic client query.
            // MicrosoftSQL uses its own query, which also takes the server and time zone. Each CSV
            // product uses its own handler. In every branch the zone lists are read right after
            // the fetch, from the same object.
            switch (serverProperties.Product)
            {
                case CmdbProduct.ServiceNow:
                case global::Cmdb.CmdbProduct.Custom:
                case global::Cmdb.CmdbProduct.ServiceNowREST:
                    clientLookup = DataSourceOdbc.GetCmdbClients();
                    AssignOdbcZoneValues();
                    break;
                case global::Cmdb.CmdbProduct.MicrosoftSQL:
                    clientLookup = DataSourceOdbc.GetMsSqlClients(server, timeZone, serverProperties);
                    AssignOdbcZoneValues();
                    break;
                case global::Cmdb.CmdbProduct.CSV_FS:
                    clientLookup = _cmdbCsvFsHandler.CollectCmdbClients();
                    AssignNativeCsvZoneValues(_cmdbCsvFsHandler);
                    break;
                case global::Cmdb.CmdbProduct.CSV_HTTP:
                    clientLookup = _cmdbCsvHttpHandler.CollectCmdbClients();
                    AssignNativeCsvZoneValues(_cmdbCsvHttpHandler);
                    break;

                // All six CmdbProduct members are handled above, so this is reached only with a
                // value outside the enum, such as a cast integer.
                default:
                    throw new NotImplementedException("This CMDB type not yet implemented.");
            }

            return true;
        }

        public ICollection<CmdbClient> GetClients()
        {
            // A lambda expression is passed rather than a direct call because
            // ExecuteCapturedMethod reads the called method's name from the expression tree.
            return this.ExecuteCapturedMethod(() => this.GetClientRecords()) as ICollection<CmdbClient>;
        }

        public ICollection<CmdbZone> GetZones()
        {
            return this.ExecuteCapturedMethod(() => this.GetZoneRecords()) as ICollection<CmdbZone>;
        }

        public ICollection<CmdbClientZone> GetClientZones()
        {
            return this.ExecuteCapturedMethod(() => this.GetClientZonesRecords()) as ICollection<CmdbClientZone>;
        }

        /// <summary>
        /// Copies the lookup's values into a new list. The CmdbClient references are shared, not
        /// cloned.
        /// </summary>
        private List<CmdbClient> GetClientRecords()
        {
            ICollection<CmdbClient> records = this.clientLookup.Values;
            if (records == null)
            {
                return null;
            }
            return records.ToList<CmdbClient>();
        }

        private List<CmdbClientZone> GetClientZonesRecords()
        {
            IList<CmdbClientZone> records = this._clientZones;
            if (records == null)
            {
                return null;
            }
            return records.ToList<CmdbClientZone>();
        }

        private List<CmdbZone> GetZoneRecords()
        {
            IList<CmdbZone> allRecords = this._zones;
            if (allRecords == null)
            {
                return null;
            }
            return allRecords.ToList<CmdbZone>();
        }

        /// <summary>
        /// Keys capture and playback by the name of the method the lambda calls, so () =&gt;
        /// this.GetZoneRecords() is stored under GetZoneRecords. Renaming those private methods
        /// changes the keys.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Expression<Func<T>> targetMethod)
        {
            var methodName = string.Empty;

            if (targetMethod.Body is MethodCallExpression expression)
            {
                methodName = expression.Method.Name;
            }

            // This text must equal Constants.PolicyCaptureName, which holds the same name.
            var captureObj = CaptureUtil.Get("PolicyCapture");

            // During playback the lambda is neither compiled nor run, so the collected fields are
            // not read at all.
            if (captureObj.PlayingBack(methodName))
            {
                return captureObj.DataContractDeserializeObject<T>(captureObj.ReadPlayback(methodName));
            }

            var toCall = targetMethod.Compile();

            var result = toCall();

            // The result is written only when capturing is on for this key. It is returned
            // unchanged either way.
            if (captureObj.Capturing(methodName))
            {
                captureObj.WriteCapture(methodName, captureObj.DataContractSerializeObject(result));
            }
            return result;
        }

        private void AssignOdbcZoneValues()
        {
            this._clientZones = DataSourceOdbc.ClientZones;
            this._zones = DataSourceOdbc.Zones;
        }

        /// <summary>
        /// Takes the shared base type so both CSV handlers use one assignment path.
        /// </summary>
        private void AssignNativeCsvZoneValues(CmdbFileBaseUtils handler)
        {
            this._clientZones = handler.ClientZones;
            this._zones = handler.Zones;
        }
    }
}
