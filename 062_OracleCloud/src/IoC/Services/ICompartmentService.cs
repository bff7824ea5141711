/*
 * Reads one compartment by ID, or finds compartments under a tenancy; the test-connection flag
 * defaults to false.
 */
using Oci.IdentityService.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OracleCloud.IoC.Services
{
	public interface ICompartmentService
	{
		Task<Compartment> GetCompartmentById(string compartmentId);

		Task<List<Compartment>> FindCompartments(string tenancyId, bool isTestConn = false);
	}
}
