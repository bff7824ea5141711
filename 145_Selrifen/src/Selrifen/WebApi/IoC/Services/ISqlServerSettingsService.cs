/*
 * Declares how SQL Server settings are read as a response object, with the password as the only
 * value it updates.
 */
using Selrifen.WebApi.Dto;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface ISqlServerSettingsService
    {
        Task<SqlServerSettingsResponse> GetSqlServerSettings();
        Task                            UpdateSqlServerPassword(string password);
    }
}
