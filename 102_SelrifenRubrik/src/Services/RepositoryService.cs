/*
 * Holds a Repository, passes it the cluster's parsed software version, and exposes the
 * repository's working directory as the capture path.
 */
using System;
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api;

namespace Selrifen.Rubrik.Services
{
    internal class RepositoryService
    {
        public Repository Repository { get; set; }

        public RepositoryService(Repository repository)
        {
            Repository = repository;
        }

        public void SetServerVersion(ClusterInfo clusterInfo)
        {
            var serverVersion = RubrikPlugin.ParseClusterSoftwareVersion(clusterInfo.Version);

            Repository.SetServerVersion(serverVersion);
        }

        public string CapturePathActual
        {
            // This is read through on each access, so it follows any later change to Repository or
            // to its WorkingDir.
            get => Repository.WorkingDir;
        }
    }
}
