/*
 * Defines the JSON shapes used with the Salesforce REST API, the connection settings record, and
 * helpers that build those settings from configuration parameters and format case descriptions.
 * Settings from GetSalesforceConnectionDetails feed the REST client's constructor.
 * FormatDescription is applied to a ticket's text before a case is posted.
 */
using Entities;
using System.Net.Http;
using System;
using Common;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BLL.CustomerSupportTickets
{
    public class AccessTokenResponse
    {
        /// <summary>
        /// Required.Always makes Newtonsoft throw during deserialization when this key is absent,
        /// so a token reply without it fails instead of producing a null token.
        /// </summary>
        [JsonProperty("access_token", Required = Required.Always)]
        public string Token { get; set; }
        [JsonProperty("token_type", Required = Required.Always)]
        public string TokenType { get; set; }
    }

    public class CreateCaseInSalesforceResponse
    {
        [JsonProperty("id", Required = Required.Always)]
        public string Id { get; set; }
        [JsonProperty("success", Required = Required.Always)]
        public bool Success { get; set; }
        /// <summary>
        /// Also required, so a create response that omits the errors array fails to parse even when
        /// success is true.
        /// </summary>
        [JsonProperty("errors", Required = Required.Always)]
        public List<string> Errors { get; set; }
    }

    /// <summary>
    /// No JsonProperty attributes here; Newtonsoft matches the response keys to these property
    /// names without regard to case.
    /// </summary>
    public class GetCaseResponse
    {
        public bool IsDeleted { get; set; }
        public string CaseNumber { get; set; }
    }

    public class GetAccountResponse
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class GetAccountUsersResponse
    {
        public System.Collections.Generic.List<SalesforceUserInfo> Records { get; set; }
    }

    public class GetContactsResponse
    {
        public System.Collections.Generic.List<SalesforceContactInfo> Records { get; set; }
    }

    public class SalesforceConnectionDetails
    {
        public string BaseUrl { get; set; }
        public string GrantType { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string AccountId { get; set; }
    }

    static class SalesforceHelper
    {
        public static SalesforceConnectionDetails GetSalesforceConnectionDetails()
        {
            // The grant type is fixed to the password flow, so UserName and Password must be
            // configured alongside the client id and secret.
            return new SalesforceConnectionDetails
            {
                BaseUrl = ConfigParamBLL.GetConfigParam("CustomerSupportBaseUrl", false),
                GrantType = "password",
                ClientId = ConfigParamBLL.GetConfigParam("CustomerSupportClientId", false),
                ClientSecret = ConfigParamBLL.GetConfigParam("CustomerSupportClientSecret", true),
                UserName = ConfigParamBLL.GetConfigParam("CustomerSupportUserName", false),
                Password = ConfigParamBLL.GetConfigParam("CustomerSupportPassword", true),
                AccountId = ConfigParamBLL.GetConfigParam("CustomerSupportAccountId", false)
            };
        }

        public static string FormatDescription(string description, string supportUserName, string accountInfo)
        {
            // For description "Printer down", user "user1" and account "Main", the result is
            // "Printer down", a blank line, a dashed separator line, then "Case was created by
            // user1, Account: Main".
            return description + Environment.NewLine + Environment.NewLine + "-------------------------" + Environment.NewLine + "Case was created by " + FormatAccountInfo(supportUserName, accountInfo);
        }

        public static string FormatAccountInfo(string supportUserName, string accountInfo)
        {
            string accountDetails = supportUserName;

            // A null or empty account name drops the whole ", Account: " suffix, leaving only the
            // user name.
            if (!string.IsNullOrEmpty(accountInfo))
            {
                accountDetails += ", Account: " + accountInfo;
            }

            return accountDetails;
        }
    }
}
