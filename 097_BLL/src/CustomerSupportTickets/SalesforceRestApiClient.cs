/*
 * Talks to the Salesforce REST API over one HttpClient to create and read cases, look up accounts,
 * users and contacts, and upload file attachments. The constructor obtains an OAuth token at once
 * and stores it as an Authorization header in CommonHeaders. Each later call passes that header
 * set through ExecutePostRequest or ExecuteGetRequest. Those methods rebuild the client's default
 * headers, block on the async call, and either parse the JSON body into the requested type or
 * throw ApplicationException carrying the error body.
 */
using Common;
using Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace BLL.CustomerSupportTickets
{
    public class SalesforceRestApiClient
    {
        private const int HttpClientTimeoutSeconds = 60;


        #region  "////// ***** DEFINE Global constants *****"

        // MODE Names
        private const string AuthorizationHeader = "Authorization";

        // SITE DETAILS
        private const string GetAuthTokenUrl = "oauth2/token";
        private const string CaseUrl = "data/v57.0/sobjects/Case";
        /// <summary>
        /// In these query templates "###" is replaced with a value passed through EscapeQueryValue;
        /// the %27 on each side are the percent-encoded single quotes around that value.
        /// </summary>
        private const string ContactUrl = "data/v57.0/query?q=SELECT+ContactId+FROM+User+Where+Username=%27###%27";
        private const string AccountUrl = "data/v57.0/sobjects/Account";
        private const string AccountUsersUrl = "data/v57.0/query?q=SELECT+Id,UserName+FROM+User+Where+AccountId=%27###%27";
        private const string UserInfoUrl = "data/v57.0/query?q=SELECT+Id,UserName+FROM+User+Where+Username=%27###%27";
        private const string ContentVersionUrl = "data/v57.0/sobjects/ContentVersion";

        #endregion

        private string _accessToken;
        private string _tokenType;
        private readonly string _baseUrl;
        private readonly HttpClient _client;
        private readonly string _accountId;

        private static readonly Dictionary<string, string> GetAccessTokenHeaders = new Dictionary<string, string>
        {
            {"Content-Type", "application/x-www-form-urlencoded"},
            {"Accept","application/json"}
        };

        #region "////// ***** DEFINE Global variables *****"

        /// <summary>
        /// Instance field, because the constructor adds this instance's Authorization header to it;
        /// Add is called once per instance, so the key is not duplicated.
        /// </summary>
        private readonly Dictionary<string, string> CommonHeaders = new Dictionary<string, string>
                                                                        {
                                                                            {"Content-Type", "application/json"}
                                                                        };

        /// <summary>
        /// Maps the numeric IssueSeverity to Service Cloud priority labels; only 1 to 4 are
        /// present.
        /// </summary>
        private static readonly Dictionary<int, string> SalesforceSeverityValues = new Dictionary<int, string>
                                                                                {
                                                                                    {1, "1 - Critical"},
                                                                                    {2, "2 - Severe"},
                                                                                    {3, "3 - Medium"},
                                                                                    {4, "4 - Low"}
                                                                                };

        #endregion

        public SalesforceRestApiClient(SalesforceConnectionDetails connectionDetails)
        {
            // ServicePointManager is process-wide, so this forces TLS 1.2 for every connection the
            // process makes through it, not only this client's.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            _client = new HttpClient
            {
                BaseAddress = new Uri(connectionDetails.BaseUrl + "/services/"),
                Timeout = TimeSpan.FromSeconds(HttpClientTimeoutSeconds)
            };
            _accountId = connectionDetails.AccountId;

            // Makes a blocking network call from the constructor; a failed login throws here, so
            // no instance exists without a token.
            var accessTokenResponse = GetAccessToken(connectionDetails);

            _accessToken = accessTokenResponse.Token;
            _tokenType = accessTokenResponse.TokenType;
            CommonHeaders.Add(AuthorizationHeader, _tokenType + " " + _accessToken);
        }

        /// <summary>
        /// Creates a new Case record in Salesforce.
        /// </summary>
        /// <param name="supportTicket"></param>
        /// <returns></returns>
        public CreateCaseInSalesforceResponse CreateCase(SupportTicket supportTicket)
        {
            // GetAccountName swallows lookup failures and returns an empty string, so case
            // creation goes on without the account part.
            var description = SalesforceHelper.FormatDescription(supportTicket.Description, supportTicket.SupportUserName, GetAccountName());

            var contactInfo = GetContactByUserName(supportTicket.SupportUserName); 
            string contactId = null;
            // With no matching contact, contactId stays null and is sent as null in the JSON body.
            if (contactInfo != null && contactInfo.Records != null && contactInfo.Records.Any())
            {
                contactId = contactInfo.Records.First().ContactId;
            }

            var requestParams = new
            {
                AccountId = _accountId,
                Type = "Case",
                Subject = supportTicket.Subject,
                Description = description,
                // Convert severity to corresponding Service Cloud value
                Priority = SalesforceSeverityValues[(int)supportTicket.IssueSeverity],
                ContactId = contactId,
                Origin = "Rest API"
            };

            return this.ExecutePostRequest<CreateCaseInSalesforceResponse>(CaseUrl, CommonHeaders, requestParams);
        }

        /// <summary>
        /// Gets details about a case
        /// </summary>
        /// <param name="caseId">Case record Id</param>
        /// <returns></returns>
        public GetCaseResponse GetCaseById(string caseId)
        {
            // The case id is appended as a path segment by ExecuteGetRequest, giving
            // ".../sobjects/Case/{caseId}".
            return this.ExecuteGetRequest<GetCaseResponse>(CaseUrl, caseId, CommonHeaders);
        }

        public GetContactsResponse GetContactByUserName(string userName)
        {
            // An empty itemId tells ExecuteGetRequest to use the query URL as it is, with no extra
            // path segment.
            return this.ExecuteGetRequest<GetContactsResponse>(ContactUrl.Replace("###", EscapeQueryValue(userName)), "", CommonHeaders);
        }

        public GetAccountResponse GetAccountById(string accountId)
        {
            return this.ExecuteGetRequest<GetAccountResponse>(AccountUrl, accountId, CommonHeaders);
        }

        public GetAccountUsersResponse GetAccountUsersResponse(string accountId)
        {
            return this.ExecuteGetRequest<GetAccountUsersResponse>(AccountUsersUrl.Replace("###", EscapeQueryValue(accountId)), "",
                CommonHeaders);
        }

        public SalesforceUserInfo GetUserInfoResponse(string userName)
        {
            var response = this.ExecuteGetRequest<GetAccountUsersResponse>(UserInfoUrl.Replace("###", EscapeQueryValue(userName)), "",
                CommonHeaders);

            // First throws InvalidOperationException when the query returns no records.
            return response.Records.First();
        }


        /// <summary>
        /// Creates a new record in the ContentVersion object for the purpose of attaching a file to the case. ContentDocumentLink will be created automatically using the document provided.
        /// </summary>
        /// <param name="caseId">Case record Id</param>
        /// <param name="fileName">Name of the file converted from Base64 string to bytes</param>
        /// <param name="fileContent">Content of the file provided in a form of Base64 string</param>
        public void AddFileAttachment(string caseId, string fileName, string fileContent)
        {
            var requestParams = new
            {
                Title = fileName,
                PathOnClient = "Simple",
                ReasonForChange = "S",
                FirstPublishLocationId = caseId,
                VersionData = fileContent
            };

            // The response is parsed only to confirm success and then discarded; an error status
            // still throws ApplicationException.
            ExecutePostRequest<CreateCaseInSalesforceResponse>(ContentVersionUrl, CommonHeaders, requestParams);
        }

        /// <summary>
        /// Retrieve account name for account id provided in the configuration
        /// </summary>
        public string GetAccountName()
        {
			// Reads the account id from configuration again rather than using _accountId, so both
			// must refer to the same setting.
			var accountId = ConfigParamBLL.GetConfigParam("CustomerSupportAccountId", false);

            if (!string.IsNullOrEmpty(accountId))
            {
                try
                {
                    var accountData = GetAccountById(accountId);
                    return accountData.Name;
                }
                catch (Exception ex)
                {
                    // Any failure, including an error status from the API, is logged and turned
                    // into an empty name.
                    Log.Warn("Could not get account name:" + ex.Message);
                }
            }
            return string.Empty;
        }

        private static string EscapeQueryValue(string value)
        {
            if (value == null)
                return value;

            // Backslashes are doubled first so that the backslash added before each quote is not
            // doubled in turn; for example o'neil becomes o\'neil, which is then percent-encoded
            // for the URL.
            return Uri.EscapeDataString(value.Replace("\\", "\\\\").Replace("'", "\\'"));
        }

        private AccessTokenResponse GetAccessToken(SalesforceConnectionDetails connectionDetails)
        {
            var requestParams = new List<KeyValuePair<string, string>>
                                    {
                                        new KeyValuePair<string, string>("grant_type", connectionDetails.GrantType),
                                        new KeyValuePair<string, string>("client_id", connectionDetails.ClientId),
                                        new KeyValuePair<string, string>("client_secret", connectionDetails.ClientSecret),
                                        new KeyValuePair<string, string>("username", connectionDetails.UserName),
                                        new KeyValuePair<string, string>("password", connectionDetails.Password),
                                    };

            // The last argument selects form-url-encoded content in GetHttpContent, which needs
            // the list of key-value pairs built above.
            return ExecutePostRequest<AccessTokenResponse>(GetAuthTokenUrl, GetAccessTokenHeaders, requestParams, true);
        }

        private T ExecutePostRequest<T>(string webMethod, Dictionary<string, string> headers, object requestParams, bool isAuthorizationRequest = false) where T : class, new()
        {

            T result = null;

            // Default headers belong to the shared client, so they are cleared and refilled on
            // each call, and the token call can use different headers from the data calls.
            _client.DefaultRequestHeaders.Clear();

            if (headers != null && headers.Any())
            {
                foreach (var header in headers)
                {
                    _client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            using (HttpContent content = GetHttpContent(requestParams, isAuthorizationRequest))
            using (var task = _client.PostAsync(webMethod, content))
            {
                // Blocks until the request ends; a network error or timeout surfaces from Wait as
                // an AggregateException rather than as ApplicationException.
                task.Wait();

                using (var tsk = task.Result.Content.ReadAsStringAsync())
                {
                    tsk.Wait();
                    var resultJson = tsk.Result;

                    if (task.Result.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(resultJson);
                    }
                    else
                    {
                        // Every non-success status throws with the raw response body as the
                        // message, so callers never get back a null result from an HTTP error.
                        throw new ApplicationException(resultJson);
                    }
                }
            }

            return result;
        }

        private T ExecuteGetRequest<T>(string webMethod, string itemId, Dictionary<string, string> headers) where T : class, new()
        {

            T result = null;

            _client.DefaultRequestHeaders.Clear();

            if (headers != null && headers.Any())
            {
                foreach (var header in headers)
                {
                    _client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            string address;

            // For example GetCaseById("500x") requests "data/v57.0/sobjects/Case/500x", while
            // query calls pass "" and keep their full URL.
            if (!string.IsNullOrEmpty(itemId))
                address = webMethod + "/" + itemId;
            else
                address = webMethod;

            using (var task = _client.GetAsync(address))
            {
                task.Wait();

                using (var tsk = task.Result.Content.ReadAsStringAsync())
                {
                    tsk.Wait();
                    var resultJson = tsk.Result;

                    if (task.Result.IsSuccessStatusCode)
                    {
                        result = ParseJson<T>(resultJson);
                    }
                    else
                    {
                        throw new ApplicationException(resultJson);
                    }
                }
            }

            return result;
        }

        private static HttpContent GetHttpContent(object requestParams, bool isAuthorizationRequest)
        {
            HttpContent content;

            if (isAuthorizationRequest)
            {
                // The as cast yields null if requestParams is not a sequence of string pairs, so
                // authorization calls must pass such a list.
                content = new FormUrlEncodedContent(requestParams as IEnumerable<KeyValuePair<string, string>>);
            }
            else
            {
                var json = JsonConvert.SerializeObject(requestParams);
                content = new StringContent(json, Encoding.UTF8, "application/json");
            }

            return content;
        }

        private T ParseJson<T>(string json) where T : class, new()
        {
			// Some replies arrive as a JSON string whose content is itself JSON; for example
			// "\"{...}\"" is first decoded to the inner text "{...}" and then parsed into T.
			if (json.StartsWith("\""))
            {
                json = JsonConvert.DeserializeObject<string>(json);
            }

            T result = JsonConvert.DeserializeObject<T>(json);
            return result;
        }
    }
}
