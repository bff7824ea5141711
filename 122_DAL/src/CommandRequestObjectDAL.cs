/*
 * Creates a command request object of a given type through a stored procedure and maps the
 * returned row into an entity. Callers reach it through one shared instance built on first use.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class CommandRequestObjectDAL :
        ItemDAO<CommandRequestObject, CommandRequestObjectMaterializator>
    {
        protected CommandRequestObjectDAL()
        {
        }

        public static new CommandRequestObjectDAL Instance
        {
            get
            {
                // The instance is built on first access and kept in the inherited field, so it is
                // cast back to this subclass on return.
                if (_instance == null)
                    _instance = new CommandRequestObjectDAL();
                return (CommandRequestObjectDAL) _instance;
            }
        }

        public CommandRequestObject CreateCommandObject(int commandObjecTypeId)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@commandobjecttype_id", SqlDbType.Int, commandObjecTypeId);
            return Execute_Get("CreateCommandObject", parameters);
        }
    }
}
