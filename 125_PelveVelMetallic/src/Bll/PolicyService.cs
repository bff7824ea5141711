/*
 * Turns the repository's company list into policy data: a single enabled PolicyInfo with ID
 * "company", plus one PolicyInfoOptions per company, keyed by that same ID. CollectPolicy fetches
 * the companies through CollectCompanies, so both methods rest on one repository call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrifen.Capture;
using PelveVelMetallic.Dto;
using PelveVelMetallic.IoC.Repositories;
using PelveVelMetallic.IoC.Services;
using Selrifen.ManagedAPI;
using PelveVelMetallic.Dto.Companies;

namespace PelveVelMetallic.Bll
{
    public class PolicyService : IPolicyService
    {
        private readonly IApiRepository _apiRepository;
        private readonly TimeZoneInfo _serverTimeZone;
        public PolicyService(IApiRepository repository, TimeZoneInfo serverTimeZone)
        {
            this._apiRepository = repository;
            this._serverTimeZone = serverTimeZone;
        }


        /// <summary>
        /// Returns the repository's list unchanged, with no filtering or sorting applied here.
        /// </summary>
        public async Task<List<ListCompanyResponse>> CollectCompanies(Selrifen.Capture.Capture capture)
        {
            return await _apiRepository.GetCompanies();
            
        }

        public async Task<(List<PolicyInfo>, List<PolicyInfoOptions>)> CollectPolicy(Selrifen.Capture.Capture capture)
        {
            List<PolicyInfo> policyInfoList = new List<PolicyInfo>();
            List<PolicyInfoOptions> policyInfoOptionList = new List<PolicyInfoOptions>();

            List<ListCompanyResponse> companyList = await CollectCompanies(capture);

            // Exactly one policy entry is returned even when no companies come back; the option
            // list is then empty.
            PolicyInfo companyPolicy = new PolicyInfo()
            {
                PolicyID = "company",
                PolicyName = "companyList",
                PolicyDescription = "a list of companies",
                Enabled = true
            };
            policyInfoList.Add(companyPolicy);

            // Options are tied to the policy only by the shared "company" PolicyID, so both
            // literals must match; a company with Id 7 yields OptionName "7" with its name as
            // OptionValue.
            foreach (var response in companyList)
            {
                policyInfoOptionList.Add(new PolicyInfoOptions
                {
                    PolicyID = "company",
                    OptionName = response.Id.ToString(),
                    OptionValue = response.Name
                });
            }

            return (policyInfoList, policyInfoOptionList);
        }
    }
}
