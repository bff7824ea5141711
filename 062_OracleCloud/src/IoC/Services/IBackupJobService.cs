/*
 * Collects backup jobs over given compartments between two dates, lists clients, and inherits
 * client tag reporting.
 */
using Selrifen.ManagedAPI;
using Oci.IdentityService.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OracleCloud.IoC.Services
{
	public interface IBackupJobService : ICollectClientTags
	{
		Task<List<BackupJob>> CollectBackupJobs(List<Compartment> compartments, DateTime startDate, DateTime endDate);

		List<Client> GetClients();
	}
}
