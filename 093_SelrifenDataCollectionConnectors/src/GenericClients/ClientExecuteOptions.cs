/*
 * Per-call options for the generic client; IgnoredParameters starts as an empty array.
 */
namespace Selrifen.DataCollection.Connectors.Abstractions.GenericClients
{
    public class ClientExecuteOptions
    {
        public string ResourceOverridenValue { get; set; }

        public string[] IgnoredParameters { get; set; }= [];
    }
}
