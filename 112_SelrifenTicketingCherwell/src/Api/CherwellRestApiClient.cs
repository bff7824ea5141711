/*
 * Wraps REST calls for incident business objects on one instance. The constructor decrypts the
 * stored password with a key from general settings, builds a RequestManager with the credentials,
 * and immediately issues a GET for the incident summary to cache its business object id. Later
 * calls build paths or POST bodies from that cached id or from caller-supplied dynamic filters.
 * Template, save and single-incident responses pass through LogResponseError before being returned
 * to the caller.
 */
using System.Collections.Generic;
using Selrifen.Ticketing.Cherwell.Api.InputModels;
using Selrifen.Ticketing.Cherwell.Api.ResponseModels;
using id = Selrifen.Ticketing.Cherwell.Api.InputModels;
using rm = Selrifen.Ticketing.Cherwell.Api.ResponseModels;

namespace Selrifen.Ticketing.Cherwell.Api
{
    public class CherwellRestApiClient
    {
        public class Const
        {
            public const long PageSize = 100;
            public const string quote = "\"";
            /// <summary>
            /// T and Z are not format specifiers, so they appear literally around the date and time
            /// parts.
            /// </summary>
            public const string DateTimeApiFormat = "yyyy-MM-ddTHH:mm:ssZ";
            public const string BusinessObjectPath = "getbusinessobjectsummary/busobname/Incident";
            public const string BusinessobjecttemplatePath = "getbusinessobjecttemplate";
            public const string SaveBusinessObjectPath = "SaveBusinessObject";
        }

        private readonly RequestManager _reqManager;
        private readonly string _userName;
        public string BusinessObjectId { get; set; }

        public CherwellRestApiClient(string instanceName, string clientId, string userName, string password, bool allowNonPrefixedDecryption)
        {
            var clearPassword = global::Common.Crypto.AESEncryption.Decrypt(password, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), allowNonPrefixedDecryption);

            _userName = userName;
            _reqManager = new RequestManager(instanceName, clientId, userName, clearPassword);
            // Must run after _reqManager is assigned, because the lookup sends its request through
            // it.
            SetBusinessObjectId();
        }

        /// <summary>
        /// Keeps only the first summary's BusObId. An empty list leaves BusinessObjectId as the
        /// empty string, which later path and filter building then carries forward.
        /// </summary>
        private void SetBusinessObjectId()
        {
            BusinessObjectId = string.Empty;
            var businessObjects = _reqManager.ExecuteGetRequest<List<BusinessObjectSummaryRsp>>(Const.BusinessObjectPath);
            foreach (var businessObject in businessObjects)
            {
                BusinessObjectId = businessObject.BusObId;
                break;
            }
        }

        public UserRsp GetUserByLogin()
        {
            var user = _reqManager.ExecuteGetRequest<UserRsp>($"getuserbyloginid/loginid/{_userName}");
            return user;
        }

        /// <summary>
        /// Returns the States text of the first summary that has one, split on commas, so
        /// "New,Closed" yields two entries; null when no summary carries states.
        /// </summary>
        public string[] GetIncidentStates()
        {
            var businessObjects = _reqManager.ExecuteGetRequest<List<BusinessObjectSummaryRsp>>(Const.BusinessObjectPath);
            foreach (var bo in businessObjects)
            {
                if(bo?.States != null)
                    return bo.States.Split(',');
            }

            return null;
        }

        public BusinessObjectIncidentRsp GetBusinessObjectTemplateFields()
        {
            // The include flags are sent as the string "true" rather than booleans, and the id
            // comes from the constructor lookup.
            var searchFilter = new id.SearchIncidentSchema {
                BusObId = BusinessObjectId,
                IncludeAll = "true",
                IncludeRequired = "true"
            };

            var incident = _reqManager.ExecutePostRequest<BusinessObjectIncidentRsp>(Const.BusinessobjecttemplatePath, searchFilter);
            incident.LogResponseError();
            return incident;
        }

        public SaveBusinessObjectRsp SaveBusinessObject(dynamic incident)
        {
            rm.SaveBusinessObjectRsp businessObject = _reqManager.ExecutePostRequest<rm.SaveBusinessObjectRsp>(Const.SaveBusinessObjectPath, incident);
            businessObject.LogResponseError();
            return businessObject;
        }

        public BusinessObjectIncidentRsp GetBusinessObjectIncident(string incidentId)
        {
            // The incident is addressed by its public id under the cached business object id.
            var path = "getbusinessobject/busobid/" + BusinessObjectId + "/publicid/" + incidentId;

            var incident = _reqManager.ExecuteGetRequest<BusinessObjectIncidentRsp>(path);
            incident.LogResponseError();
            return incident;
        }

        public BusinessObjectSearchRsp GetSearchResults(dynamic searchFilter)
        {
            var contacts = _reqManager.ExecutePostRequest<BusinessObjectSearchRsp>("getsearchresults", searchFilter);
            return contacts;
        }

        /// <summary>
        /// Unwraps the batch response and hands back only its Responses list.
        /// </summary>
        public List<rm.BusinessObjectIncidentRsp> GetBusinessobjectBatch(dynamic searchFilter)
        {
            rm.BusinessObjectIncidentBatchRsp batch = _reqManager.ExecutePostRequest<BusinessObjectIncidentBatchRsp>("getbusinessobjectbatch", searchFilter);
            return batch.Responses;
        }
    }
}
