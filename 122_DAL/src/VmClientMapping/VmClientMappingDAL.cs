/*
 * Reads client-to-VM mapping options and writes a batch of client-to-VM assignments. The read goes
 * through the base list helper, with ClientVmMappingOptionsMaterializator turning each row into an
 * option. The write skips that helper. It builds one SQL batch that loads every pair into a
 * session temp table and then runs UpdateClientVmMapping on the same connection, so the procedure
 * can see that table.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Common;
using Entities.VmClientMapping;

namespace DAL.VmClientMapping
{
    /// <summary>
    /// DAL class to handle vm client mapping
    /// </summary>
    public class VmClientMappingDAL : ItemDAO<ClientVmMappingOption, ClientVmMappingOptionsMaterializator>
    {
        private VmClientMappingDAL()
        {
        }

        /// <summary>
        /// The nested creator's static field is initialised on first use, so every caller shares
        /// the one instance.
        /// </summary>
        public static VmClientMappingDAL Instance
        {
            get
            {
                return VmClientMappingDALCreator.instance;
            }
        }

        public List<ClientVmMappingOption> GetClientVmMappingOption()
        {
            Log.Debug($"VmClientMappingDAL GetClientVmMappingOption");

            return Execute_GetList("GetClientNotMappedToVM");
        }

        public void UpdateClientVmMapping(List<ClientVmMap> clientVmMapList)
        {
            Log.Debug($"VmClientMappingDAL UpdateClientVmMapping");
            // A null or empty list returns before any SQL is built or a connection is opened.
            if (clientVmMapList == null || clientVmMapList.Count() == 0)
            {
                return;
            }
            // Dropping any leftover #client_vm_mapping first lets the CREATE succeed when the
            // session already holds one.
            var subQuery = @"IF OBJECT_ID('tempdb..#client_vm_mapping') IS NOT NULL DROP TABLE #client_vm_mapping ";
            var sb = new StringBuilder(subQuery);
            sb.Append("CREATE TABLE #client_vm_mapping ( ");
            sb.Append("client_id INT, ");
            sb.Append("vm_id INT ");
            sb.Append(") ");
            sb.Append($"INSERT INTO #client_vm_mapping {Environment.NewLine}");
            for (var i = 0; i < clientVmMapList.Count(); i++)
            {
                // The first row names the columns, and later UNION ALL rows take those names. For
                // pairs (1,10) and (2,20) the insert reads SELECT 1 client_id, 10 vm_id UNION ALL
                // SELECT 2, 20.
                if (i == 0)
                {
                    sb.Append($"SELECT {clientVmMapList[i].ClientId.ToString()} client_id, {clientVmMapList[i].VmId.ToString()} vm_id {Environment.NewLine}");
                }
                else
                {
                    sb.Append($"UNION ALL SELECT {clientVmMapList[i].ClientId.ToString()}, {clientVmMapList[i].VmId.ToString()} {Environment.NewLine}");
                }
            }
            // Runs in the same batch after the insert, so the temp table is already filled when
            // the procedure starts.
            sb.AppendLine($"EXEC UpdateClientVmMapping ");
            var query = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), sb.ToString());

            query.Connection.Open();
            try
            {
                query.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Logs the message and rethrows the original exception, and the finally block
                // still closes the connection.
                Log.Error($"UpdateClientVmMapping with error:{ex.Message}");
                throw;
            }
            finally
            {
                query.Connection.Close();
            }
            Log.Debug($"exiting VmClientMappingDAL UpdateClientVmMapping");
        }
        /// <summary>
        /// VmClientMappingDAL singleton creator
        /// </summary>
        private class VmClientMappingDALCreator
        {
            /// <summary>
            /// The instance
            /// </summary>
            internal static readonly VmClientMappingDAL instance = new VmClientMappingDAL();
        }
    }

    public class ClientVmMappingOptionsMaterializator : MaterializatorBase<ClientVmMappingOption>
    {
        protected override ClientVmMappingOption ReadSingleObject(DataReaderAdapter dataReader)
        {
            // This object will be read in order by the way we select.
            return dataReader.ReadObject<ClientVmMappingOption>();
        }
    }
}
