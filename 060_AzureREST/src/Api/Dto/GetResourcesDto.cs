/*
 * Pairs a list of Azure resource records with a list of client records.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace AzureREST.Api.Dto
{
    public class GetResourcesDto
    {
        public IList<AzureResourceDto> AzureResourceDtos { get; set; }
        public IList<Client> Clients { get; set; }
    }
}
