/*
 * Summary metadata for a business object type: its id, names, and record-id and state field
 * descriptors, plus the error fields and LogResponseError check inherited from BusinessObjectRsp.
 */
namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    public class BusinessObjectSummaryRsp : BusinessObjectRsp
    {
        public string BusObId { get; set; }
        public string DisplayName { get; set; }
        public string Name { get; set; }
        public string FirstRecIdField { get; set; }
        public string RecIdFields { get; set; }
        public string StateFieldId { get; set; }
        public string States { get; set; }
    }
}
