using DataProtector.Api.Models;
using DataProtector.Api.Services;

namespace DataProtector.RestPlugin
{
    /// <summary>
    /// Tests the REST API connection: signs in and reads the cell manager's time zone. Any failure is thrown.
    /// </summary>
    internal class TestConnectionDataProtector
    {
        public void Test(RestApiProperties restApiProperties)
        {
            var dataProtectorService = new DataProtectorService(restApiProperties);
            dataProtectorService.Autenticate();
            dataProtectorService.GetTimeZoneInfo();
        }
    }
}
