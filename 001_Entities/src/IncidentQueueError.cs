/*
 * Holds one error code and message, linked to an incident queue entry through IncidentQueue_Id.
 */
using Common;

namespace Entities
{
    public class IncidentQueueError
    {
        [FieldName("incidentqueueerror_id")]
        public int IncidentQueueError_Id { get; set; }
        [FieldName("incidentqueue_id")]
        public int IncidentQueue_Id { get; set; }
        [FieldName("errorcode")]
        public string ErrorCode { get; set; }
        [FieldName("errormessage")]
        public string ErrorMessage { get; set; }
    }
}
