/*
 * Tests whether the NetApp REST endpoint answers by requesting cluster software information.
 */
using System;
using Selrifen.ManagedAPI;
using NetApp.RestApiCollections.Api;

namespace NetApp
{
    public class TestConnectionRestApi
    {
        private readonly NetAppApiClient _netAppApiClient;

        public TestConnectionRestApi(NetAppApiClient netAppApiClient)
        {
            _netAppApiClient = netAppApiClient;
        }

        /// <summary>
        /// Tests connection to cluster
        /// </summary>
        public virtual void TestConnectionForRestApi()
        {
            try
            {
                _netAppApiClient.GetClusterSoftware();
            }
            catch (Exception ex)
            {
                // Any failure becomes a TestConnectionException that keeps only the original
                // message.
                throw new TestConnectionException(ex.Message);
            }
        }
    }
}
