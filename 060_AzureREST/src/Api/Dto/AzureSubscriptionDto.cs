namespace AzureREST.Api.Dto
{
    /// <summary>
    /// One subscription of GET subscriptions (GetSubscriptionsListRsp). tenantId is the tenant the
    /// subscription belongs to; the list is filtered on it.
    /// </summary>
    public class AzureSubscriptionDto
    {
        public string id { get; set; }
        public string subscriptionId { get; set; }
        public string tenantId { get; set; }
        public string displayName { get; set; }
        public string state { get; set; }
    }
}
