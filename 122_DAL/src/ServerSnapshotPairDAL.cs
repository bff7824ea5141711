/*
 * Reads server and snapshot pairs for the latest snapshots and for the last mapped ones, and
 * records a pair as the last mapped snapshot, all through stored procedures. A shared instance is
 * built on first use.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Entities;

namespace DAL
{
    public class ServerSnapshotPairDAL :
        ItemDAO<ServerSnapshotPair, ServerSnapshotPairMaterializator>
    {
        protected ServerSnapshotPairDAL()
        {
        }

        public static new ServerSnapshotPairDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ServerSnapshotPairDAL();
                return (ServerSnapshotPairDAL) _instance;
            }
        }


        /// <summary>
        /// Neither read takes arguments, so an empty parameter list is passed.
        /// </summary>
        public List<ServerSnapshotPair> GetLatestCmdbSnapshots()
        {
            var parameters = new List<SqlParameter>();
            return Execute_GetList("UmpGetLatestCmdbSnapshots", parameters);
        }

        public List<ServerSnapshotPair> GetLastMappedCmdbSnapshots()
        {
            var parameters = new List<SqlParameter>();
            return Execute_GetList("UmpGetLastMappedCmdbSnapshots", parameters);
        }

        /// <summary>
        /// Both ids of the pair are sent as integers, and nothing is read back.
        /// </summary>
        public void UpdateLastRecordedSnapshot(ServerSnapshotPair pair)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@server_id", SqlDbType.Int, pair.PairServerId);
            parameters.AddInputParameter("@snapshot_id", SqlDbType.Int, pair.PairSnapshotID);

            Execute_StoredProcedure("UmpUpdateLastCmdbSnapshotMapping", parameters);
        }
    }
}
