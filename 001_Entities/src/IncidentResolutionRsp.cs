/*
 * Two lowercase string properties, field and id, with no attribute tags.
 */
namespace Entities
{
    public class IncidentResolutionRsp
    {
        public string field { get; set; }
        public string id { get; set; }

    }
}
