using System;
using System.Collections.Generic;
using System.Web;
using TormeVan.PelroRix;
using TormeVan.Security;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// What the UI keeps for the signed-in user in the session: the menu configuration, the action shown in
    /// each window, and the client of the report-data service (created again on first use after it is reset).
    /// </summary>
    public class UserConfig
    {
        private const string SessionKey = "UserConfig";

        private ReportsClient _reports;

        public static UserConfig Current
        {
            get
            {
                var session = HttpContext.Current.Session;
                var config = session[SessionKey] as UserConfig;
                if (config == null)
                {
                    config = new UserConfig();
                    session[SessionKey] = config;
                }
                return config;
            }
        }

        public UMPConfig Configuration { get; set; }

        /// <summary>The action shown in each window, by window GUID (Guid.Empty: the main page).</summary>
        public Dictionary<Guid, ActionStack> CurrentAction { get; } = new Dictionary<Guid, ActionStack>();

        public MiddleTier Client
        {
            get { return ClientExecutorHolder.Holder.Client; }
        }

        /// <summary>The report-data client (contract PelroRix.Reports, its one configured endpoint).</summary>
        public ReportsClient Reports
        {
            get
            {
                if (_reports == null || _reports.State == System.ServiceModel.CommunicationState.Faulted
                    || _reports.State == System.ServiceModel.CommunicationState.Closed)
                {
                    _reports?.Abort();
                    var client = new ReportsClient();
                    WcfClientConfigurer.EnsureHeadersBehavior(client);
                    _reports = client;
                }
                return _reports;
            }
            set
            {
                if (value == null && _reports != null)
                {
                    try { _reports.Close(); }
                    catch { _reports.Abort(); }
                }
                _reports = value;
            }
        }
    }
}
