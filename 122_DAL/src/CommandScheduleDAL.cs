/*
 * Reads and updates the schedule of one command object and command type through two stored
 * procedures, reached through a shared instance built on first use. The read returns one mapped
 * schedule, and the update copies every schedule field into typed parameters.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class CommandScheduleDAL :
        ItemDAO<CommandSchedule, CommandScheduleMaterializator>
    {
        protected CommandScheduleDAL()
        {
        }

        public static new CommandScheduleDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CommandScheduleDAL();
                return (CommandScheduleDAL) _instance;
            }
        }

        /// <summary>
        /// The command object id and the command type together select the schedule row, and both go
        /// to the procedure as typed inputs.
        /// </summary>
        public CommandSchedule GetCommandSchedule(int commandObjectId, string commandType)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@commandobject_id", SqlDbType.Int, commandObjectId);
            parameters.AddInputParameter("@command_type", SqlDbType.VarChar, commandType);
            return Execute_Get("UmpSelectCommandSchedule", parameters);
        }

        /// <summary>
        /// The update runs through Execute_Get and its returned value is ignored, so only the
        /// procedure's effect on the database matters to callers.
        /// </summary>
        public void SetCommandSchedule(CommandSchedule commandSchedule)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@commandobject_id", SqlDbType.Int, commandSchedule.СommandObjectId);
            parameters.AddInputParameter("@command_type", SqlDbType.VarChar, commandSchedule.CommandType);
            parameters.AddInputParameter("@schedule_id", SqlDbType.Int, commandSchedule.ScheduleGroupId);
            // The enabled flag travels as a bit, and the schedule group id is sent under the name
            // @schedule_id.
            parameters.AddInputParameter("@scheduledyesno", SqlDbType.Bit, commandSchedule.IsScheduleEnabled);
            parameters.AddInputParameter("@priority", SqlDbType.Int, commandSchedule.SchedulePriority);
            parameters.AddInputParameter("@commandargs", SqlDbType.VarChar, commandSchedule.CommandArgs);
            Execute_Get("UmpUpdateCommandSchedule", parameters);
        }
    }
}
