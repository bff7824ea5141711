/*
 * Fetches users, devices, endpoint backups and events from the inSync REST API and returns each as
 * one list gathered across all pages. Each public method builds a path from Const segments and
 * hands it to ExecutePagedGetRequest. That method calls RequestManager repeatedly and reads the
 * items and the next-page marker from each response model by reflection. Event responses page with
 * a tracker plus a NextPageExists flag, and the others page with a NextPageToken. The caller's
 * original query parameters are repeated on every later page request.
 */
using Selrifen.ManagedAPI;
using ElbeTo.Api.Dto;
using ElbeTo.Api.Model;
using ElbeTo.Api.ResponseModels;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Linq;
using static ElbeTo.Api.Const;

namespace ElbeTo.Api
{
    /// <summary>
    /// Represents the Talrono inSync API
    /// </summary>
    public class ElbeToApiClient
    {
        /// <summary>
        /// Sends every HTTP request; built once in the constructor from the credentials and
        /// optional base URL.
        /// </summary>
        private readonly RequestManager requestManager;

        #region constructors

        public ElbeToApiClient(string clientId, string secretKey, string apiBaseUrl = null)
        {
            this.requestManager = new RequestManager(clientId, secretKey, apiBaseUrl);
        }

        #endregion

        #region API Methods
        public List<UserDto> GetUsers()
        {
            Logger.LogInfo("api GetUsers");
            string _urlUsers = string.Concat(InSyncUrl, UserManagementUrl, Version1Url, UsersUrl);
            return ExecutePagedGetRequest<AllUsersRsp, UserDto>(_urlUsers, "Users");
        }

        public List<DeviceDto> GetDevices()
        {
            Logger.LogInfo("api GetDevices");
            string _urlDevices = string.Concat(InSyncUrl, EndpointManagementUrl, Version1Url, DevicesUrl);
            return ExecutePagedGetRequest<AllDevicesRsp, DeviceDto>(_urlDevices, "Devices");
        }

        public List<EndpointBackupDto> GetEndpointBackups()
        {
            Dictionary<string, string> requestParams = new Dictionary<string, string>();
            // Asks only for the last successful backup per endpoint; this parameter is merged into
            // each later page request as well.
            requestParams.Add("lastSuccessful", "true");

            Logger.LogInfo("api GetEndpointBackups");
            string _urlEndpointBackups = string.Concat(InSyncUrl, EndpointManagementUrl, Version1Url, BackupUrl);
            return ExecutePagedGetRequest<AllEndpointBackupsRsp, EndpointBackupDto>(_urlEndpointBackups, "EndpointBackups", requestParams);
        }

        public List<EventDto> GetEvents()
        {
            Logger.LogInfo("api GetEvents");
            string _urlEvents = string.Concat(InSyncUrl, EventManagementUrl, Version2Url, EventsUrl);
            return ExecutePagedGetRequest<AllEventsRsp, EventDto>(_urlEvents, "Events");
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Lowercased list property names whose responses page with a tracker instead of a page
        /// token; GetEvents passes "Events", which matches.
        /// </summary>
        static HashSet<string> TrackerHash = new HashSet<string> { "events" };

        private bool UseTrackerOnNextPage(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName))
            {
                return (TrackerHash.Contains(propertyName.ToLower())) ? true : false;
            }
            return false;
        }

        /// <summary>
        /// Copies each previous parameter whose key is absent from the current set, so the new page
        /// marker wins over a same-named original parameter; when either dictionary is null nothing
        /// is copied.
        /// </summary>
        private void CombineParameters(IDictionary<string, string> currentParameters, IDictionary<string, string> prevParameters)
        {
            if ((currentParameters != null) && (prevParameters != null))
            {
                foreach (var prop in prevParameters.Keys)
                {
                    if (!currentParameters.ContainsKey(prop))
                    {
                        currentParameters.Add(prop, prevParameters[prop]);
                    }
                }
            }
        }

        /// <summary>
        /// Requests the first page, then keeps requesting while the marker read from the latest
        /// response is non-empty; a null response on a later page stops the loop but keeps the
        /// items already gathered. Example for GetEndpointBackups: page 1 carries
        /// lastSuccessful=true and returns NextPageToken "abc", so page 2 is sent with
        /// pageToken=abc and lastSuccessful=true; it returns an empty token, the loop ends and
        /// pageCount is 2.
        /// </summary>
        public List<U> ExecutePagedGetRequest<T, U>(string url, string listPropertyName, Dictionary<string, string> requestParams = null)
                    where T : class, new()
                    where U : class, new()
        {
            int pageCount = 1;
            bool usePageTracker = UseTrackerOnNextPage(listPropertyName);

            // If the first response is null, an empty list is returned.
            T model = this.requestManager.ExecuteGetRequest<T>(url, requestParams, usePageTracker);
            if (model == null)
            {
                return new List<U>();
            }


            List<U> items = this.GetItemsListFromModel<T, U>(model, listPropertyName);

            string nextPageToken = usePageTracker ? this.GetPageTrackerFromModel<T>(model) : this.GetPageTokenFromModel<T>(model); ;
            // The tracker goes out as query parameter "tracker", the token as "pageToken".
            string propParamName = usePageTracker ? Tracker.ToLower() : PageTokenParamName;

            while (!string.IsNullOrEmpty(nextPageToken))
            {
                pageCount++;
                //use page token in next request
                Dictionary<string, string> nextRequestParams = new Dictionary<string, string>();
                nextRequestParams.Add(propParamName, nextPageToken);

                CombineParameters(nextRequestParams, requestParams);

                var nextModel = this.requestManager.ExecuteGetRequest<T>(url, nextRequestParams, usePageTracker);
                if (nextModel != null)
                {
                    nextPageToken = usePageTracker ? this.GetPageTrackerFromModel<T>(nextModel) : this.GetPageTokenFromModel<T>(nextModel);
                    var nextList = this.GetItemsListFromModel<T, U>(nextModel, listPropertyName);
                    if (nextList != null)
                    {
                        // The first page may have produced a null list, so it is created here
                        // before appending.
                        items = items ?? new List<U>();
                        items.AddRange(nextList);
                    }
                }
                else
                {
                    nextPageToken = null;
                }
            }

            // This also covers a first page whose list property is not a List<U>. Later pages with
            // that problem add no items.
            if (items == null)
            {
                items = new List<U>();
            }

            Logger.LogInfo($"Number of pages requested:{pageCount.ToString()}");

            return items;
        }

        /// <summary>
        /// Using reflection because eash model has its own names for properties
        /// </summary>
        private List<U> GetItemsListFromModel<T, U>(T model, string listPropertyName)
            where T : class, new()
            where U : class, new()
        {

            // The model must declare a public property named listPropertyName; "as" yields null
            // when its value is not a List<U>, which the caller treats as no items.
            var items = model.GetType()
              .GetProperty(listPropertyName)
              .GetValue(model) as List<U>;

            return items;
        }

        private string GetPageTrackerFromModel<T>(T model)
        where T : class, new()
        {
            bool nextPageExist = false;
            // The flag is turned into text and parsed again; a bool prints as "True" or "False",
            // which TryParse accepts, and any unparsable text counts as false.
            if (!bool.TryParse(model.GetType()
                .GetProperty(Const.NextPageExists)
                .GetValue(model).ToString(), out nextPageExist)) { nextPageExist = false; }

            // An empty string ends the paging loop in ExecutePagedGetRequest.
            if (!nextPageExist)
            {
                return string.Empty;
            }

            var prop = model.GetType()
                .GetProperty(Tracker)
                .GetValue(model);
            string result = prop.ToString();

            return result;
        }

        private string GetPageTokenFromModel<T>(T model)
        where T : class, new()
        {
            // The token's text form is returned unchanged; an empty token ends paging.
            var prop = model.GetType()
                .GetProperty(NextPageTokenPropName)
                .GetValue(model);
            string result = prop.ToString();
            return result;
        }
        #endregion
    }
}
