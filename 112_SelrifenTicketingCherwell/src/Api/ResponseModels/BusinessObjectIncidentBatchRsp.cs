/*
 * Batch response wrapping a list of incident-shaped business object responses.
 */
using System.Collections.Generic;

namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    public class BusinessObjectIncidentBatchRsp
    {
        public List<BusinessObjectIncidentRsp> Responses { get; set; }
    }
}
