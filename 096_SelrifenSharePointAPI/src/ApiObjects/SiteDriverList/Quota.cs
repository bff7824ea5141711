/*
 * Storage quota figures; the counts are typed object, so callers must convert whatever JSON value
 * the deserializer produced.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    public class Quota
    {
        public object deleted { get; set; }
        public object remaining { get; set; }
        public string state { get; set; }
        public object total { get; set; }
        public object used { get; set; }
    }
}
