/*
 * Gathers backup-client records from Google Cloud for one service-account key file or every JSON
 * key file in a folder. For each key it first lists all projects the key can reach into a shared
 * project list, then runs the Kubernetes, Cloud SQL, Spanner and VM collectors in that order over
 * those projects. Every collector writes into one shared dictionary keyed by client name, which is
 * never cleared and is returned to the caller. The Kubernetes, Cloud SQL and Spanner collectors
 * overwrite an existing entry with the same name, while the VM collector keeps whichever entry is
 * already there. A failure in one collector is logged and does not stop the collectors after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;
using Google.Apis.CloudResourceManager.v1;
using Google.Apis.CloudResourceManager.v1.Data;
using Google.Apis.Compute.v1;
using Google.Apis.Compute.v1.Data;
using Google.Apis.Container.v1;
using Google.Apis.Container.v1.Data;
using Google.Apis.Services;
using Google.Apis.Spanner.v1;
using Google.Apis.Spanner.v1.Data;
using Google.Apis.SQLAdmin.v1;
using Google.Apis.SQLAdmin.v1.Data;
using Client = Selrifen.ManagedAPI.Client;
using Project = Google.Apis.CloudResourceManager.v1.Data.Project;

namespace GoogleCloud
{
    /// <summary>
    /// Holds state across calls, so calling CollectBackupClients again adds to the clients already
    /// gathered rather than starting fresh.
    /// </summary>
    internal class PolicyDataCollector
    {
        /// <summary>
        /// Location of authentication
        /// The file containing service account private key, or a folder of such files.
        /// </summary>
        private string _serviceAccountKey;

        /// <summary>
        /// The list of projects to which current service account key has access.
        /// </summary>
        private List<Project> _projects = new List<Project>();

        /// <summary>
        /// The collected backup clients, keyed by client name.
        /// </summary>
        private Dictionary<string, Client> _clients = new Dictionary<string, Client>();

        /// <summary>
        /// Converts Cloud SQL instances, Spanner databases and Kubernetes clusters into Client
        /// objects; VM clients are built directly in CollectVMClients instead.
        /// </summary>
        private GoogleToSelrifenMapper _mapper = new GoogleToSelrifenMapper();

        /// <summary>
        /// Leaves the key path unset, so CollectBackupClients then works with a null key path.
        /// </summary>
        public PolicyDataCollector()
        {
        }

        public PolicyDataCollector(string serviceAccountKey)
        {
            _serviceAccountKey = serviceAccountKey;
        }

        /// <summary>
        /// Returns the shared dictionary itself, not a copy, so later calls on this collector
        /// change what earlier callers hold.
        /// </summary>
        public Dictionary<string, Client> CollectBackupClients()
        {
            // By default the path is treated as one key file; if it names a folder, the JSON files
            // directly inside it replace that single entry.
            string[] keys = new[] { _serviceAccountKey };

            if (Directory.Exists(_serviceAccountKey))
            {
                keys = Directory.GetFiles(_serviceAccountKey, "*.json");
            }

            foreach (var keyFile in keys)
            {
                // The project list is rebuilt for each key, so each collector only sees projects
                // reachable by the key currently being processed.
                _projects.Clear();
                Logger.LogInfo("Collect project: {0}", keyFile);
                var client = new CloudResourceManagerService(new BaseClientService.Initializer
                {
                    HttpClientInitializer = Utility.GetCredentialExplicit(keyFile)
                });

                // Pages through the project list, passing each response's next-page token back
                // into the same request until the server returns no token.
                var request = client.Projects.List();
                ListProjectsResponse response;
                do
                {
                    response = request.Execute();
                    if (response.Projects != null)
                    {
                        _projects.AddRange(response.Projects);
                        request.PageToken = response.NextPageToken;
                    }
                }
                while (response.NextPageToken != null);

                // Each collector has its own try/catch so that, for example, a Kubernetes API
                // failure still lets Cloud SQL, Spanner and VM collection run for the same key. An
                // exception aborts the remaining projects of that collector for this key only.
                try
                {
                    CollectKubernetesClients(keyFile);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Kubernetes collection issue: " + ex.Message);
                }


                //Cloud SQL client collection
                try
                {
                    CollectCloudSQLClients(keyFile);
                }
                catch (Exception ex)
                {
                    Logger.LogWarn("Cloud SQL collection issue: " + ex.Message);
                }

                //Spanner Regular client collection
                try
                {
                    CollectSpannerRegularClients(keyFile);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Spanner Regular collection issue: " + ex.Message);
                }

                //VM client collection
                try
                {
                    CollectVMClients(keyFile);
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("VM collection issue: " + ex.Message);
                }
            }
            // Entries from all key files are merged here; when names collide, the result depends
            // on collector order and on which key was processed last.
            return _clients;
        }

        /// <summary>
        /// Lists every zone of each project, then every instance in each zone, turning each
        /// instance into a Client whose description is the zone name.
        /// </summary>
        private void CollectVMClients(string keyFile)
        {
            var computeService = new ComputeService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile)
            });


            foreach (Project project in _projects)
            {
                var zones = new List<Zone>();

                Logger.LogInfo("Collecting Zones...");
                // Zones are fully collected, page by page, before any instance request is made.
                var zoneListReq = computeService.Zones.List(project.ProjectId);

                ZoneList zonesResp;
                do
                {
                    zonesResp = zoneListReq.Execute();

                    if (zonesResp.Items != null)
                    {
                        zones.AddRange(zonesResp.Items);
                    }
                    zoneListReq.PageToken = zonesResp.NextPageToken;
                }
                while (zonesResp.NextPageToken != null);

                Logger.LogDomInfo("Collecting VM Instances...");

                // One paged instance listing is issued per zone, so the number of API calls grows
                // with zones times pages.
                foreach (var zone in zones)
                {
                    var zoneName = zone.Name;
                    var instancesListReq = computeService.Instances.List(project.ProjectId, zoneName);

                    InstanceList instanceList;
                    do
                    {
                        instanceList = instancesListReq.Execute();

                        if (instanceList.Items != null)
                        {
                            foreach (var instance in instanceList.Items)
                            {
                                string vm_uuid = instance.Id.ToString();

                                // First one wins: an instance whose name is already a key, whether
                                // from an earlier zone, project, key file or an earlier collector,
                                // is skipped without replacing the existing entry.
                                if (_clients.ContainsKey(instance.Name)==false)
                                {
                                    Client client = new Client();
                                    client.ClientName = instance.Name;
                                    client.ClientDescription = zoneName;
                                    // The machine-type field is matched against the MachineType
                                    // pattern, and the value of its machineType group is used,
                                    // trimmed, as the OS field.
                                    Match machineMatch = Constants.MachineType.Match(instance.MachineType);
                                    if (machineMatch != null && machineMatch.Success)
                                    {
                                        client.ClientOs = machineMatch.Groups["machineType"].Value.Trim();
                                    }
                                    else
                                    {
                                        // If the pattern does not match, the full machine-type
                                        // string is stored unchanged.
                                        client.ClientOs = instance.MachineType;
                                    }
                                    
                                    // The instance's numeric id is stored as text.
                                    client.Vm_Uuid = vm_uuid;
                                    _clients.Add(instance.Name, client);
                                }
                            }

                            instancesListReq.PageToken = instanceList.NextPageToken;
                        }
                    }
                    while (instanceList.NextPageToken != null);
                }
            }
        }

        /// <summary>
        /// Lists Cloud SQL instances for each project and maps each one, with its project id, to a
        /// backup client.
        /// </summary>
        private void CollectCloudSQLClients(string keyFile)
        {
            var cloudSQLService = new SQLAdminService(new BaseClientService.Initializer
            { HttpClientInitializer = Utility.GetCredentialExplicit(keyFile) });


            foreach (Project project in _projects)
            {
                Logger.LogDomInfo("Collecting Cloud SQL Instances for the project: " + project.ProjectId + "...");

                var instanceList = new Dictionary<string, DatabaseInstance>();
                var request = cloudSQLService.Instances.List(project.ProjectId);
                InstancesListResponse response;
                do
                {
                    response = request.Execute();
                    if (response?.Items != null && response.Items.Any())
                    {
                        foreach (var instance in response.Items)
                        {
                            // The mapper may return null or a client without a name; such results
                            // are dropped by the check below.
                            var backupClient = _mapper.MapCloudSqlInstanceToBackupClient(instance, project.ProjectId);
                            if (!string.IsNullOrEmpty(backupClient?.ClientName))
                            {
                                // The indexer replaces any earlier client with the same name, so
                                // the last mapped instance wins.
                                _clients[backupClient.ClientName] = backupClient;
                            }

                            instanceList[instance.Name] = instance;
                        }

                        request.PageToken = response.NextPageToken;
                    }
                }
                while (response.NextPageToken != null);
            }
        }

        /// <summary>
        /// Collects all Spanner instances of a project, then all databases of those instances, and
        /// maps each database to a backup client.
        /// </summary>
        private void CollectSpannerRegularClients(string keyFile)
        {
            var spannerService = new SpannerService(new BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile)
            });

            foreach (Project project in _projects)
            {
                //get instances
                var spannerInstances = new List<Google.Apis.Spanner.v1.Data.Instance>();
                Logger.LogDomInfo("Collecting Spanner Instances for the project: " + project.ProjectId + "...");

                // Instances are requested under the resource path "projects/{projectId}".
                var instanceReq = spannerService.Projects.Instances.List("projects/" + project.ProjectId);
                var instanceResponse = new ListInstancesResponse();
                do
                {
                    // A failed page is logged, and the loop continues with the response held
                    // before the call; on the first page that is the empty response created above,
                    // whose null token ends the loop.
                    try
                    {
                        instanceResponse = instanceReq.Execute();
                    }
                    catch (Exception e)
                    {
                        Logger.LogDomWarn("Spanner get instances API issue for the project: " + project.ProjectId + ". " + e.Message);
                    }

                    // The page token only advances when the page holds instances.
                    if(instanceResponse?.Instances!=null && instanceResponse.Instances.Any())
                    {
                        spannerInstances.AddRange(instanceResponse.Instances);
                        instanceReq.PageToken = instanceResponse.NextPageToken;
                    }
                }
                while (instanceResponse.NextPageToken != null);

                Logger.LogDomInfo("Collecting databases and backup jobs for each Spanner Instance...");

                //get databases
                var databases = new List<Google.Apis.Spanner.v1.Data.Database>();

                foreach (var instance in spannerInstances)
                {
                    // The database path is built from the instance's display name. Errors here are
                    // not caught locally, so they end Spanner collection for the remaining
                    // projects of this key.
                    var databaseReq = spannerService.Projects.Instances.Databases.List("projects/" + project.ProjectId + "/instances/" + instance.DisplayName);
                    ListDatabasesResponse databasesResponse;

                    do
                    {
                        databasesResponse = databaseReq.Execute();

                        if (databasesResponse?.Databases!=null && databasesResponse.Databases.Any())
                        {
                            databases.AddRange(databasesResponse.Databases);
                            databaseReq.PageToken = databasesResponse.NextPageToken;
                        }
                    }
                    while (databasesResponse.NextPageToken != null);
                }

                Logger.LogInfo("Mapping Spanner backup clients...");
                // Databases from every instance of the project are mapped only after all instances
                // have been listed; a later database with the same client name replaces an earlier
                // one.
                foreach (var db in databases)
                {
                    var backupClient = _mapper.MapSpannerInstanceToBackupClient(db);
                    if (!string.IsNullOrEmpty(backupClient?.ClientName))
                    {
                        _clients[backupClient.ClientName] = backupClient;
                    }
                }
            }
        }

      
        /// <summary>
        /// Lists the Kubernetes clusters of each project and maps each one, with its project id, to
        /// a backup client.
        /// </summary>
        private void CollectKubernetesClients(string keyFile)
        {
            var containerService = new ContainerService(new BaseClientService.Initializer
            {
                HttpClientInitializer = Utility.GetCredentialExplicit(keyFile)
            });

            foreach (var project in _projects)
            {
                //get clusters
                var clusters = new List<Google.Apis.Container.v1.Data.Cluster>();
                Logger.LogDomInfo("Collecting Kubernetes Clusters for the project: " + project.ProjectId + "...");

                // The "-" location asks the API for clusters in all locations at once; only this
                // single response is read, with no paging loop.
                var clusterReq = containerService.Projects.Locations.Clusters.List("projects/" + project.ProjectId + "/locations/-");
                var clusterResponse = new Google.Apis.Container.v1.Data.ListClustersResponse();
                // On failure the empty response created above is kept, so this project yields no
                // clusters and the loop moves on to the next project.
                try
                {
                    clusterResponse = clusterReq.Execute();
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn("Kubernetes get clusters API issue for the project: " + project.ProjectId + ". " + ex.Message);
                }

                if (clusterResponse?.Clusters != null && clusterResponse.Clusters.Any())
                {
                    clusters.AddRange(clusterResponse.Clusters);

                    Logger.LogInfo("Mapping Kubernetes backup clients...");

                    foreach (var cluster in clusters)
                    {
                        var backupClient = _mapper.MapKubernetesClusterToBackupClient(cluster, project.ProjectId);
                        // Clients without a name are skipped; named ones overwrite any existing
                        // entry, including one added by this collector for an earlier project.
                        if (!string.IsNullOrEmpty(backupClient?.ClientName))
                        {
                            _clients[backupClient.ClientName] = backupClient;
                        }
                    }
                }
            }
        }
    }
}
