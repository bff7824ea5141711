/*
 * Plain data holder for one resource judged temporary: its name, client, region, and the name,
 * time and source of its event.
 */
namespace AwsNative.TemporaryResources.Models
{
    class TemporaryResource
    {
        public string ResourceName { get;  set; }
        public string ClientName { get;  set; }
        public string Region { get;  set; }
        public string EventName { get;  set; }
        public string EventTime { get;  set; }
        public string EventSource { get;  set; }
    }
}
