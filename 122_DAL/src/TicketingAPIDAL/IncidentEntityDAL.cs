using Entities;
using System;
using System.Collections.Generic;

using Common.Enums;
using System.Data.SqlClient;
using System.Data;

namespace DAL.TicketingAPIDAL
{
    public class IncidentEntityDAL : ItemDAO<TicketingIncidentEntity, Materializator<TicketingIncidentEntity>>
    {

        protected IncidentEntityDAL() { }

        public static IncidentEntityDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IncidentEntityDAL();
                }
                return (IncidentEntityDAL)_instance;
            }
        }

        /// <summary>
        /// The errorcode output parameter is registered, but its returned value is never read by
        /// this method.
        /// </summary>
        public void AddTicketIncidentEntity(TicketingIncidentEntity incidentEntity)
        {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@incident_id", SqlDbType.Int, incidentEntity.IncidentId);
            param.AddInputParameter("@entity_type", SqlDbType.VarChar, incidentEntity.EntityType);
            param.AddInputParameter("@server_id", SqlDbType.Int, incidentEntity.ServerId);
            param.AddInputParameter("@client_id", SqlDbType.Int, incidentEntity.ClientId);
            param.AddInputParameter("@target_id", SqlDbType.Int, incidentEntity.TargetId);
            param.AddInputParameter("@level_id", SqlDbType.Int, incidentEntity.LevelId);
            param.AddInputParameter("@backupJobDateTime", SqlDbType.DateTime, incidentEntity.BackupJobDateTime);
            param.AddOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);

            this.Execute_StoredProcedure("AddTicketIncidentEntity", param);
        }


        /// <summary>
        /// Each id of 0 on the alert state is sent as -1, the value the procedure treats as "not
        /// defined". For example, ServerId 0 is sent as -1, while ServerId 5 is sent as 5.
        /// </summary>
        public List<TicketingIncidentEntity> IdentifyOpenIncidents(AlertAssetState alertState, TicketingInstanceApiConnection instanceApi)
        {
            //For this proc, we are using -1 as a flag for the value that we are passing in is not defined
            //We don't have the ability to pass in NULL as a flag because all of these parameters are Int, which means that they are not nullable
            //If we do a search, we will see a bunch of procs that are using the same -1 flag and that the type int is used for all of these values
            int server_id = alertState.ServerId == 0 ? -1 : alertState.ServerId;
            int client_id = alertState.ClientId == 0 ? -1 :alertState.ClientId;
            int asset_id = alertState.AssetId == 0 ? -1 : alertState.AssetId;
            int level_id = alertState.LevelId == 0 ? -1 : alertState.LevelId;

            var param = new List<SqlParameter>();

            param.AddInputParameter("@server_id", SqlDbType.Int, server_id);
            param.AddInputParameter("@client_id", SqlDbType.Int, client_id);
            // The asset id of the alert state is sent as the procedure's @target_id.
            param.AddInputParameter("@target_id", SqlDbType.Int, asset_id);
            param.AddInputParameter("@level_id", SqlDbType.Int, level_id);
            param.AddInputParameter("@instance_id", SqlDbType.Int, instanceApi.InstanceId);
            return this.Execute_GetList("UmpIdentifyOpenIncidents", param);
        }

        /// <summary>
        /// Note the parameter order: alertConfigId comes first here, but the procedure parameters
        /// are added instance first.
        /// </summary>
        public List<TicketingIncidentEntity> GetIncidentEntitiesForDataCollection(int alertConfigId, int instanceId) {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            param.AddInputParameter("@alertConfigId", SqlDbType.Int, alertConfigId);

            return this.Execute_GetList("GetIncidentEntitiesForDataCollection", param);
        }
    }
}
