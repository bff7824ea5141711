/*
 * Looks up command types in the zcommandtypes table with inline SQL text, either listing all of
 * them ordered by name or fetching one by id or by name. Each query selects the same three
 * columns, so every result maps through the same materializator. A single instance is built on
 * first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;
using CommandType = Entities.CommandType;

namespace DAL
{
    public class CommandTypeDAL :
        ItemDAO<CommandType, CommandTypeMaterializator>
    {
        protected CommandTypeDAL()
        {
        }

        public static new CommandTypeDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CommandTypeDAL();
                return (CommandTypeDAL) _instance;
            }
        }

        public List<CommandType> GetCommandTypeList()
        {
            var sqlCommand = @"SELECT commandtype_id, commandtype, description_short FROM zcommandtypes ORDER BY commandtype";
            return Execute_GetList(sqlCommand);
        }

        public CommandType GetUIMetadataById(int commandTypeId)
        {
            // The integer id is formatted straight into the WHERE clause, so an id of 7 gives text
            // ending in commandtype_id = 7.
            var sqlCommand = @"SELECT commandtype_id, commandtype, description_short FROM zcommandtypes WHERE commandtype_id = {0}";
            return Execute_Get(string.Format(sqlCommand, commandTypeId));
        }

        public CommandType GetCommandTypeByName(string commandTypeName)
        {
            var sqlCommand = @"SELECT commandtype_id, commandtype, description_short FROM zcommandtypes WHERE commandtype = '{0}'";
            // Each single quote in the name is doubled so the name stays inside the quoted
            // literal, turning a'b into a''b. A null name formats as nothing, which leaves the
            // quotes empty.
            var escapedName = commandTypeName == null ? null : commandTypeName.Replace("'", "''");
            return Execute_Get(string.Format(sqlCommand, escapedName));
        }
    }
}
