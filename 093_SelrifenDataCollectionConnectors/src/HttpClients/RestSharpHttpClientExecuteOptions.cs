/*
 * Per-call options for the RestSharp client; IncludeHeaders defaults to false, and
 * IgnoredParameters is init-only and starts empty.
 */
namespace Selrifen.DataCollection.Connectors.Abstractions.HttpClients
{
    public class RestSharpHttpClientExecuteOptions
    {
        public bool IncludeHeaders;
        public string ResourceOverridenValue { get; set; }

        public string[] IgnoredParameters { get; init; } = [];
    }
}
