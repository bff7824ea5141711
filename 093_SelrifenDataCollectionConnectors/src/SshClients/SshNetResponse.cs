/*
 * Holds the result text and error text returned by ExecuteCommandAsync.
 */
namespace Selrifen.DataCollection.Connectors.Abstractions.SshClients
{
    public class SshNetResponse
    {
        public string Result { get; set; }
        public string Error { get; set; }
    }
}
