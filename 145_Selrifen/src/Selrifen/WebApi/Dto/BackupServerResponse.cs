/*
 * Carries one backup server to the API caller: its id, name and product name, its properties keyed
 * by name, and the names of its password properties.
 */
using System.Collections.Generic;

namespace Selrifen.WebApi.Dto
{
    public class BackupServerResponse
    {
        public int BackupServerId { get; set; }
        public string? BackupServerName { get; set; }
        public string? BackupProductName { get; set; }
        public Dictionary<string, object>? Fields { get; set; }
        public string[]? PasswordFields { get; set; }
    }
}
