/*
 * Carries SQL Server connection settings to the API caller: server, instance and database, Windows
 * or user-and-password sign-in, connect timeout and a connection cap.
 */
namespace Selrifen.WebApi.Dto
{
    public class SqlServerSettingsResponse
    {
        public string? Server { get; set; }
        public string? Instance { get; set; }
        public string? DbName { get; set; }
        public bool WindowsAuth { get; set; }
        public string? UserName { get; set; }
        public string? Password { get; set; }
        public int ConnectTimeout { get; set; }
        public int MaxConnections { get; set; }

    }
}
