/*
 * Carries a rule with its group, an optional owner, a search scope and filter, an evaluation
 * order, a qcsId and its selected zones.
 */
using System.Collections.Generic;
using System.Web;

namespace TormeVan.DTO
{
    public class RuleDTO
    {
        public int id { get; set; }

        public string name { get; set; }

        public int groupID { get; set; }

        public int? ownerID { get; set; }

        public int searchScope { get; set; }

        public string searchFilter { get; set; }

        public int evaluationOrder { get; set; }

        public int qcsId { get; set; }

        public List<ZoneDTO> selectedZones { get; set; }

        public RuleDTO() { }

        /// <summary>
        /// Copies each argument into the property of the same name without any checks. The empty
        /// constructor leaves every property at its default, with selectedZones null.
        /// </summary>
        public RuleDTO(int _id, string _name, int _groupID, int? _ownerID, int _searchScope, string _searchFilter,  int _evaluationOrder, int _qcsId, List<ZoneDTO> _selectedZones) {
            id = _id;
            name = _name;
            groupID = _groupID;
            ownerID = _ownerID;
            searchScope = _searchScope;
            searchFilter = _searchFilter;
            evaluationOrder = _evaluationOrder;
            qcsId = _qcsId;
            selectedZones = _selectedZones;
        }
    }
}
