/*
 * JSON shapes for a region listing: RegionResponse wraps Region entries, each an id, location,
 * name and type string.
 */
using System.Collections.Generic;

namespace CohesityHelios.Dto
{
    public class Region
    {
        public string id { get; set; }
        public string location { get; set; }
        public string name { get; set; }
        public string type { get; set; }
    }

    public class RegionResponse
    {
        public List<Region> regions { get; set; }

    }
}
