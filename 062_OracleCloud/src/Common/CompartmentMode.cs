/*
 * Chooses between compartments listed in a text file or every compartment.
 */
using Selrifen.ManagedAPI;

namespace OracleCloud.Common
{
	public enum CompartmentMode : int
	{
		[StringValue("Define Compartments in a Text File")]
		DefineCompartmentsToCollect = 0,

		[StringValue("Collect In All Compartments")]
		CollectInAllCompartments = 1
	}
}
