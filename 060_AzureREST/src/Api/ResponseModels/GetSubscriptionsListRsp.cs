/*
 * Subscription list; the JSON value array maps onto AzureSubscriptions, which stays empty when the
 * key is absent.
 */
using System.Collections.Generic;
using AzureREST.Api.Dto;
using Newtonsoft.Json;

namespace AzureREST.Api.ResponseModels
{
    public class GetSubscriptionsListRsp
    {
        [JsonProperty("value")]
        public List<AzureSubscriptionDto> AzureSubscriptions { get; set; } = new List<AzureSubscriptionDto>();
    }
}
