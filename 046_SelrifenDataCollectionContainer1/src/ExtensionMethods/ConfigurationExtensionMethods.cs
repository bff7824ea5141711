/*
 * Windows integrated authentication is used only when DbAuthType is exactly the string "0"; a
 * missing key or any other value means SQL login.
 */
using Microsoft.Extensions.Configuration;

namespace Selrifen.DataCollection.Container1.Infra.ExtensionMethods
{
    public static class ConfigurationExtensionMethods
    {
        public static bool IsUsingWindowsAuthentication(this IConfiguration configuration)
        {
            //check if integrated security
            return configuration["DbAuthType"] == "0";
            
        }
    }
}
