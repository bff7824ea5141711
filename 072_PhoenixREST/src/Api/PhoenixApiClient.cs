/*
 * Fetches report lists from a paged REST API and merges every page into one list. Each public Get
 * method fixes a relative endpoint, a response model type and the name of the model property that
 * holds the items, then passes them to ExecutePagedGetRequest. That method sends the first request
 * through the shared request manager and reads the items and the next-page token from the response
 * by reflection. It then repeats the request with a page-token parameter until no token comes back
 * or a page returns null. Const supplies the property names, the query-parameter name and URL
 * fragments that match the literal endpoints.
 */
using System.Collections.Generic;
using System.Net.Http;
using Selrifen.ManagedAPI.Extensions;
using PhoenixREST.Api.Model;
using PhoenixREST.Api.Dto;
using PhoenixREST.Api.ResponseModels;
using static PhoenixREST.PhoenixCommon.Constants;

namespace PhoenixREST.Api
{
    public class PhoenixApiClient
    {     

        /// <summary>
        /// Every request of this client goes through this one manager. It is built once in the
        /// constructor and never replaced, so the credentials, base URL and proxy stay fixed for
        /// the client's lifetime.
        /// </summary>
        private readonly PhoenixRequestManager _reqManager;
        /// <summary>
        /// The arguments are forwarded unchanged, but the warning option comes before proxyInfo in
        /// the manager's parameter order. The option defaults to No when a caller leaves it out.
        /// </summary>
        public PhoenixApiClient(string clientId, string secretKey, string apiBaseUrl, ProxyInfo proxyInfo, PhoenixBoolWithDefaultNoEnum skipFailedApiEndpointsWithWarnings = PhoenixBoolWithDefaultNoEnum.No)
        {
            _reqManager = new PhoenixRequestManager(clientId, secretKey, apiBaseUrl, skipFailedApiEndpointsWithWarnings, proxyInfo);      
        }

        public List<HyperVBackupSetDto> GetHyperVBackupSetsList()
        {
            // Backup-set endpoints take no caller filters, so later requests send only the page
            // token. The path is the Const fragments joined: phoenix + /hyperv + /v1 + /orgs + /0
            // + /reports/backupsets.
            List<HyperVBackupSetDto> result = ExecutePagedGetRequest<HyperVAllBackupSetsRsp, HyperVBackupSetDto>("phoenix/hyperv/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<HyperVJobDto> GetHyperVAllJobsList(Dictionary<string, string> requestParams)
        {
            // requestParams goes with the first request and is passed to AddRangeOverride together
            // with the page token for each later page.
            List<HyperVJobDto> result = ExecutePagedGetRequest<HyperVCommonJobsRsp, HyperVJobDto>("phoenix/hyperv/v1/orgs/0/reports/jobs", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<HyperVAllJobsDto> GetHyperVRestoreJobList(Dictionary<string, string> requestParams)
        {
            // Restore and backup job lists differ from the all-jobs list only in the trailing
            // /restores or /backups segment and in the response and DTO types. The items property
            // is Jobs in all three.
            List<HyperVAllJobsDto> result = ExecutePagedGetRequest<HyperVAllJobsRsp, HyperVAllJobsDto>("phoenix/hyperv/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<HyperVAllJobsDto> GetHyperVBackupJobList(Dictionary<string, string> requestParams)
        {
            List<HyperVAllJobsDto> result = ExecutePagedGetRequest<HyperVAllJobsRsp, HyperVAllJobsDto>("phoenix/hyperv/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<OrganizationDto> GetOrganizationsList()
        {
            // Unlike the other endpoints, this path has no /orgs/0 report segment, and the items
            // property name is a literal. It must match the property on AllOrganizationsRsp
            // exactly, case included, for the reflection lookup to find it.
            List<OrganizationDto> result = ExecutePagedGetRequest<AllOrganizationsRsp, OrganizationDto>("phoenix/organization/v1/orgs", "Organizations");
            return result;
        }

        public List<FileServerAllJobsDto> GetFileServerBackupJobList(Dictionary<string, string> requestParams)
        {
            List<FileServerAllJobsDto> result = ExecutePagedGetRequest<FileServerAllJobsRsp, FileServerAllJobsDto>("phoenix/fileserver/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<FileServerAllJobsDto> GetFileServerRestoreJobList(Dictionary<string, string> requestParams)
        {
            List<FileServerAllJobsDto> result = ExecutePagedGetRequest<FileServerAllJobsRsp, FileServerAllJobsDto>("phoenix/fileserver/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<NasAllJobsDto> GetNasBackupJobList(Dictionary<string, string> requestParams)
        {
            List<NasAllJobsDto> result = ExecutePagedGetRequest<NasAllJobsRsp, NasAllJobsDto>("phoenix/nas/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<NasAllJobsDto> GetNasRestoreJobList(Dictionary<string, string> requestParams)
        {
            List<NasAllJobsDto> result = ExecutePagedGetRequest<NasAllJobsRsp, NasAllJobsDto>("phoenix/nas/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<VmWareAllJobsDto> GetVmWareBackupJobList(Dictionary<string, string> requestParams)
        {
            List<VmWareAllJobsDto> result = ExecutePagedGetRequest<VmWareAllJobsRsp, VmWareAllJobsDto>("phoenix/vmware/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<VmWareAllJobsDto> GetVmWareRestoreJobList(Dictionary<string, string> requestParams)
        {
            List<VmWareAllJobsDto> result = ExecutePagedGetRequest<VmWareAllJobsRsp, VmWareAllJobsDto>("phoenix/vmware/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<SqlServerAllJobsDto> GetSqlServerBackupJobList(Dictionary<string, string> requestParams)
        {
            List<SqlServerAllJobsDto> result = ExecutePagedGetRequest<SqlServerAllJobsRsp, SqlServerAllJobsDto>("phoenix/sqlserver/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<SqlServerAllJobsDto> GetSqlServerRestoreJobList(Dictionary<string, string> requestParams)
        {
            List<SqlServerAllJobsDto> result = ExecutePagedGetRequest<SqlServerAllJobsRsp, SqlServerAllJobsDto>("phoenix/sqlserver/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<FileServerJobDto> GetFileServerAllJobsList(Dictionary<string, string> requestParams)
        {
            List<FileServerJobDto> result = ExecutePagedGetRequest<FileServerCommonJobsRsp, FileServerJobDto>("phoenix/fileserver/v1/orgs/0/reports/jobs", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<NasJobDto> GetNasAllJobsList(Dictionary<string, string> requestParams)
        {
            List<NasJobDto> result = ExecutePagedGetRequest<NasCommonJobsRsp, NasJobDto>("phoenix/nas/v1/orgs/0/reports/jobs", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<VmWareJobDto> GetVmWareAllJobsList(Dictionary<string, string> requestParams)
        {
            List<VmWareJobDto> result = ExecutePagedGetRequest<VmWareCommonJobsRsp, VmWareJobDto>("phoenix/vmware/v1/orgs/0/reports/jobs", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<SqlServerJobDto> GetSqlServerAllJobsList(Dictionary<string, string> requestParams)
        {
            List<SqlServerJobDto> result = ExecutePagedGetRequest<SqlServerCommonJobsRsp, SqlServerJobDto>("phoenix/sqlserver/v1/orgs/0/reports/jobs", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<FileServerBackupSetDto> GetFileServerBackupSetsList()
        {
            List<FileServerBackupSetDto> result = ExecutePagedGetRequest<FileServerAllBackupSetsRsp, FileServerBackupSetDto>("phoenix/fileserver/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<NasBackupSetDto> GetNasBackupSetsList()
        {
            List<NasBackupSetDto> result = ExecutePagedGetRequest<NasAllBackupSetsRsp, NasBackupSetDto>("phoenix/nas/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<VmWareBackupSetDto> GetVmWareBackupSetsList()
        {
            List<VmWareBackupSetDto> result = ExecutePagedGetRequest<VmWareAllBackupSetsRsp, VmWareBackupSetDto>("phoenix/vmware/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<SqlServerAvailabilityGroupDto> GetSqlServerAvailabilityGroupsList()
        {
            // The items are read from the AvailabilityGroups property.
            List<SqlServerAvailabilityGroupDto> result = ExecutePagedGetRequest<SqlServerAllAvailabilityGroupsRsp, SqlServerAvailabilityGroupDto>("phoenix/sqlserver/v1/orgs/0/reports/availabilitygroup", Const.AvailabiliyGroupsListPropertyName);
            return result;
        }

        public List<SqlServerBackupSetDto> GetSqlServerBackupSetsList()
        {
            List<SqlServerBackupSetDto> result = ExecutePagedGetRequest<SqlServerAllBackupSetsRsp, SqlServerBackupSetDto>("phoenix/sqlserver/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<OracleDatabaseDto> GetOracleDatabasesList()
        {
            // Oracle databases are read from the OracleDatabases property rather than from Jobs or
            // BackupSets.
            List<OracleDatabaseDto> result = ExecutePagedGetRequest<GetOracleDatabaseListRsp, OracleDatabaseDto>("phoenix/oraclesbt/v1/orgs/0/reports/databases", Const.OracleDatabasesListPrName);
            return result;
        }

        public List<OracleBackupJobDto> GetOracleBackupJobList(Dictionary<string, string> requestParams)
        {
            List<OracleBackupJobDto> result = ExecutePagedGetRequest<GetOracleBackupJobListRsp, OracleBackupJobDto>("phoenix/oraclesbt/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<OracleRestoreJobDto> GetOracleRestoreJobList(Dictionary<string, string> requestParams)
        {
            List<OracleRestoreJobDto> result = ExecutePagedGetRequest<GetOracleRestoreJobListRsp, OracleRestoreJobDto>("phoenix/oraclesbt/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<OracleBackupSetDto> GetOracleBackupSetsList()
        {
            List<OracleBackupSetDto> result = ExecutePagedGetRequest<GetOracleBackupSetsListRsp, OracleBackupSetDto>("phoenix/oraclesbt/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<OracleStoreBackupSetDto> GetOracleStoreBackupSetsList()
        {
            // Oracle store endpoints sit under the /pbs segment instead of /oraclesbt but use the
            // same report sub-paths.
            List<OracleStoreBackupSetDto> result = ExecutePagedGetRequest<GetOracleStoreBackupSetsListRsp, OracleStoreBackupSetDto>("phoenix/pbs/v1/orgs/0/reports/backupsets", Const.BackupSetsListPropertyName);
            return result;
        }

        public List<OracleStoreBackupDto> GetOracleStoreBackupJobList(Dictionary<string, string> requestParams)
        {
            List<OracleStoreBackupDto> result = ExecutePagedGetRequest<GetOracleStoreBackupJobListRsp, OracleStoreBackupDto>("phoenix/pbs/v1/orgs/0/reports/jobs/backups", Const.JobsListPropertyName, requestParams);
            return result;
        }

        public List<OracleStoreRestoreDto> GetOracleStoreRestoreJobList(Dictionary<string, string> requestParams)
        {
            List<OracleStoreRestoreDto> result = ExecutePagedGetRequest<GetOracleStoreRestoreJobListRsp, OracleStoreRestoreDto>("phoenix/pbs/v1/orgs/0/reports/jobs/restores", Const.JobsListPropertyName, requestParams);
            return result;
        }

        /// <summary>
        /// T is the response model and U the item type; both must be reference types with a
        /// parameterless constructor. The result is never null: an empty list is returned when the
        /// first response is null or its item property holds no List&lt;U&gt;.
        /// </summary>
        public List<U> ExecutePagedGetRequest<T, U>(string url, string listPropertyName, Dictionary<string, string> requestParams = null) where T : class, new() where U : class, new()
        {            
            // The first request carries only the caller's parameters, and a null requestParams is
            // passed on as it is.
            T rsp = _reqManager.ExecuteGetRequest<T>(url, requestParams);
            if (rsp == null)
            {
                return new List<U>();
            }
            // An item property value that is not a List<U> yields null here. It is replaced by an
            // empty list so that items from later pages can still be appended.
            List<U> resultList = GetItemsListFromModel<T,U>(rsp, listPropertyName) ?? new List<U>();

            // Paging stops as soon as the token is null or empty, so a response type without a
            // NextPageToken property yields only one page.
            string nextPageToken = GetPageTokenFromModel(rsp);
            while (!string.IsNullOrEmpty(nextPageToken))
            {
                // Each page request starts from a new dictionary holding only pageToken and then
                // applies AddRangeOverride with the caller's parameters, so filters such as a
                // status value can travel with every page.
                var pageParams = new Dictionary<string, string>(){ {Const.PageTokenParamName, nextPageToken } }.AddRangeOverride(requestParams);
                T nextPageRsp = _reqManager.ExecuteGetRequest<T>(url, pageParams);
                if (nextPageRsp != null)
                {
                    // The token is read before the items, so the loop already knows whether
                    // another page follows. A page that carries a token but no items keeps the
                    // paging going.
                    nextPageToken = GetPageTokenFromModel(nextPageRsp);
                    List<U> pageItems = GetItemsListFromModel<T,U>(nextPageRsp, listPropertyName);
                    if (pageItems != null)
                    {
                        resultList.AddRange(pageItems);
                    }
                }
                else
                {
                    // A null page ends paging and returns the pages collected so far rather than
                    // discarding them.
                    nextPageToken = null;
                }
            }

            return resultList;
        }

        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName) where T : class, new() where U : class, new()
        {
            // GetProperty is case-sensitive and searches the runtime type, so listPropertyName
            // must name a public property of the response model exactly. The as cast returns null
            // when the value is not a List<U>.
            var prop = model.GetType().GetProperty(listPropertyName);
            return prop.GetValue(model) as List<U>;
        }

        private string GetPageTokenFromModel<T>(T model) where T : class, new()
        {
            // The two null-conditional checks turn a missing property or a null value into null,
            // which ExecutePagedGetRequest treats as the last page. ToString allows the token
            // property to be of any type.
            var prop = model.GetType().GetProperty(Const.NextPageTokenPropName);
            return prop?.GetValue(model)?.ToString();
        }

        public static class Const
        {
            /// <summary>
            /// Must equal the name of the token property on every paged response model, because the
            /// property is looked up by reflection.
            /// </summary>
            public const string NextPageTokenPropName = "NextPageToken";
            /// <summary>
            /// The query-parameter name under which the token is sent back on each following page
            /// request.
            /// </summary>
            public const string PageTokenParamName = "pageToken";
            /// <summary>
            /// T and Z are not .NET custom format specifiers, so they are emitted literally. The
            /// pattern itself converts nothing to UTC.
            /// </summary>
            public const string DateTimeApiFormat = "yyyy-MM-ddTHH:mm:ssZ";

            public const string PhoenixUrl = @"phoenix";

            public const string ApiVersion = @"v1";
            /// <summary>
            /// The fragments make up the endpoint paths above. For example, PhoenixUrl +
            /// SqlServerUrl + VersionUrl + orgsUrl + allOrgsUrl + ReportJobsUrl + BackupJobsUrl
            /// gives phoenix/sqlserver/v1/orgs/0/reports/jobs/backups.
            /// </summary>
            public const string VersionUrl = @"/" + ApiVersion;

            public const string orgsUrl = @"/orgs";
            public const string allOrgsUrl = @"/0";

            public const string OrganizationUrl = @"/organization";

            public const string ReportJobsUrl = @"/reports/jobs";
            public const string BackupJobsUrl = @"/backups";
            public const string RestoreJobsUrl = @"/restores";
            public const string DefreezeJobsUrl = @"/defreezes";

            public const string ReportAvailablilityGroupsUrl = @"/reports/availabilitygroup";
            public const string ReportBackupSetsUrl = @"/reports/backupsets";
            public const string ReportDatabasesUrl = @"/reports/databases";

            public const string FileServerUrl = @"/fileserver";
            public const string NasUrl = @"/nas";
            public const string VmWareUrl = @"/vmware";
            public const string HyperVUrl = @"/hyperv";
            public const string SqlServerUrl = @"/sqlserver";
            public const string OracleSbtUrl = @"/oraclesbt";
            public const string OracleProenixBackupStoreUrl = @"/pbs";

            /// <summary>
            /// These names must match the list properties on the response models exactly, since
            /// GetItemsListFromModel resolves them by reflection.
            /// </summary>
            public const string JobsListPropertyName = @"Jobs";
            public const string AvailabiliyGroupsListPropertyName = @"AvailabilityGroups";
            public const string BackupSetsListPropertyName = @"BackupSets";
            public const string OracleDatabasesListPrName = @"OracleDatabases";
        }
    }
}
