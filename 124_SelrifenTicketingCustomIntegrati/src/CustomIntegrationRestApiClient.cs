/*
 * Exposes incident creation on top of the request manager and returns only the token field of its
 * response.
 */
using System.Net.Http;
using Common;
using DAL;
using Entities;
using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.CustomIntegration.ResponseModels;

namespace Selrifen.Ticketing.CustomIntegration
{
    public class CustomIntegrationRestApiClient
    {
        private readonly CustomIntegrationRequestManager _requestManager;

        public CustomIntegrationRestApiClient(CustomIntegrationRequestManager requestManager)
        {
            _requestManager = requestManager;
        }

        public string CreateIncident(string url, dynamic dataContent, string jsonPayload)
        {
            // Failed requests surface as the exceptions thrown by the request manager.
            TokenResponse apiResponse = _requestManager.ExecutePostRequest<TokenResponse>(url, dataContent, jsonPayload);

            return apiResponse.token;
        }
    }
}
