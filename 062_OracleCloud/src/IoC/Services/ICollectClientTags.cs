/*
 * Shared contract for services that report their client tags as a list.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace OracleCloud.IoC.Services
{
	public interface ICollectClientTags
	{
		List<ClientTag> GetClientTags();
	}
}
