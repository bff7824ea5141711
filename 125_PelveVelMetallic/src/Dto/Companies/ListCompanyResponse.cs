/*
 * Describes the JSON shape of a company listing. A wrapper holds the company list and a count, and
 * each company nests its commcell, primary contacts, operators and extended regions as child
 * objects; operators in turn nest a user group and a role. The types are plain property bags
 * filled by Newtonsoft, and no code here validates or links them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVelMetallic.Dto.Companies
{
    public class ListCompanyCommcell
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }

    public class ListCompanyResponse
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("GUID")]
        public string GUID { get; set; }

        [JsonProperty("alias")]
        public string Alias { get; set; }

        [JsonProperty("isReseller")]
        public bool IsReseller { get; set; }

        /// <summary>
        /// Non-nullable int and bool fields such as ResellerId and IsReseller become 0 or false
        /// when the key is missing, so an absent value cannot be told apart from a real zero or
        /// false.
        /// </summary>
        [JsonProperty("resellerId")]
        public int ResellerId { get; set; }

        [JsonProperty("resellerName")]
        public string ResellerName { get; set; }

        /// <summary>
        /// List fields stay null, not empty, when the JSON omits them, so callers must check before
        /// iterating.
        /// </summary>
        [JsonProperty("primaryContacts")]
        public List<ListCompanyPrimaryContact> PrimaryContacts { get; set; }

        [JsonProperty("associatedEntitiesCount")]
        public int AssociatedEntitiesCount { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("commcell")]
        public ListCompanyCommcell Commcell { get; set; }

        [JsonProperty("operators")]
        public List<ListCompanyOperator> Operators { get; set; }

        [JsonProperty("extendedRegions")]
        public List<ListCompanyExtendedRegion> ExtendedRegions { get; set; }

    }

    public class ListCompanyExtendedRegion
    {
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }

    public class ListCompanyOperator
    {
        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("userGroup")]
        public ListCompanyUserGroup UserGroup { get; set; }

        [JsonProperty("role")]
        public ListCompanyRole Role { get; set; }
    }

    public class ListCompanyPrimaryContact
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    public class ListCompanyRole
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Top-level object of the reply; CompanyCount is taken as sent, not computed from the
    /// Companies list.
    /// </summary>
    public class ListCompanyWrapperResponse
    {
        [JsonProperty("companies")]
        public List<ListCompanyResponse> Companies { get; set; }

        [JsonProperty("companyCount")]
        public int CompanyCount { get; set; }
    }

    public class ListCompanyUserGroup
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
