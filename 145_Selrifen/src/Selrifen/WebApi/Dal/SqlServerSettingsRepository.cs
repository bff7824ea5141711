/*
 * Reads and saves SQL Server settings through the application server client held by the base
 * repository. Reading returns the settings as one string taken from the call's result, while
 * saving takes every setting as a separate argument and returns nothing.
 */
using AppServerReference;
using Selrifen.WebApi.IoC.Repositories;

namespace Selrifen.WebApi.Dal
{
    public class SqlServerSettingsRepository : BaseRepository, ISqlServerSettingsRepository
    {
        public async Task<string> GetSqlServerSettings()
        {
            var raw = await Server.GetSQLServerSettingsAsync();
            return raw.GetSQLServerSettingsResult;
        }

        public async Task UpdateSqlServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections) 
        {
            await Server.SaveSQLServerSettingsAsync(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }
    }
}
