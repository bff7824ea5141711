/*
 * Carries one zone with its id, name, description, fqZoneName, an optional parent id, a type id
 * and a hasChildren flag.
 */
using System.Web;

namespace TormeVan.DTO
{
    public class ZoneDTO
    {
        public int id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string fqZoneName { get; set; }

        public int? parentId { get; set; }

        public int typeId { get; set; }

        public bool hasChildren { get; set; }

        public ZoneDTO() { }

        /// <summary>
        /// The _fqzonename argument fills fqZoneName; every other argument maps to the property of
        /// the same name.
        /// </summary>
        public ZoneDTO(int _id, string _name, string _description, string _fqzonename, int? _parentId, int _typeId, bool _hasChildren) {
            id = _id;
            name = _name;
            description = _description;
            fqZoneName = _fqzonename;
            parentId = _parentId;
            typeId = _typeId;
            hasChildren = _hasChildren;
        }
    }
}
