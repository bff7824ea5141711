/*
 * Defines the reads the connector makes against a Cohesity cluster, with one asynchronous method
 * per API area. Each method takes a CancellationToken and returns a nullable result. Tenant-scoped
 * reads accept an optional tenantId that defaults to the empty string.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Services.Interfaces;

public interface IDataAccessService
{
    public Task<ClusterResponse?> GetCluster(CancellationToken cancellationToken);

    public Task<List<NodeResponse>?> GetNodes(CancellationToken cancellationToken);

    public Task<List<global::Cohesity.Tenant>?> GetTenants(CancellationToken cancellationToken);

    /// <summary>
    /// The token comes before tenantId because C# requires optional parameters to follow required
    /// ones.
    /// </summary>
    public Task<List<global::Cohesity.ProtectionJob>?> GetProtectionJobs(CancellationToken cancellationToken,  string tenantId = "");

    public Task<ProtectionJobConsumptionResponse?> GetProtectionJobsConsumption(CancellationToken cancellationToken,
        string tenantId = "");

    public Task<StorageDomainsResponse?> GetStorageDomains(CancellationToken cancellationToken,
        string tenantId = "");

    public Task<List<StorageDomainDetailsResponse>?> GetStorageDomainDetails(CancellationToken cancellationToken,
        string tenantId = "");

    public Task<List<PolicyResponse>?> GetPolicies(CancellationToken cancellationToken, string tenantId = "");
}
