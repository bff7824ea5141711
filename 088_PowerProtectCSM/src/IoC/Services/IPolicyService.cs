/*
 * Declares a policy collector: one asynchronous CollectPolicies call that takes a capture, and
 * synchronous getters for policy, schedule, client, policy-client, CmdbClient and target lists.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PowerProtectCSM.IoC.Services
{
    public interface IPolicyService
    {
        Task CollectPolicies(Capture capture);
        List<PolicyInfo> GetPolicyInfoList();
        List<PolicySchedule> GetScheduleList();
        List<Client> GetClients();
        List<PolicyClient> GetPolicyClients();
        List<CmdbClient> GetCmdbClients();
        List<PolicyTarget> GetTargets();
    }
}
