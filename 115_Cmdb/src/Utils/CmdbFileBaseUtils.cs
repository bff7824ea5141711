/*
 * Turns delimited text into CmdbClient objects plus the zone data attached to them. ReadDataFile
 * takes the header line first to build a column-position-to-name map, then turns each later
 * non-blank line into a CmdbClientCsvDto, where columns named zonetype_<type> become zone entries
 * and other columns are handed to the DTO by header name. MapCmdbClientCsvDtos then converts those
 * DTOs into clients keyed by record id, collecting client-zone links in ClientZones and distinct
 * type-and-zone pairs that are turned into Zones. The derived class must set Separator and call
 * InitZonesCollections before reading, and the zone dictionaries are instance state that keeps
 * growing across calls on the same object.
 */
using Selrifen.ManagedAPI;
using Cmdb.Dto;
using Cmdb.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cmdb.Utils
{
    public abstract class CmdbFileBaseUtils
    {
        private const char CommaSeparator = ',';
        /// <summary>
        /// Keys of links already added to ClientZones, built from client name, record id, zone type
        /// and zone name, so each such link is added once per instance.
        /// </summary>
        private Dictionary<string, string> clientZoneDuplicateCheck = new Dictionary<string, string>();
        /// <summary>
        /// Distinct zones seen so far, keyed "type\zone" with the zone type as value; passed to
        /// ZoneHelper.PrepareZones to build Zones.
        /// </summary>
        private Dictionary<string, string> fqZones = new Dictionary<string, string>();
        /// <summary>
        /// Set by the derived class before any parsing; both the header line and the data lines are
        /// split on it.
        /// </summary>
        protected char Separator;


        public static class Const
        {
            public const string Useragent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:25.0) Gecko/20100101 Firefox/25.0";
            public const int CantRequiredHeaderField = 6;
            public const string ClientTypeDefault = "Others";
        }

        /// <summary>
        /// Maps zero-based column position to trimmed header name; filled by SetHeaders and read by
        /// ProcessLine to name each cell.
        /// </summary>
        protected Dictionary<int, string> Headers { get; set; }

        public IList<CmdbClientZone> ClientZones { get; set; }
        public IList<CmdbZone> Zones { get; set; }

        // cada linea do filecsv é convertida CmdbHelpers.CmdbClientCsvDto
        public List<CmdbClientCsvDto> ReadDataFile(StreamReader file, CmdbServerProperties properties)
        {
            // The first line is always taken as the header; an empty file yields null here and
            // SetHeaders then throws on it.
            string line = file.ReadLine();
            SetHeaders(line);
            List<CmdbClientCsvDto> dtos = new List<CmdbClientCsvDto>();
            // Data lines are numbered from 1 with the header not counted; blank lines still
            // advance the number, so logged numbers match positions after the header.
            int lineCount = 1;

            while ((line = file.ReadLine()) != null)
            {
                // Whitespace-only lines count as blank and produce no DTO.
                if (!String.IsNullOrEmpty(line) && !String.IsNullOrWhiteSpace(line))
                {
                    var dto = ProcessLine(line, lineCount, properties);
                    dtos.Add(dto);
                }
                else
                {
                    Logger.LogWarn($"Line {lineCount} ignored because is null or empty.");
                }
                lineCount++;
            }

            // After the loop lineCount is one past the last data line, so decrementing gives the
            // rows read after the header, blank ones included. Example: a header plus rows A,
            // blank, B ends the loop at 4, logs 3 rows and returns 2 DTOs.
            if (lineCount > 0)
            {
                lineCount--;
            }
            Logger.LogDomInfo("CMDB: {0} rows", lineCount);
            return dtos;
        }

        public void SetHeaders(String line)
        {
            // A header with no separator at all, such as a single-column file, is rejected before
            // any column is parsed.
            if (!line.Contains(Separator))
            {
                throw new Exception($"Indicated delimiter not found in file({Separator.ToString()}), please check the file and the server properties.");
            }
            try
            {
                Headers = CreateHeaders(line);
            }
            catch (Exception ex)
            {
                // Failures from CreateHeaders, such as a blank column name, reach the caller with
                // this prefix.
                throw new Exception($"Error reading header. {ex.Message}");
            }
        }

        /// <summary>
        /// The dictionary ignores case, so record ids "ab12" and "AB12" count as one client and
        /// only the first row is kept. Zones are still collected for a later duplicate row because
        /// HandleClientZone runs before the key check. Rows whose record id is null are skipped
        /// entirely, zones included.
        /// </summary>
        public IDictionary<string, CmdbClient> MapCmdbClientCsvDtos(List<CmdbClientCsvDto> cmdbClientCsvDtos)
        {
            IDictionary<string, CmdbClient> clients = new Dictionary<string, CmdbClient>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var dto in cmdbClientCsvDtos)
            {
                var cmdbClient = MapCmdbClientCsvDto(dto);

                // bug #1037336 - either ClientRecordId or DomainName must be specified when updating
                // i.e. ClientNickName cannot be the sole l/c name
                if (cmdbClient?.CmdbClientRecordId != null)
                {
                    HandleClientZone(dto, cmdbClient);
                    if (!clients.ContainsKey(cmdbClient.CmdbClientRecordId))
                    {
                        clients.Add(cmdbClient.CmdbClientRecordId, cmdbClient);
                    }
                }
            }
            // Zones is replaced only when at least one zone has been seen; otherwise it keeps its
            // current list.
            if (fqZones.Any())
            {
                Zones = ZoneHelper.PrepareZones(this.fqZones);
            }

            return clients;
        }

        /// <summary>
        /// Needs ClientZones to be non-null, as set by InitZonesCollections. Example: a zone of
        /// type "Region" named "EMEA" adds the key "Region\EMEA" to fqZones once, and one
        /// ClientZone for each distinct client name and record id carrying it.
        /// </summary>
        private void HandleClientZone(CmdbClientCsvDto dtoClient, CmdbClient newClient)
        {
            foreach (var dtoZone in dtoClient.Zones)
            {
                // Empty cells under a zonetype_ column are logged and skipped, so they create
                // neither a zone nor a link.
                if (string.IsNullOrEmpty(dtoZone.CustomSelrifenZone))
                {
                    Logger.LogInfo($"DYNAMIC ZONE SKIPPING EMPTY: {newClient.CmdbBackupClientName}, {newClient.CmdbClientRecordId}, {dtoZone.CustomSelrifenZone}, {dtoZone.CustomSelrifenZoneType}");
                    continue;
                }

                var newClientZone = new CmdbClientZone();
                newClientZone.CmdbBackupClientName = newClient.CmdbBackupClientName; //dtoClient.ClientFqName = means has to start with this same value to work
                newClientZone.CmdbClientRecordId = newClient.CmdbClientRecordId;
                newClientZone.PqZoneName = dtoZone.CustomSelrifenZone;
                newClientZone.ZoneTypeName = dtoZone.CustomSelrifenZoneType;

                string key = $"{dtoZone.CustomSelrifenZoneType}\\{newClientZone.PqZoneName}";
                if (!fqZones.ContainsKey(key))
                {
                    fqZones.Add(key, dtoZone.CustomSelrifenZoneType);
                }

                string duplicateKey = newClientZone.CmdbBackupClientName + newClientZone.CmdbClientRecordId + newClientZone.ZoneTypeName + newClientZone.PqZoneName;
                if (!this.clientZoneDuplicateCheck.ContainsKey(duplicateKey))
                {
                    this.clientZoneDuplicateCheck.Add(duplicateKey, duplicateKey);
                    Logger.LogInfo($"DYNAMIC ZONE: {newClientZone.CmdbBackupClientName}, {newClientZone.CmdbClientRecordId}, {newClientZone.ZoneTypeName}, {newClientZone.PqZoneName}");
                    ClientZones.Add(newClientZone);
                }
                else
                {
                    Logger.LogInfo($"DYNAMIC ZONE SKIPPING DUP: {newClientZone.CmdbBackupClientName}, {newClientZone.CmdbClientRecordId}, {newClientZone.ZoneTypeName}, {newClientZone.PqZoneName}");
                }
            }
        }
        /// <summary>
        /// Copies the DTO fields one to one; the backup server name is always set to an empty
        /// string, and the three dates go through ToSelrifenDate.
        /// </summary>
        CmdbClient MapCmdbClientCsvDto(CmdbClientCsvDto dto)
        {
            CmdbClient dest = new CmdbClient()
            {
                CmdbBackupClientName = dto.clientfqname,
                ClientNickName = dto.clientname,
                CmdbClientRecordId = dto.clientrecordid,
                Contact = dto.contact,
                ContactEmail = dto.contactemail,
                ClientBackupProduct = dto.backupproductname,
                ClientBpVersion = dto.backupproductversion,
                ClientOs = dto.osname,
                ClientOsVersion = dto.osversion,
                PassExp = dto.passexp,
                IpAddress = dto.ipaddress,
                IpAddress2 = dto.ipaddressbackup,
                CommissionedTimeUtc = dto.commissioneddate.ToSelrifenDate(),
                DecommissionedTimeUtc = dto.decommissioneddate.ToSelrifenDate(),
                LastAccessTimeUtc = dto.lastaccessdate.ToSelrifenDate(),
                CmdbBackupServerName = string.Empty,
                Tag = dto.tag,
                Custom1 = dto.custom1,
                Custom2 = dto.custom2,
                CmdbCiName = dto.cmdb_ci_name,
                CmdbCompany = dto.cmdb_company,
                CmdbAccount = dto.cmdb_account
            };

            // The trimmed, lowercased value decides BackupRequired: missing or empty means 1;
            // "false", "n", "no" or "0" means 0; any other text, such as "yes" or "maybe", means
            // 1. The value is normalized to "true" or "false" before Boolean.TryParse.
            string strBackupRequired = dto.backuprequired?.Trim()?.ToLower();
            if (string.IsNullOrEmpty(strBackupRequired))
                strBackupRequired = "true";

            if (strBackupRequired == "false" || strBackupRequired == "n" || strBackupRequired == "no" || strBackupRequired == "0")
                strBackupRequired = "false";
            else
                strBackupRequired = "true";

            bool boolBackupRequired;
            if (!Boolean.TryParse(strBackupRequired, out boolBackupRequired))
            {
                //invalid parse
                dest.BackupRequired = 1;
            }
            else
            {
                dest.BackupRequired = boolBackupRequired ? 1 : 0;
            }
            return dest;
        }

        /// <summary>
        /// Requires Headers from SetHeaders. Cells are matched to headers by position, so cells
        /// beyond the header count are ignored and missing trailing cells leave their fields unset.
        /// Split does no quote handling, so a separator inside a value starts a new column.
        /// </summary>
        private CmdbClientCsvDto ProcessLine(string line, int linenumber, CmdbServerProperties properties)
        {
            Logger.LogInfo($"Processing line {linenumber}. {line}");
            CmdbClientCsvDto dto = new CmdbClientCsvDto() { LineNumber = linenumber, Zones = new List<CmdbCsvDtoZone>() };
            try
            {
                string[] cols = line.Split(Separator);
                int colCount = 0;
                int cantidadColumnasPersonalizableHeader = Headers.Count();
                foreach (string column in cols)
                {
                    string value = column.Trim();
                    if (colCount < cantidadColumnasPersonalizableHeader)
                    {
                        string header = Headers[colCount];
                        // Example: the header "zonetype_Region" with the cell "EMEA" yields a zone
                        // of type "Region" named "EMEA"; the prefix match ignores case.
                        if (header.StartsWith("zonetype_", StringComparison.OrdinalIgnoreCase))
                        {
                            var zone =  new CmdbCsvDtoZone();
                            zone.LineNumber = dto.LineNumber;
                            string customSelrifenZoneType = header.Substring("zonetype_".Length)?.Trim();
                            zone.ProcessField(customSelrifenZoneType, nameof(CmdbCsvDtoZone.CustomSelrifenZoneType), properties);
                            zone.ProcessField(value, nameof(CmdbCsvDtoZone.CustomSelrifenZone), properties);
                            dto.Zones.Add(zone);
                        }
                        else
                        {
                            // All other headers are handed to the DTO by name, so the header
                            // spelling decides which field is set.
                            dto.ProcessField(value, header, properties);
                        }
                    }
                    colCount++;
                }
            }
            catch (Exception ex)
            {
                // The line number is added so the caller can locate the failing row; the first bad
                // row stops the whole read.
                string error = $"Processing line {linenumber}. {ex.Message}";
                Logger.LogError(error);
                throw new Exception(error);
            }
            return dto;
        }

        /// <summary>
        /// Every column must have a non-blank name or the whole header is rejected with its
        /// zero-based index. Names are trimmed and kept even when they match no public property of
        /// CmdbClientCsvDto (compared ignoring case) and lack the zonetype_ prefix; such columns
        /// are only logged.
        /// </summary>
        private Dictionary<int, string> CreateHeaders(String headersline)
        {
            Dictionary<int, string> Headers = new Dictionary<int, string>();
            Type myType = (new CmdbClientCsvDto()).GetType();
            string[] cols = headersline.Split(Separator);
            int i = 0;
            foreach (String column in cols)
            {
                if (String.IsNullOrEmpty(column) || String.IsNullOrWhiteSpace(column))
                {
                    throw new Exception($"Column name must be defined ({i++}).");
                }
                string header = column.Trim();
                Headers.Add(i, header);
                if (myType.GetProperty(header, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) == null 
                    && !header.StartsWith("zonetype_", StringComparison.OrdinalIgnoreCase))
                {      
                    Logger.LogDomInfo($"Column name {header} is not recognized.");
                }
                i++;
            }
            return Headers;
        }

        /// <summary>
        /// Gives fresh empty lists; the zone dictionaries are not reset here.
        /// </summary>
        protected void InitZonesCollections()
        {
            ClientZones = new List<CmdbClientZone>();
            Zones = new List<CmdbZone>();
        }

    }
}
