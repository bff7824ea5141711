/*
 * Collects the compartment tree of a tenancy through the injected API repository. FindCompartments
 * fetches the root compartment by the tenant id and then, unless only a connection test is wanted,
 * walks sub-compartments depth first. All results build up in one list passed down the recursion,
 * and repository calls run one after another.
 */
using Oci.IdentityService;
using Oci.IdentityService.Models;
using Oci.IdentityService.Responses;
using OracleCloud.Common;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OracleCloud.Bll
{
    public class CompartmentService : ICompartmentService
    {
        private readonly IApiRepository _apiRepository;
        public CompartmentService(IApiRepository apiRepository)
        {
            _apiRepository = apiRepository;
        }
        public Task<Compartment> GetCompartmentById(string compartmentId) =>
           _apiRepository.GetCompartmentById(compartmentId);
        public async Task<List<Compartment>> FindCompartments(string tenantId, bool isTestConn = false)
        {
            Utils.LogInfo("Getting compartments...");

            List<Compartment> allCompartments = new List<Compartment>();
            Compartment rootCompartment = await _apiRepository.GetCompartmentById(tenantId);
            // A missing root ends the search with an empty list instead of an exception, so
            // callers must treat an empty result as failure.
            if (rootCompartment == null)
            {
                Utils.LogDomWarn($"Failed to get the root compartment with id: {tenantId}");
                return allCompartments;
            }

            allCompartments.Add(rootCompartment);
            // For a connection test, fetching the root alone proves access, so the list then holds
            // one item.
            if (isTestConn)
            {
                return allCompartments;
            }

            await FindCompartmentsRecursively(allCompartments, tenantId);
            return allCompartments;
        }
        private async Task FindCompartmentsRecursively(List<Compartment> allCompartments, string compartmentId)
        {
            Utils.LogInfo("Getting children compartments...");
            //First, we'll get all the sub-compartments of current compartment.
            //Next, we'll iterate though each of them finding all of their sub-compartments.

            List<Compartment> subcompartments = await _apiRepository.ListCompartments(compartmentId);
            // A null child list stops only this branch, and the parent's loop goes on with the
            // remaining siblings.
            if (subcompartments == null)
            {
                return;
            }

            foreach (Compartment compartment in subcompartments)
            {
                allCompartments.Add(compartment);
                // Recursing before moving to the next sibling gives pre-order: with root R,
                // children A and B, and A's child C, the list is R, A, C, B.
                await FindCompartmentsRecursively(allCompartments, compartment.Id);
            }
        }
    }
}
