/*
 * Declares the mapper's outputs: backup and recovery event lists, an account list, policy data
 * keyed by policy id, and per-region AWS data built from given endpoints.
 */
using Selrifen.CPMAws.Api.Model;
using Selrifen.CPMAws.Aws.Model;
using Selrifen.CPMAws.Mappers.Model;
using Amazon;
using System.Collections.Generic;

namespace Selrifen.CPMAws.Mappers
{
    public interface ICPMAwsBackupMapper
    {
        List<CpmBackupEvent> GetBackupEvents();

        List<CpmRecoveryEvent> GetRecoveryEvents();
        
        Dictionary<long /* policy id */, CpmPolicyData> GetPoliciesData();

        List<CpmAccount> GetCpmAccounts();

        Dictionary<string /* region name */, AwsRegionData> GetAwsInformation(IList<RegionEndpoint> regionEndpoints);

    }
}
