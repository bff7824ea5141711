using System.Data;
using System.Data.SqlClient;
using Selrifen.DataMover.Api.Services.Models;

namespace Selrifen.DataMover.Api.Services.BLL
{
    /// <summary>
    /// The central database rows of the remote data collectors: their zinstallations entry and the
    /// packages exchanged with them (zrdcfx_exchanged_packages).
    /// </summary>
    public class RdcBLL
    {
        /// <summary>Folder under a collector's file storage path that the application server copies its packages to.</summary>
        public const string PackagesFolder = "packages";

        private const string RdcHostColumns =
            "SELECT hostnode_id, installation_guid, rdc_secret, rdc_refresh_token, rdc_public_key, rdc_file_storage_path " +
            "FROM dbo.zinstallations WITH (NOLOCK) WHERE isrdc_hostnode = 1 AND is_enabled = 1 AND ";

        /// <summary>The enabled remote collector with this host name (its FQDN), or null.</summary>
        public RdcHost GetRdcHostByName(string hostName)
        {
            return GetRdcHost(RdcHostColumns + "hostname = @hostName", new SqlParameter("@hostName", SqlDbType.VarChar) { Value = hostName });
        }

        public RdcHost GetRdcHostByInstallationId(string installationId)
        {
            return GetRdcHost(RdcHostColumns + "installation_guid = @installationId", new SqlParameter("@installationId", SqlDbType.VarChar) { Value = installationId });
        }

        /// <summary>Stores the collector's refresh token, public key and file storage path (as DAL's DusDAL.RegisterRdcHost).</summary>
        public void RegisterRdcHost(int id, string installationId, string rdcRefreshToken, string rdcPublicKey, string rdcFilePath)
        {
            using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
            using var command = new SqlCommand("RegisterRdcHost", connection) { CommandType = CommandType.StoredProcedure };
            command.Parameters.Add(new SqlParameter("@hostnode_id", SqlDbType.Int) { Value = id });
            command.Parameters.Add(new SqlParameter("@installationId", SqlDbType.VarChar) { Value = installationId?.Trim() });
            command.Parameters.Add(new SqlParameter("@rdc_refresh_token", SqlDbType.VarChar) { Value = (object)rdcRefreshToken ?? DBNull.Value });
            command.Parameters.Add(new SqlParameter("@rdc_public_key", SqlDbType.VarChar) { Value = (object)rdcPublicKey ?? DBNull.Value });
            command.Parameters.Add(new SqlParameter("@rdc_file_storage_path", SqlDbType.VarChar) { Value = (object)rdcFilePath ?? DBNull.Value });
            connection.Open();
            command.ExecuteNonQuery();
        }

        /// <summary>Ids of the packages sent to this collector that it has not installed yet (status 0 pending, 1 in progress).</summary>
        public List<int> GetExchangedPackageIds(string installationId)
        {
            const string sql =
                "SELECT ep.exchanged_package_id FROM dbo.zrdcfx_exchanged_packages ep WITH (NOLOCK) " +
                "JOIN dbo.zinstallations zi WITH (NOLOCK) ON zi.hostnode_id = ep.destination_hostnode_id " +
                "WHERE zi.installation_guid = @installationId AND ep.status IN (0, 1) ORDER BY ep.created_utcdatetime";
            var ids = new List<int>();
            using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
            using var command = new SqlCommand(sql, connection);
            command.Parameters.Add(new SqlParameter("@installationId", SqlDbType.VarChar) { Value = installationId });
            connection.Open();
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                ids.Add(Convert.ToInt32(reader.GetValue(0)));
            }
            return ids;
        }

        /// <summary>Path of an exchanged package's file in the collector's storage folder, or null when the
        /// package is not this collector's.</summary>
        public string GetExchangedPackageFilePath(string installationId, int exchangedPackageId)
        {
            const string sql =
                "SELECT ep.filename, zi.rdc_file_storage_path FROM dbo.zrdcfx_exchanged_packages ep WITH (NOLOCK) " +
                "JOIN dbo.zinstallations zi WITH (NOLOCK) ON zi.hostnode_id = ep.destination_hostnode_id " +
                "WHERE ep.exchanged_package_id = @exchangedPackageId AND zi.installation_guid = @installationId";
            using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
            using var command = new SqlCommand(sql, connection);
            command.Parameters.Add(new SqlParameter("@exchangedPackageId", SqlDbType.Int) { Value = exchangedPackageId });
            command.Parameters.Add(new SqlParameter("@installationId", SqlDbType.VarChar) { Value = installationId });
            connection.Open();
            using var reader = command.ExecuteReader();
            if (!reader.Read() || reader.IsDBNull(0) || reader.IsDBNull(1))
            {
                return null;
            }
            return Path.Combine(reader.GetString(1), PackagesFolder, Path.GetFileName(reader.GetString(0)));
        }

        private static RdcHost GetRdcHost(string sql, SqlParameter parameter)
        {
            using var connection = new SqlConnection(ConfigParamBLL.GetConnectionString());
            using var command = new SqlCommand(sql, connection);
            command.Parameters.Add(parameter);
            connection.Open();
            using var reader = command.ExecuteReader();
            if (!reader.Read())
            {
                return null;
            }
            string Text(int i) => reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i));
            return new RdcHost
            {
                Id = Convert.ToInt32(reader.GetValue(0)),
                InstallationId = Text(1),
                RdcSecret = Text(2),
                RdcRefreshToken = Text(3),
                RdcPublicKey = Text(4),
                RdcFileStoragePath = Text(5)
            };
        }
    }
}
