/*
 * Declares how SQL Server connection settings are read back as one string and written field by
 * field.
 */
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Repositories
{
    public interface ISqlServerSettingsRepository
    {
        Task<string>  GetSqlServerSettings();
        Task          UpdateSqlServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections);
    }
}
