/*
 * Flat record for one CMDB client row read from CSV. Every field is kept as raw text, including
 * dates, flags and IP addresses, so parsing and validation happen elsewhere. The lowercase
 * property names follow the column names rather than C# naming style.
 */
using Cmdb.Utils;
using System.Collections.Generic;

namespace Cmdb.Dto
{
    public class CmdbClientCsvDto : ClientDataDtoUtils
    {
        public string clientfqname { get; set; }
        public string clientrecordid { get; set; }
        public string clientname { get; set; }
        public string contact { get; set; }
        public string contactemail { get; set; }
        public string backupproductname { get; set; }
        public string backupproductversion { get; set; }
        public string osname { get; set; }
        public string osversion { get; set; }
        public string passexp { get; set; }
        public string ipaddress { get; set; }
        public string ipaddressbackup { get; set; }
        public string lastaccessdate { get; set; }
        public string commissioneddate { get; set; }
        public string decommissioneddate { get; set; }
        public string backuprequired { get; set; }
        public string tag { get; set; }
        public string cmdb_ci_name { get; set; }
        public string cmdb_company { get; set; }
        public string cmdb_account { get; set; }
        public string custom1 { get; set; }
        public string custom2 { get; set; }

        /// <summary>
        /// Zones attached to this client. The list is null until something assigns it.
        /// </summary>
        public List<CmdbCsvDtoZone> Zones { get; set; }
    }
}
