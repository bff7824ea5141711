/*
 * Each call to Factory packs a client name with one column name and value, such as the Region
 * column named by COLUMN_REGION, into a new ClientExtension.
 */
using Selrifen.ManagedAPI;

namespace AwsNative.Factories;
public class ClientExtensionFactory 
{
    public static readonly string COLUMN_REGION = "Region";

    public ClientExtension Factory(string clientName, string name, string value)
    {
        var clientExtension = new ClientExtension
        {
            ClientName = clientName,
            ColumnName = name,
            ColumnValue = value
        };
        return clientExtension;

    }
}
