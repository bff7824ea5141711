/*
 * Builds CMDB client records from the given compartments and inherits client tag reporting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Oci.IdentityService.Models;

namespace OracleCloud.IoC.Services
{
	public interface IInventoryService : ICollectClientTags
	{
		Task<List<CmdbClient>> CollectCmdbClients(List<Compartment> compartments);
	}
}
