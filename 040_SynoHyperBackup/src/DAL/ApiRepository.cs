using SynoHyperBackup.Dto;
using SynoHyperBackup.Helpers;
using SynoHyperBackup.IoC.Repositories;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using System.Web;
using System.Threading.Tasks;

namespace SynoHyperBackup.DAL {
    internal class ApiRepository : IApiRepository {

        #region Properties

        private SynoRestApiCredential ApiCredential { get; set; }

        public Dictionary<string, SynoAPIInfo> APIInfoList {
            get;set;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="apiCredential"></param>
        public ApiRepository(SynoRestApiCredential apiCredential) {
            ApiCredential = apiCredential;

            // Enables the supported TLS versions; certificate handling is set on each request client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Test the connection and get the API's Info.
        /// </summary>
        /// <returns></returns>
        Task<bool> IApiRepository.TestConnection(out string exceptionMessage, bool logout) {
            exceptionMessage = null;
            try {
                if (APIInfoList == null || APIInfoList.Count == 0) {
                    APIInfoList = GetAPIsInfo().Result;
                }

                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.API.Auth", "login", false, out apiPath);

                requestParams.Add(new KeyValuePair<string, string>("account", ApiCredential.User));
                requestParams.Add(new KeyValuePair<string, string>("passwd", ApiCredential.Password));

                //This parameter asks the server to respond with the token.
                requestParams.Add(new KeyValuePair<string, string>("enable_syno_token", "yes"));

                CookieContainer cookieContainer = new CookieContainer();

                SynoAuthRespond authResponse = this.ExecuteGetRequest<SynoAuthRespond>(apiPath, requestParams, cookieContainer: cookieContainer);
                if (authResponse != null) {
                    ApiCredential.SynoToken = authResponse.SynoToken;
                    ApiCredential.SynoSid = authResponse.SId;
                    ApiCredential.SynoDevice_Id = authResponse.Device_Id ?? authResponse.DId;
                    ApiCredential.CookieContainer = cookieContainer;

                    //Only log out if is required this action.
                    if (logout)
                        LogOut();
                } else {
                    exceptionMessage = "Error getting SYNO.API.Info, verify that the server is working and the properties are set correctly." + Environment.NewLine + " " + exceptionMessage;
                    throw new Exception(exceptionMessage);
                }
                return Task.FromResult(true);
            }
            catch(Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}:{ex.Message}{Environment.NewLine}");
                exceptionMessage = ex.Message;
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Private method to executes the reach of the API available information.
        /// </summary>
        /// <returns></returns>
        private Task<Dictionary<string, SynoAPIInfo>> GetAPIsInfo() {
            Logger.LogInfo($"{DateTime.UtcNow:o}: Getting API's information.... {Environment.NewLine}");

            Dictionary<string, SynoAPIInfo> APIsInfo = new Dictionary<string, SynoAPIInfo>();
            string exceptionMessage = null;
            try {
                List<KeyValuePair<string, string>> requestParams = new List<KeyValuePair<string, string>> { //All
                            new KeyValuePair<string, string>("api", "SYNO.API.Info"),
                            new KeyValuePair<string, string>("version", Constants.APIVersions["SYNO.API.Info"].ToString()),
                            new KeyValuePair<string, string>("method", "query"),
                            new KeyValuePair<string, string>("query", Utility.GetMethodQueryInfoAPI()) //API's included in the Selrifen module
                };

                APIsInfo = this.ExecuteGetRequest<Dictionary<string, SynoAPIInfo>>("entry.cgi", requestParams);
                if (APIsInfo == null) {
                    exceptionMessage = "Error getting SYNO.API.Info, verify that the server is working and the properties are set correctly." + Environment.NewLine + " " + exceptionMessage;
                    throw new Exception(exceptionMessage);
                }
                APIInfoList = APIsInfo;
            } catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}:{ex.Message}{Environment.NewLine}");
            }
            return Task.FromResult(APIsInfo);
        }

        /// <summary>
        /// Private method to execute the task that call's the associated API method to obtain the API's Information.
        /// </summary>
        /// <returns></returns>
        private Task<Dictionary<string, SynoAPIInfo>> GetAPIsInfoWithCapture() {
            return ExecuteCapturedMethod(() => {
                return GetAPIsInfo();
            }, "APIsInfo", "CompletedJobsCapture");
        }

        /// <summary>
        /// Private method to close the session.
        /// </summary>
        private void LogOut() {
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.API.Auth", "logout", false, out apiPath);
                this.ExecuteGetRequest<object>(apiPath, requestParams);
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: Logout - {ex.Message}{Environment.NewLine}");
            }
        }
        #endregion

        #region IApiRepository public methods

        /// <summary>
        /// Interface method to get the API's information.
        /// </summary>
        /// <returns></returns>
        Task<Dictionary<string, SynoAPIInfo>> IApiRepository.GetAPIsInfo() {
            return ExecuteCapturedMethod(() => {
                return GetAPIsInfo();
            }, "APIsInfo", "CompletedJobsCapture");
        }

        /// <summary>
        /// Interface method to get the task list from the server.
        /// </summary>
        /// <returns></returns>
        Task<List<TaskInfo>> IApiRepository.GetTasks() {
            Logger.LogDomInfo("Getting tasks list...");

            return ExecuteCapturedMethod(() => {
                return GetTasks();
            }, "TasksList", "CompletedJobsCapture");
        }

        /// <summary>
        /// Interface method to get a task by Id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<TaskInfo> IApiRepository.GetTaskById(string id) {
            Logger.LogDomInfo("Getting task by Id " + id + "...");
            return ExecuteCapturedMethod(() => {
                return GetTaskById(id);
            }, "TaskData", "CompletedJobsCapture");
        }

        /// <summary>
        /// Interface method to get a task status by id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<BackupInfo> IApiRepository.GetTaskStatusById(string id) {
            Logger.LogDomInfo("Getting task status by Id " + id + "...");
            return ExecuteCapturedMethod(() => {
                return GetTaskStatusById(id);
            }, "TaskStatus", "CompletedJobsCapture");
        }

        /// <summary>
        /// Interface method to get a LUN Task by name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Task<LUNTaskInfo> IApiRepository.GetLUNTaskByName(string name) {
            Logger.LogDomInfo("Getting Lun task by name " + name + "...");
            return ExecuteCapturedMethod(() => {
                return GetLUNTaskByName(name);
            }, "LUNTask", "CompletedJobsCapture");
        }

        /// <summary>
        /// Interface method to get the server name.
        /// </summary>
        /// <returns></returns>
        Task<DSMServerName> IApiRepository.GetServerName() {
            Logger.LogDomInfo("Getting servername ...");
            return ExecuteCapturedMethod(() => {
                return GetServerName();
            }, "ServerName", "CompletedJobsCapture");
        }

        /// <summary>
        /// Interface method to get the server version.
        /// </summary>
        /// <returns></returns>
        Task<DSMVersionInfo> IApiRepository.GetVersion() {
            Logger.LogDomInfo("Getting server version ...");
            return ExecuteCapturedMethod(() => {
                return GetVersion();
            }, "ServerVersion", "CompletedJobsCapture");
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Private method to get the backup tasks information.
        /// </summary>
        /// <returns></returns>
        private Task<List<TaskInfo>> GetTasks() {

            List<TaskInfo> taskList = null;
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.Backup.Task", "list", true, out apiPath);

                string additionalFields = Utility.GetAdditionalFields(1);

                requestParams.Add(new KeyValuePair<string, string>("additional", additionalFields));

                TaskListResponse tasksListRsp = this.ExecuteGetRequest<TaskListResponse>(apiPath, requestParams, cookieContainer: ApiCredential.CookieContainer);
                if (tasksListRsp != null) {
                    Logger.LogInfo($"{DateTime.UtcNow:o}: GetTasks - Number of tasks found: {tasksListRsp.Total}{Environment.NewLine}");
                    taskList = tasksListRsp.TaskList;
                }
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: GetTasks - {ex.Message}{Environment.NewLine}");

            }

            return Task.FromResult(taskList);
        }

        /// <summary>
        /// Private method to get the associated information of a task by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Task<TaskInfo> GetTaskById(string id) {

            TaskInfo taskInfo = null;
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.Backup.Task", "get", true, out apiPath);

                requestParams.Add(new KeyValuePair<string, string>("task_id", id));
                TaskInfo taskDataRsp = this.ExecuteGetRequest<TaskInfo>(apiPath, requestParams, cookieContainer: ApiCredential.CookieContainer);
                if (taskDataRsp != null) {
                    taskInfo = taskDataRsp;
                }
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: GetTaskById({id}) - {ex.Message}{Environment.NewLine}");
            }

            return Task.FromResult(taskInfo);
        }

        /// <summary>
        /// Private method to get the status associated to a task by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Task<BackupInfo> GetTaskStatusById(string id) {

            BackupInfo taskInfo = null;
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.Backup.Task", "status", true, out apiPath);

                string additionalFields = Utility.GetAdditionalFields(1);

                requestParams.Add(new KeyValuePair<string, string>("task_id", id));
                requestParams.Add(new KeyValuePair<string, string>("additional", additionalFields));
                BackupInfo backupInfo = this.ExecuteGetRequest<BackupInfo>(apiPath, requestParams, cookieContainer: ApiCredential.CookieContainer);
                if (backupInfo != null) {
                    taskInfo = backupInfo;
                }
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: GetTaskStatusById({id}) - {ex.Message}{Environment.NewLine}");
            }

            return Task.FromResult(taskInfo);
        }

        /// <summary>
        /// Private method to get the associated information of a Lun task by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Task<LUNTaskInfo> GetLUNTaskByName(string name) {

            LUNTaskInfo taskInfo = null;
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.Backup.Lunbackup", "load_task", true, out apiPath);

                requestParams.Add(new KeyValuePair<string, string>("taskName", name));
                LUNTaskInfo taskDataRsp = this.ExecuteGetRequest<LUNTaskInfo>(apiPath, requestParams, cookieContainer: ApiCredential.CookieContainer);
                if (taskDataRsp != null) {
                    taskInfo = taskDataRsp;
                }
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: GetLUNTaskByName({name}) - {ex.Message}{Environment.NewLine}");
            }

            return Task.FromResult(taskInfo);
        }

        /// <summary>
        /// Private method to get the DSM server name.
        /// </summary>
        /// <returns></returns>
        private Task<DSMServerName> GetServerName() {

            DSMServerName dsmServername = null;
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.Core.System.SystemHealth", "get", true, out apiPath);
                DSMServerName dsmServerNameRsp = this.ExecuteGetRequest<DSMServerName>(apiPath, requestParams, cookieContainer: ApiCredential.CookieContainer);
                if (dsmServerNameRsp != null) {
                    dsmServername = dsmServerNameRsp;
                }
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: GetServerName - {ex.Message}{Environment.NewLine}");
            }

            return Task.FromResult(dsmServername);
        }

        /// <summary>
        /// Private method to get the DSM version.
        /// </summary>
        /// <returns></returns>
        private Task<DSMVersionInfo> GetVersion() {

            DSMVersionInfo dsmVersionInfo = null;
            try {
                string apiPath = "entry.cgi";
                List<KeyValuePair<string, string>> requestParams = GetGenRequestParameters("SYNO.DSM.Info", "getinfo", true, out apiPath);
                DSMVersionInfo dsmVersionInfoRsp = this.ExecuteGetRequest<DSMVersionInfo>(apiPath, requestParams, cookieContainer: ApiCredential.CookieContainer);
                if (dsmVersionInfoRsp != null) {
                    dsmVersionInfo = dsmVersionInfoRsp;
                }
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: GetVersion - {ex.Message}{Environment.NewLine}");
            }

            return Task.FromResult(dsmVersionInfo);
        }

        #endregion

        #region Private Auxiliar funtions

        /// <summary>
        /// Custom Method used to perform a generic Get Request to a Synology API. 
        /// </summary>
        /// <typeparam name="T">Object of type T, which the result will be deserialize. In case of not recognize the type use dynamic.</typeparam>
        /// <param name="entryPath">Synology API path (Ex: entry.cgi)</param>
        /// <param name="requestParams">Api request parameters</param>
        /// <param name="defaultHeaders">Request headers requires by the custom operations.</param>
        /// <param name="cookieContainer">Cookie container for the request</param>
        /// <returns>Returns the generic object response serialized from json </returns>
        private T ExecuteGetRequest<T>(string entryPath, List<KeyValuePair<string,
           string>> requestParams, Dictionary<string, string> defaultHeaders = null, CookieContainer cookieContainer = null) where T : class, new() {

            string requestUri = null;
            string logUri = null;
            int attempts = 0;
            int retriesCount = ApiCredential.RetryCount > 0 ? ApiCredential.RetryCount : 5;

            T response = new T();

            if (defaultHeaders == null)
                defaultHeaders = new Dictionary<string, string>();

            do {

                HttpClientHandler handler;
                using (HttpClient client = this.GetHttpClient(defaultHeaders, out handler, cookieContainer)) {

                    if (requestParams != null && requestParams.Any()) {
                        requestUri = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                        requestUri = requestUri.Substring(1, requestUri.Length - 1);     // drop the leading ampersand
                        requestUri = entryPath + "?" + requestUri;
                    } else
                        requestUri = entryPath;

                    // Requests carrying the password are logged without their parameters.
                    logUri = requestParams != null && requestParams.Any(param => param.Key == "passwd") ? entryPath : requestUri;

                    Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Get request through Syno API with the next URL: {ApiCredential.BaseURL}{logUri}{Environment.NewLine}");

                    //Execute the get request
                    HttpResponseMessage responseHttp = Task.Run(async () => {
                        return await client.GetAsync(requestUri).ConfigureAwait(false);
                    }).GetAwaiter().GetResult();

                    using (responseHttp) {
                        if (responseHttp.IsSuccessStatusCode) {
                            string body = string.Empty;

                            using (StreamReader sr = new StreamReader(responseHttp.Content.ReadAsStreamAsync().Result, Encoding.UTF8)) {
                                body = sr.ReadToEnd();
                            }

                            GeneralRsp respond = this.ParseJson<GeneralRsp>(body);

                            if (respond != null) {
                                if (respond.Success) {
                                    response = !string.IsNullOrEmpty(respond.Data?.ToString()) ? this.ParseJson<T>(respond.Data?.ToString()) : default(T);
                                    return response;
                                } else {
                                    string exceptionMessage = GetSynoError(respond.Error);
                                    exceptionMessage = "Error executing get request, verify that the server is working and the properties are set correctly." + Environment.NewLine + " " + exceptionMessage;
                                    throw new Exception(exceptionMessage);
                                }
                            }

                        } else {
                            throw new Exception(string.Format("HTTP status code: {0} ({1}). ", responseHttp.StatusCode, (int)responseHttp.StatusCode) + "URL: " + ApiCredential.BaseURL + entryPath + " " + (int)responseHttp.StatusCode);
                        }
                    }
                }
                attempts++;
            }
            while (attempts < retriesCount);

            throw new Exception("Retry attempts to " + ApiCredential.BaseURL + logUri + " ended");
        }

        /// <summary>
        /// Private method to create a request client and set its headers.
        /// </summary>
        /// <param name="defaultHeaders"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        private HttpClient GetHttpClient(Dictionary<string, string> defaultHeaders,
             out HttpClientHandler handler, CookieContainer cookieContainer) {

            if (cookieContainer == null)
                cookieContainer = new CookieContainer();

            //Processing and config for the operation.
            handler = new HttpClientHandler() {
                AllowAutoRedirect = false,
                CookieContainer = cookieContainer,
                ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator,
            };

            //Configure restclient invokation.
            HttpClient client = new HttpClient(handler) {
                BaseAddress = new Uri(ApiCredential.BaseURL),
                Timeout = TimeSpan.FromSeconds(ApiCredential.RetryWaitTimeoutSeconds == 0 ? 330 : ApiCredential.RetryWaitTimeoutSeconds)
            };


            if (defaultHeaders != null && defaultHeaders.Any()) {
                foreach (var header in defaultHeaders) {
                    client.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }

            return client;
        }

        /// <summary>
        /// Custom method to deserialize json result from Synology API.
        /// </summary>
        /// <typeparam name="T">Object to transform the json string. Default: Dynamic</typeparam>
        /// <param name="json">Json string object</param>
        /// <returns>Processed T type object</returns>
        private T ParseJson<T>(string json) where T : class, new() {

            string jsonToParse = json;
            T result;
            result = default(T);
            try {
                if (jsonToParse.StartsWith("\"")) {
                    jsonToParse = JsonConvert.DeserializeObject<string>(jsonToParse);
                }
                result = JsonConvert.DeserializeObject<T>(jsonToParse);
            }
            catch (Exception ex) {
                Logger.LogInfo($"{DateTime.UtcNow:o}: Error parsing json '{jsonToParse}'. {ex.Message}{Environment.NewLine}");
            }
            return result;
        }

        /// <summary>
        /// Get the associated errors of a synology request
        /// </summary>
        /// <param name="error">Error associated to the request already deserialized</param>
        /// <returns></returns>
        private string GetSynoError(SynoErrorRespond error) {
            string messageError = string.Empty;
            if (error != null) {
                if (error.Errors == null && Constants.SynoErrorCodes.ContainsKey(error.Code)) {
                    messageError = string.Format("{0}: {1}", error.Code, Constants.SynoErrorCodes[error.Code]);
                } else
                    messageError = error?.Errors?.ToString();
            }
            return messageError;
        }

        /// <summary>
        /// Generic method to make a parameter list for every api requested
        /// </summary>
        /// <param name="api">Name of the API to request</param>
        /// <param name="method">Name of the API's method to request</param>
        /// <param name="addToken">Flag to add automatically the synotoken if is required</param>
        /// <param name="apiPath">Out parameter, gets the path of the requested API (Ex: entry.cgi)</param>
        /// <returns>List of parameters required for a request depends on the API given</returns>
        private List<KeyValuePair<string, string>> GetGenRequestParameters(string api, string method, bool addToken, out string apiPath) {

            List<KeyValuePair<string, string>> requestParams = new List<KeyValuePair<string, string>>();
            if (APIInfoList != null && APIInfoList.ContainsKey(api)) {
                var apiInfo = APIInfoList[api];

                //Validate the version used by Selrifen and the version supported by Synology
                if (Constants.APIVersions.ContainsKey(api)) {
                    if (Constants.APIVersions[api] > apiInfo.MaxVersion || Constants.APIVersions[api] < apiInfo.MinVersion) {
                        throw new Exception(string.Format("Error validating version for API {0}. Version supported by Selrifen {1}, but Synology supports from {2} to {3}. ",
                            api, Constants.APIVersions[api], apiInfo.MinVersion, apiInfo.MaxVersion));
                    }
                }
                requestParams = new List<KeyValuePair<string, string>>() { //All
                            new KeyValuePair<string, string>("api", api),
                            new KeyValuePair<string, string>("version", Constants.APIVersions[api].ToString()),
                            new KeyValuePair<string, string>("method", method)
                        };

                //Check for required parameters
                if (addToken) {
                    requestParams.Add(new KeyValuePair<string, string>("SynoToken", ApiCredential.SynoToken));
                }
                apiPath = apiInfo.Path;
            } else {
                throw new Exception("The api " + api + " is not available on this server, it is not possible to continue with the request. "
                    + "Please validate that the server is available.");
            }
            return requestParams;
        }

        /// <summary>
        /// Method that execute a generic method capturing the result for debugging or testing purpose.
        /// </summary>
        /// <typeparam name="T">Generic type to capture returned result</typeparam>
        /// <param name="mapperFunc">The function to execute as capturable result - returns a T result</param>
        /// <param name="tag">Name of the capture tag</param>
        /// <param name="captureName">Name of the capture</param>
        /// <returns></returns>
        private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName) {
            var capture = CaptureUtil.Get(captureName);
            if (capture.PlayingBack(tag))
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));

            var data = await mapperFunc();

            if (capture.Capturing(tag))
                capture.WriteCapture(tag, capture.DataContractSerializeObject(data));
            return data;
        }

        #endregion
    }
}
