/*
 * Converts a list of backup clients into CMDB client records, one per client, as an extension
 * method.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.ManagedAPI;

public static class SelrifenEntityMapper
{
    public static IList<CmdbClient> AsCmdbClients(this IList<Client> clients)
    {
        // Null or empty input yields a new empty list rather than null.
        if (clients != null && clients.Any())
            return MapBackupClientsToCmdbClients(clients);

        return new List<CmdbClient>();
    }

    private static IList<CmdbClient> MapBackupClientsToCmdbClients(IList<Client> clients)
    {
        return clients.Select(x => MapBackupClientToCmdbClient(x)).ToList();
    }

    private static CmdbClient MapBackupClientToCmdbClient(Client client)
    {
        // The record id is the lower-cased name, an underscore and the contact. Example: 'SrvA'
        // with contact 'ops' gives 'srva_ops', and a null name gives '_ops'. BackupRequired is
        // always 1.
        return new CmdbClient
        {
            CmdbBackupClientName = client.ClientName?.ToLower(),
            CmdbClientRecordId = client.ClientName?.ToLower() + "_" + client.Contact,
            ClientNickName = client.ClientName,
            ClientOs = client.ClientOs,
            ClientOsVersion = client.ClientVersion,
            Contact = client.Contact,
            BackupRequired = 1L,
            CmdbAccount = client.Contact
        };
    }

}
