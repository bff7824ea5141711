/*
 * Holds protected backup items together with client records, and a pair of old and new client
 * names.
 */
using System.Collections.Generic;

namespace AzureREST.Api.Dto
{
    public class GetBackupClientsDto
    {
        public IList<AzureBackupProtectedItemDto> AzureBackupProtectedItemDtos { get; set; }
        public IList<Selrifen.ManagedAPI.Client> Clients { get; set; }
    }

    public class SqlClientChanged
    {
        public string OldClientName { get; set; }
        public string NewClientName { get; set; }
    }
}
