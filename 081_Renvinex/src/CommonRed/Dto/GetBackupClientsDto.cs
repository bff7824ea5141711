using System.Collections.Generic;
using Renvinex.RenvinexOdataService;
using Selrifen.ManagedAPI;

namespace Renvinex.CommonRed.Dto
{
    /// <summary>
    /// The backup accounts of the selected tenants, their clients, and the tenants themselves.
    /// </summary>
    public class GetBackupClientsDto
    {
        public List<Client> Clients { get; set; } = new List<Client>();

        public List<BackupAccountView> BackupAccountDtos { get; set; }

        public List<BackupGroupView> RenvinexSelectedTenants { get; set; }
    }
}
