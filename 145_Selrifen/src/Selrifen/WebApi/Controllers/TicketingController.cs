/*
 * Manages ticketing-system integrations: reading, updating and deleting configured instances,
 * testing their credentials and incident creation, and listing the option values an instance
 * offers (impacts, urgencies, states, resolution codes, incident fields). It also reads and writes
 * the custom incident field assignments tied to an alert config. Every action creates its own app
 * server client and copies named fields from the reply into a fresh response. Only the update,
 * delete, test and list-all actions check the caller's user SID first, and only GetInstance and
 * UpdateTicketingInstance guard against a null reply.
 */
using Selrifen.Logging;
using Selrifen.ProtocolsWebService;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

using AppServerReference;
using Selrifen.WebApi.AppServerModel;
using Selrifen.WebApi.AuthorizationObjects;
using Selrifen.WebApi.SelrifenModel;
using Selrifen.WebApi.Helpers;

namespace Selrifen.WebApi.Controllers
{
    /// <summary>
    /// Every action in this controller declares the same RequiredPriviledges pair and
    /// ReadOnlyAccessAllowed = true.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    public class TicketingController : APIControllerBase
    {

        /// <summary>
        /// Retrieve a ticketing instance configuration by ID
        /// </summary>
        /// <param name="ticketingInstanceId"></param>
        [HttpGet]
        [Route("GetInstance", Name = "GetTicketingInstanceById_GetInstance")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetTicketingInstanceByIdResponse), StatusCodes.Status200OK)]

        public async Task<GetTicketingInstanceByIdResponse> GetInstance(int ticketingInstanceId)
        {
            // No SID check in this action. The response is built first so that it can be returned
            // empty when the reply is null.
            GetTicketingInstanceByIdResponse response = new GetTicketingInstanceByIdResponse();
            //call appserver
            var appServerClient = CreateAppServerClient();
            var appserverresponse = await appServerClient.GetTicketingInstanceByIdAsync(ticketingInstanceId);
            // A null reply is logged as a warning and the empty response is returned instead of
            // dereferencing the reply.
            if (appserverresponse != null)
            {
                response.Instance = appserverresponse.Instance;
            }
            else
            {
                // The first argument names the controller and action, so this warning can be told
                // apart from the matching one in UpdateTicketingInstance.
                LogWarning("Selrifen.WebApi.Ticketing.GetInstance", "AppServer response did not contain a result.");
            }

            return response;
        }

        /// <summary>
        /// Update an existing ticketing instance
        /// </summary>
        /// <param name="instance"></param>
        [HttpPost]
        [Route("UpdateTicketingInstance", Name = "UpdateTicketingInstance_UpdateInstance")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(UpdateTicketingInstanceResponse), StatusCodes.Status200OK)]
        public async Task<UpdateTicketingInstanceResponse> UpdateTicketingInstance(TicketingInstanceApiConnection instance)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            UpdateTicketingInstanceResponse response = new UpdateTicketingInstanceResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The connection object from the request is forwarded whole; the proxy wraps it in
                // an UpdateTicketingInstanceRequest.
                var appserverresponse = await appServerClient.UpdateTicketingInstanceAsync(instance);
                if (appserverresponse != null)
                {
                    response.Result = appserverresponse.Result;
                    // Id is copied alongside Result, so the caller sees the record id the app
                    // server reports for the saved instance.
                    response.Id = appserverresponse.Id;
                }
                else
                {
                    // As in GetInstance, a null reply leaves Result and Id at their defaults and
                    // only a warning is logged.
                    LogWarning("Selrifen.WebApi.Ticketing.UpdateTicketingInstance", "AppServer response did not contain a result.");
                }
            }
            return response;
        }

        /// <summary>
        /// HTTP DELETE with the ids in the JSON body, for example [3, 7]. The array is forwarded as
        /// is, so an empty array still makes the app server call.
        /// </summary>
        [HttpDelete]
        [Route("DeleteTicketingInstances", Name = "DeleteTicketingInstances_DeleteInstance")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(DeleteTicketingInstancesResponse), StatusCodes.Status200OK)]
        public async Task<DeleteTicketingInstancesResponse> DeleteTicketingInstances([FromBody] int[] ids)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            DeleteTicketingInstancesResponse response = new DeleteTicketingInstancesResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                var appserverresponse = await appServerClient.DeleteTicketingInstancesAsync(ids);
                // Only Result is copied, so the caller gets a single outcome for the whole batch
                // rather than one per id.
                response.Result = appserverresponse.Result;
            }

            return response;

        }

        /// <summary>
        /// Test ticketing connection settings API credential. Attempts to authenticate
        /// to the ticketing software instance, but does not attempt to create an incident.
        /// </summary>
        [HttpPost]
        [Route("TestTicketingConnection", Name = "TestTicketingConnection_ValidateTicketing")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(TestTicketingConnectionResponse), StatusCodes.Status200OK)]
        public async Task<TestTicketingConnectionResponse> TestTicketingConnection(TicketingInstanceApiConnection SnowInstance)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            TestTicketingConnectionResponse response = new TestTicketingConnectionResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();

                // Result and Message are both copied, so when authentication fails the caller sees
                // the app server's text as well as the outcome.
                var appserverresponse = await appServerClient.TestTicketingConnectionAsync(SnowInstance);

                response.Result = appserverresponse.Result;
                response.Message = appserverresponse.Message;
            }

            return response;
        }

        /// <summary>
        /// Test ticketing settings and credentials. Attempts to create a ticketing software
        /// incident for a predefined mapping.
        /// </summary>
        [HttpPost]
        [Route("TestCreateIncident", Name = "TestCreateIncident_ValidateTicketing")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(TestCreateIncidentResponse), StatusCodes.Status200OK)]
        public async Task<TestCreateIncidentResponse> TestCreateIncident(TicketingInstanceApiConnection SnowInstance)
        {
            var _productUserSIDValue = ProductUserSIDValue;
            TestCreateIncidentResponse response = new TestCreateIncidentResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // Same flow as the connection test, but the app server call here attempts to
                // create an incident rather than only authenticate.
                var appserverresponse = await appServerClient.TestCreateIncidentAsync(SnowInstance);

                response.Result = appserverresponse.Result;
                response.Message = appserverresponse.Message;
            }

            return response;
        }

        /// <summary>
        /// Test ticketing settings and credentials using a list of passed-in static fields.
        /// Attempts to create a ticketing software incident for a predefined mapping.
        /// </summary>
        [HttpPost]
        [Route("TestCreateIncidentFromStaticFields", Name = "TestCreateIncidentFromStaticFields_ValidateTicketing")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(TestCreateIncidentResponse), StatusCodes.Status200OK)]
        public async Task<TestCreateIncidentResponse> TestCreateIncidentFromStaticFields(TicketingInstanceApiConnection SnowInstance, [FromQuery] TicketingIncidentCustomField[] staticCustomFields)
        {
            // With [ApiController], SnowInstance is a complex type and is inferred from the body,
            // while staticCustomFields is read from the query string because of [FromQuery].
            var _productUserSIDValue = ProductUserSIDValue;
            // This reuses TestCreateIncidentResponse rather than the proxy's
            // TestCreateIncidentFromStaticFieldsResponse, and Result and Message are copied across
            // between the two types.
            TestCreateIncidentResponse response = new TestCreateIncidentResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The static fields array goes to the app server unchanged, next to the connection
                // object.
                var appserverresponse = await appServerClient.TestCreateIncidentFromStaticFieldsAsync(SnowInstance, staticCustomFields);

                response.Result = appserverresponse.Result;
                response.Message = appserverresponse.Message;
            }

            return response;
        }

        /// <summary>
        /// Retrieve list of available ticketing instances
        /// </summary>
        [HttpGet]
        [Route("GetAllInstances", Name = "GetAllInstances_GetAllInstances")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetAllActiveTicketingInstancesResponse), StatusCodes.Status200OK)]

        public async Task<GetAllActiveTicketingInstancesResponse> GetAllInstances()
        {
            var _productUserSIDValue = ProductUserSIDValue;
            GetAllActiveTicketingInstancesResponse response = new GetAllActiveTicketingInstancesResponse();
            if (string.IsNullOrEmpty(_productUserSIDValue))
            {
                BadRequest("No UserSID provided for Request");
            }
            else
            {
                var appServerClient = CreateAppServerClient();
                // The instance list is captured before the next call, so the response reflects the
                // state at that moment.
                var appserverresponse = await appServerClient.GetAllActiveTicketingInstancesAsync();
                response.Instances = appserverresponse.Instances;

                // A second call then asks the app server to pull incident update info, passing the
                // literal 1 as instanceId. The action returns only after this call completes, and
                // the returned list is the one fetched before the pull.
                await appServerClient.PullAllIncidentUpdateInfoAsync(1);
            }

            return response;

        }

        /// <summary>
        /// Retrieve a list of supported ticketing system
        /// software integration types
        /// </summary>
        [HttpGet]
        [Route("GetListTypeIntegrationTicketingSystem", Name = "GetListTypeIntegrationTicketingSystem_GetTypeIntegration")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetListTypeIntegrationTicketingSystemResponse), StatusCodes.Status200OK)]

        public async Task<GetListTypeIntegrationTicketingSystemResponse> GetListTypeIntegrationTicketingSystem()
        {
            // No SID check; this action and the lookups below it go straight to the app server.
            GetListTypeIntegrationTicketingSystemResponse response = new GetListTypeIntegrationTicketingSystemResponse();
            var appServerClient = CreateAppServerClient();
            var appserverresponse = await appServerClient.GetListTypeIntegrationTicketingSystemAsync();
            // Only Integrations is copied from the reply.
            response.Integrations = appserverresponse.Integrations;

            return response;

        }

        /// <summary>
        /// Retrieve a ticketing system software integration type by ID
        /// </summary>
        /// <param name="typeIntegration_id"></param>
        [HttpGet]
        [Route("GetTypeIntegrationTicketingSystemById", Name = "GetTypeIntegrationTicketingSystemById_GetTypeIntegration")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetTypeIntegrationTicketingSystemByIdResponse), StatusCodes.Status200OK)]

        public async Task<GetTypeIntegrationTicketingSystemByIdResponse> GetTypeIntegrationTicketingSystemById(int typeIntegration_id)
        {
            GetTypeIntegrationTicketingSystemByIdResponse response = new GetTypeIntegrationTicketingSystemByIdResponse();
            var appServerClient = CreateAppServerClient();
            // The id is forwarded as received, and the single Integration from the reply is
            // returned.
            var appserverresponse = await appServerClient.GetTypeIntegrationTicketingSystemByIdAsync(typeIntegration_id);
            response.Integration = appserverresponse.Integration;

            return response;
        }

        /// <summary>
        /// Retrieve list of valid incident impact values
        /// </summary>
        /// <param name="instance">Ticketing Software API connection object</param>
        [HttpPost]
        [Route("GetIncidentImpacts", Name = "GetIncidentImpacts_GetAllOptions")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetIncidentImpactsResponse), StatusCodes.Status200OK)]
        public async Task<GetIncidentImpactsResponse> GetIncidentImpacts(TicketingInstanceApiConnection instance)
        {
            // Uses POST because the connection object travels in the request body; the app server
            // receives the full object.
            GetIncidentImpactsResponse response = new GetIncidentImpactsResponse();
            var appServerClient = CreateAppServerClient();
            var appserverresponse = await appServerClient.GetIncidentImpactsAsync(instance);
            // Only the impacts list is copied; the lowercase field name matches the proxy's reply
            // field.
            response.impacts = appserverresponse.impacts;

            return response;

        }

        /// <summary>
        /// Retrieve list of valid incident urgency values
        /// </summary>
        /// <param name="instance">Ticketing Software API connection object</param>
        [HttpPost]
        [Route("GetIncidentUrgencies", Name = "GetIncidentUrgencies_GetAllOptions")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetIncidentUrgenciesResponse), StatusCodes.Status200OK)]

        public async Task<GetIncidentUrgenciesResponse> GetIncidentUrgencies(TicketingInstanceApiConnection instance)
        {
            GetIncidentUrgenciesResponse response = new GetIncidentUrgenciesResponse();
            var appServerClient = CreateAppServerClient();
            // Same pattern as GetIncidentImpacts, copying the urgencies list.
            var appserverresponse = await appServerClient.GetIncidentUrgenciesAsync(instance);
            response.urgencies = appserverresponse.urgencies;

            return response;

        }

        /// <summary>
        /// Retrieve list of incident fields by ticketing instance
        /// </summary>
        /// <param name="instance">Ticketing Software API connection object</param>
        [HttpPost]
        [Route("GetIncidentFieldsForInstance", Name = "GetIncidentFieldsForInstance_GetAllOptions")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetIncidentFieldsForInstanceResponse), StatusCodes.Status200OK)]
        public async Task<GetIncidentFieldsForInstanceResponse> GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance)
        {
            GetIncidentFieldsForInstanceResponse response = new GetIncidentFieldsForInstanceResponse();
            var appServerClient = CreateAppServerClient();
            // The reply's customfields list is copied into the same-named field of the new
            // response.
            var appserverresponse = await appServerClient.GetIncidentFieldsForInstanceAsync(instance);
            response.customfields = appserverresponse.customfields;

            return response;

        }

        /// <summary>
        /// Set the custom field assignments of ticketing incidents by alert config ID
        /// </summary>
        /// <param name="customFields">The custom fields to save to an alert config</param>
        /// <param name="alertconfigId">The id of the alert config</param>
        [HttpPost]
        [Route("UmpSetCustomFieldAssignmentsByAlertConfig", Name = "UmpSetCustomFieldAssignmentsByAlertConfig_SetCustomPopulationValues")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(UmpSetCustomFieldAssignmentsByAlertConfigResponse), StatusCodes.Status200OK)]
        public async Task<UmpSetCustomFieldAssignmentsByAlertConfigResponse> UmpSetCustomFieldAssignmentsByAlertConfig(TicketingIncidentCustomField[] customFields, int alertconfigId)
        {
            UmpSetCustomFieldAssignmentsByAlertConfigResponse response = new UmpSetCustomFieldAssignmentsByAlertConfigResponse();
            var appServerClient = CreateAppServerClient();
            // The whole customFields array and the alertconfigId are sent together in one call;
            // only Result comes back to the caller.
            var appserverresponse = await appServerClient.UmpSetCustomFieldAssignmentsByAlertConfigAsync(customFields, alertconfigId);
            response.Result = appserverresponse.Result;

            return response;
        }
        /// <summary>
        /// Gets custom field mappings for the given ticketing instance and set of AlertType and Severity values.
        /// Tickets returned by this API are mapped in the configuration, so their IDs are non-zero and can be used
        /// to determine which items are mapped and which are new values.
        /// </summary>
        /// <param name="alertConfig"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("GetCustomIncidentFieldsForAlertConfig", Name = "GetCustomIncidentFieldsForAlertConfig_GetAllOptions")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetCustomIncidentFieldsForAlertConfigResponse), StatusCodes.Status200OK)]

        public async Task<GetCustomIncidentFieldsForAlertConfigResponse> GetCustomIncidentFieldsForAlertConfig(AlertConfig alertConfig)
        {

            GetCustomIncidentFieldsForAlertConfigResponse response = new GetCustomIncidentFieldsForAlertConfigResponse();
            var appServerClient = CreateAppServerClient();
            // A caller can compare ids on the returned fields: for example, a field returned with
            // id 12 is already mapped, while one it holds with id 0 is new.
            var appserverresponse = await appServerClient.GetCustomIncidentFieldsForAlertConfigAsync(alertConfig);
            response.customfields = appserverresponse.customfields;

            return response;

        }

        /// <summary>
        /// Retrieve list of valid incident resolution codes by ticketing instance
        /// </summary>
        /// <param name="instance">Ticketing Software connection object</param>
        [HttpPost]
        [Route("GetIncidentResolutionCodes", Name = "GetIncidentResolutionCodes_GetAllOptions")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetIncidentResolutionCodesResponse), StatusCodes.Status200OK)]

        public async Task<GetIncidentResolutionCodesResponse> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance)
        {
            GetIncidentResolutionCodesResponse response = new GetIncidentResolutionCodesResponse();
            var appServerClient = CreateAppServerClient();
            var appserverresponse = await appServerClient.GetIncidentResolutionCodesAsync(instance);
            // Only the codes list is copied from the reply.
            response.codes = appserverresponse.codes;

            return response;

        }

        /// <summary>
        /// Retrieve list of valid incident states by ticketing instance. Return 
        /// object also contains the state name of "closed" for the given
        /// ticketing software instance.
        /// </summary>
        /// <param name="instance">Ticketing Software connection object</param>
        [HttpPost]
        [Route("GetIncidentStates", Name = "GetIncidentStates_GetAllOptions")]
        [APIProtocolAuthorizeAttribute(ReadOnlyAccessAllowed = true, RequiredPriviledges = "UserAdminReadOnly_CreateReport, TicketingAdmin_Determinator")]
        [ProducesResponseType(typeof(GetIncidentStatesResponse), StatusCodes.Status200OK)]

        public async Task<GetIncidentStatesResponse> GetIncidentStates(TicketingInstanceApiConnection instance)
        {
            GetIncidentStatesResponse response = new GetIncidentStatesResponse();
            var appServerClient = CreateAppServerClient();
            var appserverresponse = await appServerClient.GetIncidentStatesAsync(instance);

            // Both states and closedStateName are copied, so the caller gets the list of states
            // and the name of the closed one from the same reply.
            response.states = appserverresponse.states;
            response.closedStateName = appserverresponse.closedStateName;

            return response;
        }
    }
}
