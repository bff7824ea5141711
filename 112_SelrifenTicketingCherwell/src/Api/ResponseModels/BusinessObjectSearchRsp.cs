using Selrifen.Ticketing.Common;
using Selrifen.Ticketing.Common.ResponseModels;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    public class BusinessObjectSearchRsp
    {
        /// <summary>
        /// Result set of Incidents from a search
        /// </summary>
        public List<BusinessObjectIncidentRsp> BusinessObjects { get; set; }
        /// <summary>
        /// The row count of the search; it is nullable so that a reply without it stays null rather
        /// than becoming 0.
        /// </summary>
        public int? TotalRows { get; set; }

    }
}
