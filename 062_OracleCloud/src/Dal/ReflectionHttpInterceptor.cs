using Oci.Common;
using Oci.Common.Http;
using System.Net.Http;
using System.Reflection;

namespace OracleCloud.Dal
{
    public class ReflectionHttpInterceptor
    {
        /// <summary>
        /// Injects a logging handler into the OCI client by replacing the HttpClient
        /// Steps: Find RestClient -> Get handler -> Wrap with logging -> Replace HttpClient
        /// </summary>
        public static void InjectLoggingIntoOciClient(ClientBase ociClient)
        {
            // Every failure is caught and only logged, so a client that could not be wrapped keeps
            // working without HTTP logging.
            try
            {
                // Step 1: Find the RestClient field in the OCI client
                System.Reflection.FieldInfo restClientField =
                    FindFieldByType(ociClient.GetType(), "Oci.Common.Http.RestClient");

                if (restClientField == null)
                    throw new System.Exception("Could not find RestClient field.");

                // Step 2: Get the RestClient instance
                object restClientInstance = restClientField.GetValue(ociClient);

                if (restClientInstance == null)
                    throw new System.Exception("RestClient field is null.");

                // The field is located by its declared type name rather than by name, but the
                // fields inside RestClient are looked up by name, so renaming them in the SDK
                // makes this method log an error and leave the client unchanged.
                System.Type restClientType = restClientInstance.GetType();

                // Step 3: Get the RestClientHandler field inside RestClient
                System.Reflection.FieldInfo restClientHandlerField =
                    restClientType.GetField("restClientHandler",
                        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

                if (restClientHandlerField == null)
                    throw new System.Exception("RestClientHandler field is null.");

                // Step 4: Get the original HttpClient field
                System.Reflection.FieldInfo httpClientField =
                    restClientType.GetField("httpClient",
                        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

                if (httpClientField == null)
                    throw new System.Exception("HttpClient field is null.");

                // Step 5: Retrieve existing handlers and HttpClient
                System.Net.Http.HttpMessageHandler originalHandler =
                    (System.Net.Http.HttpMessageHandler)restClientHandlerField.GetValue(restClientInstance);

                System.Net.Http.HttpClient originalHttpClient =
                    (System.Net.Http.HttpClient)httpClientField.GetValue(restClientInstance);

                // Step 6: Create logging handler and attach original handler
                LoggingHandler loggingHandler = new LoggingHandler();
                // The logging handler only decorates the SDK's own handler, so signing and other
                // request processing done there still run for every call.
                loggingHandler.InnerHandler = originalHandler;

                // Step 7: Create new HttpClient with logging handler
                System.Net.Http.HttpClient newHttpClient = new System.Net.Http.HttpClient(loggingHandler)
                {
                    BaseAddress = originalHttpClient.BaseAddress,
                    Timeout = originalHttpClient.Timeout,
                    MaxResponseContentBufferSize = originalHttpClient.MaxResponseContentBufferSize
                };

                // Copy default request headers
                foreach (var header in originalHttpClient.DefaultRequestHeaders)
                {
                    // TryAddWithoutValidation copies header values as they are, so values the
                    // typed header parsers would reject are not dropped.
                    newHttpClient.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
                }

                // Replace httpClient in RestClient
                httpClientField.SetValue(restClientInstance, newHttpClient);

                OracleCloud.Common.Utils.LogInfo("Successfully injected logging handler! All HTTP requests/responses will now be logged.");
            }
            catch (System.Exception ex)
            {
                OracleCloud.Common.Utils.LogInfo($"Error during injection: {ex.Message}\n{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Recursively find a field inside this type or its base types by the full type name.
        /// </summary>
        private static FieldInfo FindFieldByType(System.Type type, string fullTypeName)
        {
            // Walks up the inheritance chain because the RestClient field may be declared on a
            // base client class; object is skipped since it has no such field.
            for (System.Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var fields = t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var field in fields)
                {
                    // Returns the first match, so if a type held two RestClient fields only the
                    // most derived one found first is used.
                    if (field.FieldType.FullName == fullTypeName)
                        return field;
                }
            }
            return null;
        }
    }
}
