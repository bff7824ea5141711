/*
 * One-method contract a plugin implements to collect in-progress jobs.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
	public interface IInProgressJobsCollector
	{
		void CollectInProgressJobs();
	}
}
