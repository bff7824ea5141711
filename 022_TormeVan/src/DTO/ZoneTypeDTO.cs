/*
 * Describes a zone type with its maxDepth and cardinality values, its zones, the selected ones and
 * an expanded flag.
 */
using System.Collections.Generic;
using System.Web;

namespace TormeVan.DTO
{
    public class ZoneTypeDTO
    {
        public int id { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public int maxDepth { get; set; }

        public int cardinality { get; set; }

        public bool hasChildren { get; set; }

        public List<ZoneDTO> zones { get; set; }

        public List<ZoneDTO> selectedZones { get; set; }

        public bool expanded { get; set; }

        /// <summary>
        /// When omitted, the zone lists default to null and expanded defaults to false, so readers
        /// of zones or selectedZones must allow null. This is the only constructor, so every
        /// instance needs the first six values.
        /// </summary>
        public ZoneTypeDTO(int _id, string _name, string _description, int _maxDepth, int _cardinality, bool _hasChildren, List<ZoneDTO> _zones = null, List<ZoneDTO> _selectedZones = null, bool _expanded = false) {
            id = _id;
            name = _name;
            description = _description;
            maxDepth = _maxDepth;
            cardinality = _cardinality;
            hasChildren = _hasChildren;
            zones = _zones;
            selectedZones = _selectedZones;
            expanded = _expanded;
        }
    }
}
