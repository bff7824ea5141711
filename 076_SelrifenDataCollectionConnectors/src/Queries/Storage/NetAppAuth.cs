/*
 * Username and password set by the constructor and still settable later; neither value is checked.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class NetAppAuth
{
    public string Username { get; set; }
    public string Password { get; set; }

    public NetAppAuth(string username, string password)
    {
        Username = username;
        Password = password;
    }
}
