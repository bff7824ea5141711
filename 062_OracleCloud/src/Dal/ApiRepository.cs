/*
 * Wraps six Oracle Cloud Infrastructure SDK clients (identity, block storage, database, MySQL DB
 * systems, MySQL backups and MySQL work requests) behind one repository that lists and fetches
 * compartments, volumes, volume groups, boot volumes, MySQL backups, work requests, DB systems and
 * autonomous databases. The constructor builds one client configuration from the options, with
 * retry count, a fixed retry delay and a request timeout, and passes it to every client; it can
 * also add SDK request logging. Each list method hands a per-page callback to the pagination
 * helper. Each callback, and each single-item get, runs through ExecuteCapturedMethod, which
 * replays a recorded result, calls the live API, or records the live result under a string tag,
 * depending on the configured capture mode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Oci.DatabaseService;
using Oci.DatabaseService.Models;
using Oci.DatabaseService.Requests;
using Oci.DatabaseService.Responses;
using Oci.IdentityService;
using Oci.IdentityService.Models;
using Oci.IdentityService.Requests;
using Oci.IdentityService.Responses;
using Oci.MysqlService;
using Oci.MysqlService.Models;
using Oci.MysqlService.Requests;
using Oci.MysqlService.Responses;
using Oci.CoreService;
using Oci.CoreService.Models;
using Oci.CoreService.Requests;
using Oci.CoreService.Responses;
using OracleCloud.Common;
using OracleCloud.IoC.Repositories;

using Task = System.Threading.Tasks.Task;
using System.Net.Http;
using Selrifen.Capture;
using Compartment = Oci.IdentityService.Models.Compartment;
using Volume = Oci.CoreService.Models.Volume;
using Backup = Oci.MysqlService.Models.Backup;
using BackupSummary = Oci.MysqlService.Models.BackupSummary;
using ListBackupsRequest = Oci.MysqlService.Requests.ListBackupsRequest;
using DbSystem = Oci.MysqlService.Models.DbSystem;
using DbSystemSummary = Oci.MysqlService.Models.DbSystemSummary;
using ListDbSystemsRequest = Oci.MysqlService.Requests.ListDbSystemsRequest;
using GetDbSystemRequest = Oci.MysqlService.Requests.GetDbSystemRequest;
using WorkRequest = Oci.MysqlService.Models.WorkRequest;
using WorkRequestSummary = Oci.MysqlService.Models.WorkRequestSummary;
using ListWorkRequestsRequest = Oci.MysqlService.Requests.ListWorkRequestsRequest;
using GetWorkRequestRequest = Oci.MysqlService.Requests.GetWorkRequestRequest;
using Oci.Common.Retry;
using Oci.Common;

namespace OracleCloud.Dal
{
    /// <summary>
    /// Implements IApiRepository. All state is set in the constructor and only read afterwards: the
    /// capture mode, the page size and the six clients.
    /// </summary>
    public class ApiRepository : IApiRepository
    {
        /// <summary>
        /// Capture mode taken from options; Capture.None sends every call straight to the API with
        /// no store lookup.
        /// </summary>
        private readonly Capture _capture;

        private readonly IdentityClient _identityClient;
        private readonly BlockstorageClient _blockStorageClient;
        private readonly DatabaseClient _dbClient;
        private readonly DbSystemClient _dbSystemClient;
        private readonly DbBackupsClient _dbBackupsClient;
        private readonly WorkRequestsClient _workRequestsClient;

        /// <summary>
        /// Sent as Limit on most list requests. The constructor always replaces this initial 10
        /// with options.PageSizeLimit.
        /// </summary>
        private readonly int pageSizeLimit = 10;

        /// <summary>
        /// Every client is created before the optional logging step, because the interceptor is
        /// applied to each existing client instance.
        /// </summary>
        public ApiRepository(ApiRepositoryOptions options)
        {
            _capture = options.Capture;

            // One configuration object is shared by all six clients, so every service gets the
            // same retry and timeout settings. TimeoutMillis converts seconds to milliseconds,
            // e.g. a RequestTimeoutInSeconds of 30 becomes 30000.
            var clientConfig = new ClientConfiguration
            {
                RetryConfiguration = new RetryConfiguration
                {
                    MaxAttempts = options.RetryMaxAttempts,
                    GetNextDelayInSeconds = (i) =>
                    {
                        // The attempt number i is ignored, so the wait does not grow between
                        // attempts; a 5-second setting waits 5 seconds before each retry.
                        return options.RetryDelayInSeconds;
                    }
                },

                TimeoutMillis = 1000 * options.RequestTimeoutInSeconds,
            };

            // Assigned before any request can run, so every paginated call below uses the
            // configured size.
            pageSizeLimit = options.PageSizeLimit;

            // All six clients use the same authentication provider from options.
            _identityClient = new IdentityClient(options.AuthenticationDetailsProvider, clientConfig);
            _blockStorageClient = new BlockstorageClient(options.AuthenticationDetailsProvider, clientConfig);
            _dbClient = new DatabaseClient(options.AuthenticationDetailsProvider, clientConfig);
            _dbSystemClient = new DbSystemClient(options.AuthenticationDetailsProvider, clientConfig);
            _dbBackupsClient = new DbBackupsClient(options.AuthenticationDetailsProvider, clientConfig);
            _workRequestsClient = new WorkRequestsClient(options.AuthenticationDetailsProvider, clientConfig);

            if (options.AdvancedOciSdkLogs)
            {
                // The OCI .NET SDK does not collect what we need by default, inject
                // some code to handle logging when it's requested.
                OciSdkLog.ConfigureLogging();
                // Interception is applied per client instance; a client added to this class gets
                // no logging unless it is also passed here.
                ReflectionHttpInterceptor.InjectLoggingIntoOciClient(_identityClient);
                ReflectionHttpInterceptor.InjectLoggingIntoOciClient(_blockStorageClient);
                ReflectionHttpInterceptor.InjectLoggingIntoOciClient(_dbClient);
                ReflectionHttpInterceptor.InjectLoggingIntoOciClient(_dbSystemClient);
                ReflectionHttpInterceptor.InjectLoggingIntoOciClient(_dbBackupsClient);
                ReflectionHttpInterceptor.InjectLoggingIntoOciClient(_workRequestsClient);
            }
        }

        #region Compartments

        /// <summary>
        /// Collects the child compartments of compartmentId across the pages the helper requests,
        /// building each request from the page token the helper passes in as next.
        /// </summary>
        public async Task<List<Compartment>> ListCompartments(string compartmentId)
        {
            // Note: compartments can't be limited, OPC-Limit return 'limit is not allowed in this request'
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                // Each page is a separate captured call, and every page uses the same tag,
                // ListCompartments.
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _identityClient.ListCompartments(new ListCompartmentsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next
                    });
                    // Returning the next-page token with the items gives the pagination helper
                    // what it needs to request the following page.
                    return (response.Items, response.OpcNextPage);
                }, "ListCompartments"); ;
            });
        }

        /// <summary>
        /// A single request with no pagination; the result is recorded or replayed under the tag
        /// GetCompartmentById.
        /// </summary>
        public async Task<Compartment> GetCompartmentById(string compartmentId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _identityClient.GetCompartment(new GetCompartmentRequest { CompartmentId = compartmentId });
                return response.Compartment;
            }, "GetCompartmentById");
        }
        #endregion

        #region Volumes

        /// <summary>
        /// Same page pattern as ListCompartments, but each request sets Limit to pageSizeLimit, so
        /// with a limit of 10 the service returns at most 10 backups per page.
        /// </summary>
        public async Task<List<VolumeBackup>> ListVolumeBackups(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    // The compartment id and the page size stay fixed; only the page token changes
                    // from one request to the next.
                    var response = await _blockStorageClient.ListVolumeBackups(new ListVolumeBackupsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListVolumeBackups");
            });
        }

        /// <summary>
        /// Fetches one volume by id through the capture wrapper under the tag GetVolume.
        /// </summary>
        public async Task<Oci.CoreService.Models.Volume> GetVolume(string volumeId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _blockStorageClient.GetVolume(new GetVolumeRequest { VolumeId = volumeId });
                return response.Volume;
            }, "GetVolume");
        }

        /// <summary>
        /// Returns a list, gathered page by page, of the backup policy assignments for the given
        /// asset id, with pageSizeLimit items per page at most.
        /// </summary>
        public async Task<List<VolumeBackupPolicyAssignment>> GetVolumeBackupPolicyAssetAssignment(string assetId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _blockStorageClient.GetVolumeBackupPolicyAssetAssignment(new GetVolumeBackupPolicyAssetAssignmentRequest
                    {
                        AssetId = assetId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "GetVolumeBackupPolicyAssetAssignment");
            });
        }

        /// <summary>
        /// Fetches one backup policy by id; the response's VolumeBackupPolicy is the only part
        /// kept.
        /// </summary>
        public async Task<VolumeBackupPolicy> GetVolumeBackupPolicy(string policyId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _blockStorageClient.GetVolumeBackupPolicy(new GetVolumeBackupPolicyRequest { PolicyId = policyId });
                return response.VolumeBackupPolicy;
            }, "GetVolumeBackupPolicy");
        }

        /// <summary>
        /// Lists block volumes in the compartment page by page, with Limit set to pageSizeLimit.
        /// </summary>
        public async Task<List<Volume>> ListVolumes(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _blockStorageClient.ListVolumes(new ListVolumesRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListVolumes");
            });
        }

        #endregion

        #region Volume Groups

        /// <summary>
        /// Lists volume group backups in the compartment, following the same paginated, captured
        /// pattern as the other block storage lists.
        /// </summary>
        public async Task<List<VolumeGroupBackup>> ListVolumeGroupBackups(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _blockStorageClient.ListVolumeGroupBackups(new ListVolumeGroupBackupsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListVolumeGroupBackups");
            });
        }

        /// <summary>
        /// Fetches one volume group by id under the tag GetVolumeGroup.
        /// </summary>
        public async Task<VolumeGroup> GetVolumeGroup(string volumeGroupId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _blockStorageClient.GetVolumeGroup(new GetVolumeGroupRequest { VolumeGroupId = volumeGroupId });
                return response.VolumeGroup;
            }, "GetVolumeGroup");
        }

        /// <summary>
        /// Lists volume groups in the compartment page by page, with at most pageSizeLimit items
        /// per request.
        /// </summary>
        public async Task<List<VolumeGroup>> ListVolumeGroups(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _blockStorageClient.ListVolumeGroups(new ListVolumeGroupsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListVolumeGroups");
            });
        }



        #endregion

        #region Boot Volumes

        /// <summary>
        /// Lists boot volume backups in the compartment page by page, with Limit set to
        /// pageSizeLimit.
        /// </summary>
        public async Task<List<BootVolumeBackup>> ListBootVolumeBackups(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _blockStorageClient.ListBootVolumeBackups(new ListBootVolumeBackupsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListBootVolumeBackups");
            });
        }

        /// <summary>
        /// Fetches one boot volume by id under the tag GetBootVolume.
        /// </summary>
        public async Task<BootVolume> GetBootVolume(string bootVolumeId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _blockStorageClient.GetBootVolume(new GetBootVolumeRequest { BootVolumeId = bootVolumeId });
                return response.BootVolume;
            }, "GetBootVolume");
        }

        /// <summary>
        /// Lists boot volumes in the compartment page by page, with at most pageSizeLimit items per
        /// request.
        /// </summary>
        public async Task<List<BootVolume>> ListBootVolumes(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _blockStorageClient.ListBootVolumes(new ListBootVolumesRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListBootVolumes");
            });
        }

        #endregion

        #region MYSQL Backups

        /// <summary>
        /// Only MySQL backups in the given lifecycle state are requested; the same state filter
        /// goes with every page request.
        /// </summary>
        public async Task<List<BackupSummary>> ListDbBackups(string compartmentId, Backup.LifecycleStateEnum state)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {

                return await ExecuteCapturedMethod(async () =>
                {
                    // Uses the MySQL backups client; Backup and ListBackupsRequest resolve to the
                    // MySQL types through the using aliases at the top.
                    var response = await _dbBackupsClient.ListBackups(new ListBackupsRequest
                    {
                        CompartmentId = compartmentId,
                        LifecycleState = state,
                        Limit = pageSizeLimit,
                        Page = next
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListDbBackups");
            });
        }

        #endregion

        #region MYSQL Work Requests

        /// <summary>
        /// Captured under the tag ListWorkRequests rather than the method's own name; the tag is
        /// the key that the store's playback and capture calls receive.
        /// </summary>
        public async Task<List<WorkRequestSummary>> ListMySqlWorkRequests(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _workRequestsClient.ListWorkRequests(new ListWorkRequestsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListWorkRequests");
            });
        }

        /// <summary>
        /// Fetches one MySQL work request by id under the tag GetWorkRequest.
        /// </summary>
        public async Task<WorkRequest> GetWorkRequest(string workRequestId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _workRequestsClient.GetWorkRequest(new GetWorkRequestRequest { WorkRequestId = workRequestId });
                return response.WorkRequest;
            }, "GetWorkRequest");
        }

        #endregion

        #region DB Systems

        /// <summary>
        /// Lists MySQL DB systems in the compartment page by page, with Limit set to pageSizeLimit.
        /// </summary>
        public async Task<List<DbSystemSummary>> ListDbSystems(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _dbSystemClient.ListDbSystems(new ListDbSystemsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next,
                        Limit = pageSizeLimit
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListDbSystems");

            });
        }

        /// <summary>
        /// Fetches one MySQL DB system by id; DbSystem and GetDbSystemRequest are the MySQL types
        /// selected by the using aliases.
        /// </summary>
        public async Task<DbSystem> GetDbSystem(string dbSystemId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _dbSystemClient.GetDbSystem(new GetDbSystemRequest { DbSystemId = dbSystemId });
                return response.DbSystem;
            }, "GetDbSystem");
        }

        #endregion

        #region Autonomous Database Backups

        /// <summary>
        /// Unlike the block storage lists, no Limit is set here, so the page size is left to the
        /// service.
        /// </summary>
        public async Task<List<AutonomousDatabaseBackupSummary>> ListAutonomousDatabaseBackups(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _dbClient.ListAutonomousDatabaseBackups(new ListAutonomousDatabaseBackupsRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListAutonomousDatabaseBackups");
            });
        }

        #endregion

        #region Autonomous Databases

        /// <summary>
        /// Fetches one autonomous database by id through the database client under the tag
        /// GetAutonomousDatabase.
        /// </summary>
        public async Task<AutonomousDatabase> GetAutonomousDatabase(string autonomousDatabaseId)
        {
            return await ExecuteCapturedMethod(async () =>
            {
                var response = await _dbClient.GetAutonomousDatabase(new GetAutonomousDatabaseRequest { AutonomousDatabaseId = autonomousDatabaseId });
                return response.AutonomousDatabase;
            }, "GetAutonomousDatabase");
        }


        /// <summary>
        /// Lists autonomous databases in the compartment page by page; like the backups list above,
        /// it sets no Limit.
        /// </summary>
        public async Task<List<AutonomousDatabaseSummary>> ListAutonomousDatabases(string compartmentId)
        {
            return await PaginationHelper.HandlePagination(async (next) =>
            {
                return await ExecuteCapturedMethod(async () =>
                {
                    var response = await _dbClient.ListAutonomousDatabases(new ListAutonomousDatabasesRequest
                    {
                        CompartmentId = compartmentId,
                        Page = next
                    });
                    return (response.Items, response.OpcNextPage);
                }, "ListAutonomousDatabases");
            });
        }

        #endregion

        #region Capture

        /// <summary>
        /// Every API call in this class goes through here. mapperFunc performs the live request and
        /// tag names the call in the capture store. In None mode it just awaits mapperFunc;
        /// otherwise it looks up a store first.
        /// </summary>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag)
        {
            if (_capture != Capture.None)
            {
                // Capture and Playback collapse to Capture here, so the capture store is always looked up
                // under the same name for these two modes; any other mode keeps its own name.
                Capture captureType = GetCapture(); //get capture type
                // The store is chosen by the enum member's name as text, so renaming a Capture
                // member changes which store is used.
                var c = CaptureUtil.Get(captureType.ToString());
                // When the store is replaying this tag, the recorded value is deserialized and
                // returned, and mapperFunc never runs, so no API request is made.
                if (c.PlayingBack(tag))
                {
                    return c.DataContractDeserializeObject<T>(c.ReadPlayback(tag));
                }

                // The live call. If it throws, the exception propagates and nothing is written for
                // this tag.
                var results = await mapperFunc();
                // Recording happens only when the store reports it is capturing this tag. The
                // data-contract serialized result is written, and the same live value is returned
                // to the caller.
                if (c.Capturing(tag))
                {
                    c.WriteCapture(tag, c.DataContractSerializeObject(results));
                }
                return results;
            }

            // Capture.None path: no store lookup, serialization or recording.
            return await mapperFunc();
        }

        /// <summary>
        /// Maps the configured mode to the one used for the store lookup: Capture and Playback give Capture,
        /// every other value comes back unchanged.
        /// </summary>
        private Capture GetCapture()
        {
            if (_capture == Capture.Playback || _capture == Capture.Capture)
            {
                return Capture.Capture;
            }
            return _capture;
        }
        #endregion


    }
}
