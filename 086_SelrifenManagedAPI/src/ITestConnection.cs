using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Summary description for TestConnection.
	/// </summary>
	public interface ITestConnection
	{
        // performs the actual test.  Exception is thrown on error.
        // each managed plugin implements a different mechanism to verify connectivity and privileges

        // Build of this managed plugin so main cloud can validate all are at the same version
        String GetBuildFromManagedPlugin();

        /// <summary>
        /// Reports failure by throwing; returning normally means the test passed.
        /// </summary>
        void TestConnection();
	}
}
