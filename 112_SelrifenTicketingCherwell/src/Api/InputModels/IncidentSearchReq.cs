using System.Collections.Generic;
using System.Web;

namespace Selrifen.Ticketing.Cherwell.Api.InputModels
{
    /// <summary>
    /// This should be the incident object
    /// </summary>
    public class SearchBusinessObject
    {
        public string BusObId { get; set; }
        public List<SearchBusinessObjectFilter> Filters { get; set; }
    }
    public class SearchBusinessObjectFilter
    {
        /// <summary>
        /// The field's id, not its internal Name, is used here.
        /// </summary>
        public string FieldId { get; set; }
        /// <summary>
        /// eg eq (EqualTo), gt, lt
        /// </summary>
        public string Operator { get; set; }
        public string Value { get; set; }
    }

}
