/*
 * Contract for reading company data from a capture, either as the raw company list or as policy
 * entries with their options.
 */
using Selrifen.ManagedAPI;
using PelveVelMetallic.Dto.Companies;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace PelveVelMetallic.IoC.Services
{
    public interface IPolicyService
    {
        Task<List<ListCompanyResponse>> CollectCompanies(Selrifen.Capture.Capture capture);
        Task<(List<PolicyInfo>, List<PolicyInfoOptions>)> CollectPolicy(Selrifen.Capture.Capture capture);
    }
}
