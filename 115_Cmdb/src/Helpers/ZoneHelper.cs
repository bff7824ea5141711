/*
 * Builds a flat list of CmdbZone entries, each linked to its parent, from full zone paths mapped
 * to zone type names.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace Cmdb.Helpers
{
    internal static class ZoneHelper
    {
        public static IList<CmdbZone> PrepareZones(IDictionary<string, string> fqZones)
        {
            var cmdbZones = new List<CmdbZone>();
            int ordinal = 0;

            foreach (var zone in fqZones)
            {
                var zoneCmdb = zone.Key;
                var ZoneTypeName = zone.Value;
                // Double backslashes collapse first, and segment 0 is dropped and replaced by the
                // zone type. For example, key Top\EU\Paris with type Location gives Location\EU
                // with no parent, then Location\EU\Paris with parent Location\EU. Empty segments
                // are skipped.
                var zoneSplitTemp = zoneCmdb.Replace(@"\\", @"\").Split(new[] { '\\' });
                string parent = ZoneTypeName;
                
                for (int i=1; i< zoneSplitTemp.Length; i++)
                {
                    var zoneName = zoneSplitTemp[i];
                    if (string.IsNullOrWhiteSpace(zoneName))
                    {
                        continue;
                    }

                    var czone = new CmdbZone();
                    // The ordinal keeps counting across all keys and is not reset per path. Keys
                    // sharing a prefix each emit their own copy of it.
                    ordinal++;

                    //Zone Ordinal
                    czone.Ordinal = ordinal;
                    
                    //Parent
                    if(parent != ZoneTypeName)
                    {
                        czone.ParentFqZoneName = parent;
                    }
                    //FqZone
                    czone.FqZoneName = parent + "\\" + zoneName;

                    //Zone name
                    czone.ZoneName = zoneName;

                    //Zone Type
                    czone.ZoneTypeName = ZoneTypeName;

                    //ZoneDesc
                    czone.ZoneDesc = zoneName;

                    cmdbZones.Add(czone);

                    parent = czone.FqZoneName;
                }
            }

            return cmdbZones;
        }
    }
}
