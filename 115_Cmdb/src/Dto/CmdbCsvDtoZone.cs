/*
 * One zone entry attached to a CSV client: its full name, type and custom value.
 */
using Cmdb.Utils;

namespace Cmdb.Dto
{
    public class CmdbCsvDtoZone: ClientDataDtoUtils
    {
        public string selrifen_fqzonename { get; set; }
        public string CustomSelrifenZoneType { get; set; }
        public string CustomSelrifenZone { get; set; }
    }
}
