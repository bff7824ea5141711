/*
 * Batch read request body: a stop-on-error flag and the business objects to read, typed as
 * incident responses.
 */
using Selrifen.Ticketing.Cherwell.Api.ResponseModels;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Web;

namespace Selrifen.Ticketing.Cherwell.Api.InputModels
{
    public class SearchBusinessObjectBatch
    {
        public bool StopOnError { get; set; }

        public List<BusinessObjectIncidentRsp> ReadRequests{get;set;}
    }
   
}
