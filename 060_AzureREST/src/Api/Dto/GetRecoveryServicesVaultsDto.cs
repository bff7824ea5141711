/*
 * Wraps a list of Recovery Services vault records.
 */
using System.Collections.Generic;

namespace AzureREST.Api.Dto
{
    public class GetRecoveryServicesVaultsDto
    {
        public IList<AzureRecoveryServicesVaultDto> AzureRecoveryServicesVaultDtos { get; set; }
    }
}
