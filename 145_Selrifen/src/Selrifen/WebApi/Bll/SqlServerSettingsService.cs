using System.Data.Common;
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;

namespace Selrifen.WebApi.Bll;

/// <summary>
/// The application server gives its SQL Server settings as a connection string; the password is never
/// returned, and a new password is saved with the other settings as they stand.
/// </summary>
public class SqlServerSettingsService(ISqlServerSettingsRepository sqlServerSettingsRepository) : ISqlServerSettingsService
{
    private readonly ISqlServerSettingsRepository _repository = sqlServerSettingsRepository;

    private static string? Get(DbConnectionStringBuilder b, params string[] keys) =>
        keys.Where(b.ContainsKey).Select(k => b[k]?.ToString()).FirstOrDefault();

    public async Task<SqlServerSettingsResponse> GetSqlServerSettings()
    {
        var b = new DbConnectionStringBuilder { ConnectionString = await _repository.GetSqlServerSettings() };
        var dataSource = Get(b, "Data Source", "Server", "Address") ?? "";
        var parts = dataSource.Split('\\', 2);
        var integrated = Get(b, "Integrated Security", "Trusted_Connection");

        return new SqlServerSettingsResponse
        {
            Server = parts[0],
            Instance = parts.Length > 1 ? parts[1] : null,
            DbName = Get(b, "Initial Catalog", "Database"),
            WindowsAuth = integrated != null && (integrated.Equals("true", StringComparison.OrdinalIgnoreCase) || integrated.Equals("sspi", StringComparison.OrdinalIgnoreCase) || integrated.Equals("yes", StringComparison.OrdinalIgnoreCase)),
            UserName = Get(b, "User ID", "UID", "User"),
            Password = string.Empty,
            ConnectTimeout = int.TryParse(Get(b, "Connect Timeout", "Connection Timeout", "Timeout"), out var t) ? t : 15,
            MaxConnections = int.TryParse(Get(b, "Max Pool Size"), out var m) ? m : 100,
        };
    }

    public async Task UpdateSqlServerPassword(string password)
    {
        var s = await GetSqlServerSettings();
        var serverName = string.IsNullOrEmpty(s.Instance) ? s.Server : $"{s.Server}\\{s.Instance}";
        await _repository.UpdateSqlServerSettings(serverName!, s.DbName!, s.WindowsAuth, s.UserName!, password, s.ConnectTimeout, s.MaxConnections);
    }
}
