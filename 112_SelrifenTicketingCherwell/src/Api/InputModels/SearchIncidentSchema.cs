/*
 * Schema request: a business object id plus include-all and include-required flags kept as
 * strings.
 */
using System.Web;

namespace Selrifen.Ticketing.Cherwell.Api.InputModels
{
    public class SearchIncidentSchema
    {
        public string BusObId { get; set; }
        public string IncludeAll { get; set; }
        public string IncludeRequired { get; set; }
     }
}
